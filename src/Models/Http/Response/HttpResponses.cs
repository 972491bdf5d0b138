/*
 * Holds the error text of a failed call and the fields a login returns: role, email, user name,
 * token, products, status, message and local session expiry.
 */
using System;

namespace CAN_Master.Models
{
    class HttpResponses
    {
        
    }

    public class HttpErrorResponse
    {
        public string Error { get; set; }
    }

    public class UserLoginResponse
    {
        public int RoleId { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public string Token { get; set; }
        public object Products { get; set; }
        public string Status { get; set; }
        public string Message { get; set; }
        public DateTime LocalSessionExpiryTime { get; set; }
    }
}
