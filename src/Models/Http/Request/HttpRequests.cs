/*
 * Request bodies for login, logout, product connectivity, one-time password and password reset
 * calls; the classes only carry data, and HttpRequests is empty.
 */
using CAN_Master.Common;

namespace CAN_Master.Models
{
    class HttpRequests
    {
        
    }

    public class UserLoginRequest
    {
        public string Email { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Nullable, so a login or logout request can be built without a product.
        /// </summary>
        public int? ProductId { get; set; }
        public string OtherDetails { get; set; }
    }

    public class UserLogoutRequest
    {
        public int? ProductId { get; set; }
        public string OtherDetails { get; set; }
    }

    public class ProductConnectivityRequest
    {
        public int ProductId { get; set; }
        public bool Status { get; set; }
    }

    public class SendOTPRequest
    {
        public string Email { get; set; }
        public int OTPType { get; set; }
    }

    public class ForgotPasswordRequest
    {
        public string Email { get; set; }
        public string NewPassword { get; set; }
        public string OTPCode { get; set; }
    }
}
