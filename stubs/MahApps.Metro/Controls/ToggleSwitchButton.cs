// Stand-in for MahApps.Metro 1.x ToggleSwitchButton (not served by any registry here): keeps the ToggleButton look.
using System.Windows.Controls.Primitives;

namespace MahApps.Metro.Controls
{
    public class ToggleSwitchButton : ToggleButton
    {
    }
}
