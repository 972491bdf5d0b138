/*
 * Copies the main window's current settings into eProfile once the user has picked a file name.
 * Every value goes through an eProfile.SetValue call that takes a section name, a key and a value.
 * Button_SaveProfile_Clicked runs on the UI thread and writes, in order, a header section, general
 * CAN settings, the BTS0 and BTS1 sections, sixteen CM_Position sections, the custom-message flags
 * and, when local car data exists, vehicle settings. A progress dialog kept in the
 * profileController field is advanced between groups. Any exception closes that dialog and shows
 * the exception message instead.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Diagnostics;
using MahApps.Metro.Controls.Dialogs;
using CAN_Master.Helpers;
using CAN_Master.Models;
using System.IO.Ports;
using System.ComponentModel;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Newtonsoft.Json;
using MahApps.Metro.Controls;
using System.Reflection;
using System.Timers;
using AutoUpdaterDotNET;

namespace CAN_Master
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {
         /// <summary>
         /// Click handler for the save-profile button. It is async void because WPF event handlers
         /// must return void. Each await resumes on the UI thread, so all control reads and
         /// SetValue calls below stay on that thread. The work is fully serial: file dialog,
         /// progress dialog, then the sections in a fixed order with short delays between groups.
         /// Nothing is returned. The caller learns the outcome only from the dialogs shown, so any
         /// exception from inside the try has to be handled here.
         /// </summary>
         private async void Button_SaveProfile_Clicked(object sender, RoutedEventArgs e)
        {
            // Configure save file dialog box
            Microsoft.Win32.SaveFileDialog saveDialog = new Microsoft.Win32.SaveFileDialog();
            // The filter string alternates description and pattern separated by pipes, giving two
            // entries. The .cmf entry comes first, so it is the filter selected when the dialog
            // opens.
            saveDialog.Filter = "CAN Master Profiles|*.cmf|All files|*.*";
            // Pre-fills the name box. After a confirmed dialog, FileName holds the full path the
            // user chose rather than this bare name, and that full path is what gets assigned to
            // eProfile.Name below.
            saveDialog.FileName = "profile.cmf"; // Default file name
            // Show save file dialog box
            bool? dialogResult = saveDialog.ShowDialog();

            // Process save file dialog box results
            if (dialogResult == true)
            {
                // Turning off both animations makes the progress dialog appear and disappear at
                // once. ShowProgressAsync and CloseAsync then do not wait for a transition before
                // returning.
                var mySettings = new MetroDialogSettings()
                {
                    AnimateShow = false,
                    AnimateHide = false,
                };

                // Stored in the profileController field rather than a local variable. The catch
                // block reads the same field to decide whether a dialog is still open. Setting it
                // to null after each close marks that no dialog needs closing. The dialog is modal
                // inside this window, so the user cannot change the controls being read while the
                // save runs.
                profileController = await DialogManager.ShowProgressAsync(this, "Saving Profile", "Please wait while the settings are being saved in to the profile.", settings: mySettings);
                // Starts the bar in indeterminate mode, so it only shows activity until the first
                // SetProgress call below gives it a real value.
                profileController.SetIndeterminate();
                // Minimum and Maximum are set before any SetProgress call. This makes the values
                // 20, 50, 80 and 100 passed later read as percentages of the bar.
                profileController.Minimum = 0;
                profileController.Maximum = 100.0;
                // Every Task.Delay in this method yields the UI thread briefly. The progress
                // dialog can only repaint while the thread is free, and the SetValue calls in
                // between run synchronously, so without these awaits the bar would not visibly
                // move between steps.
                await Task.Delay(100);
                // The first checkpoint, set before any value is written. The later checkpoints
                // come after CM_Position_8 (50), after CM_Position_13 (80) and at the end (100).
                profileController.SetProgress(20);
                // Everything that reads controls, arrays or local car data sits inside this try. A
                // missing control, a failed cast or an out-of-range array index all end in the
                // catch block below rather than escaping the async void handler.
                try
                {
                    // The BTS custom checkboxes are looked up by name later. Each name is this
                    // prefix, then the BTS index, then the postfix. For example, index 1 gives
                    // cbBts1Msg_custom.
                    var mBtsCheckbox = "cbBts";
                    var mBtsCheckboxPostFix = "Msg_custom";

                    // Same naming scheme for the sixteen CM checkboxes: prefix, a zero-based
                    // index, then the postfix. For example, index 15 gives cbCM15Msg_custom.
                    var mCMCheckboxPrefix = "cbCM";
                    var mCMCheckboxPostFix = "Msg_custom";
                    

                    {
                        // Get user input
                        eProfile.Name = saveDialog.FileName;
                        // The CAN_Master_Profile section is written first and records when and
                        // with what the profile was made. The timestamp uses a four-digit year,
                        // month and day joined by dashes, then the time on a 24-hour clock to the
                        // minute, with no seconds or time zone.
                        eProfile.SetValue("CAN_Master_Profile", "DATE", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                        // The firmware text is copied exactly as the text box shows it, without
                        // parsing or validation. An empty box stores an empty string.
                        eProfile.SetValue("CAN_Master_Profile", "FIRMWARE", tbFirmware.Text);
                        // Version.ToString(3) keeps the major, minor and build parts of the
                        // running assembly's version and drops the revision. It throws if the
                        // version has fewer than three parts defined, which would land in the
                        // catch block.
                        eProfile.SetValue("CAN_Master_Profile", "GUI_VER", Assembly.GetExecutingAssembly().GetName().Version.ToString(3));

                        // Stores the combo box position, not the baud text. A loader must map the
                        // index back through the same list order. With nothing selected,
                        // SelectedIndex is -1 and that is what gets stored.
                        eProfile.SetValue("General_Settings", "Can_0_Baud", cmbBaudCAN0.SelectedIndex);
                        // Toggle and checkbox states are flattened to integers. Only an explicit
                        // true becomes 1; false and an indeterminate null both become 0, so a null
                        // state cannot be told apart from false afterwards.
                        eProfile.SetValue("General_Settings", "Can_0_OutputPower", tglEnCanvPwr.IsChecked == true ? 1 : 0);
                        // Same 1/0 mapping as the line above, applied to the automatic power-down
                        // checkbox.
                        eProfile.SetValue("General_Settings", "Can_0_AutoPowerDown", cbCMCanvPwrDown.IsChecked == true ? 1 : 0);
                        // The numeric control's Value is passed on as it is, with no conversion to
                        // an integer and no range check here. If the box holds no number, whatever
                        // empty value the control reports is what is stored.
                        eProfile.SetValue("General_Settings", "Can_0_AutoPowerDown_Timer", nudPwrInactTimer.Value);
                        // The two wake-up options are stored as separate 1/0 keys, so a loader has
                        // to restore each checkbox on its own.
                        eProfile.SetValue("General_Settings", "Can_0_WakeUp_DRB", cbCMCanvWakeupDRB.IsChecked == true ? 1 : 0);
                        eProfile.SetValue("General_Settings", "Can_0_WakeUp_DRB_onMsg", cbCMCanvWakeupOnRegMsg.IsChecked == true ? 1 : 0);
                        // The second CAN channel's baud is stored as a list index too, so its
                        // combo must keep the same item order as when the profile was saved.
                        eProfile.SetValue("General_Settings", "Can_1_Baud", cmbBaudCAN1.SelectedIndex);
                        // The three sleep and wake-up request options for the second channel each
                        // become an independent 1/0 key in General_Settings.
                        eProfile.SetValue("General_Settings", "Can_1_Accept_Sleep_Call", cbDRBAcceptSleepReq.IsChecked == true ? 1 : 0);
                        eProfile.SetValue("General_Settings", "Can_1_Accept_WakeUp_Call", cbDRBAcceptWakepReq.IsChecked == true ? 1 : 0);
                        eProfile.SetValue("General_Settings", "Can_1_Send_Sleep_Call", cbDRBSendSleepReq.IsChecked == true ? 1 : 0);


                        //BOOT-UP MSG ( BTS 0 )
                        eProfile.SetValue("BTS0", "Source", CANBUS_MSG_SOURCE[0]);
                        // Message sources and IDs for all eighteen message slots live in shared
                        // arrays. BTS0 uses index 0 and BTS1 uses index 1. The CM_Position
                        // sections use index position + 1, so CM_Position_1 reads index 2 and
                        // CM_Position_16 reads index 17.
                        eProfile.SetValue("BTS0", "Message_ID", CANBUS_MSG_IDS[0]);
                        // The frame format is derived from one radio button only. If it is checked
                        // the section gets STD; if it is unchecked or indeterminate it gets EXT.
                        // The other radio button in the pair is never read.
                        eProfile.SetValue("BTS0", "Format", radBts0MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("BTS0", "Byte_0_Mask", BTS0_DATA_BYTES[0]);
                        // Each *_DATA_BYTES array holds 24 entries in three blocks of eight:
                        // entries 0 to 7 are the masks for data bytes 0 to 7, 8 to 15 are the
                        // triggers, and 16 to 23 are the logic functions. Only the array name and
                        // the section name change from one message block to the next.
                        eProfile.SetValue("BTS0", "Byte_1_Mask", BTS0_DATA_BYTES[1]);
                        eProfile.SetValue("BTS0", "Byte_2_Mask", BTS0_DATA_BYTES[2]);
                        eProfile.SetValue("BTS0", "Byte_3_Mask", BTS0_DATA_BYTES[3]);
                        eProfile.SetValue("BTS0", "Byte_4_Mask", BTS0_DATA_BYTES[4]);
                        eProfile.SetValue("BTS0", "Byte_5_Mask", BTS0_DATA_BYTES[5]);
                        eProfile.SetValue("BTS0", "Byte_6_Mask", BTS0_DATA_BYTES[6]);
                        eProfile.SetValue("BTS0", "Byte_7_Mask", BTS0_DATA_BYTES[7]);
                        // Trigger for data byte n is read from index n + 8. Tracing
                        // Byte_3_Trigger: 3 + 8 = 11, matching BTS0_DATA_BYTES[11] three lines
                        // further down.
                        eProfile.SetValue("BTS0", "Byte_0_Trigger", BTS0_DATA_BYTES[8]);
                        eProfile.SetValue("BTS0", "Byte_1_Trigger", BTS0_DATA_BYTES[9]);
                        eProfile.SetValue("BTS0", "Byte_2_Trigger", BTS0_DATA_BYTES[10]);
                        eProfile.SetValue("BTS0", "Byte_3_Trigger", BTS0_DATA_BYTES[11]);
                        eProfile.SetValue("BTS0", "Byte_4_Trigger", BTS0_DATA_BYTES[12]);
                        eProfile.SetValue("BTS0", "Byte_5_Trigger", BTS0_DATA_BYTES[13]);
                        eProfile.SetValue("BTS0", "Byte_6_Trigger", BTS0_DATA_BYTES[14]);
                        eProfile.SetValue("BTS0", "Byte_7_Trigger", BTS0_DATA_BYTES[15]);
                        // Logic function for data byte n is read from index n + 16. Tracing
                        // Byte_5_LogicFunction: 5 + 16 = 21, matching BTS0_DATA_BYTES[21]. An
                        // array shorter than 24 entries would throw here and end in the catch
                        // block.
                        eProfile.SetValue("BTS0", "Byte_0_LogicFunction", BTS0_DATA_BYTES[16]);
                        eProfile.SetValue("BTS0", "Byte_1_LogicFunction", BTS0_DATA_BYTES[17]);
                        eProfile.SetValue("BTS0", "Byte_2_LogicFunction", BTS0_DATA_BYTES[18]);
                        eProfile.SetValue("BTS0", "Byte_3_LogicFunction", BTS0_DATA_BYTES[19]);
                        eProfile.SetValue("BTS0", "Byte_4_LogicFunction", BTS0_DATA_BYTES[20]);
                        eProfile.SetValue("BTS0", "Byte_5_LogicFunction", BTS0_DATA_BYTES[21]);
                        eProfile.SetValue("BTS0", "Byte_6_LogicFunction", BTS0_DATA_BYTES[22]);
                        eProfile.SetValue("BTS0", "Byte_7_LogicFunction", BTS0_DATA_BYTES[23]);

                        //SETTINGS MSG ( BTS 1 )
                        eProfile.SetValue("BTS1", "Source", CANBUS_MSG_SOURCE[1]);
                        // BTS1 reads slot 1 of the shared source and ID arrays, immediately after
                        // BTS0's slot 0.
                        eProfile.SetValue("BTS1", "Message_ID", CANBUS_MSG_IDS[1]);
                        // Same STD/EXT rule as BTS0, read from the BTS1 radio button.
                        eProfile.SetValue("BTS1", "Format", radBts1MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("BTS1", "Byte_0_Mask", BTS1_DATA_BYTES[0]);
                        // Mask entries 0 to 7 of BTS1_DATA_BYTES, with the same 24-entry layout as
                        // BTS0.
                        eProfile.SetValue("BTS1", "Byte_1_Mask", BTS1_DATA_BYTES[1]);
                        eProfile.SetValue("BTS1", "Byte_2_Mask", BTS1_DATA_BYTES[2]);
                        eProfile.SetValue("BTS1", "Byte_3_Mask", BTS1_DATA_BYTES[3]);
                        eProfile.SetValue("BTS1", "Byte_4_Mask", BTS1_DATA_BYTES[4]);
                        eProfile.SetValue("BTS1", "Byte_5_Mask", BTS1_DATA_BYTES[5]);
                        eProfile.SetValue("BTS1", "Byte_6_Mask", BTS1_DATA_BYTES[6]);
                        eProfile.SetValue("BTS1", "Byte_7_Mask", BTS1_DATA_BYTES[7]);
                        // Trigger keys for BTS1 use entries 8 to 15. Byte_0_Trigger reads 0 + 8 =
                        // 8.
                        eProfile.SetValue("BTS1", "Byte_0_Trigger", BTS1_DATA_BYTES[8]);
                        eProfile.SetValue("BTS1", "Byte_1_Trigger", BTS1_DATA_BYTES[9]);
                        eProfile.SetValue("BTS1", "Byte_2_Trigger", BTS1_DATA_BYTES[10]);
                        eProfile.SetValue("BTS1", "Byte_3_Trigger", BTS1_DATA_BYTES[11]);
                        eProfile.SetValue("BTS1", "Byte_4_Trigger", BTS1_DATA_BYTES[12]);
                        eProfile.SetValue("BTS1", "Byte_5_Trigger", BTS1_DATA_BYTES[13]);
                        eProfile.SetValue("BTS1", "Byte_6_Trigger", BTS1_DATA_BYTES[14]);
                        eProfile.SetValue("BTS1", "Byte_7_Trigger", BTS1_DATA_BYTES[15]);
                        // Logic function keys for BTS1 use entries 16 to 23. Byte_7_LogicFunction
                        // reads 7 + 16 = 23, the last entry.
                        eProfile.SetValue("BTS1", "Byte_0_LogicFunction", BTS1_DATA_BYTES[16]);
                        eProfile.SetValue("BTS1", "Byte_1_LogicFunction", BTS1_DATA_BYTES[17]);
                        eProfile.SetValue("BTS1", "Byte_2_LogicFunction", BTS1_DATA_BYTES[18]);
                        eProfile.SetValue("BTS1", "Byte_3_LogicFunction", BTS1_DATA_BYTES[19]);
                        eProfile.SetValue("BTS1", "Byte_4_LogicFunction", BTS1_DATA_BYTES[20]);
                        eProfile.SetValue("BTS1", "Byte_5_LogicFunction", BTS1_DATA_BYTES[21]);
                        eProfile.SetValue("BTS1", "Byte_6_LogicFunction", BTS1_DATA_BYTES[22]);
                        eProfile.SetValue("BTS1", "Byte_7_LogicFunction", BTS1_DATA_BYTES[23]);

                        //CUSTOM MSGs BTS 0 / 1
                        for (var i = 0; i < 2; i++)
                        {
                            // Builds the checkbox name for the current BTS index. Pass i = 0
                            // produces cbBts0Msg_custom, which pairs with section BTS0 on the next
                            // SetValue.
                            string controlName = string.Format("{0}{1}{2}", mBtsCheckbox, i, mBtsCheckboxPostFix);
                            //find if the item exists
                            CheckBox item = (CheckBox)this.FindName(controlName);
                            // Adds a Custom key to the BTS0 or BTS1 section that was already
                            // filled above. IsChecked is a nullable bool and is stored as it is,
                            // not mapped to 1/0 like the general settings. If FindName returns
                            // null, reading IsChecked throws; if the named element is not a
                            // CheckBox, the cast throws. Either way control goes to the catch
                            // block.
                            eProfile.SetValue(string.Format("BTS{0}", i), "Custom", item.IsChecked);
                        }

                        //CM MSG 0
                        eProfile.SetValue("CM_Position_1", "Source", CANBUS_MSG_SOURCE[2]);
                        // First CM section. Section numbers start at 1 while the shared arrays,
                        // radio buttons and data arrays start at 0, so CM_Position_1 reads source
                        // and ID slot 2, radCMBit0MsgTyS and CMBIT0_DATA_BYTES.
                        eProfile.SetValue("CM_Position_1", "Message_ID", CANBUS_MSG_IDS[2]);
                        // STD only when radCMBit0MsgTyS is explicitly checked; otherwise EXT.
                        eProfile.SetValue("CM_Position_1", "Format", radCMBit0MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_1", "Byte_0_Mask", CMBIT0_DATA_BYTES[0]);
                        // For CM_Position_1 the calls go through all masks, then all triggers,
                        // then all logic functions, the same order as the BTS blocks.
                        eProfile.SetValue("CM_Position_1", "Byte_1_Mask", CMBIT0_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_1", "Byte_2_Mask", CMBIT0_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_1", "Byte_3_Mask", CMBIT0_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_1", "Byte_4_Mask", CMBIT0_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_1", "Byte_5_Mask", CMBIT0_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_1", "Byte_6_Mask", CMBIT0_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_1", "Byte_7_Mask", CMBIT0_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_1", "Byte_0_Trigger", CMBIT0_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_1", "Byte_1_Trigger", CMBIT0_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_1", "Byte_2_Trigger", CMBIT0_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_1", "Byte_3_Trigger", CMBIT0_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_1", "Byte_4_Trigger", CMBIT0_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_1", "Byte_5_Trigger", CMBIT0_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_1", "Byte_6_Trigger", CMBIT0_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_1", "Byte_7_Trigger", CMBIT0_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_1", "Byte_0_LogicFunction", CMBIT0_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_1", "Byte_1_LogicFunction", CMBIT0_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_1", "Byte_2_LogicFunction", CMBIT0_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_1", "Byte_3_LogicFunction", CMBIT0_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_1", "Byte_4_LogicFunction", CMBIT0_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_1", "Byte_5_LogicFunction", CMBIT0_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_1", "Byte_6_LogicFunction", CMBIT0_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_1", "Byte_7_LogicFunction", CMBIT0_DATA_BYTES[23]);

                        //CM MSG 1
                        eProfile.SetValue("CM_Position_2", "Source", CANBUS_MSG_SOURCE[3]);
                        // CM_Position_2 reads slot 3 of the source and ID arrays, following the
                        // position + 1 rule.
                        eProfile.SetValue("CM_Position_2", "Message_ID", CANBUS_MSG_IDS[3]);
                        eProfile.SetValue("CM_Position_2", "Format", radCMBit1MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_2", "Byte_0_Mask", CMBIT1_DATA_BYTES[0]);
                        // From CM_Position_2 onward, each byte's mask and trigger are set in
                        // alternating calls. The index mapping is unchanged: mask at n, trigger at
                        // n + 8. For example, Byte_0_Trigger reads entry 8.
                        eProfile.SetValue("CM_Position_2", "Byte_0_Trigger", CMBIT1_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_2", "Byte_1_Mask", CMBIT1_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_2", "Byte_1_Trigger", CMBIT1_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_2", "Byte_2_Mask", CMBIT1_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_2", "Byte_2_Trigger", CMBIT1_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_2", "Byte_3_Mask", CMBIT1_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_2", "Byte_3_Trigger", CMBIT1_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_2", "Byte_4_Mask", CMBIT1_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_2", "Byte_4_Trigger", CMBIT1_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_2", "Byte_5_Mask", CMBIT1_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_2", "Byte_5_Trigger", CMBIT1_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_2", "Byte_6_Mask", CMBIT1_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_2", "Byte_6_Trigger", CMBIT1_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_2", "Byte_7_Mask", CMBIT1_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_2", "Byte_7_Trigger", CMBIT1_DATA_BYTES[15]);
                        // The logic functions for CM_Position_2 still follow the mask and trigger
                        // calls, at entries 16 to 23.
                        eProfile.SetValue("CM_Position_2", "Byte_0_LogicFunction", CMBIT1_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_2", "Byte_1_LogicFunction", CMBIT1_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_2", "Byte_2_LogicFunction", CMBIT1_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_2", "Byte_3_LogicFunction", CMBIT1_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_2", "Byte_4_LogicFunction", CMBIT1_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_2", "Byte_5_LogicFunction", CMBIT1_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_2", "Byte_6_LogicFunction", CMBIT1_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_2", "Byte_7_LogicFunction", CMBIT1_DATA_BYTES[23]);

                        //CM MSG 2
                        eProfile.SetValue("CM_Position_3", "Source", CANBUS_MSG_SOURCE[4]);
                        // CM_Position_3 reads source and ID slot 4, radCMBit2MsgTyS and
                        // CMBIT2_DATA_BYTES. The array and control number is always the section
                        // number minus one.
                        eProfile.SetValue("CM_Position_3", "Message_ID", CANBUS_MSG_IDS[4]);
                        eProfile.SetValue("CM_Position_3", "Format", radCMBit2MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_3", "Byte_0_Mask", CMBIT2_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_3", "Byte_0_Trigger", CMBIT2_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_3", "Byte_1_Mask", CMBIT2_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_3", "Byte_1_Trigger", CMBIT2_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_3", "Byte_2_Mask", CMBIT2_DATA_BYTES[2]);
                        // Byte_2_Trigger reads 2 + 8 = 10, matching CMBIT2_DATA_BYTES[10].
                        eProfile.SetValue("CM_Position_3", "Byte_2_Trigger", CMBIT2_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_3", "Byte_3_Mask", CMBIT2_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_3", "Byte_3_Trigger", CMBIT2_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_3", "Byte_4_Mask", CMBIT2_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_3", "Byte_4_Trigger", CMBIT2_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_3", "Byte_5_Mask", CMBIT2_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_3", "Byte_5_Trigger", CMBIT2_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_3", "Byte_6_Mask", CMBIT2_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_3", "Byte_6_Trigger", CMBIT2_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_3", "Byte_7_Mask", CMBIT2_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_3", "Byte_7_Trigger", CMBIT2_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_3", "Byte_0_LogicFunction", CMBIT2_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_3", "Byte_1_LogicFunction", CMBIT2_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_3", "Byte_2_LogicFunction", CMBIT2_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_3", "Byte_3_LogicFunction", CMBIT2_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_3", "Byte_4_LogicFunction", CMBIT2_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_3", "Byte_5_LogicFunction", CMBIT2_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_3", "Byte_6_LogicFunction", CMBIT2_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_3", "Byte_7_LogicFunction", CMBIT2_DATA_BYTES[23]);

                        //CM MSG 3
                        eProfile.SetValue("CM_Position_4", "Source", CANBUS_MSG_SOURCE[5]);
                        // CM_Position_4 reads slot 5 and the objects numbered 3.
                        eProfile.SetValue("CM_Position_4", "Message_ID", CANBUS_MSG_IDS[5]);
                        eProfile.SetValue("CM_Position_4", "Format", radCMBit3MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_4", "Byte_0_Mask", CMBIT3_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_4", "Byte_0_Trigger", CMBIT3_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_4", "Byte_1_Mask", CMBIT3_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_4", "Byte_1_Trigger", CMBIT3_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_4", "Byte_2_Mask", CMBIT3_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_4", "Byte_2_Trigger", CMBIT3_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_4", "Byte_3_Mask", CMBIT3_DATA_BYTES[3]);
                        // Byte_3_Trigger reads 3 + 8 = 11.
                        eProfile.SetValue("CM_Position_4", "Byte_3_Trigger", CMBIT3_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_4", "Byte_4_Mask", CMBIT3_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_4", "Byte_4_Trigger", CMBIT3_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_4", "Byte_5_Mask", CMBIT3_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_4", "Byte_5_Trigger", CMBIT3_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_4", "Byte_6_Mask", CMBIT3_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_4", "Byte_6_Trigger", CMBIT3_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_4", "Byte_7_Mask", CMBIT3_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_4", "Byte_7_Trigger", CMBIT3_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_4", "Byte_0_LogicFunction", CMBIT3_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_4", "Byte_1_LogicFunction", CMBIT3_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_4", "Byte_2_LogicFunction", CMBIT3_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_4", "Byte_3_LogicFunction", CMBIT3_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_4", "Byte_4_LogicFunction", CMBIT3_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_4", "Byte_5_LogicFunction", CMBIT3_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_4", "Byte_6_LogicFunction", CMBIT3_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_4", "Byte_7_LogicFunction", CMBIT3_DATA_BYTES[23]);

                        //CM MSG 4
                        eProfile.SetValue("CM_Position_5", "Source", CANBUS_MSG_SOURCE[6]);
                        // CM_Position_5 reads slot 6 and the objects numbered 4.
                        eProfile.SetValue("CM_Position_5", "Message_ID", CANBUS_MSG_IDS[6]);
                        eProfile.SetValue("CM_Position_5", "Format", radCMBit4MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_5", "Byte_0_Mask", CMBIT4_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_5", "Byte_0_Trigger", CMBIT4_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_5", "Byte_1_Mask", CMBIT4_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_5", "Byte_1_Trigger", CMBIT4_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_5", "Byte_2_Mask", CMBIT4_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_5", "Byte_2_Trigger", CMBIT4_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_5", "Byte_3_Mask", CMBIT4_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_5", "Byte_3_Trigger", CMBIT4_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_5", "Byte_4_Mask", CMBIT4_DATA_BYTES[4]);
                        // Byte_4_Trigger reads 4 + 8 = 12.
                        eProfile.SetValue("CM_Position_5", "Byte_4_Trigger", CMBIT4_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_5", "Byte_5_Mask", CMBIT4_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_5", "Byte_5_Trigger", CMBIT4_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_5", "Byte_6_Mask", CMBIT4_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_5", "Byte_6_Trigger", CMBIT4_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_5", "Byte_7_Mask", CMBIT4_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_5", "Byte_7_Trigger", CMBIT4_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_5", "Byte_0_LogicFunction", CMBIT4_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_5", "Byte_1_LogicFunction", CMBIT4_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_5", "Byte_2_LogicFunction", CMBIT4_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_5", "Byte_3_LogicFunction", CMBIT4_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_5", "Byte_4_LogicFunction", CMBIT4_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_5", "Byte_5_LogicFunction", CMBIT4_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_5", "Byte_6_LogicFunction", CMBIT4_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_5", "Byte_7_LogicFunction", CMBIT4_DATA_BYTES[23]);

                        //CM MSG 5
                        eProfile.SetValue("CM_Position_6", "Source", CANBUS_MSG_SOURCE[7]);
                        // CM_Position_6 reads slot 7 and the objects numbered 5.
                        eProfile.SetValue("CM_Position_6", "Message_ID", CANBUS_MSG_IDS[7]);
                        eProfile.SetValue("CM_Position_6", "Format", radCMBit5MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_6", "Byte_0_Mask", CMBIT5_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_6", "Byte_0_Trigger", CMBIT5_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_6", "Byte_1_Mask", CMBIT5_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_6", "Byte_1_Trigger", CMBIT5_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_6", "Byte_2_Mask", CMBIT5_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_6", "Byte_2_Trigger", CMBIT5_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_6", "Byte_3_Mask", CMBIT5_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_6", "Byte_3_Trigger", CMBIT5_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_6", "Byte_4_Mask", CMBIT5_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_6", "Byte_4_Trigger", CMBIT5_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_6", "Byte_5_Mask", CMBIT5_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_6", "Byte_5_Trigger", CMBIT5_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_6", "Byte_6_Mask", CMBIT5_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_6", "Byte_6_Trigger", CMBIT5_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_6", "Byte_7_Mask", CMBIT5_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_6", "Byte_7_Trigger", CMBIT5_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_6", "Byte_0_LogicFunction", CMBIT5_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_6", "Byte_1_LogicFunction", CMBIT5_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_6", "Byte_2_LogicFunction", CMBIT5_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_6", "Byte_3_LogicFunction", CMBIT5_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_6", "Byte_4_LogicFunction", CMBIT5_DATA_BYTES[20]);
                        // Byte_5_LogicFunction reads 5 + 16 = 21.
                        eProfile.SetValue("CM_Position_6", "Byte_5_LogicFunction", CMBIT5_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_6", "Byte_6_LogicFunction", CMBIT5_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_6", "Byte_7_LogicFunction", CMBIT5_DATA_BYTES[23]);

                        //CM MSG 6
                        eProfile.SetValue("CM_Position_7", "Source", CANBUS_MSG_SOURCE[8]);
                        // CM_Position_7 reads slot 8 and the objects numbered 6.
                        eProfile.SetValue("CM_Position_7", "Message_ID", CANBUS_MSG_IDS[8]);
                        eProfile.SetValue("CM_Position_7", "Format", radCMBit6MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_7", "Byte_0_Mask", CMBIT6_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_7", "Byte_0_Trigger", CMBIT6_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_7", "Byte_1_Mask", CMBIT6_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_7", "Byte_1_Trigger", CMBIT6_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_7", "Byte_2_Mask", CMBIT6_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_7", "Byte_2_Trigger", CMBIT6_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_7", "Byte_3_Mask", CMBIT6_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_7", "Byte_3_Trigger", CMBIT6_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_7", "Byte_4_Mask", CMBIT6_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_7", "Byte_4_Trigger", CMBIT6_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_7", "Byte_5_Mask", CMBIT6_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_7", "Byte_5_Trigger", CMBIT6_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_7", "Byte_6_Mask", CMBIT6_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_7", "Byte_6_Trigger", CMBIT6_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_7", "Byte_7_Mask", CMBIT6_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_7", "Byte_7_Trigger", CMBIT6_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_7", "Byte_0_LogicFunction", CMBIT6_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_7", "Byte_1_LogicFunction", CMBIT6_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_7", "Byte_2_LogicFunction", CMBIT6_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_7", "Byte_3_LogicFunction", CMBIT6_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_7", "Byte_4_LogicFunction", CMBIT6_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_7", "Byte_5_LogicFunction", CMBIT6_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_7", "Byte_6_LogicFunction", CMBIT6_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_7", "Byte_7_LogicFunction", CMBIT6_DATA_BYTES[23]);

                        //CM MSG 7
                        eProfile.SetValue("CM_Position_8", "Source", CANBUS_MSG_SOURCE[9]);
                        // CM_Position_8 reads slot 9 and the objects numbered 7. This is the last
                        // section written before the 50 percent checkpoint.
                        eProfile.SetValue("CM_Position_8", "Message_ID", CANBUS_MSG_IDS[9]);
                        eProfile.SetValue("CM_Position_8", "Format", radCMBit7MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_8", "Byte_0_Mask", CMBIT7_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_8", "Byte_0_Trigger", CMBIT7_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_8", "Byte_1_Mask", CMBIT7_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_8", "Byte_1_Trigger", CMBIT7_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_8", "Byte_2_Mask", CMBIT7_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_8", "Byte_2_Trigger", CMBIT7_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_8", "Byte_3_Mask", CMBIT7_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_8", "Byte_3_Trigger", CMBIT7_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_8", "Byte_4_Mask", CMBIT7_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_8", "Byte_4_Trigger", CMBIT7_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_8", "Byte_5_Mask", CMBIT7_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_8", "Byte_5_Trigger", CMBIT7_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_8", "Byte_6_Mask", CMBIT7_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_8", "Byte_6_Trigger", CMBIT7_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_8", "Byte_7_Mask", CMBIT7_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_8", "Byte_7_Trigger", CMBIT7_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_8", "Byte_0_LogicFunction", CMBIT7_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_8", "Byte_1_LogicFunction", CMBIT7_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_8", "Byte_2_LogicFunction", CMBIT7_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_8", "Byte_3_LogicFunction", CMBIT7_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_8", "Byte_4_LogicFunction", CMBIT7_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_8", "Byte_5_LogicFunction", CMBIT7_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_8", "Byte_6_LogicFunction", CMBIT7_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_8", "Byte_7_LogicFunction", CMBIT7_DATA_BYTES[23]);
                        // Second yield point. It lets the dialog repaint after eight CM sections
                        // have been written synchronously.
                        await Task.Delay(100);
                        // Half the CM sections are done here, so the bar moves to 50.
                        profileController.SetProgress(50);
                        //CM MSG 8
                        eProfile.SetValue("CM_Position_9", "Source", CANBUS_MSG_SOURCE[10]);
                        // CM_Position_9 reads slot 10 and the objects numbered 8.
                        eProfile.SetValue("CM_Position_9", "Message_ID", CANBUS_MSG_IDS[10]);
                        eProfile.SetValue("CM_Position_9", "Format", radCMBit8MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_9", "Byte_0_Mask", CMBIT8_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_9", "Byte_0_Trigger", CMBIT8_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_9", "Byte_1_Mask", CMBIT8_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_9", "Byte_1_Trigger", CMBIT8_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_9", "Byte_2_Mask", CMBIT8_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_9", "Byte_2_Trigger", CMBIT8_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_9", "Byte_3_Mask", CMBIT8_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_9", "Byte_3_Trigger", CMBIT8_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_9", "Byte_4_Mask", CMBIT8_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_9", "Byte_4_Trigger", CMBIT8_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_9", "Byte_5_Mask", CMBIT8_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_9", "Byte_5_Trigger", CMBIT8_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_9", "Byte_6_Mask", CMBIT8_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_9", "Byte_6_Trigger", CMBIT8_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_9", "Byte_7_Mask", CMBIT8_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_9", "Byte_7_Trigger", CMBIT8_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_9", "Byte_0_LogicFunction", CMBIT8_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_9", "Byte_1_LogicFunction", CMBIT8_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_9", "Byte_2_LogicFunction", CMBIT8_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_9", "Byte_3_LogicFunction", CMBIT8_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_9", "Byte_4_LogicFunction", CMBIT8_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_9", "Byte_5_LogicFunction", CMBIT8_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_9", "Byte_6_LogicFunction", CMBIT8_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_9", "Byte_7_LogicFunction", CMBIT8_DATA_BYTES[23]);

                        //CM MSG 9
                        eProfile.SetValue("CM_Position_10", "Source", CANBUS_MSG_SOURCE[11]);
                        // CM_Position_10 reads slot 11. From here the radio button and array names
                        // carry two-digit numbers only from radCMBit10 onward, so this block still
                        // uses 9.
                        eProfile.SetValue("CM_Position_10", "Message_ID", CANBUS_MSG_IDS[11]);
                        eProfile.SetValue("CM_Position_10", "Format", radCMBit9MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_10", "Byte_0_Mask", CMBIT9_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_10", "Byte_0_Trigger", CMBIT9_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_10", "Byte_1_Mask", CMBIT9_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_10", "Byte_1_Trigger", CMBIT9_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_10", "Byte_2_Mask", CMBIT9_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_10", "Byte_2_Trigger", CMBIT9_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_10", "Byte_3_Mask", CMBIT9_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_10", "Byte_3_Trigger", CMBIT9_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_10", "Byte_4_Mask", CMBIT9_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_10", "Byte_4_Trigger", CMBIT9_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_10", "Byte_5_Mask", CMBIT9_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_10", "Byte_5_Trigger", CMBIT9_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_10", "Byte_6_Mask", CMBIT9_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_10", "Byte_6_Trigger", CMBIT9_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_10", "Byte_7_Mask", CMBIT9_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_10", "Byte_7_Trigger", CMBIT9_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_10", "Byte_0_LogicFunction", CMBIT9_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_10", "Byte_1_LogicFunction", CMBIT9_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_10", "Byte_2_LogicFunction", CMBIT9_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_10", "Byte_3_LogicFunction", CMBIT9_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_10", "Byte_4_LogicFunction", CMBIT9_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_10", "Byte_5_LogicFunction", CMBIT9_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_10", "Byte_6_LogicFunction", CMBIT9_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_10", "Byte_7_LogicFunction", CMBIT9_DATA_BYTES[23]);

                        //CM MSG 10
                        eProfile.SetValue("CM_Position_11", "Source", CANBUS_MSG_SOURCE[12]);
                        // CM_Position_11 reads slot 12, radCMBit10MsgTyS and CMBIT10_DATA_BYTES.
                        eProfile.SetValue("CM_Position_11", "Message_ID", CANBUS_MSG_IDS[12]);
                        eProfile.SetValue("CM_Position_11", "Format", radCMBit10MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_11", "Byte_0_Mask", CMBIT10_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_11", "Byte_0_Trigger", CMBIT10_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_11", "Byte_1_Mask", CMBIT10_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_11", "Byte_1_Trigger", CMBIT10_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_11", "Byte_2_Mask", CMBIT10_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_11", "Byte_2_Trigger", CMBIT10_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_11", "Byte_3_Mask", CMBIT10_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_11", "Byte_3_Trigger", CMBIT10_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_11", "Byte_4_Mask", CMBIT10_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_11", "Byte_4_Trigger", CMBIT10_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_11", "Byte_5_Mask", CMBIT10_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_11", "Byte_5_Trigger", CMBIT10_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_11", "Byte_6_Mask", CMBIT10_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_11", "Byte_6_Trigger", CMBIT10_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_11", "Byte_7_Mask", CMBIT10_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_11", "Byte_7_Trigger", CMBIT10_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_11", "Byte_0_LogicFunction", CMBIT10_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_11", "Byte_1_LogicFunction", CMBIT10_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_11", "Byte_2_LogicFunction", CMBIT10_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_11", "Byte_3_LogicFunction", CMBIT10_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_11", "Byte_4_LogicFunction", CMBIT10_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_11", "Byte_5_LogicFunction", CMBIT10_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_11", "Byte_6_LogicFunction", CMBIT10_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_11", "Byte_7_LogicFunction", CMBIT10_DATA_BYTES[23]);

                        //CM MSG 11
                        eProfile.SetValue("CM_Position_12", "Source", CANBUS_MSG_SOURCE[13]);
                        // CM_Position_12 reads slot 13, radCMBit11MsgTyS and CMBIT11_DATA_BYTES.
                        eProfile.SetValue("CM_Position_12", "Message_ID", CANBUS_MSG_IDS[13]);

                        eProfile.SetValue("CM_Position_12", "Source", CANBUS_MSG_SOURCE[13]);
                        eProfile.SetValue("CM_Position_12", "Message_ID", CANBUS_MSG_IDS[13]);
                        eProfile.SetValue("CM_Position_12", "Format", radCMBit11MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_12", "Byte_0_Mask", CMBIT11_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_12", "Byte_0_Trigger", CMBIT11_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_12", "Byte_1_Mask", CMBIT11_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_12", "Byte_1_Trigger", CMBIT11_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_12", "Byte_2_Mask", CMBIT11_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_12", "Byte_2_Trigger", CMBIT11_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_12", "Byte_3_Mask", CMBIT11_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_12", "Byte_3_Trigger", CMBIT11_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_12", "Byte_4_Mask", CMBIT11_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_12", "Byte_4_Trigger", CMBIT11_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_12", "Byte_5_Mask", CMBIT11_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_12", "Byte_5_Trigger", CMBIT11_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_12", "Byte_6_Mask", CMBIT11_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_12", "Byte_6_Trigger", CMBIT11_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_12", "Byte_7_Mask", CMBIT11_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_12", "Byte_7_Trigger", CMBIT11_DATA_BYTES[15]);
                        // Logic function entries 16 to 23 of CMBIT11_DATA_BYTES.
                        // Byte_0_LogicFunction reads 0 + 16 = 16.
                        eProfile.SetValue("CM_Position_12", "Byte_0_LogicFunction", CMBIT11_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_12", "Byte_1_LogicFunction", CMBIT11_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_12", "Byte_2_LogicFunction", CMBIT11_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_12", "Byte_3_LogicFunction", CMBIT11_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_12", "Byte_4_LogicFunction", CMBIT11_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_12", "Byte_5_LogicFunction", CMBIT11_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_12", "Byte_6_LogicFunction", CMBIT11_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_12", "Byte_7_LogicFunction", CMBIT11_DATA_BYTES[23]);

                        //CM MSG 12
                        eProfile.SetValue("CM_Position_13", "Source", CANBUS_MSG_SOURCE[14]);
                        // CM_Position_13 reads slot 14 and the objects numbered 12. It is the last
                        // section before the 80 percent checkpoint.
                        eProfile.SetValue("CM_Position_13", "Message_ID", CANBUS_MSG_IDS[14]);
                        eProfile.SetValue("CM_Position_13", "Format", radCMBit12MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_13", "Byte_0_Mask", CMBIT12_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_13", "Byte_0_Trigger", CMBIT12_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_13", "Byte_1_Mask", CMBIT12_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_13", "Byte_1_Trigger", CMBIT12_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_13", "Byte_2_Mask", CMBIT12_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_13", "Byte_2_Trigger", CMBIT12_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_13", "Byte_3_Mask", CMBIT12_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_13", "Byte_3_Trigger", CMBIT12_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_13", "Byte_4_Mask", CMBIT12_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_13", "Byte_4_Trigger", CMBIT12_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_13", "Byte_5_Mask", CMBIT12_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_13", "Byte_5_Trigger", CMBIT12_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_13", "Byte_6_Mask", CMBIT12_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_13", "Byte_6_Trigger", CMBIT12_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_13", "Byte_7_Mask", CMBIT12_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_13", "Byte_7_Trigger", CMBIT12_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_13", "Byte_0_LogicFunction", CMBIT12_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_13", "Byte_1_LogicFunction", CMBIT12_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_13", "Byte_2_LogicFunction", CMBIT12_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_13", "Byte_3_LogicFunction", CMBIT12_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_13", "Byte_4_LogicFunction", CMBIT12_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_13", "Byte_5_LogicFunction", CMBIT12_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_13", "Byte_6_LogicFunction", CMBIT12_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_13", "Byte_7_LogicFunction", CMBIT12_DATA_BYTES[23]);
                        // Third yield point, placed after thirteen of the sixteen CM sections.
                        await Task.Delay(100);
                        // Bar moves to 80. The remaining three CM sections, the custom flags and
                        // the vehicle block make up the rest.
                        profileController.SetProgress(80);
                        //CM MSG 13
                        eProfile.SetValue("CM_Position_14", "Source", CANBUS_MSG_SOURCE[15]);
                        // CM_Position_14 reads slot 15 and the objects numbered 13.
                        eProfile.SetValue("CM_Position_14", "Message_ID", CANBUS_MSG_IDS[15]);
                        eProfile.SetValue("CM_Position_14", "Format", radCMBit13MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_14", "Byte_0_Mask", CMBIT13_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_14", "Byte_0_Trigger", CMBIT13_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_14", "Byte_1_Mask", CMBIT13_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_14", "Byte_1_Trigger", CMBIT13_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_14", "Byte_2_Mask", CMBIT13_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_14", "Byte_2_Trigger", CMBIT13_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_14", "Byte_3_Mask", CMBIT13_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_14", "Byte_3_Trigger", CMBIT13_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_14", "Byte_4_Mask", CMBIT13_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_14", "Byte_4_Trigger", CMBIT13_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_14", "Byte_5_Mask", CMBIT13_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_14", "Byte_5_Trigger", CMBIT13_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_14", "Byte_6_Mask", CMBIT13_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_14", "Byte_6_Trigger", CMBIT13_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_14", "Byte_7_Mask", CMBIT13_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_14", "Byte_7_Trigger", CMBIT13_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_14", "Byte_0_LogicFunction", CMBIT13_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_14", "Byte_1_LogicFunction", CMBIT13_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_14", "Byte_2_LogicFunction", CMBIT13_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_14", "Byte_3_LogicFunction", CMBIT13_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_14", "Byte_4_LogicFunction", CMBIT13_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_14", "Byte_5_LogicFunction", CMBIT13_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_14", "Byte_6_LogicFunction", CMBIT13_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_14", "Byte_7_LogicFunction", CMBIT13_DATA_BYTES[23]);

                        //CM MSG 14
                        eProfile.SetValue("CM_Position_15", "Source", CANBUS_MSG_SOURCE[16]);
                        // CM_Position_15 reads slot 16 and the objects numbered 14.
                        eProfile.SetValue("CM_Position_15", "Message_ID", CANBUS_MSG_IDS[16]);
                        eProfile.SetValue("CM_Position_15", "Format", radCMBit14MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_15", "Byte_0_Mask", CMBIT14_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_15", "Byte_0_Trigger", CMBIT14_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_15", "Byte_1_Mask", CMBIT14_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_15", "Byte_1_Trigger", CMBIT14_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_15", "Byte_2_Mask", CMBIT14_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_15", "Byte_2_Trigger", CMBIT14_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_15", "Byte_3_Mask", CMBIT14_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_15", "Byte_3_Trigger", CMBIT14_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_15", "Byte_4_Mask", CMBIT14_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_15", "Byte_4_Trigger", CMBIT14_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_15", "Byte_5_Mask", CMBIT14_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_15", "Byte_5_Trigger", CMBIT14_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_15", "Byte_6_Mask", CMBIT14_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_15", "Byte_6_Trigger", CMBIT14_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_15", "Byte_7_Mask", CMBIT14_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_15", "Byte_7_Trigger", CMBIT14_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_15", "Byte_0_LogicFunction", CMBIT14_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_15", "Byte_1_LogicFunction", CMBIT14_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_15", "Byte_2_LogicFunction", CMBIT14_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_15", "Byte_3_LogicFunction", CMBIT14_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_15", "Byte_4_LogicFunction", CMBIT14_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_15", "Byte_5_LogicFunction", CMBIT14_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_15", "Byte_6_LogicFunction", CMBIT14_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_15", "Byte_7_LogicFunction", CMBIT14_DATA_BYTES[23]);

                        //CM MSG 15
                        eProfile.SetValue("CM_Position_16", "Source", CANBUS_MSG_SOURCE[17]);
                        // CM_Position_16 reads slot 17, the highest index used. The source and ID
                        // arrays therefore need at least 18 entries or this line throws.
                        eProfile.SetValue("CM_Position_16", "Message_ID", CANBUS_MSG_IDS[17]);
                        eProfile.SetValue("CM_Position_16", "Format", radCMBit15MsgTyS.IsChecked == true ? "STD" : "EXT");
                        //bytes
                        eProfile.SetValue("CM_Position_16", "Byte_0_Mask", CMBIT15_DATA_BYTES[0]);
                        eProfile.SetValue("CM_Position_16", "Byte_0_Trigger", CMBIT15_DATA_BYTES[8]);
                        eProfile.SetValue("CM_Position_16", "Byte_1_Mask", CMBIT15_DATA_BYTES[1]);
                        eProfile.SetValue("CM_Position_16", "Byte_1_Trigger", CMBIT15_DATA_BYTES[9]);
                        eProfile.SetValue("CM_Position_16", "Byte_2_Mask", CMBIT15_DATA_BYTES[2]);
                        eProfile.SetValue("CM_Position_16", "Byte_2_Trigger", CMBIT15_DATA_BYTES[10]);
                        eProfile.SetValue("CM_Position_16", "Byte_3_Mask", CMBIT15_DATA_BYTES[3]);
                        eProfile.SetValue("CM_Position_16", "Byte_3_Trigger", CMBIT15_DATA_BYTES[11]);
                        eProfile.SetValue("CM_Position_16", "Byte_4_Mask", CMBIT15_DATA_BYTES[4]);
                        eProfile.SetValue("CM_Position_16", "Byte_4_Trigger", CMBIT15_DATA_BYTES[12]);
                        eProfile.SetValue("CM_Position_16", "Byte_5_Mask", CMBIT15_DATA_BYTES[5]);
                        eProfile.SetValue("CM_Position_16", "Byte_5_Trigger", CMBIT15_DATA_BYTES[13]);
                        eProfile.SetValue("CM_Position_16", "Byte_6_Mask", CMBIT15_DATA_BYTES[6]);
                        eProfile.SetValue("CM_Position_16", "Byte_6_Trigger", CMBIT15_DATA_BYTES[14]);
                        eProfile.SetValue("CM_Position_16", "Byte_7_Mask", CMBIT15_DATA_BYTES[7]);
                        eProfile.SetValue("CM_Position_16", "Byte_7_Trigger", CMBIT15_DATA_BYTES[15]);
                        eProfile.SetValue("CM_Position_16", "Byte_0_LogicFunction", CMBIT15_DATA_BYTES[16]);
                        eProfile.SetValue("CM_Position_16", "Byte_1_LogicFunction", CMBIT15_DATA_BYTES[17]);
                        eProfile.SetValue("CM_Position_16", "Byte_2_LogicFunction", CMBIT15_DATA_BYTES[18]);
                        eProfile.SetValue("CM_Position_16", "Byte_3_LogicFunction", CMBIT15_DATA_BYTES[19]);
                        eProfile.SetValue("CM_Position_16", "Byte_4_LogicFunction", CMBIT15_DATA_BYTES[20]);
                        eProfile.SetValue("CM_Position_16", "Byte_5_LogicFunction", CMBIT15_DATA_BYTES[21]);
                        eProfile.SetValue("CM_Position_16", "Byte_6_LogicFunction", CMBIT15_DATA_BYTES[22]);
                        eProfile.SetValue("CM_Position_16", "Byte_7_LogicFunction", CMBIT15_DATA_BYTES[23]);

                        //CUSTOM MSGs CM 0 - 15
                        var index = 0;
                        // Two counters run together: i numbers the sections from 1 to 16, and
                        // index numbers the checkboxes from 0 to 15. They always differ by one.
                        for (var i = 1; i < 17; i++)
                        {
                            // Tracing the first pass: index 0 gives cbCM0Msg_custom, which is
                            // stored under CM_Position_1. The last pass uses cbCM15Msg_custom for
                            // CM_Position_16.
                            string controlName = string.Format("{0}{1}{2}", mCMCheckboxPrefix, index, mCMCheckboxPostFix);
                            //find if the item exists
                            CheckBox item = (CheckBox)this.FindName(controlName);
                            // Stores the nullable IsChecked value under Custom in the CM section
                            // written above. The same null-lookup and cast failures as in the BTS
                            // loop send control to the catch block.
                            eProfile.SetValue(string.Format("CM_Position_{0}", i), "Custom", item.IsChecked);
                            // index could be computed as i - 1, but it is kept in step by this
                            // increment. Removing it would make every pass look up
                            // cbCM0Msg_custom.
                            index++;
                        }

                        // The vehicle block depends on local car data being present. When
                        // CheckLocalCarData returns null, no Vehicle_Settings keys are set by this
                        // method and the save still completes.
                        var vdCar = await SessionHelper.CheckLocalCarData();
                        if (vdCar != null)
                        {
                            // An explicit cast of a null SelectedValue yields null, and the ?.
                            // operators then pass null id and make values to SetValue. A selected
                            // item of another type throws InvalidCastException instead, which is
                            // caught below.
                            var carMake = (GetMakeNames)comboCar.SelectedValue;
                            eProfile.SetValue("Vehicle_Settings", "Car_Make_Id", carMake?.id);
                            eProfile.SetValue("Vehicle_Settings", "Car_Make_Name", carMake?.make);

                            // The model combo uses the same cast-and-null pattern, so an
                            // unselected model stores null id and name.
                            var carMakeModel = (GetModelNames)comboCarModel.SelectedValue;
                            eProfile.SetValue("Vehicle_Settings", "Car_Model_Id", carMakeModel?.id);
                            eProfile.SetValue("Vehicle_Settings", "Car_Model_Name", carMakeModel?.model);

                            // The year is passed as whatever object the combo's SelectedValue
                            // holds, with no cast or formatting. Its stored form depends on how
                            // eProfile handles that type.
                            object year = comboYear.SelectedValue;
                            eProfile.SetValue("Vehicle_Settings", "Car_Year", year);

                            // Drive, gearbox and engine type each store an Id and a Name pair from
                            // the selected item, or two nulls when nothing is selected.
                            var wheelDrive = (WheelDrive)comboWheelDrive.SelectedValue;
                            eProfile.SetValue("Vehicle_Settings", "Car_Wheel_Id", wheelDrive?.Id);
                            eProfile.SetValue("Vehicle_Settings", "Car_Wheel_Name", wheelDrive?.Name);

                            // Same Id/Name pattern for the gearbox selection.
                            var gearBox = (GearBox)comboGearBox.SelectedValue;
                            eProfile.SetValue("Vehicle_Settings", "Car_GearBox_Id", gearBox?.Id);
                            eProfile.SetValue("Vehicle_Settings", "Car_GearBox_Name", gearBox?.Name);

                            // Same Id/Name pattern for the engine type selection.
                            var engineType = (EngineType)comboEngineType.SelectedValue;
                            eProfile.SetValue("Vehicle_Settings", "Car_EngineType_Id", engineType?.Id);
                            eProfile.SetValue("Vehicle_Settings", "Car_EngineType_Name", engineType?.Name);

                            var registeration = textRegistration.Text;
                            // The registration key is only set when the text box has content. An
                            // empty box leaves this method setting no Car_Registration_Number key
                            // at all, rather than an empty one.
                            if (!String.IsNullOrEmpty(registeration))
                            {
                                eProfile.SetValue("Vehicle_Settings", "Car_Registration_Number", registeration);
                            }
                        }

                        // Reached only if every step above succeeded.
                        profileController.SetProgress(100);

                        // The half-second pause keeps the full bar visible before the dialog
                        // closes.
                        await Task.Delay(500);

                        // Closes the progress dialog on success. After this, the catch block's
                        // null check is the only thing that would stop a second close.
                        await profileController.CloseAsync();
                        // Clearing the field marks that no progress dialog is open, both for the
                        // catch block and for any other code that reads profileController.
                        profileController = null;
                    }

                }
                catch (Exception ex)
                {
                    // The exception may come before ShowProgressAsync returned or after the
                    // success path already cleared the field. The null check only closes a dialog
                    // that is still recorded as open.
                    if (profileController != null)
                    {
                        // The progress dialog is closed before the error message is shown, so only
                        // the message remains on screen while the user reads it.
                        await profileController.CloseAsync();
                        // Reset here too, so the field never points at a dialog that has already
                        // been closed.
                        profileController = null;
                    }
                    //show error
                    await DialogManager.ShowMessageAsync(this, "Exception Occured", ex.Message);
                }
            }

        }
    }
}
