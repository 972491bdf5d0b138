// Stand-in for MahApps.Metro 1.x DialogManager (not served by any registry here): message and progress dialogs as owned WPF windows.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace MahApps.Metro.Controls.Dialogs
{
    public static class DialogManager
    {
        private static readonly Brush AccentBrush = CreateFrozenBrush(Color.FromRgb(0x11, 0x9E, 0xDA));
        private static readonly Brush InvertedBrush = CreateFrozenBrush(Color.FromRgb(0x25, 0x25, 0x25));

        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message, MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            MetroDialogSettings dialogSettings = settings ?? new MetroDialogSettings();
            // Unlike MahApps.Metro, which shows its dialogs as overlays inside the MetroWindow,
            // this stub opens a separate modal window, so the task completes once that window
            // closes. Closing it with its title-bar button gives Canceled, and Escape gives
            // Negative only when there is a negative button.
            return GetDispatcher(window).InvokeAsync(() => ShowMessageWindow(window, title, message, style, dialogSettings)).Task;
        }

        public static Task<ProgressDialogController> ShowProgressAsync(this MetroWindow window, string title, string message, bool isCancelable = false, MetroDialogSettings settings = null)
        {
            MetroDialogSettings dialogSettings = settings ?? new MetroDialogSettings();
            return GetDispatcher(window).InvokeAsync(() => ShowProgressWindow(window, title, message, isCancelable, dialogSettings)).Task;
        }

        private static Dispatcher GetDispatcher(Window window)
        {
            if (window != null)
            {
                return window.Dispatcher;
            }
            return Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher;
        }

        private static MessageDialogResult ShowMessageWindow(MetroWindow owner, string title, string message, MessageDialogStyle style, MetroDialogSettings settings)
        {
            MessageDialogResult result = MessageDialogResult.Canceled;
            Window dialog = CreateWindow(owner, title, settings);

            StackPanel buttons = new StackPanel();
            buttons.Orientation = Orientation.Horizontal;
            buttons.HorizontalAlignment = HorizontalAlignment.Right;
            buttons.Margin = new Thickness(0, 16, 0, 0);

            Button affirmative = CreateButton(settings.AffirmativeButtonText ?? "OK");
            affirmative.IsDefault = true;
            affirmative.Click += (sender, e) =>
            {
                result = MessageDialogResult.Affirmative;
                dialog.Close();
            };
            buttons.Children.Add(affirmative);

            if (style == MessageDialogStyle.AffirmativeAndNegative)
            {
                Button negative = CreateButton(settings.NegativeButtonText ?? "Cancel");
                negative.IsCancel = true;
                negative.Click += (sender, e) =>
                {
                    result = MessageDialogResult.Negative;
                    dialog.Close();
                };
                buttons.Children.Add(negative);
            }

            StackPanel body = new StackPanel();
            body.Margin = new Thickness(20);
            body.Children.Add(CreateMessageText(message));
            body.Children.Add(buttons);
            dialog.Content = body;

            dialog.ShowDialog();
            return result;
        }

        private static ProgressDialogController ShowProgressWindow(MetroWindow owner, string title, string message, bool isCancelable, MetroDialogSettings settings)
        {
            Window dialog = CreateWindow(owner, title, settings);
            TextBlock messageText = CreateMessageText(message);

            ProgressBar progressBar = new ProgressBar();
            progressBar.Height = 8;
            progressBar.Margin = new Thickness(0, 16, 0, 0);
            progressBar.Foreground = AccentBrush;

            Button cancel = CreateButton(settings.NegativeButtonText ?? "Cancel");
            cancel.HorizontalAlignment = HorizontalAlignment.Right;
            cancel.Margin = new Thickness(0, 16, 0, 0);
            cancel.Visibility = isCancelable ? Visibility.Visible : Visibility.Collapsed;

            StackPanel body = new StackPanel();
            body.Margin = new Thickness(20);
            body.Children.Add(messageText);
            body.Children.Add(progressBar);
            body.Children.Add(cancel);
            dialog.Content = body;

            ProgressDialogController controller = new ProgressDialogController(dialog, messageText, progressBar, cancel);
            if (owner != null)
            {
                // The progress dialog covers its window: the window takes no input until the dialog closes.
                owner.IsEnabled = false;
                dialog.Closed += (sender, e) => owner.IsEnabled = true;
            }
            dialog.Show();
            return controller;
        }

        private static Window CreateWindow(Window owner, string title, MetroDialogSettings settings)
        {
            Window dialog = new Window();
            dialog.Title = title ?? string.Empty;
            dialog.SizeToContent = SizeToContent.WidthAndHeight;
            dialog.MinWidth = 380;
            dialog.MaxWidth = 640;
            dialog.ResizeMode = ResizeMode.NoResize;
            dialog.ShowInTaskbar = false;
            dialog.WindowStyle = WindowStyle.ToolWindow;

            if (owner != null && new WindowInteropHelper(owner).Handle != IntPtr.Zero)
            {
                dialog.Owner = owner;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            // The colours here are fixed brushes rather than MahApps.Metro's theme and accent
            // resources, and the Theme scheme keeps the system window colours.
            if (settings.ColorScheme == MetroDialogColorScheme.Accented)
            {
                dialog.Background = AccentBrush;
                dialog.Foreground = Brushes.White;
            }
            else if (settings.ColorScheme == MetroDialogColorScheme.Inverted)
            {
                dialog.Background = InvertedBrush;
                dialog.Foreground = Brushes.White;
            }
            return dialog;
        }

        private static Brush CreateFrozenBrush(Color color)
        {
            SolidColorBrush brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }

        private static TextBlock CreateMessageText(string message)
        {
            TextBlock text = new TextBlock();
            text.Text = message ?? string.Empty;
            text.TextWrapping = TextWrapping.Wrap;
            text.FontSize = 14;
            return text;
        }

        private static Button CreateButton(string text)
        {
            Button button = new Button();
            button.Content = text;
            button.MinWidth = 80;
            button.Padding = new Thickness(12, 4, 12, 4);
            button.Margin = new Thickness(8, 0, 0, 0);
            return button;
        }
    }
}
