/*
 * Three export handlers, one each for bit pages 9, 10 and 11, give those pages a fresh 24-byte
 * buffer and ask the user to confirm before exporting. On confirmation, each handler builds an
 * ExportRequest that ties its buffer, controls and CAN slot together and passes it to
 * ExportBytesToConfiguration. On any other answer, the handler resets its CAN slot instead: it
 * sets the source from the selector, clears the ID and checks one radio button per bit. Page 9
 * uses slot 11, page 10 uses slot 12 and page 11 uses slot 13.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using Newtonsoft.Json;
using CAN_Master.Models;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.IO.Ports;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace CAN_Master
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// Runs as async void, so the code after the await continues on the UI thread once the
        /// dialog closes.
        /// </summary>
        private async void btnCMBit9Export_Click(object sender, RoutedEventArgs e)
        {

            // The index is read before the dialog opens, so both branches use the selection as it
            // was at the click. With nothing selected, SelectedIndex is -1, which the later byte
            // cast turns into 255.
            int index = RB_CMBit9EX_29S.SelectedIndex;

            // The field is replaced, not cleared, so both branches work on a new 24-element buffer
            // that is all zeros, not on whatever the page held before.
            CMBIT9_DATA_BYTES = new ObservableCollection<byte>();
            for (int i = 0; i < 24; i++) CMBIT9_DATA_BYTES.Add(0);

            var result = await ((MetroWindow)System.Windows.Application.Current.MainWindow).ShowMessageAsync("Export Bits to configuration file", " Are you sure to export bits and bytes to configuration file ?\n");
            if (result == MessageDialogResult.Affirmative)
            {
                // TabIndex is 9, but both CAN indices are 11, because this page's messages sit in
                // slot 11 of CANBUS_MSG_IDS and CANBUS_MSG_SOURCE.
                ExportRequest request = new ExportRequest
                {
                    BitDataBytes = CMBIT9_DATA_BYTES,
                    ChkboxName = "cbCM9Msg_custom",
                    TabIndex = 9,
                    RadioBtnPrefix = "radCMBit",
                    SeparatorKey = "B",
                    SepratorIgnore = "I",
                    RadioBtnStandardMsgType = radCMBit9MsgTyS,
                    RadioBtnExtendedMsgType = radCMBit9MsgTyE,
                    CanMsgIdIndex = 11,
                    CanMsgSourceIndex = 11
                };

                // The call is not awaited, so the handler returns as soon as
                // ExportBytesToConfiguration returns.
                ExportBytesToConfiguration(request);
            }
            else
            {
                // Stores the selected index as this slot's message source.
                CANBUS_MSG_SOURCE[11] = (byte)index;
                // Resets this slot's 32-bit message ID to zero.
                CANBUS_MSG_IDS[11] = 0x00000000;
                // Clear all radio buttons
                for (int bitIdx = 0; bitIdx < 8; bitIdx++)
                {
                    CMBIT9_DATA_BYTES[bitIdx] = 0;
                    CMBIT9_DATA_BYTES[bitIdx + 8] = 0;

                    // The button name is built from the bit and the selector, so it must match the
                    // XAML names exactly. For example, bit 3 with index 1 gives "CM9D0311A3J1s".
                    string bitBtnName = $"CM9D0311A{bitIdx}J{index}s";
                    var btn = FindName(bitBtnName) as RadioButton;
                    // Each bit has its own group of buttons, so checking the named button unchecks
                    // that group's other choices.
                    btn.IsChecked = true;
                }
            }
        }


        /// <summary>
        /// Works the same way as the page 9 handler, but uses the CMBIT10 buffer, its own selector
        /// and CAN slot 12.
        /// </summary>
        private async void btnCMBit10Export_Click(object sender, RoutedEventArgs e)
        {

            int index = RB_CMBit10EX_29S.SelectedIndex;

            CMBIT10_DATA_BYTES = new ObservableCollection<byte>();
            for (int i = 0; i < 24; i++) CMBIT10_DATA_BYTES.Add(0);

            var result = await ((MetroWindow)System.Windows.Application.Current.MainWindow).ShowMessageAsync("Export Bits to configuration file", " Are you sure to export bits and bytes to configuration file ?\n");
            if (result == MessageDialogResult.Affirmative)
            {
                // TabIndex 10 maps to CAN slot 12 for both the ID and the source.
                ExportRequest request = new ExportRequest
                {
                    BitDataBytes = CMBIT10_DATA_BYTES,
                    ChkboxName = "cbCM10Msg_custom",
                    TabIndex = 10,
                    RadioBtnPrefix = "radCMBit",
                    SeparatorKey = "B",
                    SepratorIgnore = "I",
                    RadioBtnStandardMsgType = radCMBit10MsgTyS,
                    RadioBtnExtendedMsgType = radCMBit10MsgTyE,
                    CanMsgIdIndex = 12,
                    CanMsgSourceIndex = 12
                };

                ExportBytesToConfiguration(request);
            }
            else
            {
                CANBUS_MSG_SOURCE[12] = (byte)index;
                CANBUS_MSG_IDS[12] = 0x00000000;
                // ✅ Clear all radio buttons
                for (int bitIdx = 0; bitIdx < 8; bitIdx++)
                {
                    CMBIT10_DATA_BYTES[bitIdx] = 0;
                    CMBIT10_DATA_BYTES[bitIdx + 8] = 0;

                    string bitBtnName = $"CM10D0311A{bitIdx}J{index}s";
                    var btn = FindName(bitBtnName) as RadioButton;
                    btn.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Works the same way as the page 9 handler, but uses the CMBIT11 buffer, its own selector
        /// and CAN slot 13.
        /// </summary>
        private async void btnCMBit11Export_Click(object sender, RoutedEventArgs e)
        {

            int index = RB_CMBit11EX_29S.SelectedIndex;

            CMBIT11_DATA_BYTES = new ObservableCollection<byte>();
            for (int i = 0; i < 24; i++)
                CMBIT11_DATA_BYTES.Add(0);

            var result = await ((MetroWindow)System.Windows.Application.Current.MainWindow).ShowMessageAsync(
                "Export Bits to configuration file",
                " Are you sure to export bits and bytes to configuration file ?\n");

            if (result == MessageDialogResult.Affirmative)
            {
                // TabIndex 11 maps to CAN slot 13, which is the highest slot these three handlers
                // use.
                ExportRequest request = new ExportRequest
                {
                    BitDataBytes = CMBIT11_DATA_BYTES,
                    ChkboxName = "cbCM11Msg_custom",
                    TabIndex = 11,
                    RadioBtnPrefix = "radCMBit",
                    SeparatorKey = "B",
                    SepratorIgnore = "I",
                    RadioBtnStandardMsgType = radCMBit11MsgTyS,
                    RadioBtnExtendedMsgType = radCMBit11MsgTyE,
                    CanMsgIdIndex = 13,
                    CanMsgSourceIndex = 13
                };

                ExportBytesToConfiguration(request);
            }
            else
            {
                // Resets slot 13 with the selected source and a zero message ID.
                CANBUS_MSG_SOURCE[13] = (byte)index;
                CANBUS_MSG_IDS[13] = 0x00000000;
                for (int bitIdx = 0; bitIdx < 8; bitIdx++)
                {
                    CMBIT11_DATA_BYTES[bitIdx] = 0;
                    CMBIT11_DATA_BYTES[bitIdx + 8] = 0;

                    // The selector index is part of the name, so a different selection checks a
                    // different set of buttons. For example, bit 0 with index 2 gives
                    // "CM11D0311A0J2s".
                    string bitBtnName = $"CM11D0311A{bitIdx}J{index}s";
                    var btn = FindName(bitBtnName) as RadioButton;
                    btn.IsChecked = true;
                }
            }
        }

    }
}
