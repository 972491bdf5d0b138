/*
 * Opens a signal report window for one CAN message row and fills it with that row's message ID,
 * source bus, frame format and 24 derived byte values, plus a list of signal type names fetched
 * over HTTP. The row number comes from the digits in the clicked button's name. That number picks
 * the source and ID arrays, the data-byte table, the radio-button names and the labels used
 * throughout. The checks run in a fixed order: device connection, row source, message ID, internet
 * access, then vehicle selection. A failed check after the report window opens closes it again and
 * shows a dialog. On success, each byte is taken from the row's table or set to zero depending on
 * one of eight bit radio buttons on this window, and each button governs three bytes.
 */
using AutoUpdaterDotNET;
using CAN_Master.Helpers;
using CAN_Master.Models;
using CAN_Master.Resources;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace CAN_Master
{
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// Signal Report
        /// </summary>
        private async void SignalReport_Clicked(object sender, RoutedEventArgs e)
        {
            // When there is no connection, no report window is created. Only the "Device Not
            // Found" dialog in the final else runs.
            if (_connected)
            {
                // The report window is created and shown before any validation so its progress
                // ring can appear while the request runs. Because of that, every rejection path
                // below must close it again.
                SignalReport signalReport = new SignalReport(this);
                signalReport.Owner = this;
                signalReport.Show();

                // This is awaited before any check. A null result counts as "no vehicle" in the
                // fourth check, alongside empty car or model selections.
                var carData = await SessionHelper.CheckLocalCarData();
                Button bt = (Button)sender;
                // All digits in the button's name are joined in order, so a name whose only digits
                // are 12 yields "12". The same string indexes the source and ID arrays and is
                // later compared as text against "0" to "17" to pick a branch.
                string itemIndex = new string(bt.Name.Where(char.IsDigit).ToArray());

                //Extracting Source
                byte messageSource = CANBUS_MSG_SOURCE[Convert.ToInt32(itemIndex)];
                // The message ID comes from the same row index as the source. Both are read before
                // validation so that zero values can be rejected.
                uint messageId = CANBUS_MSG_IDS[Convert.ToInt32(itemIndex)];

                // The checks stop at the first failure in this order: source, ID, internet,
                // vehicle. Each failure closes the already shown report window before awaiting its
                // dialog, so the user never sees an empty report.
                if (messageSource == 0)
                {
                    signalReport.Close();
                    await DialogManager.ShowMessageAsync(this, "CAN Source!", "CAN Source can not be NONE");
                }
                else if (messageId == 0)
                {
                    signalReport.Close();
                    await DialogManager.ShowMessageAsync(this, "Message ID!", $"Message ID can not be Zero.");
                }
                else if (!IsInternetAvailable())
                {
                    signalReport.Close();
                    await DialogManager.ShowMessageAsync(this, "Internet Disconnected", "Internet is not available. Unable to call the API.");
                }
                else if (carData == null || comboCar.SelectedIndex == -1 || comboCarModel.SelectedIndex == -1)
                {
                    signalReport.Close();
                    await DialogManager.ShowMessageAsync(this, "Vehicle!!!", "Please Select Vehicle First");
                }
                else
                {
                    // Everything from here on runs inside this try, so failures land in the catch,
                    // which closes the report window. These include a missing configuration key,
                    // an HTTP or deserialization error, a radio button that FindName cannot find,
                    // or an index past the end of a list.
                    try
                    {
                        // The bearer token comes from the session user held by this window and is
                        // attached to every request made by the client below.
                        string accessToken = _sessionUser.Token;
                        // Busy state: the ring shows and the three report controls stay disabled
                        // until every field is filled at the end of the success path. On failure
                        // the window is closed rather than re-enabled.
                        signalReport.progressRing.Visibility = Visibility.Visible;
                        signalReport.Cancel0.IsEnabled = false;
                        signalReport.canConnection.IsEnabled = false;
                        signalReport.signalDescription.IsEnabled = false;

                        // Both values come from the application configuration. BaseURL becomes the
                        // client's base address, and SignalTypesURL is the relative path that the
                        // request builds on.
                        string baseUrl = ConfigurationManager.AppSettings.Get("BaseURL").ToString();
                        string signalTypesUrl = ConfigurationManager.AppSettings.Get("SignalTypesURL").ToString();

                        // The client and the response below are declared with using var, so they
                        // are disposed when the try block ends, after the report fields have been
                        // filled.
                        using var httpClient = new HttpClient { BaseAddress = new Uri(baseUrl) };
                        // ServicePointManager.SecurityProtocol is a process-wide setting, so this
                        // assignment affects every later connection made through that stack, not
                        // only this client.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12; // Use TLS 1.2

                        // Set the authorization header with the bearer token
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

                        // The request path is SignalTypesURL followed by the text form of
                        // enAccessMode.Export, resolved against BaseURL.
                        using var response = await httpClient.GetAsync(string.Format("{0}{1}", signalTypesUrl, enAccessMode.Export));
                        // A non-success status throws here and ends in the catch, so the block
                        // below runs only for a success status.
                        response.EnsureSuccessStatusCode();

                        if (response.IsSuccessStatusCode)
                        {
                            // The body is parsed as a SignalType, and only its getSignalTypeNames
                            // list is used. That list becomes the choices of the report's signal
                            // type combo box.
                            var signalTypesResponse = JsonConvert.DeserializeObject<SignalType>(await response.Content.ReadAsStringAsync());
                            // ObservableCollection has no Reverse of its own, so LINQ's Reverse
                            // applies. ItemsSource therefore receives a reversed sequence, not the
                            // collection itself, and the last name in the response is listed
                            // first.
                            var validItems = new ObservableCollection<GetSignalTypeNames>(signalTypesResponse.getSignalTypeNames).Reverse();
                            signalReport.cmbSignalType.ItemsSource = validItems;
                            // These parts build the BTS radio-button names. A bit button is
                            // prefix, row, "B", bit, "I", as in radBts1B5I, and the format button
                            // is prefix, row, "MsgTyS", as in radBts0MsgTyS.
                            string prefix = "radBts";// BTS0 & BTS1
                            string postfix = "MsgTy";
                            string postfix2 = "S";

                            // CMBit rows use their own prefix with a row number shifted down by
                            // two. For example, itemIndex 4 reads radCMBit2B0I to radCMBit2B7I and
                            // radCMBit2MsgTyS.
                            string cMBitPrefix = "radCMBit";//"CMBit
                            string postfixBit = "B";
                            string postfixByte = "I";

                            // Holds the 24 derived bytes under the keys byte0 to byte23, in the
                            // order added. Only one branch below can match itemIndex, so each key
                            // is added once and Add does not meet a duplicate.
                            Dictionary<string, byte> btsValues = new Dictionary<string, byte>();
                            string radBTSRadioButton = string.Empty;
                            RadioButton btsCheckBox;
                            string radCMBitRadioButton = string.Empty;
                            RadioButton cMBitsCheckBox;
                            string canBus = string.Empty;
                            // Holds the table byte for the current position. It is stored only
                            // when that position's bit button is not selected; otherwise zero is
                            // stored.
                            byte maskData;
                            // Starts at 1 and stays 1 when no branch matches. Each branch replaces
                            // it with CANBUS_MSG_SOURCE at the row's own index, which is the same
                            // value as messageSource checked above.
                            int sourceCanBus = 1;

                            // The branches compare the digit string, so at most one runs. A row
                            // outside "0" to "17" leaves btsValues empty, and the first ElementAt
                            // below then throws into the catch.
                            if (itemIndex == "0")
                            {
                                //For BTS0
                                canBus = "BTS 0";
                                // itemCounter is the bit position 0 to 7 inside each group of
                                // eight bytes. It restarts at counter 8 and 16, so the same eight
                                // buttons are read for the Mask, Trigger and Logic bytes.
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    // Example: counter 10 resets nothing, and itemCounter is 2 by
                                    // then. The button radBts0B2I therefore decides byte10, just
                                    // as it decides byte2 and byte18.
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = BTS0_DATA_BYTES[counter];

                                    string radioButtonName = $"{prefix}{itemIndex}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    // A null IsChecked counts as selected, the same as true. Only
                                    // an explicit false passes the table byte through.
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    // A selected button zeroes the byte. With BTS0_DATA_BYTES[3]
                                    // equal to 0x0F, byte3 stores 15 when radBts0B3I is unchecked
                                    // and 0 when it is checked or null.
                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if BTS is in Standard or Extended format.
                                radBTSRadioButton = $"{prefix}{0}{postfix}{postfix2}";
                                btsCheckBox = (RadioButton)FindName(radBTSRadioButton);
                                // The format button checked means STD. Unchecked or null both show
                                // EXT.
                                signalReport.Format.Text = btsCheckBox.IsChecked == true ? "STD" : "EXT";
                                // For row 0 this is CANBUS_MSG_SOURCE[0], the same source already
                                // checked as nonzero, so the lookup list below never receives 0
                                // from this branch.
                                sourceCanBus = CANBUS_MSG_SOURCE[0];
                            }

                            // Row 1 follows the same derivation as row 0 but uses BTS1_DATA_BYTES,
                            // buttons radBts1B0I to radBts1B7I and radBts1MsgTyS, and the label
                            // BTS 1.
                            if (itemIndex == "1")
                            {
                                //For BTS1
                                canBus = "BTS 1";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = BTS1_DATA_BYTES[counter];

                                    string radioButtonName = $"{prefix}{itemIndex}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    // As in row 0, only an explicit false keeps
                                    // BTS1_DATA_BYTES[counter]; true or null stores zero.
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if BTS is in Standard or Extended format.
                                radBTSRadioButton = $"{prefix}{1}{postfix}{postfix2}";
                                btsCheckBox = (RadioButton)FindName(radBTSRadioButton);
                                signalReport.Format.Text = btsCheckBox.IsChecked == true ? "STD" : "EXT";
                                // The source for row 1 comes from CANBUS_MSG_SOURCE[1], the same
                                // entry validated as messageSource.
                                sourceCanBus = CANBUS_MSG_SOURCE[1];
                            }

                            // Rows 2 to 17 are CMBit rows. Row k uses idx k-2, the label CAN k-2,
                            // the table CMBIT(k-2)_DATA_BYTES and CANBUS_MSG_SOURCE[k]. Here k is
                            // 2, so idx is "0".
                            if (itemIndex == "2")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 0";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT0_DATA_BYTES[counter];

                                    // idx replaces the row number in the name, so counter 19 gives
                                    // itemCounter 3 and reads radCMBit0B3I.
                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;
                                    // The same rule as the BTS rows applies: true or null stores
                                    // 0, and false stores CMBIT0_DATA_BYTES[counter].
                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);
                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{0}{postfix}{postfix2}";
                                // The format button number is a literal 0 here, matching idx for
                                // row 2, so radCMBit0MsgTyS decides STD or EXT.
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[2];
                            }

                            // Row 3 uses idx "1", the label CAN 1, the table CMBIT1_DATA_BYTES,
                            // buttons radCMBit1B0I to radCMBit1B7I and source
                            // CANBUS_MSG_SOURCE[3].
                            if (itemIndex == "3")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 1";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT1_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{1}{postfix}{postfix2}";
                                // The literal 1 in the name matches idx, giving radCMBit1MsgTyS
                                // for the STD/EXT choice.
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[3];
                            }

                            // Row 4 uses idx "2", the label CAN 2 and CMBIT2_DATA_BYTES. For
                            // example, counter 13 reads radCMBit2B5I.
                            if (itemIndex == "4")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 2";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT2_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{2}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[4];
                            }

                            // Row 5 uses idx "3", the label CAN 3, CMBIT3_DATA_BYTES and
                            // CANBUS_MSG_SOURCE[5]. Counter 23 reads radCMBit3B7I.
                            if (itemIndex == "5")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 3";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT3_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{3}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[5];
                            }

                            // Row 6 uses idx "4", the label CAN 4 and CMBIT4_DATA_BYTES. Counter 8
                            // resets itemCounter and reads radCMBit4B0I.
                            if (itemIndex == "6")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 4";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT4_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{4}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[6];
                            }

                            // Row 7 uses idx "5", the label CAN 5, CMBIT5_DATA_BYTES and
                            // CANBUS_MSG_SOURCE[7]. Counter 17 reads radCMBit5B1I.
                            if (itemIndex == "7")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 5";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT5_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{5}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[7];
                            }

                            // Row 8 uses idx "6", the label CAN 6 and CMBIT6_DATA_BYTES. Its
                            // format button is radCMBit6MsgTyS.
                            if (itemIndex == "8")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 6";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT6_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{6}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[8];
                            }

                            // Row 9 uses idx "7", the label CAN 7, CMBIT7_DATA_BYTES and
                            // CANBUS_MSG_SOURCE[9]. Counter 4 reads radCMBit7B4I.
                            if (itemIndex == "9")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 7";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT7_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{7}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[9];
                            }

                            // Row 10 is the first two-digit row and uses idx "8", the label CAN 8
                            // and CMBIT8_DATA_BYTES. It matches only the exact text "10".
                            if (itemIndex == "10")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 8";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT8_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{8}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[10];
                            }

                            // Row 11 uses idx "9", the label CAN 9, CMBIT9_DATA_BYTES and
                            // CANBUS_MSG_SOURCE[11]. Counter 22 reads radCMBit9B6I.
                            if (itemIndex == "11")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 9";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT9_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{9}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[11];
                            }

                            // Row 12 uses idx "10", so the names gain a two-digit part, such as
                            // radCMBit10B4I for counter 12. It also uses the label CAN 10 and
                            // CMBIT10_DATA_BYTES.
                            if (itemIndex == "12")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 10";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT10_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{10}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[12];
                            }

                            // Row 13 uses idx "11", the label CAN 11, CMBIT11_DATA_BYTES and
                            // CANBUS_MSG_SOURCE[13]. Its format button is radCMBit11MsgTyS.
                            if (itemIndex == "13")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 11";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT11_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{11}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[13];
                            }

                            // Row 14 uses idx "12", the label CAN 12 and CMBIT12_DATA_BYTES.
                            // Counter 9 reads radCMBit12B1I.
                            if (itemIndex == "14")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 12";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT12_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{12}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[14];
                            }

                            // Row 15 uses idx "13", the label CAN 13, CMBIT13_DATA_BYTES and
                            // CANBUS_MSG_SOURCE[15].
                            if (itemIndex == "15")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 13";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT13_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{13}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[15];
                            }

                            // Row 16 uses idx "14", the label CAN 14 and CMBIT14_DATA_BYTES.
                            // Counter 20 reads radCMBit14B4I.
                            if (itemIndex == "16")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 14";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT14_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{14}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[16];
                            }

                            // Row 17 is the last handled row and uses idx "15", the label CAN 15,
                            // CMBIT15_DATA_BYTES and CANBUS_MSG_SOURCE[17].
                            if (itemIndex == "17")
                            {
                                //For Send CMBits Priority
                                string idx = (Convert.ToInt32(itemIndex) - 2).ToString();

                                canBus = "CAN 15";
                                int itemCounter = 0;
                                for (int counter = 0; counter < 24; counter++)
                                {
                                    if (counter == 8 || counter == 16) itemCounter = 0;

                                    maskData = CMBIT15_DATA_BYTES[counter];

                                    string radioButtonName = $"{cMBitPrefix}{idx}{postfixBit}{itemCounter}{postfixByte}";
                                    var isChecked = ((RadioButton)FindName(radioButtonName)).IsChecked;
                                    bool isSelected = isChecked.HasValue ? isChecked.GetValueOrDefault() : true;

                                    btsValues.Add($"byte{counter}", isSelected == false ? maskData : (byte)0x00);

                                    itemCounter++;
                                }

                                //Check if CMBit is in Standard or Extended format.
                                radCMBitRadioButton = $"{cMBitPrefix}{15}{postfix}{postfix2}";
                                cMBitsCheckBox = (RadioButton)FindName(radCMBitRadioButton);
                                signalReport.Format.Text = cMBitsCheckBox.IsChecked == true ? "STD" : "EXT";
                                sourceCanBus = CANBUS_MSG_SOURCE[17];
                            }

                            // The source byte indexes this list, so 1 shows CAN-V and 2 shows
                            // CAN-D. Zero was rejected earlier, and a value above 2 throws
                            // out-of-range and is handled by the catch.
                            List<string> strSourceCanBus = new List<string> { "none", "CAN-V", "CAN-D" };
                            signalReport.sourceCanBus.Text = strSourceCanBus[sourceCanBus];
                            // Example: row 5 with source 2 gives the tab text "- CAN 3 (CAN-D) ",
                            // trailing space included.
                            signalReport.tabName.Text = $"- {canBus} ({strSourceCanBus[sourceCanBus]}) ";

                            // The ID is shown twice, first in decimal here.
                            signalReport.MessageID.Text = messageId.ToString();
                            // The second copy of the ID is in uppercase hex without a prefix, so
                            // an ID of 291 shows as 123.
                            signalReport.MessageIDHex.Text = messageId.ToString("X");

                            // Entries are read by position in the order they were added. byte0 to
                            // byte7 fill Mask0 to Mask7, each shown as a decimal number from 0 to
                            // 255.
                            signalReport.Mask0.Text = btsValues.ElementAt(0).Value.ToString();
                            signalReport.Mask1.Text = btsValues.ElementAt(1).Value.ToString();
                            signalReport.Mask2.Text = btsValues.ElementAt(2).Value.ToString();
                            signalReport.Mask3.Text = btsValues.ElementAt(3).Value.ToString();
                            signalReport.Mask4.Text = btsValues.ElementAt(4).Value.ToString();
                            signalReport.Mask5.Text = btsValues.ElementAt(5).Value.ToString();
                            signalReport.Mask6.Text = btsValues.ElementAt(6).Value.ToString();
                            signalReport.Mask7.Text = btsValues.ElementAt(7).Value.ToString();

                            // byte8 to byte15 fill the Trigger fields. They come from the row's
                            // table positions 8 to 15 but are gated by the same eight bit buttons
                            // as the masks.
                            signalReport.Trigger0.Text = btsValues.ElementAt(8).Value.ToString();
                            signalReport.Trigger1.Text = btsValues.ElementAt(9).Value.ToString();
                            signalReport.Trigger2.Text = btsValues.ElementAt(10).Value.ToString();
                            signalReport.Trigger3.Text = btsValues.ElementAt(11).Value.ToString();
                            signalReport.Trigger4.Text = btsValues.ElementAt(12).Value.ToString();
                            signalReport.Trigger5.Text = btsValues.ElementAt(13).Value.ToString();
                            signalReport.Trigger6.Text = btsValues.ElementAt(14).Value.ToString();
                            signalReport.Trigger7.Text = btsValues.ElementAt(15).Value.ToString();

                            // byte16 to byte23 fill the Logic fields, again gated by those eight
                            // buttons.
                            signalReport.Logic0.Text = btsValues.ElementAt(16).Value.ToString();
                            signalReport.Logic1.Text = btsValues.ElementAt(17).Value.ToString();
                            signalReport.Logic2.Text = btsValues.ElementAt(18).Value.ToString();
                            signalReport.Logic3.Text = btsValues.ElementAt(19).Value.ToString();
                            signalReport.Logic4.Text = btsValues.ElementAt(20).Value.ToString();
                            signalReport.Logic5.Text = btsValues.ElementAt(21).Value.ToString();
                            signalReport.Logic6.Text = btsValues.ElementAt(22).Value.ToString();
                            signalReport.Logic7.Text = btsValues.ElementAt(23).Value.ToString();

                            // This is reached only after every field is filled. It ends the busy
                            // state set before the request and lets the user act on the report.
                            signalReport.progressRing.Visibility = Visibility.Collapsed;
                            signalReport.Cancel0.IsEnabled = true;
                            signalReport.canConnection.IsEnabled = true;
                            signalReport.signalDescription.IsEnabled = true;
                        }
                    }
                    catch (Exception)
                    {
                        // The exception is discarded. The report window is closed so no
                        // half-filled window stays open, and one generic message covers every
                        // failure in the try.
                        signalReport.Close();
                        await DialogManager.ShowMessageAsync(this, "Error", "something went wrong while fetching deatils");
                    }
                }
            }
            else { await DialogManager.ShowMessageAsync(this, "Device Not Found", "Please Connect Device First"); }
        }
    }
}
