/*
 * Answers three questions about the running machine: its local IPv4 address, the product version
 * of the entry assembly, and whether a host named in the app settings answers a ping. Lookups that
 * fail return a fixed message or false instead of throwing, with one exception: the IP lookup has
 * no try block, so DNS errors there still propagate.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;

namespace CAN_Master.Helpers
{
    public static class SystemInformationHelper
    {
    public static string GetLocalIPAddress()
    {
        // The result depends on the order in which DNS returns addresses for the host name. IPv6
        // entries are skipped and the first InterNetwork address wins.
        IPAddress[] addresses = Dns.GetHostAddresses(Dns.GetHostName());

        foreach (IPAddress address in addresses)
        {
            // Return the first IPv4 address
            if (address.AddressFamily == AddressFamily.InterNetwork)
            {
                return address.ToString();
            }
        }

        return "No local IP address found.";
    }
        public static string GetGUIVersion()
        {
            string platformVersion = string.Empty;

            string assemblyLocation = Assembly.GetEntryAssembly().Location;

            try
            {
                // ProductVersion comes from the file's version resource and can be null when that
                // resource is missing.
                platformVersion = FileVersionInfo.GetVersionInfo(assemblyLocation).ProductVersion;
            }
            catch (Exception)
            {
                return "No GUI Version found.";
            }
            return platformVersion;
        }
        public static bool CheckInternet()
        {
            try
            {
                using Ping myPing = new Ping();
                // The host is read from the "InternetCheckHost" app setting. If the setting is
                // absent, the null host makes Send throw, and the catch turns that into false.
                string host = System.Configuration.ConfigurationManager.AppSettings["InternetCheckHost"];
                byte[] buffer = new byte[32];
                // The ping waits up to 1000 ms and carries a 32-byte all-zero payload.
                int timeout = 1000;
                PingOptions pingOptions = new PingOptions();

                PingReply reply = myPing.Send(host, timeout, buffer, pingOptions);
                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }

            }
            catch (Exception)
            {
                return false;
            }

            // This is reached when the reply arrives with any status other than Success, such as
            // TimedOut, so every outcome except a successful echo is false.
            return false;
        }
    }
}
