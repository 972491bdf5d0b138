/*
 * Handles the button that saves the tab-15 data-byte radio selections and, after a confirm dialog,
 * resets that tab to defaults. ExportBytesToConfiguration is called first with a request
 * describing the tab's control names and array slots. If the custom checkbox is ticked and the
 * user confirms, the handler writes default ID and source values to slot 17 of CANBUS_MSG_IDS and
 * CANBUS_MSG_SOURCE. It then zeroes CMBIT15_DATA_BYTES, rechecks the default radio buttons and
 * sets byte 17. All three arrays are window-level state shared with the rest of the class.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using MahApps.Metro;
using System.Net.Http;
using System.Security;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using CAN_Master.Models;
using CAN_Master.Common;
using AutoUpdaterDotNET;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.CompilerServices;

namespace CAN_Master
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {
        #region Button Click - CM Bit - Read CAN Receiver With Header With DLC Check Documentation/Content

        /// <summary>
        /// Method to read CAN receiver with header with DLC check documentation/content
        /// </summary>
        /// <param name="sender">Object sending request</param>
        /// <param name="e">Button click event</param>
        private async void btnCM15MessageContent_Clicked(object sender, RoutedEventArgs e)
        {
            // Export and apply data bytes
            var exportRequest = new ExportRequest
            {
                BitDataBytes = CMBIT15_DATA_BYTES,
                ChkboxName = "cbCM15Msg_custom",
                TabIndex = 15,
                RadioBtnPrefix = "radCMBit",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radCMBit15MsgTyS, // "7FF",
                RadioBtnExtendedMsgType = radCMBit15MsgTyE, // "18FF2501",
                CanMsgIdIndex = 17,
                CanMsgSourceIndex = 17
            };
            // Export runs before the checkbox test, so the current selections are saved whether or
            // not the reset follows. The same request object is read again below for the
            // control-name parts and BitValue.
            ExportBytesToConfiguration(exportRequest);

            // Check if bit configured
            if ((bool)cbCM15Msg_custom.IsChecked)
            {
                // Display dialog box
                var dialogInformation = await this.ShowMessageAsync(
                                                    CompanyConstants.PromptCompanyNameApplicationName,
                                                    TextConstants.DialogBoxChangeMessageContent +
                                                    TextConstants.DialogBoxMessageContentPleaseReview,
                                                    MessageDialogStyle.AffirmativeAndNegative);

                // Any result other than Affirmative leaves the arrays and controls as the export
                // left them.
                if (dialogInformation == MessageDialogResult.Affirmative)
                {
                    // Set CCP/XCP Message ID/Source
                    var idToSet = TextConstants.DefaultIdExtended;
                    var sourceToSet = TextConstants.DefaultIdSource;
                    // Slot 17 matches CanMsgIdIndex and CanMsgSourceIndex in the request, so the
                    // reset overwrites the entry the export targeted.
                    CANBUS_MSG_SOURCE[17] = sourceToSet;
                    CANBUS_MSG_IDS[17] = idToSet;

                    // Clear all byte settings
                    for (int i = 0; i < TextConstants.DataBytesCount; i++)
                    {
                        // Set to default value
                        CMBIT15_DATA_BYTES[i] = 0;
                        // Each pass clears two slots, i and i + 8, so one loop covers the first
                        // half of the array and the half offset by eight.
                        CMBIT15_DATA_BYTES[i + 8] = 0;

                        // Set controls accordingly
                        var controlName = string.Format("{0}{1}{2}{3}{4}",
                                                        exportRequest.RadioBtnPrefix,
                                                        exportRequest.TabIndex,
                                                        exportRequest.SeparatorKey,
                                                        i,
                                                        TextConstants.RadioBtnDefaultBitValue);
                        // The name is built from prefix, tab, separator, bit index and default
                        // value. For bit 3 this gives "radCMBit15B3" followed by
                        // RadioBtnDefaultBitValue. FindName searches the window's name scope.
                        var radioControl = (RadioButton)FindName(controlName);
                        // FindName returns null when no element has that name, so such bits are
                        // skipped. A match that is not a RadioButton would make the cast above
                        // throw.
                        if (radioControl != null)
                            radioControl.IsChecked = true;
                    }

                    // Set value for bit
                    CMBIT15_DATA_BYTES[17] = (byte)
                        (exportRequest.BitValue == TextConstants.RadioBtnOneBitValue ?
                                                    TextConstants.OneBitValue : TextConstants.ZeroBitValue);
                    // Byte 17 gets OneBitValue only when BitValue equals RadioBtnOneBitValue, and
                    // ZeroBitValue otherwise. The radio button is checked regardless of which
                    // value was written.
                    radCM15SetByte6Bit1.IsChecked = true;
                }
            }
        }

        #endregion Button Click - CM Bit - Read CAN Receiver With Header With DLC Check Documentation/Content
    }
}
