/*
 * Handles the standard and extended message type radio buttons for custom message slots 12, 13 and
 * 14. Every handler first awaits the same confirmation dialog. The extended handler exports the
 * slot through an ExportRequest only when the answer is not Affirmative, and on Affirmative it
 * selects the standard button instead. On Affirmative, the standard handler writes a fixed CAN ID
 * and source into the shared CANBUS_MSG_IDS and CANBUS_MSG_SOURCE tables at the slot's index. It
 * then clears the slot's data bytes, resets the slot's per-byte radio buttons, writes two fixed
 * bytes and selects the extended button again.
 */
using System;
using System.Security.Cryptography;
using static CAN_Master.MainWindow;
using System.Windows;
using System.Windows.Controls;
using CAN_Master.Models;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using JToken = Newtonsoft.Json.Linq.JToken;


namespace CAN_Master
{
    public partial class MainWindow
    {
        /// <summary>
        /// The answer works the opposite way from the checkbox handlers: Affirmative switches to
        /// standard and skips the export, and any other result exports the slot as extended.
        /// </summary>
        private async void radCMBit12MsgTyE_Checked(object sender, RoutedEventArgs e)
        {
            MessageDialogResult result = await ChkboxIDChangeMesgBox();
            if (result == MessageDialogResult.Affirmative)
            {
                // Setting this raises radCMBit12MsgTyS_Checked if that button was unchecked, and
                // that handler awaits its own dialog before resetting anything.
                radCMBit12MsgTyS.IsChecked = true;
            }
            else
            {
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
        /// <summary>
        /// Resets slot 12 to fixed values. Entry 14 of the ID and source tables belongs to this
        /// slot and matches CanMsgIdIndex in its ExportRequest.
        /// </summary>
        private async void radCMBit12MsgTyS_Checked(object sender, RoutedEventArgs e)
        {
            MessageDialogResult result = await ChkboxIDChangeMesgBox();
            if (result == MessageDialogResult.Affirmative)
            {
                CANBUS_MSG_IDS[14] = 0x1FEFB9EFu;
                CANBUS_MSG_SOURCE[14] = 0xEF;

                // Each pass clears bytes i and i + 8, so CMBIT12_DATA_BYTES needs at least 16
                // entries. For each byte it also selects the radio button named from
                // radCMBitPrefix, the slot, "B", the byte index and "I"; byte 3 gives the prefix
                // followed by "12B3I". FindName returns null when no element has that name, so all
                // eight names must exist for the cast and set to succeed.
                for (int i = 0; i < 8; i++)
                {
                    CMBIT12_DATA_BYTES[i] = 0x00;
                    CMBIT12_DATA_BYTES[i + 8] = 0x00;
                    string radID = String.Format("{0}{1}{2}{3}{4}", radCMBitPrefix, 12, "B", i, "I");
                    ((RadioButton)this.FindName(radID)).IsChecked = true;

                };
                // These bytes are written after the loop so the clearing cannot overwrite them
                // when CMMsgLength12 - 4 or - 3 is below 16. bitValue picks one of two fixed
                // values for the first byte.
                CMBIT12_DATA_BYTES[CMMsgLength12 - 4] = bitValue ? (byte)0x32 : (byte)0x65;
                CMBIT12_DATA_BYTES[CMMsgLength12 - 3] = 0x0F;
                // Setting this raises radCMBit12MsgTyE_Checked if that button was not already
                // checked, which prompts again before exporting.
                radCMBit12MsgTyE.IsChecked = true;
            }
        }

        private async void radCMBit13MsgTyE_Checked(object sender, RoutedEventArgs e)
        {
            MessageDialogResult result = await ChkboxIDChangeMesgBox();
            if (result == MessageDialogResult.Affirmative)
            {
                radCMBit13MsgTyS.IsChecked = true;
            }
            else
            {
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
        private async void radCMBit13MsgTyS_Checked(object sender, RoutedEventArgs e)
        {
            MessageDialogResult result = await ChkboxIDChangeMesgBox();
            if (result == MessageDialogResult.Affirmative)
            {
                // Slot 13 uses entry 15 with a source of 0, and here bitValue chooses between 0x01
                // and 0 for the first fixed byte.
                CANBUS_MSG_IDS[15] = 0x767;
                CANBUS_MSG_SOURCE[15] = 0;

                for (int i = 0; i < 8; i++)
                {
                    CMBIT13_DATA_BYTES[i] = 0x00;
                    CMBIT13_DATA_BYTES[i + 8] = 0x00;
                    string radID = String.Format("{0}{1}{2}{3}{4}", radCMBitPrefix, 13, "B", i, "I");
                    ((RadioButton)this.FindName(radID)).IsChecked = true;


                }
                CMBIT13_DATA_BYTES[CMMsgLength13 - 4] = bitValue ? (byte)0x01 : (byte)0;
                CMBIT13_DATA_BYTES[CMMsgLength13 - 3] = 0;
                radCMBit13MsgTyE.IsChecked = true;
            }
        }

        private async void radCMBit14MsgTyE_Checked(object sender, RoutedEventArgs e)
        {
            MessageDialogResult result = await ChkboxIDChangeMesgBox();
            if (result == MessageDialogResult.Affirmative)
            {
                radCMBit14MsgTyS.IsChecked = true;
            }
            else
            {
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
        /// <summary>
        /// Slot 14 uses entry 16, and both fixed bytes are constants with no dependence on
        /// bitValue.
        /// </summary>
        private async void radCMBit14MsgTyS_Checked(object sender, RoutedEventArgs e)
        {
            MessageDialogResult result = await ChkboxIDChangeMesgBox();
            if (result == MessageDialogResult.Affirmative)
            {
                CANBUS_MSG_SOURCE[16] = 0x04;
                CANBUS_MSG_IDS[16] = 0x1FFD88CEu;
                for (int i = 0; i < 8; i++)
                {
                    CMBIT14_DATA_BYTES[i] = 0x00;
                    CMBIT14_DATA_BYTES[i + 8] = 0x00;
                    string radID = String.Format("{0}{1}{2}{3}{4}", radCMBitPrefix, 14, "B", i, "I");
                    ((RadioButton)this.FindName(radID)).IsChecked = true;
                }

                CMBIT14_DATA_BYTES[CMMsgLength14 - 4] = 0x01;
                CMBIT14_DATA_BYTES[CMMsgLength14 - 3] = 0x8d;
                radCMBit14MsgTyE.IsChecked = true;
            }
        }
    }

}
