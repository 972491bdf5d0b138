/*
 * Event handlers on the main window that reset stored CAN message data and refresh online lookups.
 * ClearBtn_Clicked asks for confirmation and then takes the digits in the clicked button's name as
 * a slot number. It zeroes that slot's entry in CANBUS_MSG_SOURCE and CANBUS_MSG_IDS, then clears
 * all eight bytes of the slot's data array and checks each byte's matching radio button.
 * ClearByteBtn_Clicked does the same for one byte chosen by the button's CommandParameter, with no
 * dialog and no change to the source or ID arrays. Slots 0 and 1 use the BTS arrays and "radBts"
 * buttons, and slots 2 to 17 use CMBIT0 to CMBIT15 with "radCMBit" buttons.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Data;
using AutoUpdaterDotNET;
using System.ComponentModel;

namespace CAN_Master
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// Clears a whole slot once the user confirms. The slot number comes only from the sender's
        /// name, so each clear button's name must contain exactly the digits of its slot.
        /// </summary>
        private async void ClearBtn_Clicked(object sender, RoutedEventArgs e)
        {
            // The inverted colour scheme applies only to this confirmation dialog.
            MetroDialogSettings mySettings = new MetroDialogSettings
            {
                ColorScheme = MetroDialogColorScheme.Inverted
            };
            // The handler waits here for the user's answer. A Negative answer, or any other
            // result, leaves every array and radio button unchanged.
            MessageDialogResult result = await DialogManager.ShowMessageAsync(this.MetroMain, "Clear data.",
                            "Are you sure you want to Clear?",
                            MessageDialogStyle.AffirmativeAndNegative, mySettings);
            if (result == MessageDialogResult.Affirmative)
            {
                // Keeps every digit in the name in order, so "ClearBtn12" gives "12". Digits
                // anywhere else in the name are joined in too. A name with no digits gives "", and
                // Convert.ToInt32 then throws a FormatException before anything is cleared.
                string num = new string(((Button)sender).Name.Where(char.IsDigit).ToArray());
                // These four parts build radio button names of the form prefix + slot + "B" + byte
                // + "I".
                string RadioBtnName = "radBts";
                string RadioCMName = "radCMBit";
                string CANByte = "B";
                string CANId = "I";

                string RadioBtnActive = string.Empty;

                // The slot indexes both arrays directly, so a slot past their length throws here,
                // before any data bytes are cleared.
                CANBUS_MSG_SOURCE[Convert.ToInt32(num)] = 0;
                CANBUS_MSG_IDS[Convert.ToInt32(num)] = 0;

                // The branches compare text, not numbers. A slot above 17 matches none of them, so
                // only its source and ID entries are reset.
                if (num == "0")
                {
                    // One pass for each of the eight byte positions 0 to 7.
                    for (int i = 0; i < 8; i++)
                    {
                        // Each byte position owns three entries spaced eight apart: i, i+8 and
                        // i+16. For i = 7 these are 7, 15 and 23, so the array needs at least 24
                        // entries.
                        BTS0_DATA_BYTES[i] = 0;
                        BTS0_DATA_BYTES[i + 8] = 0;
                        BTS0_DATA_BYTES[i + 8 + 8] = 0;

                        // For slot 0 and byte 3 this gives "radBts0B3I".
                        string name = $"{RadioBtnName}{num}{CANByte}{i}{CANId}";
                        // If no element has that name, FindName returns null, the cast keeps null,
                        // and the IsChecked read on the next line throws.
                        var element = ((RadioButton)FindName(name));
                        // IsChecked is a nullable bool. Only a false value is changed, so a button
                        // in the indeterminate (null) state stays as it is.
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "1")
                {
                    // Slot 1 uses the same layout with BTS1_DATA_BYTES and buttons named
                    // "radBts1B{i}I".
                    for (int i = 0; i < 8; i++)
                    {
                        BTS1_DATA_BYTES[i] = 0;
                        BTS1_DATA_BYTES[i + 8] = 0;
                        BTS1_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioBtnName}{num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "2")
                {
                    // CM slots are numbered from 0 within their own group, so slot 2 becomes "0"
                    // and its buttons are "radCMBit0B{i}I". Every later branch uses the same slot
                    // - 2 mapping.
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT0_DATA_BYTES[i] = 0;
                        CMBIT0_DATA_BYTES[i + 8] = 0;
                        CMBIT0_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "3")
                {
                    // Slot 3 maps to CMBIT1_DATA_BYTES and buttons "radCMBit1B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT1_DATA_BYTES[i] = 0;
                        CMBIT1_DATA_BYTES[i + 8] = 0;
                        CMBIT1_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "4")
                {
                    // Slot 4 maps to CMBIT2_DATA_BYTES and "radCMBit2B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT2_DATA_BYTES[i] = 0;
                        CMBIT2_DATA_BYTES[i + 8] = 0;
                        CMBIT2_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "5")
                {
                    // Slot 5 maps to CMBIT3_DATA_BYTES and "radCMBit3B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT3_DATA_BYTES[i] = 0;
                        CMBIT3_DATA_BYTES[i + 8] = 0;
                        CMBIT3_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "6")
                {
                    // Slot 6 maps to CMBIT4_DATA_BYTES and "radCMBit4B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT4_DATA_BYTES[i] = 0;
                        CMBIT4_DATA_BYTES[i + 8] = 0;
                        CMBIT4_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "7")
                {
                    // Slot 7 maps to CMBIT5_DATA_BYTES and "radCMBit5B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT5_DATA_BYTES[i] = 0;
                        CMBIT5_DATA_BYTES[i + 8] = 0;
                        CMBIT5_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "8")
                {
                    // Slot 8 maps to CMBIT6_DATA_BYTES and "radCMBit6B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT6_DATA_BYTES[i] = 0;
                        CMBIT6_DATA_BYTES[i + 8] = 0;
                        CMBIT6_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "9")
                {
                    // Slot 9 maps to CMBIT7_DATA_BYTES and "radCMBit7B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT7_DATA_BYTES[i] = 0;
                        CMBIT7_DATA_BYTES[i + 8] = 0;
                        CMBIT7_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "10")
                {
                    // Slot 10 becomes "8" and maps to CMBIT8_DATA_BYTES, so its buttons are
                    // "radCMBit8B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT8_DATA_BYTES[i] = 0;
                        CMBIT8_DATA_BYTES[i + 8] = 0;
                        CMBIT8_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "11")
                {
                    // Slot 11 maps to CMBIT9_DATA_BYTES and "radCMBit9B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT9_DATA_BYTES[i] = 0;
                        CMBIT9_DATA_BYTES[i + 8] = 0;
                        CMBIT9_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "12")
                {
                    // Slot 12 maps to CMBIT10_DATA_BYTES and "radCMBit10B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT10_DATA_BYTES[i] = 0;
                        CMBIT10_DATA_BYTES[i + 8] = 0;
                        CMBIT10_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "13")
                {
                    // Slot 13 maps to CMBIT11_DATA_BYTES and "radCMBit11B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT11_DATA_BYTES[i] = 0;
                        CMBIT11_DATA_BYTES[i + 8] = 0;
                        CMBIT11_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "14")
                {
                    // Slot 14 maps to CMBIT12_DATA_BYTES and "radCMBit12B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT12_DATA_BYTES[i] = 0;
                        CMBIT12_DATA_BYTES[i + 8] = 0;
                        CMBIT12_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "15")
                {
                    // Slot 15 maps to CMBIT13_DATA_BYTES and "radCMBit13B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT13_DATA_BYTES[i] = 0;
                        CMBIT13_DATA_BYTES[i + 8] = 0;
                        CMBIT13_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "16")
                {
                    // Slot 16 maps to CMBIT14_DATA_BYTES and "radCMBit14B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT14_DATA_BYTES[i] = 0;
                        CMBIT14_DATA_BYTES[i + 8] = 0;
                        CMBIT14_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
                else if (num == "17")
                {
                    // Slot 17 is the last slot handled and maps to CMBIT15_DATA_BYTES and
                    // "radCMBit15B{i}I".
                    string _num = (Convert.ToInt32(num) - 2).ToString();
                    for (int i = 0; i < 8; i++)
                    {
                        CMBIT15_DATA_BYTES[i] = 0;
                        CMBIT15_DATA_BYTES[i + 8] = 0;
                        CMBIT15_DATA_BYTES[i + 8 + 8] = 0;

                        string name = $"{RadioCMName}{_num}{CANByte}{i}{CANId}";
                        var element = ((RadioButton)FindName(name));
                        if (element.IsChecked == false)
                        {
                            element.IsChecked = true;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Loads car makes and then car models each time the third tab becomes selected while
        /// IsInternetAvailable reports true.
        /// </summary>
        private async void MainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a bubbling routed event, so ComboBox or ListBox changes inside a
            // tab also reach this handler. The check lets only events raised by a TabControl
            // through.
            if (e.Source is TabControl)
            {
                // SelectedIndex is zero-based, so 2 is the third tab. Reselecting that tab runs
                // both fetches again.
                if ((tabConMain.SelectedIndex == 2) && IsInternetAvailable())
                {
                    // The two calls are awaited one after the other, so the model fetch starts
                    // only after the make fetch has finished.
                    await GetCarMakes();
                    await GetCarModels();
                }
            }
        }

        /// <summary>
        /// Clears a single byte position of one slot right away, with no confirmation dialog.
        /// </summary>
        private async void ClearByteBtn_Clicked(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;

            // Same digit extraction as the whole-slot clear. An empty result makes the Substring
            // call below throw ArgumentOutOfRangeException.
            string num = new string(button.Name.Where(char.IsDigit).ToArray());
            // The first digit in the name is dropped and the rest is the slot. For example, digits
            // "312" give slot "12", which is CMBIT10. The byte position does not come from the
            // name; it comes from CommandParameter.
            String prefix = num.Substring(1);
            string RadioBtnName = "radBts";
            string RadioCMName = "radCMBit";
            string CANByte = "B";
            string CANId = "I";

            // Convert.ToInt32 accepts a string such as "3" or a boxed number, and a null parameter
            // gives 0. The value picks the byte position whose three entries are cleared.
            int i = Convert.ToInt32(button.CommandParameter);

            string RadioBtnActive = string.Empty;

            // As in the whole-slot clear, slots are matched as text, and a slot above 17 matches
            // no branch, so nothing is changed.
            if (prefix == "0")
            {
                // The same three entries, spaced eight apart, that the whole-slot clear resets for
                // this byte position. For i = 2 these are 2, 10 and 18.
                BTS0_DATA_BYTES[i] = 0;
                BTS0_DATA_BYTES[i + 8] = 0;
                BTS0_DATA_BYTES[i + 8 + 8] = 0;

                // This builds the same name as the whole-slot clear, so both handlers check the
                // same radio buttons, for example "radBts0B2I".
                string name = $"{RadioBtnName}{prefix}{CANByte}{i}{CANId}";
                // A missing element gives null here, and the IsChecked read then throws after the
                // array entries have already been zeroed.
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "1")
            {
                // Slot 1 works like slot 0, using BTS1_DATA_BYTES.
                BTS1_DATA_BYTES[i] = 0;
                BTS1_DATA_BYTES[i + 8] = 0;
                BTS1_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioBtnName}{prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "2")
            {
                // CM slots drop by 2 to match their button names, so slot "2" becomes "0" and its
                // button is "radCMBit0B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT0_DATA_BYTES[i] = 0;
                CMBIT0_DATA_BYTES[i + 8] = 0;
                CMBIT0_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "3")
            {
                // Slot 3 maps to CMBIT1_DATA_BYTES and "radCMBit1B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT1_DATA_BYTES[i] = 0;
                CMBIT1_DATA_BYTES[i + 8] = 0;
                CMBIT1_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "4")
            {
                // Slot 4 maps to CMBIT2_DATA_BYTES and "radCMBit2B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT2_DATA_BYTES[i] = 0;
                CMBIT2_DATA_BYTES[i + 8] = 0;
                CMBIT2_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "5")
            {
                // Slot 5 maps to CMBIT3_DATA_BYTES and "radCMBit3B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT3_DATA_BYTES[i] = 0;
                CMBIT3_DATA_BYTES[i + 8] = 0;
                CMBIT3_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "6")
            {
                // Slot 6 maps to CMBIT4_DATA_BYTES and "radCMBit4B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT4_DATA_BYTES[i] = 0;
                CMBIT4_DATA_BYTES[i + 8] = 0;
                CMBIT4_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "7")
            {
                // Slot 7 maps to CMBIT5_DATA_BYTES and "radCMBit5B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT5_DATA_BYTES[i] = 0;
                CMBIT5_DATA_BYTES[i + 8] = 0;
                CMBIT5_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "8")
            {
                // Slot 8 maps to CMBIT6_DATA_BYTES and "radCMBit6B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT6_DATA_BYTES[i] = 0;
                CMBIT6_DATA_BYTES[i + 8] = 0;
                CMBIT6_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "9")
            {
                // Slot 9 maps to CMBIT7_DATA_BYTES and "radCMBit7B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT7_DATA_BYTES[i] = 0;
                CMBIT7_DATA_BYTES[i + 8] = 0;
                CMBIT7_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "10")
            {
                // Slot 10 maps to CMBIT8_DATA_BYTES and "radCMBit8B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT8_DATA_BYTES[i] = 0;
                CMBIT8_DATA_BYTES[i + 8] = 0;
                CMBIT8_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "11")
            {
                // Slot 11 maps to CMBIT9_DATA_BYTES and "radCMBit9B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT9_DATA_BYTES[i] = 0;
                CMBIT9_DATA_BYTES[i + 8] = 0;
                CMBIT9_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "12")
            {
                // Slot 12 maps to CMBIT10_DATA_BYTES and "radCMBit10B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT10_DATA_BYTES[i] = 0;
                CMBIT10_DATA_BYTES[i + 8] = 0;
                CMBIT10_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "13")
            {
                // Slot 13 maps to CMBIT11_DATA_BYTES and "radCMBit11B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT11_DATA_BYTES[i] = 0;
                CMBIT11_DATA_BYTES[i + 8] = 0;
                CMBIT11_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "14")
            {
                // Slot 14 maps to CMBIT12_DATA_BYTES and "radCMBit12B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT12_DATA_BYTES[i] = 0;
                CMBIT12_DATA_BYTES[i + 8] = 0;
                CMBIT12_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "15")
            {
                // Slot 15 maps to CMBIT13_DATA_BYTES and "radCMBit13B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT13_DATA_BYTES[i] = 0;
                CMBIT13_DATA_BYTES[i + 8] = 0;
                CMBIT13_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "16")
            {
                // Slot 16 maps to CMBIT14_DATA_BYTES and "radCMBit14B{i}I".
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT14_DATA_BYTES[i] = 0;
                CMBIT14_DATA_BYTES[i + 8] = 0;
                CMBIT14_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
            else if (prefix == "17")
            {
                // Slot 17 maps to CMBIT15_DATA_BYTES and "radCMBit15B{i}I", the last slot handled
                // here.
                string _prefix = (Convert.ToInt32(prefix) - 2).ToString();
                CMBIT15_DATA_BYTES[i] = 0;
                CMBIT15_DATA_BYTES[i + 8] = 0;
                CMBIT15_DATA_BYTES[i + 8 + 8] = 0;

                string name = $"{RadioCMName}{_prefix}{CANByte}{i}{CANId}";
                var element = ((RadioButton)FindName(name));
                if (element.IsChecked == false)
                {
                    element.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Recolours a label linked to a radio button. It calls FindParent to get a Border from the
        /// button and then a StackPanel from that Border. It then calls FindFirstChild to get a
        /// Border inside that StackPanel and a TextBlock inside that Border. If any lookup returns
        /// null, the method returns without changing anything.
        /// </summary>
        private void ChangeTextBlockColor(RadioButton radioButton, Brush color)
        {
            Border parentBorder = FindParent<Border>(radioButton);
            if (parentBorder != null)
            {
                // The search for the StackPanel starts from the Border found first, not from the
                // radio button.
                StackPanel parentStackPanel = FindParent<StackPanel>(parentBorder);
                if (parentStackPanel != null)
                {
                    // The StackPanel is searched again for a Border, which can differ from the one
                    // that holds the radio button.
                    Border childBorder = FindFirstChild<Border>(parentStackPanel);
                    if (childBorder != null)
                    {
                        TextBlock textBlock = FindFirstChild<TextBlock>(childBorder);
                        if (textBlock != null)
                        {
                            // Only Foreground is set. The same Brush instance is assigned as
                            // passed in.
                            textBlock.Foreground = color;
                        }
                    }
                }
            }
        }
    }
}
