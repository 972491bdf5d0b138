/*
 * Handles the export buttons of message tabs 6, 7 and 8. Each click builds an ExportRequest from
 * that tab's values: its data-byte table, custom checkbox name, standard and extended message-type
 * radio buttons and index numbers. It then passes the request to ExportBytesToConfiguration, which
 * does the export. The radio-button prefix and both separator keys are the same in all three
 * handlers.
 */
using AutoUpdaterDotNET;
using CAN_Master.Models;
using MahApps.Metro.Controls.Dialogs;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace CAN_Master
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// Both CAN message indexes sit two above the tab index, so tab 6 uses 8. The tab 7 and 8
        /// handlers keep the same offset.
        /// </summary>
        private async void btnCMBit6Export_Click(object sender, RoutedEventArgs e)
        {
            /* Export the bit selection of message tab 6 */
            var request = new ExportRequest()
            {
                BitDataBytes = CMBIT6_DATA_BYTES,
                ChkboxName = "cbCM6Msg_custom",
                TabIndex = 6,
                RadioBtnPrefix = "radCMBit",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radCMBit6MsgTyS,
                RadioBtnExtendedMsgType = radCMBit6MsgTyE,
                CanMsgIdIndex = 8,
                CanMsgSourceIndex = 8
            };
            ExportBytesToConfiguration(request);
        }

        /// <summary>
        /// This matches the tab 6 request but uses tab 7's byte table, checkbox name and radio
        /// buttons, with indexes 9 = 7 + 2.
        /// </summary>
        private async void btnCMBit7Export_Click(object sender, RoutedEventArgs e)
        {
            /* Export the bit selection of message tab 7 */
            var request = new ExportRequest()
            {
                BitDataBytes = CMBIT7_DATA_BYTES,
                ChkboxName = "cbCM7Msg_custom",
                TabIndex = 7,
                RadioBtnPrefix = "radCMBit",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radCMBit7MsgTyS,
                RadioBtnExtendedMsgType = radCMBit7MsgTyE,
                CanMsgIdIndex = 9,
                CanMsgSourceIndex = 9
            };
            ExportBytesToConfiguration(request);
        }

        /// <summary>
        /// This is the tab 8 variant, with both indexes at 10 = 8 + 2.
        /// </summary>
        private async void btnCMBit8Export_Click(object sender, RoutedEventArgs e)
        {
            /* Export the bit selection of message tab 8 */
            var request = new ExportRequest()
            {
                BitDataBytes = CMBIT8_DATA_BYTES,
                ChkboxName = "cbCM8Msg_custom",
                TabIndex = 8,
                RadioBtnPrefix = "radCMBit",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radCMBit8MsgTyS,
                RadioBtnExtendedMsgType = radCMBit8MsgTyE,
                CanMsgIdIndex = 10,
                CanMsgSourceIndex = 10
            };
            ExportBytesToConfiguration(request);
        }
    }
}
