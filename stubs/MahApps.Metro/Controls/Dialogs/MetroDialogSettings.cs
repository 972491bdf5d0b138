// Stand-in for MahApps.Metro 1.x MetroDialogSettings (not served by any registry here): only the members this project calls.
namespace MahApps.Metro.Controls.Dialogs
{
    public class MetroDialogSettings
    {
        public MetroDialogSettings()
        {
            AffirmativeButtonText = "OK";
            NegativeButtonText = "Cancel";
            AnimateShow = true;
            AnimateHide = true;
            ColorScheme = MetroDialogColorScheme.Theme;
        }

        public string AffirmativeButtonText { get; set; }

        public string NegativeButtonText { get; set; }

        // The stand-in's dialogs are plain windows and never animate; the flags are kept for the callers.
        public bool AnimateShow { get; set; }

        public bool AnimateHide { get; set; }

        public MetroDialogColorScheme ColorScheme { get; set; }
    }
}
