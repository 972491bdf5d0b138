// Stand-in for MahApps.Metro 1.x MetroWindow (not served by any registry here): a plain Window that hosts the dialogs.
using System.Windows;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
