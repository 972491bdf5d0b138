/*
 * Holds the signed-in user's details, the token and its expiry, the last sign-in time, the latest
 * version text and the nullable CanVIndex and CanIndex values.
 */
using System;

namespace CAN_Master.Models
{
    public class Session
    {
        public int RoleId { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public string Token { get; set; }
        public DateTime TokenExpiryTime { get; set; }
        public DateTime LastSignedIn { get; set; }
        public string LatestVersion { get; set; }
        public int? CanVIndex { get; set; }
        public int? CanIndex { get; set; }
    }
}
