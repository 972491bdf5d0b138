/*
 * Reverts a custom-message row when its check box is cleared, handles window load and close, and
 * declares the slot-indexed collections that hold message IDs, sources and data bytes. Unchecking
 * a row records the slot's current ID, source and format into the input dictionaries, restores the
 * slot from the saved message dictionaries, and then discards those saved entries. Loading
 * restores both baud selections and reports connectivity when a local session exists. Closing
 * sends the baud selections to the USB HID device, reports disconnection, and stores CAN IDs
 * before the window is allowed to close.
 */
using AutoUpdaterDotNET;
using CAN_Master.Helpers;
using CAN_Master.Models;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CAN_Master
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// The row number is every digit in the sender's name joined in order. A name whose only
        /// digit is "3" selects text box "msgCMId_3", radio buttons "radCMBit3MsgTyS" and
        /// "radCMBit3MsgTyE", and slot 5 of the message collections.
        /// </summary>
        async void CustomCM_Unchecked(object sender, RoutedEventArgs e)
        {
            var ID = "msgCMId_";
            var index = new string(((CheckBox)sender).Name.Where(char.IsDigit).ToArray());
            var textName = ID + index;

            TextBox txt1 = (TextBox)this.FindName(textName);

            // read radio button checked
            var rbStandardName = "radCMBit" + index + "MsgTyS";
            var rbExtendedName = "radCMBit" + index + "MsgTyE";

            // FindName returns null when no element has that name. Both buttons must exist,
            // because rbStandard is read for the current format and either button may be checked
            // at the end.
            RadioButton rbStandard = (RadioButton)this.FindName(rbStandardName);
            RadioButton rbExtended = (RadioButton)this.FindName(rbExtendedName);

            // take input value from the dictionary
            var result = messageIdDict.Where(x => x.Key == textName).FirstOrDefault();
            var result1 = messageSourceDict.Where(x => x.Key == textName).FirstOrDefault();
            var result2 = messageFormatDict.Where(x => x.Key == rbStandardName).FirstOrDefault();

            // Slots are offset by two, so row 0 uses entry 2 of CANBUS_MSG_IDS and
            // CANBUS_MSG_SOURCE. Both collections need at least row plus three entries.
            var i = Convert.ToInt32(index) + 2;
            var inputId = CANBUS_MSG_IDS[i];
            var inputSource = CANBUS_MSG_SOURCE[i];
            var inputFormat = rbStandard.IsChecked;

            // Records the slot's current ID under the text box name. If that exact key and value
            // are already present, nothing changes; if the key exists with another value, the
            // value is overwritten; otherwise a new entry is added. Source and format follow the
            // same three-way update below.
            if (!msgIdInputDict.Where(x => x.Key == textName && x.Value == inputId).Any())
            {
                var result3 = msgIdInputDict.Where(x => x.Key == textName && x.Value != inputId).FirstOrDefault();

                if (msgIdInputDict.Where(x => x.Key == textName && x.Value != inputId).Any())
                {
                    msgIdInputDict[result3.Key] = inputId; //avoid unnecessary remove and add function call 
                }
                else
                {
                    msgIdInputDict.Add(textName, inputId);
                }

            }

            if (!msgSourceInputDict.Where(x => x.Key == textName && x.Value == inputSource).Any())
            {
                var result4 = msgSourceInputDict.Where(x => x.Key == textName && x.Value != inputSource).FirstOrDefault();

                if (msgSourceInputDict.Where(x => x.Key == textName && x.Value != inputSource).Any())
                {
                    msgSourceInputDict[result4.Key] = inputSource;
                }
                else
                {
                    msgSourceInputDict.Add(textName, inputSource);
                }

            }

            // Format is keyed by the standard radio button's name and stores whether that button
            // is checked. True therefore means standard and false means extended.
            if (!msgFormatInputDict.Where(x => (x.Key == rbStandardName && x.Value == inputFormat)).Any())
            {
                var result5 = msgFormatInputDict.Where(x => (x.Key == rbStandardName && (x.Value != inputFormat))).FirstOrDefault();

                if (msgFormatInputDict.Where(x => (x.Key == rbStandardName && (x.Value != inputFormat))).Any())
                {
                    msgFormatInputDict[result5.Key] = inputFormat.Value;
                }
                else
                {
                    msgFormatInputDict.Add(rbStandardName, rbStandard.IsChecked.Value);
                }

            }


            // Writes the saved values back into the slot. When no saved entry matched, the default
            // pair's Value is written instead, which is zero.
            CANBUS_MSG_SOURCE[i] = result1.Value;
            CANBUS_MSG_IDS[i] = result.Value;

            // A stored false checks the extended button, a stored true checks the standard one,
            // and a missing entry falls back to standard.
            if (result2.Key != null)
            {
                if (result2.Value == false)
                {
                    if (rbExtended.IsChecked == false)
                    {
                        rbExtended.IsChecked = true;
                    }
                }
                else if (result2.Value == true)
                {
                    if (rbStandard.IsChecked == false)
                    {
                        rbStandard.IsChecked = true;
                    }
                }
            }
            else
            {
                if (rbStandard.IsChecked == false)
                {
                    rbStandard.IsChecked = true;
                }
            }

            // Saved entries are removed only after they have been read back into the slot. A later
            // uncheck of the same row then finds no match unless the entries are added again, and
            // it takes the default path above.
            if (result.Key != null)
            {
                messageIdDict.Remove(result.Key);
            }

            if (result1.Key != null)
            {
                messageSourceDict.Remove(result1.Key);
            }

            if (result2.Key != null)
            {
                messageFormatDict.Remove(result2.Key);
            }
        }

        /// <summary>
        /// Car models are fetched only when an internet connection is detected, but the local
        /// session check runs either way. With a session, car makes are fetched, both baud combo
        /// boxes take the stored indexes (falling back to index 1 when a stored value is null), and
        /// connectivity is reported as true with the session token.
        /// </summary>
        public async void MetroMain_Loaded(Object sender, RoutedEventArgs e)
        {
            if (SystemInformationHelper.CheckInternet())
            {
                await GetCarModels();
            }
            var userSession = await SessionHelper.CheckLocalSession();
            if (userSession != null)
            {
                await GetCarMakes();

                cmbScanBaudCAN0.SelectedIndex = userSession.CanVIndex != null ? userSession.CanVIndex.Value : 1;
                cmbScanBaudCAN1.SelectedIndex = userSession.CanIndex != null ? userSession.CanIndex.Value : 1;
                await ConnectivityStatus(true, userSession.Token);
            }

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Bytes 3 and 4 carry the two baud combo box indexes, cast to byte. Every byte after
            // index 4 stays zero.
            byte[] packet = new byte[64];
            packet[0] = (byte)'$';
            packet[1] = (byte)'0';
            packet[2] = 0x00;
            packet[3] = (byte)cmbScanBaudCAN0.SelectedIndex;
            packet[4] = (byte)cmbScanBaudCAN1.SelectedIndex;
            writeUsbHid(packet);

            // Closing is held cancelled while the blocking calls run and is released only at the
            // end. If any step throws first, Cancel stays true and the window remains open.
            e.Cancel = true;
            if (SystemInformationHelper.CheckInternet())
            {
                // Each async call runs on a thread-pool thread and is waited on from there. Its
                // continuations therefore do not need the UI thread that this handler is blocking.
                var updatedUserSession = Task.Run(() => SessionHelper.CheckLocalSession().GetAwaiter().GetResult()).GetAwaiter().GetResult();
                if (updatedUserSession != null)
                {
                    var actionResult = Task.Run(() =>
                        ConnectivityStatus(false, updatedUserSession.Token).GetAwaiter().GetResult()
                    ).GetAwaiter().GetResult();
                }
            }

            // CAN IDs are stored whether or not a connection or session was found.
            Task.Run(() =>
            {
               StoreCanIDs().GetAwaiter().GetResult();
               return;
            }).GetAwaiter().GetResult();

            e.Cancel = false;
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            this.flyoutSettings.IsOpen = !this.flyoutSettings.IsOpen;
        }

        private void flyoutSettings_ClosingFinished(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// CANBUS_MSG_SOURCE and CANBUS_MSG_IDS are parallel collections indexed by slot.
        /// CustomCM_Unchecked reads and writes both at row plus two.
        /// </summary>
        public ObservableCollection<byte> CANBUS_MSG_SOURCE
        {
            get;
            set;
        }

        public ObservableCollection<UInt32> CANBUS_MSG_IDS
        {
            get;
            set;
        }

        /// <summary>
        /// These auto-properties raise no PropertyChanged, so assigning a new collection goes
        /// unannounced to anything holding the old instance. Changes to a collection's contents are
        /// still reported through ObservableCollection.
        /// </summary>
        public ObservableCollection<byte> BTS0_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> BTS1_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT0_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT1_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT2_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT3_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT4_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT5_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT6_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT7_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT8_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT9_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT10_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT11_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT12_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT13_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT14_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT15_DATA_BYTES
        {
            get;
            set;
        }

        public ObservableCollection<SolidColorBrush> STATUS_BIT_COLOR
        {
            get;
            set;
        }

        /// <summary>
        /// The _COPY members match the element types of the live collections above. MSG_FORMAT_COPY
        /// and CAN_PORT_COPY are the exceptions: they are int-keyed string dictionaries.
        /// </summary>
        public ObservableCollection<byte> CANBUS_MSG_SOURCE_COPY
        {
            get;
            set;
        }

        public ObservableCollection<UInt32> CANBUS_MSG_IDS_COPY
        {
            get;
            set;
        }

        public Dictionary<int, string> MSG_FORMAT_COPY
        {
            get;
            set;
        }

        public Dictionary<int, string> CAN_PORT_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> BTS0_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> BTS1_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT0_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT1_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT2_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT3_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT4_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT5_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT6_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT7_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT8_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT9_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT10_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT11_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT12_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT13_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT14_DATA_BYTES_COPY
        {
            get;
            set;
        }

        public ObservableCollection<byte> CMBIT15_DATA_BYTES_COPY
        {
            get;
            set;
        }

    }
}
