// Stand-in for MahApps.Metro 1.x ProgressDialogController (not served by any registry here): drives the non-modal progress window.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls.Dialogs
{
    public class ProgressDialogController
    {
        private readonly Window window;
        private readonly TextBlock messageText;
        private readonly ProgressBar progressBar;
        private readonly Button cancelButton;
        private bool closing;

        internal ProgressDialogController(Window window, TextBlock messageText, ProgressBar progressBar, Button cancelButton)
        {
            this.window = window;
            this.messageText = messageText;
            this.progressBar = progressBar;
            this.cancelButton = cancelButton;
            cancelButton.Click += (sender, e) => Cancel();
            // Only the controller (or the closing owner) closes the window; closing it by hand counts as Cancel when that is allowed.
            if (window.Owner != null)
            {
                window.Owner.Closing += (sender, e) => closing = true;
            }
            window.Closed += (sender, e) => closing = true;
            window.Closing += (sender, e) =>
            {
                if (!closing)
                {
                    e.Cancel = true;
                    if (cancelButton.Visibility == Visibility.Visible && cancelButton.IsEnabled)
                    {
                        Cancel();
                    }
                }
            };
        }

        /// <summary>
        /// MahApps.Metro's controller also has an IsCanceled flag. Here a cancel is known only
        /// through this event, and it is raised at most once because Cancel disables the button.
        /// </summary>
        public event EventHandler Canceled;

        public double Minimum
        {
            get { return Run(() => progressBar.Minimum); }
            set { Run(() => progressBar.Minimum = value); }
        }

        public double Maximum
        {
            get { return Run(() => progressBar.Maximum); }
            set { Run(() => progressBar.Maximum = value); }
        }

        public void SetIndeterminate()
        {
            Run(() => progressBar.IsIndeterminate = true);
        }

        public void SetCancelable(bool value)
        {
            Run(() => cancelButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed);
        }

        public void SetProgress(double value)
        {
            Run(() =>
            {
                progressBar.IsIndeterminate = false;
                progressBar.Value = value;
            });
        }

        public void SetMessage(string message)
        {
            Run(() => messageText.Text = message ?? string.Empty);
        }

        public Task CloseAsync()
        {
            return window.Dispatcher.InvokeAsync(() =>
            {
                if (!closing)
                {
                    closing = true;
                    window.Close();
                }
            }).Task;
        }

        private void Cancel()
        {
            cancelButton.IsEnabled = false;
            EventHandler handler = Canceled;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private T Run<T>(Func<T> action)
        {
            if (window.Dispatcher.CheckAccess())
            {
                return action();
            }
            return window.Dispatcher.Invoke(action);
        }

        private void Run(Action action)
        {
            if (window.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                window.Dispatcher.Invoke(action);
            }
        }
    }
}
