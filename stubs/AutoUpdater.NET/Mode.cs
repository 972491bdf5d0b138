// Stand-in for AutoUpdater.NET's Mode enum (not served by any registry here): only the members this project calls.
namespace AutoUpdaterDotNET
{
    public enum Mode
    {
        Normal,
        Forced
    }
}
