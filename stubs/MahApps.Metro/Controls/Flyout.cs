// Stand-in for MahApps.Metro 1.x Flyout (not served by any registry here): Header, IsOpen and the ClosingFinished event.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MahApps.Metro.Controls
{
    [TemplatePart(Name = "PART_CloseButton", Type = typeof(ButtonBase))]
    public class Flyout : ContentControl
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(Flyout), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen", typeof(bool), typeof(Flyout),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOpenChanged));

        private ButtonBase closeButton;

        static Flyout()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Flyout), new FrameworkPropertyMetadata(typeof(Flyout)));
        }

        public Flyout()
        {
            Visibility = Visibility.Collapsed;
        }

        public event RoutedEventHandler ClosingFinished;

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            if (closeButton != null)
            {
                closeButton.Click -= CloseButton_Click;
            }
            base.OnApplyTemplate();
            closeButton = GetTemplateChild("PART_CloseButton") as ButtonBase;
            if (closeButton != null)
            {
                closeButton.Click += CloseButton_Click;
            }
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Flyout flyout = (Flyout)d;
            if ((bool)e.NewValue)
            {
                flyout.Visibility = Visibility.Visible;
            }
            else
            {
                // MahApps.Metro raises ClosingFinished after its closing animation. This stub
                // hides the flyout and raises the event at once, with no animation.
                flyout.Visibility = Visibility.Collapsed;
                RoutedEventHandler handler = flyout.ClosingFinished;
                if (handler != null)
                {
                    handler(flyout, new RoutedEventArgs());
                }
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            SetCurrentValue(IsOpenProperty, false);
        }
    }
}
