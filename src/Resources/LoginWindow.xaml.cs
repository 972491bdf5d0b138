/*
 * Runs the sign-in window, where a login form and a forgot-password form share one window and are
 * switched by collapsing one panel and showing the other. Each button handler checks its input
 * first, then calls SetBusy to disable both panels and show the progress ring. It POSTs a JSON
 * body through PostAsync and shows either the server's error or a notice in the single message
 * line, and SetBusy(false) in finally re-enables the form whatever the outcome. A successful login
 * stores the session, hands it to the main window and sets _isLoggedIn before closing, because the
 * Closed handler shuts the application down while that flag is still false.
 */
using CAN_Master.Common;
using CAN_Master.Handlers;
using CAN_Master.Helpers;
using CAN_Master.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace CAN_Master.Resources
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// The (hidden) main window to show again after the login; set by MainWindow.RedirectToLoginWindow.
        /// When null, a new MainWindow is created.
        /// </summary>
        public MainWindow _mainWindow;

        /// <summary>
        /// OTPType sent with the SendOTPRequest of "forgot password" (no constant exists for it).
        /// </summary>
        private const int FORGOT_PASSWORD_OTP_TYPE = 1;
        /// <summary>
        /// Shown in place of the generic message when a request throws and CheckInternet reports no
        /// connection.
        /// </summary>
        private const string INTERNET_NOT_AVAILABLE = "Internet is not available. Unable to call the API.";

        /// <summary>
        /// Set only by OpenMainWindow, just before Close; LoginWindow_Closed reads it to tell a
        /// successful login apart from the user simply closing the window.
        /// </summary>
        private bool _isLoggedIn = false;

        public LoginWindow()
        {
            InitializeComponent();
            // Subscribed in the constructor so that every way of closing the window, the title bar
            // button included, passes through the shutdown check.
            Closed += LoginWindow_Closed;

            // A non-blank remembered value fills the email box and ticks remember me, so
            // StoreSession saves the address again at the next login unless the user unticks it.
            string rememberedEmail = SessionHelper.CheckLoginInfo();
            if (!string.IsNullOrWhiteSpace(rememberedEmail))
            {
                loginEmail.Text = rememberedEmail.Trim();
                rememberMe.IsChecked = true;
            }
        }

        /// <summary>
        /// Closing the window without a successful login ends the application
        /// (the main window, if any, is only hidden).
        /// </summary>
        private void LoginWindow_Closed(object sender, EventArgs e)
        {
            if (!_isLoggedIn)
            {
                Application.Current.Shutdown();
            }
        }

        #region Login
        private async void LoginButton_Click(object sender, RoutedEventArgs e)
        {
            string email = loginEmail.Text.Trim();
            string password = loginPassword.Password;

            // Validation runs before ClearMessage and SetBusy, so rejected input leaves the form
            // enabled and shows only its own error.
            if (!IsValidEmail(email))
            {
                ShowError(Constants.PROVIDE_VALID_EMAIL);
                return;
            }
            if (string.IsNullOrEmpty(password))
            {
                ShowError("Please enter password");
                return;
            }

            ClearMessage();
            SetBusy(true);
            try
            {
                // The local IP address and GUI version travel as one key/value pair, serialized to
                // JSON inside the OtherDetails string field.
                KeyValuePair<string, string> otherDetails = new KeyValuePair<string, string>(SystemInformationHelper.GetLocalIPAddress(), SystemInformationHelper.GetGUIVersion());
                UserLoginRequest userLoginRequest = new UserLoginRequest()
                {
                    Email = email,
                    Password = password,
                    ProductId = Constants.PRODUCT_ID,
                    OtherDetails = JsonConvert.SerializeObject(otherDetails)
                };

                HttpResponseMessage httpResponse = await PostAsync(Constants.LOGIN_URL, userLoginRequest);
                string results = await httpResponse.Content.ReadAsStringAsync();
                // The body is read before the status check because a failed response carries the
                // server's message, which GetError extracts.
                if (!httpResponse.IsSuccessStatusCode)
                {
                    ShowError(GetError(results));
                    return;
                }

                UserLoginResponse userLoginResponse = JsonConvert.DeserializeObject<UserLoginResponse>(results);
                if (userLoginResponse == null)
                {
                    ShowError(Constants.SOMETHING_WENT_WRONG);
                    return;
                }
                // An account whose RoleId is not in ALLOWED_ROLES is refused here, before any
                // session is stored, so the window stays open.
                if (!Constants.ALLOWED_ROLES.Contains(userLoginResponse.RoleId))
                {
                    ShowError(Constants.ROLE_NOT_ALLOWED);
                    return;
                }

                // StoreSession catches its own storage errors, so the main window still opens with
                // the in-memory session when writing the local files fails.
                Session session = await StoreSession(userLoginResponse, email);
                OpenMainWindow(session);
            }
            catch (Exception ex)
            {
                // Catches an exception from sending the request, reading the body, deserializing
                // or storing the session.
                ShowRequestFailed(ex, "LOGIN");
            }
            finally
            {
                SetBusy(false);
            }
        }

        /// <summary>
        /// Stores the session (with the latest published version) and saves or clears the remembered e-mail.
        /// </summary>
        private async Task<Session> StoreSession(UserLoginResponse userLoginResponse, string email)
        {
            SessionHelper sessionHelper = new SessionHelper();
            Session session = sessionHelper.Init(userLoginResponse);
            // An expiry left unset by the response (DateTime's default value) becomes
            // SESSION_EXPIRY_DAYS from now; if that constant were 7, a login at noon on a Monday
            // would expire at noon the following Monday.
            if (session.TokenExpiryTime == default(DateTime))
            {
                session.TokenExpiryTime = DateTime.Now.AddDays(Constants.SESSION_EXPIRY_DAYS);
            }

            // The version lookup runs on a pool thread so the UI thread stays responsive while it
            // waits; a null result leaves LatestVersion null.
            Version latestVersion = await Task.Run(() => AutoUpdateHelper.GetLatestVersion());
            session.LatestVersion = latestVersion?.ToString();

            // The two writes are guarded separately, so a failure storing the session still lets
            // the remember-me choice be saved, and neither failure stops the login.
            try
            {
                await sessionHelper.CreateLocalSession(session);
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex, "LOGIN - STORE SESSION - ERROR: " + ex.Message);
            }

            try
            {
                // An unticked box passes an empty string in place of the address, and the
                // constructor treats a blank remembered value as none.
                await sessionHelper.SaveLoginInfo(rememberMe.IsChecked == true ? email : string.Empty);
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex, "LOGIN - REMEMBER ME - ERROR: " + ex.Message);
            }

            return session;
        }

        /// <summary>
        /// Shows the main window (the hidden one when set, else a new one) and closes the login window.
        /// </summary>
        private void OpenMainWindow(Session session)
        {
            // A hidden main window left by a redirect is reused with the new session and user name
            // instead of a second one being built.
            MainWindow mainWindow = _mainWindow;
            if (mainWindow != null)
            {
                mainWindow._sessionUser = session;
                mainWindow.accountUserName.Text = session.UserName;
            }
            else
            {
                mainWindow = new MainWindow(session);
            }

            // Must be set before Close, because Close raises Closed and the handler would
            // otherwise shut the application down.
            _isLoggedIn = true;
            App.ShowMainWindow(mainWindow);
            Close();
        }
        #endregion

        #region Forgot Password
        private void ForgotPasswordLink_Click(object sender, RoutedEventArgs e)
        {
            // Carries the login email across and clears the code and both password boxes, so
            // values from an earlier attempt do not reach the reset request.
            forgotEmail.Text = loginEmail.Text.Trim();
            otpCode.Text = string.Empty;
            newPassword.Clear();
            confirmPassword.Clear();
            ClearMessage();

            loginPanel.Visibility = Visibility.Collapsed;
            forgotPanel.Visibility = Visibility.Visible;
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            ClearMessage();
            ShowLoginPanel();
        }

        private void ShowLoginPanel()
        {
            forgotPanel.Visibility = Visibility.Collapsed;
            loginPanel.Visibility = Visibility.Visible;
        }

        private async void SendCodeButton_Click(object sender, RoutedEventArgs e)
        {
            string email = forgotEmail.Text.Trim();
            if (!IsValidEmail(email))
            {
                ShowError(Constants.PROVIDE_VALID_EMAIL);
                return;
            }

            ClearMessage();
            SetBusy(true);
            try
            {
                SendOTPRequest sendOTPRequest = new SendOTPRequest()
                {
                    Email = email,
                    OTPType = FORGOT_PASSWORD_OTP_TYPE
                };

                HttpResponseMessage httpResponse = await PostAsync(Constants.SEND_OTP_URL, sendOTPRequest);
                string results = await httpResponse.Content.ReadAsStringAsync();
                // Success only shows a notice; the user stays on the forgot panel to type the code
                // that was sent.
                if (httpResponse.IsSuccessStatusCode)
                {
                    ShowInfo(Constants.OTP_RESEND);
                }
                else
                {
                    ShowError(GetError(results));
                }
            }
            catch (Exception ex)
            {
                ShowRequestFailed(ex, "SEND OTP");
            }
            finally
            {
                SetBusy(false);
            }
        }

        private async void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            string email = forgotEmail.Text.Trim();
            string code = otpCode.Text.Trim();

            if (!IsValidEmail(email))
            {
                ShowError(Constants.PROVIDE_VALID_EMAIL);
                return;
            }
            if (string.IsNullOrEmpty(code))
            {
                ShowError("Please enter the verification code");
                return;
            }
            if (string.IsNullOrEmpty(newPassword.Password))
            {
                ShowError("Please enter the new password");
                return;
            }
            // An empty confirmation against a filled new password fails here, since an empty new
            // password was already rejected above.
            if (newPassword.Password != confirmPassword.Password)
            {
                ShowError(Constants.PASSWORDS_NOT_MATCH);
                return;
            }

            ClearMessage();
            SetBusy(true);
            try
            {
                ForgotPasswordRequest forgotPasswordRequest = new ForgotPasswordRequest()
                {
                    Email = email,
                    NewPassword = newPassword.Password,
                    OTPCode = code
                };

                HttpResponseMessage httpResponse = await PostAsync(Constants.FORGOT_PASS_URL, forgotPasswordRequest);
                string results = await httpResponse.Content.ReadAsStringAsync();
                // On success the login form receives the reset address and an empty password box
                // before the panels switch back and the green notice is shown.
                if (httpResponse.IsSuccessStatusCode)
                {
                    loginEmail.Text = email;
                    loginPassword.Clear();
                    ShowLoginPanel();
                    ShowInfo("Your password has been reset. Please login with the new password.");
                }
                else
                {
                    ShowError(GetError(results));
                }
            }
            catch (Exception ex)
            {
                ShowRequestFailed(ex, "FORGOT PASSWORD");
            }
            finally
            {
                SetBusy(false);
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// POSTs the request as JSON to BaseURL + the relative URL stored under the given appSettings key.
        /// </summary>
        private async Task<HttpResponseMessage> PostAsync(string urlKey, object request)
        {
            // Both values come from appSettings, BASE_URL naming the key of the server root and
            // urlKey the key of the path. The path resolves against BaseAddress by Uri rules: with
            // a root ending in "/api/" and a path "user/login", the request goes to
            // ".../api/user/login", while without the trailing slash the "api" segment would be
            // replaced.
            string BaseURL = ConfigurationManager.AppSettings.Get(Constants.BASE_URL).ToString();
            string requestURL = ConfigurationManager.AppSettings.Get(urlKey).ToString();

            // HttpClient.PostAsync buffers the response body by default, so callers can still read
            // the content after this client is disposed.
            using (HttpClient httpClient = new HttpClient { BaseAddress = new Uri(BaseURL) })
            {
                var json = JsonConvert.SerializeObject(request);
                var data = new StringContent(json, Encoding.UTF8, Constants.APPLICATION_JSON_FORMAT);
                return await httpClient.PostAsync(requestURL, data);
            }
        }

        /// <summary>
        /// The server's error message ({"Error": "..."}), or a generic one.
        /// </summary>
        private static string GetError(string results)
        {
            try
            {
                // A body that is not JSON, such as an HTML error page, makes deserialization
                // throw; that is logged and falls back to the generic message, as does JSON
                // without a non-empty Error.
                HttpErrorResponse httpErrorResponse = JsonConvert.DeserializeObject<HttpErrorResponse>(results);
                if (httpErrorResponse != null && !string.IsNullOrEmpty(httpErrorResponse.Error))
                {
                    return httpErrorResponse.Error;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex);
            }
            return Constants.SOMETHING_WENT_WRONG;
        }

        private void ShowRequestFailed(Exception ex, string title)
        {
            ExceptionHandler.DebugException(ex, title + " - API - ERROR: " + ex.Message);
            // The connectivity check only picks the wording: with a connection the user sees the
            // generic error, without one INTERNET_NOT_AVAILABLE.
            ShowError(SystemInformationHelper.CheckInternet() ? Constants.SOMETHING_WENT_WRONG : INTERNET_NOT_AVAILABLE);
        }

        private static bool IsValidEmail(string email)
        {
            // The empty check comes first because Regex.IsMatch throws on null input; IgnoreCase
            // makes the pattern match upper-case letters as well.
            return !string.IsNullOrEmpty(email) && Regex.IsMatch(email, Constants.EMAILREGEX, RegexOptions.IgnoreCase);
        }

        private void SetBusy(bool busy)
        {
            // Hidden rather than Collapsed keeps the ring's layout space reserved, so the form
            // does not shift when the ring appears.
            progressRing.Visibility = busy ? Visibility.Visible : Visibility.Hidden;
            // Disabling both panels during a request stops a second click from starting a parallel
            // request on either form.
            loginPanel.IsEnabled = !busy;
            forgotPanel.IsEnabled = !busy;
        }

        private void ShowError(string message)
        {
            messageText.Foreground = Brushes.Red;
            messageText.Text = message;
            messageText.Visibility = Visibility.Visible;
        }

        private void ShowInfo(string message)
        {
            messageText.Foreground = Brushes.Green;
            messageText.Text = message;
            messageText.Visibility = Visibility.Visible;
        }

        private void ClearMessage()
        {
            messageText.Text = string.Empty;
            messageText.Visibility = Visibility.Collapsed;
        }
        #endregion
    }
}
