/*
 * Reads the update feed address from the UpdateXmlUrl app setting, falling back to a built-in
 * address when that setting is missing or empty. The address is used in two ways: CheckForUpdates
 * hands it to AutoUpdater.NET to run the update check, and GetLatestVersion loads the feed XML
 * itself to read the newest version number. VerifyWithLatestVersion then compares a version
 * string, such as one from GetLatestVersion, with the running assembly's version.
 */
using CAN_Master.Handlers;
using System;
using System.Configuration;
using System.Reflection;
using System.Xml;

namespace CAN_Master.Helpers
{
    public static class AutoUpdateHelper
    {
        public static void CheckForUpdates(Assembly assembly, bool forceUpdate = false)
        {
            var AzureBlobStorageUpdateXmlUrl = ConfigurationManager.AppSettings["UpdateXmlUrl"];
            AzureBlobStorageUpdateXmlUrl = string.IsNullOrEmpty(AzureBlobStorageUpdateXmlUrl) ? "https://updates.example/production/Can_Master_Releases/update.xml" : AzureBlobStorageUpdateXmlUrl;

            // The forced settings are static properties on AutoUpdater, so once set they stay in
            // effect for every later Start call in the process, forced or not.
            if (forceUpdate)
            {
                AutoUpdaterDotNET.AutoUpdater.Synchronous = true;
                AutoUpdaterDotNET.AutoUpdater.Mandatory = true;
                AutoUpdaterDotNET.AutoUpdater.UpdateMode = AutoUpdaterDotNET.Mode.Forced;
            }
            AutoUpdaterDotNET.AutoUpdater.Start(AzureBlobStorageUpdateXmlUrl, assembly);
        }

        public static Version GetLatestVersion()
        {
            try
            {
                var AzureBlobStorageUpdateXmlUrl = ConfigurationManager.AppSettings["UpdateXmlUrl"];
                AzureBlobStorageUpdateXmlUrl = string.IsNullOrEmpty(AzureBlobStorageUpdateXmlUrl) ? "https://updates.example/production/Can_Master_Releases/update.xml" : AzureBlobStorageUpdateXmlUrl;

                var doc = new XmlDocument();
                // With no resolver, the loader does not fetch external DTDs or entities that the
                // feed document refers to.
                doc.XmlResolver = null;
                doc.Load(AzureBlobStorageUpdateXmlUrl);

                // Takes the text of the version element under the root item element. A missing
                // item or version element makes this line throw, and the catch turns that into a
                // null result.
                return new Version(doc.DocumentElement.SelectSingleNode("/item")["version"]?.InnerText);
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex);
                return null;
            }
        }

        public static bool VerifyWithLatestVersion(Assembly assembly, string latestVersionString)
        {
            if(string.IsNullOrEmpty(latestVersionString))
            {
                return true;
            }

            var userVersion = assembly.GetName().Version;
            var latestVersion = new Version(latestVersionString);
            return userVersion >= latestVersion;
        }
    }
}
