/*
 * Handles the Checked events of the custom-message checkboxes for slots 12, 13 and 14. Each
 * handler awaits a confirmation dialog. Only on an affirmative answer does it select the slot's
 * extended message type radio button and pass an ExportRequest for that slot to
 * ExportBytesToConfiguration. The three handlers differ only in the data array, control names and
 * indexes they put in the request.
 */
using System;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO.Ports;
using System.Windows.Interop;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Security.Policy;
using AutoUpdaterDotNET;
using CAN_Master.Models;

namespace CAN_Master
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {

        /// <summary>
        /// Any result other than Affirmative does nothing, so the checkbox stays checked without
        /// the slot being exported.
        /// </summary>
        private async void chkboxCMMsg12_Checked(object sender, RoutedEventArgs e)
        {
            MessageDialogResult result = await ChkboxIDChangeMesgBox();
            if (result == MessageDialogResult.Affirmative)
            {
                // Setting this raises radCMBit12MsgTyE_Checked if that button was not already
                // checked.
                radCMBit12MsgTyE.IsChecked = true;
                // The CAN ID and source indexes are the tab index plus two: slot 12 uses entry 14,
                // the same entry that radCMBit12MsgTyS_Checked writes in CANBUS_MSG_IDS and
                // CANBUS_MSG_SOURCE.
                var export = new ExportRequest
                {
                    BitDataBytes = CMBIT12_DATA_BYTES,
                    ChkboxName = "cbCM12Msg_custom",
                    TabIndex = 12,
                    RadioBtnPrefix = "radCMBit",
                    SeparatorKey = "B",
                    SepratorIgnore = "I",
                    RadioBtnStandardMsgType = radCMBit12MsgTyS,
                    RadioBtnExtendedMsgType = radCMBit12MsgTyE,
                    CanMsgIdIndex = 14,
                    CanMsgSourceIndex = 14
                };
                ExportBytesToConfiguration(export);
            }
        }
    }

    public partial class MainWindow
    {
        /// <summary>
        /// Same flow as slot 12, with CMBIT13_DATA_BYTES, the slot 13 controls and index 15.
        /// </summary>
        public async void chkboxCMMsg13_Checked(object sender, RoutedEventArgs e)
        {
            MessageDialogResult result = await ChkboxIDChangeMesgBox();
            if (result == MessageDialogResult.Affirmative)
            {
                radCMBit13MsgTyE.IsChecked = true;
                var export = new ExportRequest
                {
                    BitDataBytes = CMBIT13_DATA_BYTES,
                    ChkboxName = "cbCM13Msg_custom",
                    TabIndex = 13,
                    RadioBtnPrefix = "radCMBit",
                    SeparatorKey = "B",
                    SepratorIgnore = "I",
                    RadioBtnStandardMsgType = radCMBit13MsgTyS,
                    RadioBtnExtendedMsgType = radCMBit13MsgTyE,
                    CanMsgIdIndex = 15,
                    CanMsgSourceIndex = 15
                };
                ExportBytesToConfiguration(export);
            }
        }
    }

    public partial class MainWindow
    {
        /// <summary>
        /// Same flow as slot 12, with CMBIT14_DATA_BYTES, the slot 14 controls and index 16.
        /// </summary>
        public async void chkboxCMMsg14_Checked(object sender, RoutedEventArgs e)
        {
            MessageDialogResult result = await ChkboxIDChangeMesgBox();
            if (result == MessageDialogResult.Affirmative)
            {
                radCMBit14MsgTyE.IsChecked = true;
                var export = new ExportRequest
                {
                    BitDataBytes = CMBIT14_DATA_BYTES,
                    ChkboxName = "cbCM14Msg_custom",
                    TabIndex = 14,
                    RadioBtnPrefix = "radCMBit",
                    SeparatorKey = "B",
                    SepratorIgnore = "I",
                    RadioBtnStandardMsgType = radCMBit14MsgTyS,
                    RadioBtnExtendedMsgType = radCMBit14MsgTyE,
                    CanMsgIdIndex = 16,
                    CanMsgSourceIndex = 16
                };
                ExportBytesToConfiguration(export);
            }
        }
    }

}
