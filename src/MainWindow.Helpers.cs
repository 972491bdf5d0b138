/*
 * Helpers convert boxed values to byte or uint with wraparound, list the positions of nonzero
 * bytes in slots 8 to 15 of a byte collection, and read the caller's public IP address from a web
 * service's JSON reply.
 */
#region

using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Serialization;
using AutoUpdaterDotNET;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;
using ProgressBar = System.Windows.Controls.ProgressBar;

#endregion

namespace CAN_Master
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : INotifyPropertyChanged
    {
        /// <summary>
        /// The value is first converted to Int32 and then only its low 8 bits are kept, so 300
        /// becomes 44.
        /// </summary>
        public static byte Convert_ObjtoByte(object obj) { return unchecked((byte)Convert.ToInt32(obj)); }

        /// <summary>
        /// Negative Int32 values wrap, so -1 becomes 4294967295.
        /// </summary>
        public static uint Convert_ObjtoUInt32(object obj) { return unchecked((uint)Convert.ToInt32(obj)); }

        /// <summary>
        /// The collection needs at least 16 items; with [8]=0, [9]=5 and [10]=1, the list starts
        /// with 1 and 2.
        /// </summary>
        public static List<int> ListOfByteNumber(ObservableCollection<byte> collection)
        {
            var temList = new List<int>();
            var index = 8 + 8;
            var i = 0;

            for (var k = 8; k < index; k++)
            {
                if (collection[k] > 0)
                {
                    temList.Add(i);
                }
                // i holds the position relative to index 8, so results run from 0 to 7.
                i = i + 1;
            }

            return temList;
        }

        public static string GetUserIpAddress()
        {
            var ipInfo = new IpInfo();

            try
            {
                var info = new WebClient().DownloadString("https://api.myip.com/");
                ipInfo = JsonConvert.DeserializeObject<IpInfo>(info);
            }
            catch (Exception)
            {
                // After a failed request or parse, the result is the default Ip of a fresh IpInfo.
                ipInfo.Country = null;
            }

            return ipInfo.Ip;
        }
    }
}
