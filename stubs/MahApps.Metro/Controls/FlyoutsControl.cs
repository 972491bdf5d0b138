// Stand-in for MahApps.Metro 1.x FlyoutsControl (not served by any registry here): an ItemsControl whose flyouts overlay each other in a Grid.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// Unlike MahApps, which wraps items that are not a Flyout in a Flyout container, this stub
    /// adds no container of its own.
    /// </summary>
    public class FlyoutsControl : ItemsControl
    {
        static FlyoutsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FlyoutsControl), new FrameworkPropertyMetadata(typeof(FlyoutsControl)));
        }
    }
}
