// Stand-in for AutoUpdater.NET (not served by any registry here): only the members this project calls.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using System.Xml;

namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        private static readonly TimeSpan DownloadTimeout = TimeSpan.FromSeconds(15);

        /// <summary>True: check on the calling thread; false: check on a background task.</summary>
        public static bool Synchronous { get; set; }

        /// <summary>True: the update cannot be declined (same as Mode.Forced here).</summary>
        public static bool Mandatory { get; set; }

        public static Mode UpdateMode { get; set; }

        /// <summary>
        /// Reads the update XML (<c>&lt;item&gt;&lt;version&gt;…&lt;/version&gt;&lt;url&gt;…&lt;/url&gt;&lt;/item&gt;</c>) from an http(s) URL or a file,
        /// and when its version is newer than the assembly's, offers (or, when mandatory/forced, requires) opening the download URL.
        /// Failures to fetch or read the XML are ignored.
        /// </summary>
        public static void Start(string xmlUrl, Assembly assembly = null)
        {
            Assembly target = assembly ?? Assembly.GetEntryAssembly();
            bool forced = Mandatory || UpdateMode == Mode.Forced;
            if (Synchronous)
            {
                Check(xmlUrl, target, forced, null);
                return;
            }

            Dispatcher dispatcher = Application.Current != null ? Application.Current.Dispatcher : null;
            Task.Run(() => Check(xmlUrl, target, forced, dispatcher));
        }

        private static void Check(string xmlUrl, Assembly assembly, bool forced, Dispatcher dispatcher)
        {
            UpdateInfo info;
            try
            {
                info = ReadUpdateInfo(xmlUrl);
            }
            catch (Exception)
            {
                return;
            }

            Version current = assembly != null ? assembly.GetName().Version : null;
            if (info == null || current == null || info.Version <= current)
            {
                return;
            }

            string appName = assembly.GetName().Name;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.Invoke(() => Offer(appName, current, info, forced));
            }
            else
            {
                Offer(appName, current, info, forced);
            }
        }

        private static UpdateInfo ReadUpdateInfo(string xmlUrl)
        {
            if (string.IsNullOrWhiteSpace(xmlUrl))
            {
                return null;
            }

            Uri source;
            string xml;
            if (Uri.TryCreate(xmlUrl, UriKind.Absolute, out source) && (source.Scheme == Uri.UriSchemeHttp || source.Scheme == Uri.UriSchemeHttps))
            {
                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = DownloadTimeout;
                    // Runs on a pool thread, so blocking here cannot deadlock a UI caller.
                    xml = Task.Run(() => client.GetStringAsync(source)).GetAwaiter().GetResult();
                }
            }
            else
            {
                string path = source != null && source.IsFile ? source.LocalPath : xmlUrl;
                source = new Uri(Path.GetFullPath(path));
                xml = File.ReadAllText(path);
            }

            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            XmlNode item = document.SelectSingleNode("/item");
            if (item == null)
            {
                return null;
            }

            XmlNode versionNode = item.SelectSingleNode("version");
            XmlNode urlNode = item.SelectSingleNode("url");
            Version version;
            if (versionNode == null || urlNode == null || !Version.TryParse(versionNode.InnerText.Trim(), out version))
            {
                return null;
            }

            Uri downloadUri;
            if (!Uri.TryCreate(source, urlNode.InnerText.Trim(), out downloadUri))
            {
                return null;
            }

            UpdateInfo info = new UpdateInfo();
            info.Version = version;
            info.DownloadUrl = downloadUri.IsFile ? downloadUri.LocalPath : downloadUri.AbsoluteUri;
            return info;
        }

        private static void Offer(string appName, Version current, UpdateInfo info, bool forced)
        {
            string title = "Update available";
            if (forced)
            {
                MessageBox.Show(
                    "A required update of " + appName + " is available: version " + info.Version + " (you have " + current + ")." +
                    Environment.NewLine + "Press OK to open the download; the application will close.",
                    title, MessageBoxButton.OK, MessageBoxImage.Warning);
                OpenDownload(info.DownloadUrl);
                // A forced update does not let the outdated version keep running.
                Environment.Exit(0);
                return;
            }

            MessageBoxResult answer = MessageBox.Show(
                "A new version of " + appName + " is available: version " + info.Version + " (you have " + current + ")." +
                Environment.NewLine + "Do you want to open the download now?",
                title, MessageBoxButton.YesNo, MessageBoxImage.Information);
            if (answer == MessageBoxResult.Yes)
            {
                OpenDownload(info.DownloadUrl);
            }
        }

        private static void OpenDownload(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception)
            {
                // Nothing can open the URL; the caller goes on (or, forced, exits) as if the user had declined.
            }
        }

        private sealed class UpdateInfo
        {
            public Version Version { get; set; }

            public string DownloadUrl { get; set; }
        }
    }
}
