using CAN_Master.Handlers;
using CAN_Master.Helpers;
using CAN_Master.Models;
using CAN_Master.Resources;
using System;
using System.Reflection;
using System.Windows;

namespace CAN_Master
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// The login window and the main window hide each other, so the application runs with
    /// ShutdownMode.OnExplicitShutdown: it ends when the main window is closed (see ShowMainWindow)
    /// or when the login window is closed without a successful login (see LoginWindow).
    /// </summary>
    public partial class App : Application
    {
        #region Startup
        /// <summary>
        /// Opens the main window for a stored, unexpired session, otherwise the login window.
        /// Runs the update check first (forced when the stored session knows a newer version).
        /// </summary>
        private async void Application_Startup(object sender, StartupEventArgs e)
        {
            Session session = null;
            try
            {
                session = await SessionHelper.CheckLocalSession();
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex, "STARTUP - LOCAL SESSION - ERROR: " + ex.Message);
            }

            CheckForUpdates(session);

            if (IsSessionValid(session))
            {
                try
                {
                    ShowMainWindow(new MainWindow(session));
                    return;
                }
                catch (Exception ex)
                {
                    ExceptionHandler.DebugException(ex, "STARTUP - MAIN WINDOW - ERROR: " + ex.Message);
                }
            }

            new LoginWindow().Show();
        }

        /// <summary>
        /// A session is valid when it exists and its token expires later than now.
        /// </summary>
        private static bool IsSessionValid(Session session)
        {
            if (session == null)
            {
                return false;
            }

            DateTime now = session.TokenExpiryTime.Kind == DateTimeKind.Utc ? DateTime.UtcNow : DateTime.Now;
            return session.TokenExpiryTime > now;
        }

        /// <summary>
        /// Starts the update check; the update is forced when the stored session's LatestVersion is newer than this build.
        /// </summary>
        private static void CheckForUpdates(Session session)
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                bool forceUpdate = session != null && !AutoUpdateHelper.VerifyWithLatestVersion(assembly, session.LatestVersion);
                AutoUpdateHelper.CheckForUpdates(assembly, forceUpdate);
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex, "STARTUP - UPDATE CHECK - ERROR: " + ex.Message);
            }
        }
        #endregion

        #region Main Window
        /// <summary>
        /// Shows the main window and makes it the application's main window.
        /// Closing it ends the application (hiding it, as the logout does, does not).
        /// </summary>
        public static void ShowMainWindow(MainWindow mainWindow)
        {
            mainWindow.Closed -= MainWindow_Closed;
            mainWindow.Closed += MainWindow_Closed;
            Current.MainWindow = mainWindow;
            mainWindow.Show();
        }

        private static void MainWindow_Closed(object sender, EventArgs e)
        {
            Current.Shutdown();
        }
        #endregion
    }
}
