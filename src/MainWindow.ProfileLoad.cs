/*
 * Loads a user-chosen CAN Master profile into the main window. It reads general CAN settings, two
 * BTS message definitions, sixteen CM message definitions and optional vehicle data from eProfile.
 * It copies these into the shared CANBUS_MSG_SOURCE and CANBUS_MSG_IDS arrays and the per-slot
 * data-byte tables, and mirrors them onto named WPF controls. One async click handler does all of
 * this: it opens a file picker, shows a MahApps progress dialog kept in the profileController
 * field and, when any message ID is already loaded, asks before overwriting. Every message slot
 * goes through the same steps: clear its table and radio buttons, read format, source, ID and 24
 * byte settings, then check the radio buttons named by ListOfByteNumber's output. The
 * isFetchingProfile flag stays raised for the whole load and is lowered on success, on a declined
 * overwrite and on an exception.
 */
using AutoUpdaterDotNET;
using CAN_Master.Models;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CAN_Master
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : INotifyPropertyChanged
    {
        /// <summary>
        /// Click handler for the profile fetch button. Nothing happens unless the file dialog
        /// reports a selection. After that the whole load runs on the UI thread, awaiting only
        /// dialogs, short delays and the vehicle-data calls, so controls are changed directly
        /// without a dispatcher. Because the method is async void, it returns to WPF at its first
        /// await. Only exceptions thrown inside the try block below are caught and shown to the
        /// user here.
        /// </summary>
        private async void Button_FetchProfile_Clicked(object sender, RoutedEventArgs e)
        {
            // The filter string holds two display|pattern pairs, so the picker offers *.cmf
            // profiles first and an all-files entry second. The extension of the chosen file is
            // not checked afterwards, so any file the user picks is handed to eProfile.
            var dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "CAN Master Profiles|*.cmf|All files|*.*",
            };

            // ShowDialog returns bool?. Comparing it with true treats both false (cancel) and null
            // as no selection, which skips the whole load and leaves the profile, the arrays and
            // the controls untouched.
            if (dlg.ShowDialog() == true)
            {
                // The path goes into eProfile before the overwrite question is asked, so every
                // GetValue call below reads from this file. If the user later declines,
                // eProfile.Name still names this file even though nothing from it was applied.
                eProfile.Name = dlg.FileName;

                // Show and hide animations are turned off for the progress dialog, so it appears
                // at once and closes without a transition at the end of the load.
                var mySettings = new MetroDialogSettings()
                {
                    AnimateShow = false,
                    AnimateHide = false
                };

                // The dialog is kept in the profileController field rather than a local, so the
                // catch block can reach and close it. The false argument makes it non-cancelable,
                // so the user cannot stop the load partway. This await sits outside the try block.
                profileController = await DialogManager.ShowProgressAsync(this, "Reading Profile", "Please wait while the settings from the user profile are being fetched.", false, mySettings);
                // The bar stays indeterminate until the first SetProgress call, which happens once
                // the general settings have been applied to their controls.
                profileController.SetIndeterminate();
                // The 0–100 range matches the values passed to SetProgress below, which step
                // through 10, 20, 30, 50, 70 and 100.
                profileController.Minimum = 0;
                profileController.Maximum = 100;

                try
                {
                    // Raised before any control is changed. It is lowered on every way out of this
                    // try: after a completed load, after a declined overwrite, and in the catch
                    // block.
                    isFetchingProfile = true;
                    var guiVersion = eProfile.GetValue("CAN_Master_Profile", "GUI_VER", -1);
                    var firmwareVersion = eProfile.GetValue("CAN_Master_Profile", "FIRMWARE");
                    MetroDialogSettings mdSettings = new MetroDialogSettings
                    {
                        AffirmativeButtonText = "Yes",
                        NegativeButtonText = "No",
                    };

                    // General settings are read into locals here but applied to controls only
                    // after the overwrite check. A declined load therefore leaves the combo boxes,
                    // toggles and checkboxes unchanged.
                    var can0Baud = eProfile.GetValue("General_Settings", "Can_0_Baud");
                    var can0Pwr = eProfile.GetValue("General_Settings", "Can_0_OutputPower");

                    var can1Baud = eProfile.GetValue("General_Settings", "Can_1_Baud");

                    // Each General_Settings value is narrowed with Convert_ObjtoByte. The flag
                    // bytes are later compared with exactly 1, so any other byte value, 0
                    // included, counts as off.
                    var bCan0Baud = Convert_ObjtoByte(can0Baud);
                    var bCan0Pwr = Convert_ObjtoByte(can0Pwr);
                    var bCan0PwrDown = Convert_ObjtoByte(eProfile.GetValue("General_Settings", "Can_0_AutoPowerDown"));
                    // The timer is the only general value read as UInt32. It reaches
                    // nudPwrInactTimer only when power-down or sleep-call acceptance is enabled;
                    // otherwise the control gets 0.
                    var bCan0PwrDownTimer = Convert_ObjtoUInt32(eProfile.GetValue("General_Settings", "Can_0_AutoPowerDown_Timer"));
                    var bCan0WkupDrb = Convert_ObjtoByte(eProfile.GetValue("General_Settings", "Can_0_WakeUp_DRB"));
                    var bCan0WkupDrband = Convert_ObjtoByte(eProfile.GetValue("General_Settings", "Can_0_WakeUp_DRB_onMsg"));

                    // The CAN 1 byte becomes cmbBaudCAN1's selected index, the same way bCan0Baud
                    // drives cmbBaudCAN0.
                    var bCan1TxBaud = Convert_ObjtoByte(can1Baud);

                    // Three Can_1 call flags, each later checked against 1. bDrbAcceptSleepCall
                    // also decides, together with bCan0PwrDown, whether the stored inactivity
                    // timer is shown.
                    var bDrbAcceptSleepCall = Convert_ObjtoByte(eProfile.GetValue("General_Settings", "Can_1_Accept_Sleep_Call"));
                    var bDrbAcceptWakeupCall = Convert_ObjtoByte(eProfile.GetValue("General_Settings", "Can_1_Accept_WakeUp_Call"));
                    var bDrbSendSleepCall = Convert_ObjtoByte(eProfile.GetValue("General_Settings", "Can_1_Send_Sleep_Call"));

                    #region CAN_Bus_Settings
                    #region BTS_Settings

                    // tabIndex is the slot number embedded in control names. It is reassigned
                    // before each block: 0–1 for the BTS blocks, then back to 0 and up to 15 for
                    // the CM blocks.
                    int tabIndex = 0;
                    // Prefixes for the two radio-button families: BTS controls are named radBts…
                    // and CM controls radCMBit…. Mixing them up would make FindName return null.
                    string rbPref = "radBts";
                    string rbCMPref = "radCMBit";

                    // A byte row radio is prefix + tab + "B" + byte + a suffix: sepratorKeyIgnore
                    // ("I") for the reset choice, or sepratorKey ("B") again for a listed byte.
                    // For example, tab 1 and byte 3 give radBts1B3I and radBts1B3B.
                    string sepratorKey = "B";
                    string sepratorKeyIgnore = "I";

                    // Custom checkbox names are prefix + slot + customPost, for example
                    // cbBts0Msg_custom for the first BTS slot or cbCM15Msg_custom for the last CM
                    // slot.
                    string customBtsPref = "cbBts";
                    string customPref = "cbCM";
                    string customPost = "Msg_custom";
                    // Counts as an overwrite when any of the 18 CANBUS_MSG_IDS slots (two BTS plus
                    // sixteen CM) is non-zero. If all 18 are zero, nothing is loaded yet and no
                    // question is asked.
                    bool isAlreadyExist = false;
                    for (int i = 0; i < 18; i++)
                    {
                        // The first non-zero ID is enough, so the loop breaks at once. Slot
                        // contents beyond that one are not inspected.
                        if (CANBUS_MSG_IDS[i] > 0)
                        {
                            isAlreadyExist = true;
                            break;
                        }
                    }
                    // Starts as Negative. When the prompt is shown, any answer other than an
                    // explicit Affirmative skips the load. When the prompt is not shown, the
                    // !isAlreadyExist test below lets the load proceed anyway.
                    MessageDialogResult result = MessageDialogResult.Negative;
                    // The inverted colour scheme affects only the look of the confirmation prompt,
                    // not its buttons or result.
                    MetroDialogSettings settings = new MetroDialogSettings()
                    {
                        ColorScheme = MetroDialogColorScheme.Inverted
                    };
                    if (isAlreadyExist)
                    {
                        // The owner here is MetroMain, while the progress and error dialogs use
                        // this. The progress dialog is already open, so the prompt appears while
                        // it is showing.
                        result = (await DialogManager.ShowMessageAsync(MetroMain, "Do you want to fetch profile?", "It is going to be reset", MessageDialogStyle.AffirmativeAndNegative, settings));
                    }

                    // Proceeds when the user confirmed or when no message ID was set. Otherwise
                    // control passes to the else branch, which only closes the progress dialog.
                    if (result == MessageDialogResult.Affirmative || !isAlreadyExist)
                    {
                        // Baud bytes are used directly as combo-box indices. The byte stored in
                        // the profile must therefore match the item order of cmbBaudCAN0 and
                        // cmbBaudCAN1.
                        cmbBaudCAN0.SelectedIndex = bCan0Baud;
                        cmbBaudCAN1.SelectedIndex = bCan1TxBaud;
                        // A flag value of exactly 1 checks the control; 0 or any other byte
                        // unchecks it. This holds for every toggle and checkbox in this group.
                        tglEnCanvPwr.IsChecked = bCan0Pwr == 1;
                        cbCMCanvPwrDown.IsChecked = bCan0PwrDown == 1;
                        // Shows the stored timer only if power-down or sleep-call acceptance is
                        // on, otherwise 0. For example, Can_0_AutoPowerDown 0,
                        // Can_1_Accept_Sleep_Call 1 and timer 300 give 300; with both flags at 0
                        // the control shows 0 whatever the timer holds.
                        nudPwrInactTimer.Value = (bCan0PwrDown == 1 || bDrbAcceptSleepCall == 1) ? bCan0PwrDownTimer : 0;
                        cbCMCanvWakeupDRB.IsChecked = bCan0WkupDrb == 1;
                        cbCMCanvWakeupOnRegMsg.IsChecked = bCan0WkupDrband == 1;

                        // The three DRB checkboxes mirror the Can_1 call flags read before the
                        // overwrite question, using the same "exactly 1 means checked" rule.
                        cbDRBAcceptSleepReq.IsChecked = bDrbAcceptSleepCall == 1;
                        cbDRBAcceptWakepReq.IsChecked = bDrbAcceptWakeupCall == 1;
                        cbDRBSendSleepReq.IsChecked = bDrbSendSleepCall == 1;

                        // Awaiting the delay hands control back to the WPF dispatcher, which can
                        // handle pending control updates and redraw the progress dialog before the
                        // message slots are processed.
                        await Task.Delay(100);
                        // First determinate step: the general settings have been applied.
                        profileController.SetProgress(10);
                        //BTS 0
                        for (int i = 0; i < 18; i++)
                        {
                            // All 18 source and ID slots are zeroed before any is refilled. If an
                            // exception stops the load partway, the slots not yet reached stay
                            // zero instead of keeping values from an earlier load.
                            CANBUS_MSG_SOURCE[i] = 0;
                            CANBUS_MSG_IDS[i] = 0;
                        }

                        // Resets BTS slot 0. Mask and trigger entries 0–15 are zeroed and each of
                        // the 8 byte rows gets its I-suffixed radio checked. Logic-function
                        // entries 16–23 are not cleared here, but all of them are overwritten a
                        // few lines further on.
                        for (int i = 0; i < 8; i++)
                        {
                            BTS0_DATA_BYTES[i] = 0;
                            BTS0_DATA_BYTES[i + 8] = 0;

                            // With tabIndex 0 and i 5 this builds radBts0B5I.
                            var ctrl = $"{rbPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            // FindName returns null for an unregistered name. A missing control
                            // therefore makes the IsChecked access below throw, and the catch
                            // block ends the load showing that message.
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            // IsChecked is bool?, so only an explicit false is changed. A radio
                            // whose value is null is left as it is, because null == false is
                            // false.
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // BTS0 fills index 0 of the shared source and ID arrays. BTS1 uses index
                        // 1, and section CM_Position_n uses index n + 1.
                        CANBUS_MSG_SOURCE[0] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Source"));
                        CANBUS_MSG_IDS[0] = Convert_ObjtoUInt32(eProfile.GetValue("BTS0", "Message_ID"));

                        // Only the exact string STD selects the S radio. Any other value,
                        // including a different casing, selects the E radio. A null Format value
                        // makes ToString throw, and the catch block reports it.
                        if (eProfile.GetValue("BTS0", "Format").ToString() == "STD")
                        { if (radBts0MsgTyS.IsChecked == false) radBts0MsgTyS.IsChecked = true; }
                        else
                        { if (radBts0MsgTyE.IsChecked == false) radBts0MsgTyE.IsChecked = true; }

                        // Every data-byte table uses the same layout: entries 0–7 hold
                        // Byte_0–7_Mask, 8–15 Byte_0–7_Trigger, and 16–23 Byte_0–7_LogicFunction.
                        // Byte k's mask, trigger and logic function therefore sit at k, k + 8 and
                        // k + 16.
                        BTS0_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_0_Mask"));
                        BTS0_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_1_Mask"));
                        BTS0_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_2_Mask"));
                        BTS0_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_3_Mask"));
                        BTS0_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_4_Mask"));
                        BTS0_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_5_Mask"));
                        BTS0_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_6_Mask"));
                        BTS0_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_7_Mask"));
                        // The trigger group starts at index 8: Byte_0_Trigger lands at 8 and
                        // Byte_7_Trigger at 15. These are the entries the reset loop zeroed
                        // through its i + 8 writes.
                        BTS0_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_0_Trigger"));
                        BTS0_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_1_Trigger"));
                        BTS0_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_2_Trigger"));
                        BTS0_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_3_Trigger"));
                        BTS0_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_4_Trigger"));
                        BTS0_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_5_Trigger"));
                        BTS0_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_6_Trigger"));
                        BTS0_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_7_Trigger"));
                        // The logic-function group starts at index 16. For example,
                        // Byte_3_LogicFunction lands at 19 (3 + 16).
                        BTS0_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_0_LogicFunction"));
                        BTS0_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_1_LogicFunction"));
                        BTS0_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_2_LogicFunction"));
                        BTS0_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_3_LogicFunction"));
                        BTS0_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_4_LogicFunction"));
                        BTS0_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_5_LogicFunction"));
                        BTS0_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_6_LogicFunction"));
                        BTS0_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("BTS0", "Byte_7_LogicFunction"));
                        // Each integer ListOfByteNumber returns for the freshly filled table names
                        // a byte whose B-suffixed radio is checked. Bytes it does not return keep
                        // the I-suffixed radio checked by the reset loop. The table must be fully
                        // filled before this call.
                        foreach (int bNo in ListOfByteNumber(BTS0_DATA_BYTES))
                        {
                            // Built by concatenation, with sepratorKey on both sides of the
                            // number. For example, tabIndex 0 and bNo 2 give radBts0B2B.
                            string rbCtrl = rbPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            // A name that is not registered yields null, and the IsChecked read
                            // below then throws. A name belonging to some other control type makes
                            // the cast throw. The catch block reports both cases.
                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }

                        // BTS 1
                        tabIndex = 1;
                        // The same reset for BTS slot 1. tabIndex is now 1, so the radios checked
                        // are radBts1B0I through radBts1B7I, and BTS1_DATA_BYTES entries 0–15 are
                        // zeroed.
                        for (int i = 0; i < 8; i++)
                        {
                            BTS1_DATA_BYTES[i] = 0;
                            BTS1_DATA_BYTES[i + 8] = 0;

                            // For example, i 0 here gives radBts1B0I, which differs from slot 0's
                            // radBts0B0I only in the tab digit.
                            var ctrl = $"{rbPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // BTS1 occupies index 1 of CANBUS_MSG_SOURCE and CANBUS_MSG_IDS, right
                        // after BTS0 and before the first CM slot at index 2.
                        CANBUS_MSG_SOURCE[1] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Source"));
                        CANBUS_MSG_IDS[1] = Convert_ObjtoUInt32(eProfile.GetValue("BTS1", "Message_ID"));

                        // Format for BTS1 selects radBts1MsgTyS only for exactly STD. Anything
                        // else, including a missing but non-null value, selects radBts1MsgTyE.
                        if (eProfile.GetValue("BTS1", "Format").ToString() == "STD")
                        { if (radBts1MsgTyS.IsChecked == false) radBts1MsgTyS.IsChecked = true; }
                        else
                        { if (radBts1MsgTyE.IsChecked == false) radBts1MsgTyE.IsChecked = true; }

                        // BTS1_DATA_BYTES uses the same layout as BTS0: mask 0–7, trigger 8–15,
                        // logic function 16–23, all read from section BTS1.
                        BTS1_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_0_Mask"));
                        BTS1_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_1_Mask"));
                        BTS1_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_2_Mask"));
                        BTS1_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_3_Mask"));
                        BTS1_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_4_Mask"));
                        BTS1_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_5_Mask"));
                        BTS1_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_6_Mask"));
                        BTS1_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_7_Mask"));
                        BTS1_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_0_Trigger"));
                        BTS1_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_1_Trigger"));
                        BTS1_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_2_Trigger"));
                        BTS1_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_3_Trigger"));
                        BTS1_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_4_Trigger"));
                        BTS1_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_5_Trigger"));
                        BTS1_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_6_Trigger"));
                        BTS1_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_7_Trigger"));
                        BTS1_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_0_LogicFunction"));
                        BTS1_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_1_LogicFunction"));
                        BTS1_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_2_LogicFunction"));
                        BTS1_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_3_LogicFunction"));
                        BTS1_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_4_LogicFunction"));
                        BTS1_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_5_LogicFunction"));
                        BTS1_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_6_LogicFunction"));
                        BTS1_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("BTS1", "Byte_7_LogicFunction"));
                        // Radio names now carry tabIndex 1. For example, bNo 6 gives radBts1B6B.
                        foreach (int bNo in ListOfByteNumber(BTS1_DATA_BYTES))
                        {
                            string rbCtrl = rbPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }

                        /* all CB check state */
                        for (int o = 0; o < 2; o++)
                        {
                            // Convert.ToBoolean turns a null value into false and parses text such
                            // as True or False. A missing Custom key therefore unchecks the box,
                            // and text that is not a boolean throws FormatException into the catch
                            // block. o values 0 and 1 read sections BTS0 and BTS1.
                            bool cb = Convert.ToBoolean(eProfile.GetValue($"BTS{o}", "Custom"));
                            // For example, o 1 gives cbBts1Msg_custom.
                            string cbCtrl = $"{customBtsPref}{o}{customPost}";
                            CheckBox tsRadio = (CheckBox)FindName(cbCtrl);
                            // The box is written only when its state differs from the profile. A
                            // box whose IsChecked is null matches neither branch and keeps that
                            // state.
                            if (tsRadio.IsChecked == false && cb)
                            {
                                tsRadio.IsChecked = true;
                            }
                            else if (tsRadio.IsChecked == true && !cb)
                            {
                                tsRadio.IsChecked = false;
                            }
                        }
                        /* End */
                        #endregion

                        #region CM_Settings
                        //CM 0
                        tabIndex = 0;
                        // CM slots 0–15 follow the BTS steps but use radCMBit names and sections
                        // CM_Position_1 to CM_Position_16. tabIndex restarts at 0 here, so CM and
                        // BTS names differ only by prefix.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT0_DATA_BYTES[i] = 0;
                            CMBIT0_DATA_BYTES[i + 8] = 0;

                            // With tabIndex 0 and i 7 this gives radCMBit0B7I.
                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // In the CM blocks the format radio is set before Source and Message_ID
                        // are read, the reverse of the BTS blocks. The two steps write different
                        // targets, so the order does not change the result.
                        if (eProfile.GetValue("CM_Position_1", "Format").ToString() == "STD")
                        { if (radCMBit0MsgTyS.IsChecked == false) radCMBit0MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit0MsgTyE.IsChecked == false) radCMBit0MsgTyE.IsChecked = true; }

                        // CM slot 0 reads section CM_Position_1 and stores into index 2. CM slot n
                        // always reads section CM_Position_{n+1} and stores into array index n +
                        // 2.
                        CANBUS_MSG_SOURCE[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Source"));
                        CANBUS_MSG_IDS[2] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_1", "Message_ID"));

                        // CMBIT0_DATA_BYTES gets the same three groups of eight as the BTS tables:
                        // masks first, then triggers, then logic functions.
                        CMBIT0_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_0_Mask"));
                        CMBIT0_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_1_Mask"));
                        CMBIT0_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_2_Mask"));
                        CMBIT0_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_3_Mask"));
                        CMBIT0_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_4_Mask"));
                        CMBIT0_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_5_Mask"));
                        CMBIT0_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_6_Mask"));
                        CMBIT0_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_7_Mask"));
                        CMBIT0_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_0_Trigger"));
                        CMBIT0_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_1_Trigger"));
                        CMBIT0_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_2_Trigger"));
                        CMBIT0_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_3_Trigger"));
                        CMBIT0_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_4_Trigger"));
                        CMBIT0_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_5_Trigger"));
                        CMBIT0_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_6_Trigger"));
                        CMBIT0_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_7_Trigger"));
                        CMBIT0_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_0_LogicFunction"));
                        CMBIT0_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_1_LogicFunction"));
                        CMBIT0_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_2_LogicFunction"));
                        CMBIT0_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_3_LogicFunction"));
                        CMBIT0_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_4_LogicFunction"));
                        CMBIT0_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_5_LogicFunction"));
                        CMBIT0_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_6_LogicFunction"));
                        CMBIT0_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_1", "Byte_7_LogicFunction"));

                        // Checks radCMBit0B{n}B for each byte number n returned. For example, n 4
                        // gives radCMBit0B4B.
                        foreach (int bNo in ListOfByteNumber(CMBIT0_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }

                        // Yields to the dispatcher so the progress dialog can redraw before the
                        // bar moves to 20.
                        await Task.Delay(100);
                        // Progress reaches 20 after the first CM slot. Later steps do not cover an
                        // equal number of slots.
                        profileController.SetProgress(20);

                        //CM 1
                        tabIndex = 1;
                        // CM slot 1 clears CMBIT1_DATA_BYTES entries 0–15 and checks radCMBit1B0I
                        // through radCMBit1B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT1_DATA_BYTES[i] = 0;
                            CMBIT1_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Format from section CM_Position_2 drives radCMBit1MsgTyS when it is
                        // exactly STD, otherwise radCMBit1MsgTyE.
                        if (eProfile.GetValue("CM_Position_2", "Format").ToString() == "STD")
                        { if (radCMBit1MsgTyS.IsChecked == false) radCMBit1MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit1MsgTyE.IsChecked == false) radCMBit1MsgTyE.IsChecked = true; }

                        // CM slot 1 stores into index 3 (1 + 2) of both shared arrays.
                        CANBUS_MSG_SOURCE[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Source"));
                        CANBUS_MSG_IDS[3] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_2", "Message_ID"));

                        // The mask values of CM_Position_2 fill entries 0–7. Triggers at 8–15 and
                        // logic functions at 16–23 follow the same pattern.
                        CMBIT1_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_0_Mask"));
                        CMBIT1_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_1_Mask"));
                        CMBIT1_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_2_Mask"));
                        CMBIT1_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_3_Mask"));
                        CMBIT1_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_4_Mask"));
                        CMBIT1_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_5_Mask"));
                        CMBIT1_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_6_Mask"));
                        CMBIT1_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_7_Mask"));
                        CMBIT1_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_0_Trigger"));
                        CMBIT1_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_1_Trigger"));
                        CMBIT1_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_2_Trigger"));
                        CMBIT1_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_3_Trigger"));
                        CMBIT1_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_4_Trigger"));
                        CMBIT1_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_5_Trigger"));
                        CMBIT1_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_6_Trigger"));
                        CMBIT1_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_7_Trigger"));
                        CMBIT1_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_0_LogicFunction"));
                        CMBIT1_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_1_LogicFunction"));
                        CMBIT1_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_2_LogicFunction"));
                        CMBIT1_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_3_LogicFunction"));
                        CMBIT1_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_4_LogicFunction"));
                        CMBIT1_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_5_LogicFunction"));
                        CMBIT1_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_6_LogicFunction"));
                        CMBIT1_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_2", "Byte_7_LogicFunction"));

                        // Radio names use tabIndex 1 and the rbCMPref prefix, for example
                        // radCMBit1B0B for byte 0, not the BTS prefix.
                        foreach (int bNo in ListOfByteNumber(CMBIT1_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }

                        // A second pause gives the dispatcher time to redraw before the bar
                        // advances.
                        await Task.Delay(100);
                        // 30 percent after two CM slots.
                        profileController.SetProgress(30);

                        //CM 2
                        tabIndex = 2;
                        // CM slot 2 resets CMBIT2_DATA_BYTES entries 0–15 and radCMBit2B0I through
                        // radCMBit2B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT2_DATA_BYTES[i] = 0;
                            CMBIT2_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_3's Format chooses between radCMBit2MsgTyS and
                        // radCMBit2MsgTyE.
                        if (eProfile.GetValue("CM_Position_3", "Format").ToString() == "STD")
                        { if (radCMBit2MsgTyS.IsChecked == false) radCMBit2MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit2MsgTyE.IsChecked == false) radCMBit2MsgTyE.IsChecked = true; }

                        // CM slot 2 stores into index 4 (2 + 2).
                        CANBUS_MSG_SOURCE[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Source"));
                        CANBUS_MSG_IDS[4] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_3", "Message_ID"));

                        // The CMBIT2 table is read from section CM_Position_3 in the usual mask,
                        // trigger, logic-function order.
                        CMBIT2_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_0_Mask"));
                        CMBIT2_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_1_Mask"));
                        CMBIT2_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_2_Mask"));
                        CMBIT2_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_3_Mask"));
                        CMBIT2_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_4_Mask"));
                        CMBIT2_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_5_Mask"));
                        CMBIT2_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_6_Mask"));
                        CMBIT2_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_7_Mask"));
                        CMBIT2_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_0_Trigger"));
                        CMBIT2_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_1_Trigger"));
                        CMBIT2_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_2_Trigger"));
                        CMBIT2_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_3_Trigger"));
                        CMBIT2_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_4_Trigger"));
                        CMBIT2_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_5_Trigger"));
                        CMBIT2_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_6_Trigger"));
                        CMBIT2_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_7_Trigger"));
                        CMBIT2_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_0_LogicFunction"));
                        CMBIT2_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_1_LogicFunction"));
                        CMBIT2_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_2_LogicFunction"));
                        CMBIT2_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_3_LogicFunction"));
                        CMBIT2_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_4_LogicFunction"));
                        CMBIT2_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_5_LogicFunction"));
                        CMBIT2_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_6_LogicFunction"));
                        CMBIT2_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_3", "Byte_7_LogicFunction"));
                        // For example, a returned byte 7 checks radCMBit2B7B. There is no progress
                        // update after this slot.
                        foreach (int bNo in ListOfByteNumber(CMBIT2_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }
                        //CM 3
                        tabIndex = 3;
                        // CM slot 3 resets CMBIT3_DATA_BYTES entries 0–15 and checks the
                        // I-suffixed radios radCMBit3B0I through radCMBit3B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT3_DATA_BYTES[i] = 0;
                            CMBIT3_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_4 controls radCMBit3MsgTyS or radCMBit3MsgTyE.
                        if (eProfile.GetValue("CM_Position_4", "Format").ToString() == "STD")
                        { if (radCMBit3MsgTyS.IsChecked == false) radCMBit3MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit3MsgTyE.IsChecked == false) radCMBit3MsgTyE.IsChecked = true; }

                        // CM slot 3 stores into index 5 (3 + 2).
                        CANBUS_MSG_SOURCE[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Source"));
                        CANBUS_MSG_IDS[5] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_4", "Message_ID"));

                        // CM_Position_4 fills the CMBIT3 table: entries 0–7 masks, 8–15 triggers,
                        // 16–23 logic functions.
                        CMBIT3_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_0_Mask"));
                        CMBIT3_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_1_Mask"));
                        CMBIT3_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_2_Mask"));
                        CMBIT3_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_3_Mask"));
                        CMBIT3_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_4_Mask"));
                        CMBIT3_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_5_Mask"));
                        CMBIT3_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_6_Mask"));
                        CMBIT3_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_7_Mask"));
                        CMBIT3_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_0_Trigger"));
                        CMBIT3_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_1_Trigger"));
                        CMBIT3_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_2_Trigger"));
                        CMBIT3_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_3_Trigger"));
                        CMBIT3_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_4_Trigger"));
                        CMBIT3_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_5_Trigger"));
                        CMBIT3_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_6_Trigger"));
                        CMBIT3_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_7_Trigger"));
                        CMBIT3_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_0_LogicFunction"));
                        CMBIT3_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_1_LogicFunction"));
                        CMBIT3_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_2_LogicFunction"));
                        CMBIT3_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_3_LogicFunction"));
                        CMBIT3_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_4_LogicFunction"));
                        CMBIT3_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_5_LogicFunction"));
                        CMBIT3_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_6_LogicFunction"));
                        CMBIT3_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_4", "Byte_7_LogicFunction"));
                        // Listed bytes get radCMBit3B{n}B checked, for example radCMBit3B1B for
                        // byte 1.
                        foreach (int bNo in ListOfByteNumber(CMBIT3_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }

                        //CM 4
                        tabIndex = 4;
                        // CM slot 4 resets CMBIT4_DATA_BYTES entries 0–15 and radCMBit4B0I through
                        // radCMBit4B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT4_DATA_BYTES[i] = 0;
                            CMBIT4_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_5 sets radCMBit4MsgTyS on exactly STD, otherwise
                        // radCMBit4MsgTyE.
                        if (eProfile.GetValue("CM_Position_5", "Format").ToString() == "STD")
                        { if (radCMBit4MsgTyS.IsChecked == false) radCMBit4MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit4MsgTyE.IsChecked == false) radCMBit4MsgTyE.IsChecked = true; }

                        // CM slot 4 stores into index 6 (4 + 2).
                        CANBUS_MSG_SOURCE[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Source"));
                        CANBUS_MSG_IDS[6] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_5", "Message_ID"));

                        // CM_Position_5 supplies the 24 entries of the CMBIT4 table.
                        CMBIT4_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_0_Mask"));
                        CMBIT4_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_1_Mask"));
                        CMBIT4_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_2_Mask"));
                        CMBIT4_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_3_Mask"));
                        CMBIT4_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_4_Mask"));
                        CMBIT4_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_5_Mask"));
                        CMBIT4_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_6_Mask"));
                        CMBIT4_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_7_Mask"));
                        CMBIT4_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_0_Trigger"));
                        CMBIT4_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_1_Trigger"));
                        CMBIT4_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_2_Trigger"));
                        CMBIT4_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_3_Trigger"));
                        CMBIT4_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_4_Trigger"));
                        CMBIT4_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_5_Trigger"));
                        CMBIT4_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_6_Trigger"));
                        CMBIT4_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_7_Trigger"));
                        CMBIT4_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_0_LogicFunction"));
                        CMBIT4_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_1_LogicFunction"));
                        CMBIT4_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_2_LogicFunction"));
                        CMBIT4_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_3_LogicFunction"));
                        CMBIT4_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_4_LogicFunction"));
                        CMBIT4_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_5_LogicFunction"));
                        CMBIT4_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_6_LogicFunction"));
                        CMBIT4_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_5", "Byte_7_LogicFunction"));
                        // For example, a returned byte 0 checks radCMBit4B0B.
                        foreach (int bNo in ListOfByteNumber(CMBIT4_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }
                        //CM 5
                        tabIndex = 5;
                        // CM slot 5 resets CMBIT5_DATA_BYTES entries 0–15 and radCMBit5B0I through
                        // radCMBit5B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT5_DATA_BYTES[i] = 0;
                            CMBIT5_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_6 controls radCMBit5MsgTyS or radCMBit5MsgTyE.
                        if (eProfile.GetValue("CM_Position_6", "Format").ToString() == "STD")
                        { if (radCMBit5MsgTyS.IsChecked == false) radCMBit5MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit5MsgTyE.IsChecked == false) radCMBit5MsgTyE.IsChecked = true; }

                        // CM slot 5 stores into index 7 (5 + 2).
                        CANBUS_MSG_SOURCE[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Source"));
                        CANBUS_MSG_IDS[7] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_6", "Message_ID"));

                        // The CMBIT5 table comes from section CM_Position_6, again with byte k at
                        // k, k + 8 and k + 16.
                        CMBIT5_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_0_Mask"));
                        CMBIT5_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_1_Mask"));
                        CMBIT5_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_2_Mask"));
                        CMBIT5_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_3_Mask"));
                        CMBIT5_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_4_Mask"));
                        CMBIT5_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_5_Mask"));
                        CMBIT5_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_6_Mask"));
                        CMBIT5_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_7_Mask"));
                        CMBIT5_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_0_Trigger"));
                        CMBIT5_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_1_Trigger"));
                        CMBIT5_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_2_Trigger"));
                        CMBIT5_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_3_Trigger"));
                        CMBIT5_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_4_Trigger"));
                        CMBIT5_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_5_Trigger"));
                        CMBIT5_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_6_Trigger"));
                        CMBIT5_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_7_Trigger"));
                        CMBIT5_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_0_LogicFunction"));
                        CMBIT5_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_1_LogicFunction"));
                        CMBIT5_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_2_LogicFunction"));
                        CMBIT5_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_3_LogicFunction"));
                        CMBIT5_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_4_LogicFunction"));
                        CMBIT5_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_5_LogicFunction"));
                        CMBIT5_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_6_LogicFunction"));
                        CMBIT5_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_6", "Byte_7_LogicFunction"));
                        // Listed bytes get radCMBit5B{n}B checked.
                        foreach (int bNo in ListOfByteNumber(CMBIT5_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }

                        // Lets the UI catch up before the jump from 30 to 50.
                        await Task.Delay(100);
                        // 50 percent after six CM slots (slots 0–5).
                        profileController.SetProgress(50);

                        //CM 6
                        tabIndex = 6;
                        // CM slot 6 resets CMBIT6_DATA_BYTES entries 0–15 and radCMBit6B0I through
                        // radCMBit6B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT6_DATA_BYTES[i] = 0;
                            CMBIT6_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_7 drives radCMBit6MsgTyS or radCMBit6MsgTyE.
                        if (eProfile.GetValue("CM_Position_7", "Format").ToString() == "STD")
                        { if (radCMBit6MsgTyS.IsChecked == false) radCMBit6MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit6MsgTyE.IsChecked == false) radCMBit6MsgTyE.IsChecked = true; }

                        // CM slot 6 stores into index 8 (6 + 2).
                        CANBUS_MSG_SOURCE[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Source"));
                        CANBUS_MSG_IDS[8] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_7", "Message_ID"));

                        // CM_Position_7 fills the CMBIT6 table in mask, trigger, logic-function
                        // order.
                        CMBIT6_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_0_Mask"));
                        CMBIT6_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_1_Mask"));
                        CMBIT6_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_2_Mask"));
                        CMBIT6_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_3_Mask"));
                        CMBIT6_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_4_Mask"));
                        CMBIT6_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_5_Mask"));
                        CMBIT6_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_6_Mask"));
                        CMBIT6_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_7_Mask"));
                        CMBIT6_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_0_Trigger"));
                        CMBIT6_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_1_Trigger"));
                        CMBIT6_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_2_Trigger"));
                        CMBIT6_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_3_Trigger"));
                        CMBIT6_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_4_Trigger"));
                        CMBIT6_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_5_Trigger"));
                        CMBIT6_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_6_Trigger"));
                        CMBIT6_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_7_Trigger"));
                        CMBIT6_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_0_LogicFunction"));
                        CMBIT6_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_1_LogicFunction"));
                        CMBIT6_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_2_LogicFunction"));
                        CMBIT6_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_3_LogicFunction"));
                        CMBIT6_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_4_LogicFunction"));
                        CMBIT6_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_5_LogicFunction"));
                        CMBIT6_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_6_LogicFunction"));
                        CMBIT6_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_7", "Byte_7_LogicFunction"));
                        // For example, a returned byte 3 checks radCMBit6B3B.
                        foreach (int bNo in ListOfByteNumber(CMBIT6_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }

                        //CM 7
                        tabIndex = 7;
                        // CM slot 7 resets CMBIT7_DATA_BYTES entries 0–15 and radCMBit7B0I through
                        // radCMBit7B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT7_DATA_BYTES[i] = 0;
                            CMBIT7_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_8 selects radCMBit7MsgTyS or radCMBit7MsgTyE.
                        if (eProfile.GetValue("CM_Position_8", "Format").ToString() == "STD")
                        { if (radCMBit7MsgTyS.IsChecked == false) radCMBit7MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit7MsgTyE.IsChecked == false) radCMBit7MsgTyE.IsChecked = true; }

                        // CM slot 7 stores into index 9 (7 + 2).
                        CANBUS_MSG_SOURCE[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Source"));
                        CANBUS_MSG_IDS[9] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_8", "Message_ID"));

                        // The CMBIT7 table is read from section CM_Position_8.
                        CMBIT7_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_0_Mask"));
                        CMBIT7_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_1_Mask"));
                        CMBIT7_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_2_Mask"));
                        CMBIT7_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_3_Mask"));
                        CMBIT7_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_4_Mask"));
                        CMBIT7_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_5_Mask"));
                        CMBIT7_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_6_Mask"));
                        CMBIT7_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_7_Mask"));
                        CMBIT7_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_0_Trigger"));
                        CMBIT7_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_1_Trigger"));
                        CMBIT7_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_2_Trigger"));
                        CMBIT7_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_3_Trigger"));
                        CMBIT7_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_4_Trigger"));
                        CMBIT7_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_5_Trigger"));
                        CMBIT7_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_6_Trigger"));
                        CMBIT7_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_7_Trigger"));
                        CMBIT7_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_0_LogicFunction"));
                        CMBIT7_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_1_LogicFunction"));
                        CMBIT7_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_2_LogicFunction"));
                        CMBIT7_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_3_LogicFunction"));
                        CMBIT7_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_4_LogicFunction"));
                        CMBIT7_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_5_LogicFunction"));
                        CMBIT7_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_6_LogicFunction"));
                        CMBIT7_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_8", "Byte_7_LogicFunction"));
                        // Listed bytes get radCMBit7B{n}B checked.
                        foreach (int bNo in ListOfByteNumber(CMBIT7_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }
                        //CM 8
                        tabIndex = 8;
                        // CM slot 8 resets CMBIT8_DATA_BYTES entries 0–15 and radCMBit8B0I through
                        // radCMBit8B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT8_DATA_BYTES[i] = 0;
                            CMBIT8_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_9 selects radCMBit8MsgTyS or radCMBit8MsgTyE.
                        if (eProfile.GetValue("CM_Position_9", "Format").ToString() == "STD")
                        { if (radCMBit8MsgTyS.IsChecked == false) radCMBit8MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit8MsgTyE.IsChecked == false) radCMBit8MsgTyE.IsChecked = true; }

                        // CM slot 8 stores into index 10 (8 + 2).
                        CANBUS_MSG_SOURCE[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Source"));
                        CANBUS_MSG_IDS[10] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_9", "Message_ID"));

                        // The CMBIT8 table is read from section CM_Position_9.
                        CMBIT8_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_0_Mask"));
                        CMBIT8_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_1_Mask"));
                        CMBIT8_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_2_Mask"));
                        CMBIT8_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_3_Mask"));
                        CMBIT8_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_4_Mask"));
                        CMBIT8_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_5_Mask"));
                        CMBIT8_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_6_Mask"));
                        CMBIT8_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_7_Mask"));
                        CMBIT8_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_0_Trigger"));
                        CMBIT8_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_1_Trigger"));
                        CMBIT8_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_2_Trigger"));
                        CMBIT8_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_3_Trigger"));
                        CMBIT8_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_4_Trigger"));
                        CMBIT8_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_5_Trigger"));
                        CMBIT8_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_6_Trigger"));
                        CMBIT8_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_7_Trigger"));
                        CMBIT8_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_0_LogicFunction"));
                        CMBIT8_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_1_LogicFunction"));
                        CMBIT8_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_2_LogicFunction"));
                        CMBIT8_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_3_LogicFunction"));
                        CMBIT8_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_4_LogicFunction"));
                        CMBIT8_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_5_LogicFunction"));
                        CMBIT8_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_6_LogicFunction"));
                        CMBIT8_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_9", "Byte_7_LogicFunction"));
                        // For example, a returned byte 5 checks radCMBit8B5B.
                        foreach (int bNo in ListOfByteNumber(CMBIT8_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }

                        //CM 9
                        tabIndex = 9;
                        // CM slot 9 resets CMBIT9_DATA_BYTES entries 0–15 and radCMBit9B0I through
                        // radCMBit9B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT9_DATA_BYTES[i] = 0;
                            CMBIT9_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_10 selects radCMBit9MsgTyS or radCMBit9MsgTyE.
                        if (eProfile.GetValue("CM_Position_10", "Format").ToString() == "STD")
                        { if (radCMBit9MsgTyS.IsChecked == false) radCMBit9MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit9MsgTyE.IsChecked == false) radCMBit9MsgTyE.IsChecked = true; }

                        // CM slot 9 stores into index 11 (9 + 2).
                        CANBUS_MSG_SOURCE[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Source"));
                        CANBUS_MSG_IDS[11] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_10", "Message_ID"));

                        // The CMBIT9 table is read from section CM_Position_10, the first
                        // two-digit section number.
                        CMBIT9_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_0_Mask"));
                        CMBIT9_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_1_Mask"));
                        CMBIT9_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_2_Mask"));
                        CMBIT9_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_3_Mask"));
                        CMBIT9_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_4_Mask"));
                        CMBIT9_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_5_Mask"));
                        CMBIT9_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_6_Mask"));
                        CMBIT9_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_7_Mask"));
                        CMBIT9_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_0_Trigger"));
                        CMBIT9_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_1_Trigger"));
                        CMBIT9_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_2_Trigger"));
                        CMBIT9_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_3_Trigger"));
                        CMBIT9_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_4_Trigger"));
                        CMBIT9_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_5_Trigger"));
                        CMBIT9_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_6_Trigger"));
                        CMBIT9_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_7_Trigger"));
                        CMBIT9_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_0_LogicFunction"));
                        CMBIT9_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_1_LogicFunction"));
                        CMBIT9_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_2_LogicFunction"));
                        CMBIT9_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_3_LogicFunction"));
                        CMBIT9_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_4_LogicFunction"));
                        CMBIT9_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_5_LogicFunction"));
                        CMBIT9_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_6_LogicFunction"));
                        CMBIT9_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_10", "Byte_7_LogicFunction"));
                        // Listed bytes get radCMBit9B{n}B checked.
                        foreach (int bNo in ListOfByteNumber(CMBIT9_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }
                        //CM 10
                        tabIndex = 10;
                        // From slot 10 on the tab number has two digits. Names stay unambiguous
                        // because "B" always follows the tab number: radCMBit10B0I cannot be
                        // confused with slot 1's radCMBit1B0I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT10_DATA_BYTES[i] = 0;
                            CMBIT10_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_11 selects radCMBit10MsgTyS or radCMBit10MsgTyE.
                        if (eProfile.GetValue("CM_Position_11", "Format").ToString() == "STD")
                        { if (radCMBit10MsgTyS.IsChecked == false) radCMBit10MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit10MsgTyE.IsChecked == false) radCMBit10MsgTyE.IsChecked = true; }

                        // CM slot 10 stores into index 12 (10 + 2).
                        CANBUS_MSG_SOURCE[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Source"));
                        CANBUS_MSG_IDS[12] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_11", "Message_ID"));

                        // The CMBIT10 table is read from section CM_Position_11.
                        CMBIT10_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_0_Mask"));
                        CMBIT10_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_1_Mask"));
                        CMBIT10_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_2_Mask"));
                        CMBIT10_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_3_Mask"));
                        CMBIT10_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_4_Mask"));
                        CMBIT10_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_5_Mask"));
                        CMBIT10_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_6_Mask"));
                        CMBIT10_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_7_Mask"));
                        CMBIT10_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_0_Trigger"));
                        CMBIT10_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_1_Trigger"));
                        CMBIT10_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_2_Trigger"));
                        CMBIT10_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_3_Trigger"));
                        CMBIT10_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_4_Trigger"));
                        CMBIT10_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_5_Trigger"));
                        CMBIT10_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_6_Trigger"));
                        CMBIT10_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_7_Trigger"));
                        CMBIT10_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_0_LogicFunction"));
                        CMBIT10_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_1_LogicFunction"));
                        CMBIT10_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_2_LogicFunction"));
                        CMBIT10_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_3_LogicFunction"));
                        CMBIT10_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_4_LogicFunction"));
                        CMBIT10_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_5_LogicFunction"));
                        CMBIT10_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_6_LogicFunction"));
                        CMBIT10_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_11", "Byte_7_LogicFunction"));
                        // For example, a returned byte 2 checks radCMBit10B2B.
                        foreach (int bNo in ListOfByteNumber(CMBIT10_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }
                        // Another yield to the dispatcher before the bar moves on.
                        await Task.Delay(100);
                        // 70 percent after eleven CM slots (slots 0–10). The remaining five slots
                        // and the vehicle data run before the final step.
                        profileController.SetProgress(70);
                        //CM 11
                        tabIndex = 11;
                        // CM slot 11 resets CMBIT11_DATA_BYTES entries 0–15 and radCMBit11B0I
                        // through radCMBit11B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT11_DATA_BYTES[i] = 0;
                            CMBIT11_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_12 selects radCMBit11MsgTyS or radCMBit11MsgTyE.
                        if (eProfile.GetValue("CM_Position_12", "Format").ToString() == "STD")
                        { if (radCMBit11MsgTyS.IsChecked == false) radCMBit11MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit11MsgTyE.IsChecked == false) radCMBit11MsgTyE.IsChecked = true; }

                        // CM slot 11 stores into index 13 (11 + 2).
                        CANBUS_MSG_SOURCE[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Source"));
                        CANBUS_MSG_IDS[13] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_12", "Message_ID"));

                        // The CMBIT11 table is read from section CM_Position_12.
                        CMBIT11_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_0_Mask"));
                        CMBIT11_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_1_Mask"));
                        CMBIT11_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_2_Mask"));
                        CMBIT11_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_3_Mask"));
                        CMBIT11_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_4_Mask"));
                        CMBIT11_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_5_Mask"));
                        CMBIT11_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_6_Mask"));
                        CMBIT11_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_7_Mask"));
                        CMBIT11_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_0_Trigger"));
                        CMBIT11_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_1_Trigger"));
                        CMBIT11_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_2_Trigger"));
                        CMBIT11_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_3_Trigger"));
                        CMBIT11_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_4_Trigger"));
                        CMBIT11_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_5_Trigger"));
                        CMBIT11_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_6_Trigger"));
                        CMBIT11_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_7_Trigger"));
                        CMBIT11_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_0_LogicFunction"));
                        CMBIT11_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_1_LogicFunction"));
                        CMBIT11_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_2_LogicFunction"));
                        CMBIT11_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_3_LogicFunction"));
                        CMBIT11_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_4_LogicFunction"));
                        CMBIT11_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_5_LogicFunction"));
                        CMBIT11_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_6_LogicFunction"));
                        CMBIT11_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_12", "Byte_7_LogicFunction"));
                        // Listed bytes get radCMBit11B{n}B checked.
                        foreach (int bNo in ListOfByteNumber(CMBIT11_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }
                        //CM 12
                        tabIndex = 12;
                        // CM slot 12 resets CMBIT12_DATA_BYTES entries 0–15 and radCMBit12B0I
                        // through radCMBit12B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT12_DATA_BYTES[i] = 0;
                            CMBIT12_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_13 selects radCMBit12MsgTyS or radCMBit12MsgTyE.
                        if (eProfile.GetValue("CM_Position_13", "Format").ToString() == "STD")
                        { if (radCMBit12MsgTyS.IsChecked == false) radCMBit12MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit12MsgTyE.IsChecked == false) radCMBit12MsgTyE.IsChecked = true; }

                        // CM slot 12 stores into index 14 (12 + 2).
                        CANBUS_MSG_SOURCE[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Source"));
                        CANBUS_MSG_IDS[14] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_13", "Message_ID"));

                        // The CMBIT12 table is read from section CM_Position_13.
                        CMBIT12_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_0_Mask"));
                        CMBIT12_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_1_Mask"));
                        CMBIT12_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_2_Mask"));
                        CMBIT12_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_3_Mask"));
                        CMBIT12_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_4_Mask"));
                        CMBIT12_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_5_Mask"));
                        CMBIT12_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_6_Mask"));
                        CMBIT12_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_7_Mask"));
                        CMBIT12_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_0_Trigger"));
                        CMBIT12_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_1_Trigger"));
                        CMBIT12_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_2_Trigger"));
                        CMBIT12_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_3_Trigger"));
                        CMBIT12_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_4_Trigger"));
                        CMBIT12_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_5_Trigger"));
                        CMBIT12_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_6_Trigger"));
                        CMBIT12_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_7_Trigger"));
                        CMBIT12_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_0_LogicFunction"));
                        CMBIT12_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_1_LogicFunction"));
                        CMBIT12_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_2_LogicFunction"));
                        CMBIT12_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_3_LogicFunction"));
                        CMBIT12_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_4_LogicFunction"));
                        CMBIT12_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_5_LogicFunction"));
                        CMBIT12_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_6_LogicFunction"));
                        CMBIT12_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_13", "Byte_7_LogicFunction"));
                        // For example, a returned byte 6 checks radCMBit12B6B.
                        foreach (int bNo in ListOfByteNumber(CMBIT12_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }

                        //CM 13
                        tabIndex = 13;
                        // CM slot 13 resets CMBIT13_DATA_BYTES entries 0–15 and radCMBit13B0I
                        // through radCMBit13B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT13_DATA_BYTES[i] = 0;
                            CMBIT13_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_14 selects radCMBit13MsgTyS or radCMBit13MsgTyE.
                        if (eProfile.GetValue("CM_Position_14", "Format").ToString() == "STD")
                        { if (radCMBit13MsgTyS.IsChecked == false) radCMBit13MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit13MsgTyE.IsChecked == false) radCMBit13MsgTyE.IsChecked = true; }

                        // CM slot 13 stores into index 15 (13 + 2).
                        CANBUS_MSG_SOURCE[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Source"));
                        CANBUS_MSG_IDS[15] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_14", "Message_ID"));

                        // The CMBIT13 table is read from section CM_Position_14.
                        CMBIT13_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_0_Mask"));
                        CMBIT13_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_1_Mask"));
                        CMBIT13_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_2_Mask"));
                        CMBIT13_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_3_Mask"));
                        CMBIT13_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_4_Mask"));
                        CMBIT13_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_5_Mask"));
                        CMBIT13_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_6_Mask"));
                        CMBIT13_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_7_Mask"));
                        CMBIT13_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_0_Trigger"));
                        CMBIT13_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_1_Trigger"));
                        CMBIT13_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_2_Trigger"));
                        CMBIT13_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_3_Trigger"));
                        CMBIT13_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_4_Trigger"));
                        CMBIT13_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_5_Trigger"));
                        CMBIT13_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_6_Trigger"));
                        CMBIT13_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_7_Trigger"));
                        CMBIT13_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_0_LogicFunction"));
                        CMBIT13_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_1_LogicFunction"));
                        CMBIT13_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_2_LogicFunction"));
                        CMBIT13_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_3_LogicFunction"));
                        CMBIT13_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_4_LogicFunction"));
                        CMBIT13_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_5_LogicFunction"));
                        CMBIT13_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_6_LogicFunction"));
                        CMBIT13_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_14", "Byte_7_LogicFunction"));
                        // Listed bytes get radCMBit13B{n}B checked.
                        foreach (int bNo in ListOfByteNumber(CMBIT13_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }

                        //CM 14
                        tabIndex = 14;
                        // CM slot 14 resets CMBIT14_DATA_BYTES entries 0–15 and radCMBit14B0I
                        // through radCMBit14B7I.
                        for (int i = 0; i < 8; i++)
                        {
                            CMBIT14_DATA_BYTES[i] = 0;
                            CMBIT14_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_15 selects radCMBit14MsgTyS or radCMBit14MsgTyE.
                        if (eProfile.GetValue("CM_Position_15", "Format").ToString() == "STD")
                        { if (radCMBit14MsgTyS.IsChecked == false) radCMBit14MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit14MsgTyE.IsChecked == false) radCMBit14MsgTyE.IsChecked = true; }

                        // CM slot 14 stores into index 16 (14 + 2).
                        CANBUS_MSG_SOURCE[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Source"));
                        CANBUS_MSG_IDS[16] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_15", "Message_ID"));

                        // The CMBIT14 table is read from section CM_Position_15.
                        CMBIT14_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_0_Mask"));
                        CMBIT14_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_1_Mask"));
                        CMBIT14_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_2_Mask"));
                        CMBIT14_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_3_Mask"));
                        CMBIT14_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_4_Mask"));
                        CMBIT14_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_5_Mask"));
                        CMBIT14_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_6_Mask"));
                        CMBIT14_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_7_Mask"));
                        CMBIT14_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_0_Trigger"));
                        CMBIT14_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_1_Trigger"));
                        CMBIT14_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_2_Trigger"));
                        CMBIT14_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_3_Trigger"));
                        CMBIT14_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_4_Trigger"));
                        CMBIT14_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_5_Trigger"));
                        CMBIT14_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_6_Trigger"));
                        CMBIT14_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_7_Trigger"));
                        CMBIT14_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_0_LogicFunction"));
                        CMBIT14_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_1_LogicFunction"));
                        CMBIT14_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_2_LogicFunction"));
                        CMBIT14_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_3_LogicFunction"));
                        CMBIT14_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_4_LogicFunction"));
                        CMBIT14_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_5_LogicFunction"));
                        CMBIT14_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_6_LogicFunction"));
                        CMBIT14_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_15", "Byte_7_LogicFunction"));
                        // For example, a returned byte 7 checks radCMBit14B7B.
                        foreach (int bNo in ListOfByteNumber(CMBIT14_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }

                        // This is the last CM slot. tabIndex 15 pairs with section CM_Position_16
                        // and array index 17, the final one of the 18 slots scanned by the
                        // overwrite check.
                        tabIndex = 15;
                        //CM 15
                        for (int i = 0; i < 8; i++)
                        {
                            // Resets CMBIT15_DATA_BYTES entries 0–15. The loop checks
                            // radCMBit15B0I through radCMBit15B7I.
                            CMBIT15_DATA_BYTES[i] = 0;
                            CMBIT15_DATA_BYTES[i + 8] = 0;

                            var ctrl = $"{rbCMPref}{tabIndex}{sepratorKey}{i}{sepratorKeyIgnore}";
                            RadioButton rb = (RadioButton)FindName(ctrl);
                            if (rb.IsChecked == false)
                                rb.IsChecked = true;
                        }

                        // Section CM_Position_16 selects radCMBit15MsgTyS or radCMBit15MsgTyE.
                        if (eProfile.GetValue("CM_Position_16", "Format").ToString() == "STD")
                        { if (radCMBit15MsgTyS.IsChecked == false) radCMBit15MsgTyS.IsChecked = true; }
                        else
                        { if (radCMBit15MsgTyE.IsChecked == false) radCMBit15MsgTyE.IsChecked = true; }

                        // CM slot 15 stores into index 17 (15 + 2), completing all 18 source and
                        // ID entries.
                        CANBUS_MSG_SOURCE[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Source"));
                        CANBUS_MSG_IDS[17] = Convert_ObjtoUInt32(eProfile.GetValue("CM_Position_16", "Message_ID"));

                        // The CMBIT15 table is read from section CM_Position_16.
                        CMBIT15_DATA_BYTES[0] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_0_Mask"));
                        CMBIT15_DATA_BYTES[1] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_1_Mask"));
                        CMBIT15_DATA_BYTES[2] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_2_Mask"));
                        CMBIT15_DATA_BYTES[3] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_3_Mask"));
                        CMBIT15_DATA_BYTES[4] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_4_Mask"));
                        CMBIT15_DATA_BYTES[5] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_5_Mask"));
                        CMBIT15_DATA_BYTES[6] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_6_Mask"));
                        CMBIT15_DATA_BYTES[7] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_7_Mask"));
                        CMBIT15_DATA_BYTES[8] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_0_Trigger"));
                        CMBIT15_DATA_BYTES[9] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_1_Trigger"));
                        CMBIT15_DATA_BYTES[10] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_2_Trigger"));
                        CMBIT15_DATA_BYTES[11] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_3_Trigger"));
                        CMBIT15_DATA_BYTES[12] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_4_Trigger"));
                        CMBIT15_DATA_BYTES[13] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_5_Trigger"));
                        CMBIT15_DATA_BYTES[14] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_6_Trigger"));
                        CMBIT15_DATA_BYTES[15] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_7_Trigger"));
                        CMBIT15_DATA_BYTES[16] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_0_LogicFunction"));
                        CMBIT15_DATA_BYTES[17] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_1_LogicFunction"));
                        CMBIT15_DATA_BYTES[18] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_2_LogicFunction"));
                        CMBIT15_DATA_BYTES[19] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_3_LogicFunction"));
                        CMBIT15_DATA_BYTES[20] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_4_LogicFunction"));
                        CMBIT15_DATA_BYTES[21] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_5_LogicFunction"));
                        CMBIT15_DATA_BYTES[22] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_6_LogicFunction"));
                        CMBIT15_DATA_BYTES[23] = Convert_ObjtoByte(eProfile.GetValue("CM_Position_16", "Byte_7_LogicFunction"));
                        // Listed bytes get radCMBit15B{n}B checked. After this every BTS and CM
                        // slot has been reloaded.
                        foreach (int bNo in ListOfByteNumber(CMBIT15_DATA_BYTES))
                        {
                            string rbCtrl = rbCMPref + tabIndex + sepratorKey + bNo + sepratorKey;

                            RadioButton tsRadio = (RadioButton)FindName(rbCtrl);
                            if (tsRadio.IsChecked == false)
                                tsRadio.IsChecked = true;
                        }

                        {
                            // cnt stays one behind c, so section CM_Position_c drives checkbox
                            // cbCM{c-1}Msg_custom. For example, c 1 maps to cbCM0Msg_custom and c
                            // 16 to cbCM15Msg_custom.
                            int cnt = 0;
                            // c runs from 1 through 16, covering every CM section read above.
                            for (int c = 1; c < 17; c++)
                            {
                                // Same rule as for the BTS custom boxes: a null value becomes
                                // false, and text that is not a boolean throws FormatException.
                                bool cb = Convert.ToBoolean(eProfile.GetValue($"CM_Position_{c}", "Custom"));
                                string cbCtrl = $"{customPref}{cnt}{customPost}";
                                // A name that is not registered yields null, so the IsChecked test
                                // on the next line would throw and end the load through the catch
                                // block.
                                CheckBox tsRadio = (CheckBox)FindName(cbCtrl);
                                // Only a differing state is written. A box whose IsChecked is null
                                // is skipped.
                                if (tsRadio.IsChecked == false && cb)
                                {
                                    tsRadio.IsChecked = true;
                                }
                                else if (tsRadio.IsChecked == true && !cb)
                                {
                                    tsRadio.IsChecked = false;
                                }
                                // Incrementing cnt at the end of each pass keeps it equal to c - 1
                                // for the next pass.
                                cnt++;
                            }
                        }
                        #endregion
                        #endregion

                        #region VehicleData Fetch
                        // Vehicle data is applied only when Car_Make_Name is present. Without it
                        // the vehicle step is skipped and the load goes straight to the final
                        // progress step.
                        var makename = eProfile.GetValue("Vehicle_Settings", "Car_Make_Name");
                        if (makename != null)
                        {
                            // Both flags are cleared before the session and listing calls further
                            // down.
                            isCheckingMake = false;
                            isCheckingModel = false;
                            // Convert.ToInt32 turns a null value into 0 and throws FormatException
                            // on text that is not numeric, which ends the load through the catch
                            // block.
                            int makeid = Convert.ToInt32(eProfile.GetValue("Vehicle_Settings", "Car_Make_Id"));
                            CarMake mk = new CarMake()
                            {
                                id = makeid,
                                make = makename.ToString()
                            };

                            // The model name may be missing. The null-conditional below then
                            // leaves model null instead of throwing; the make name needs no such
                            // guard because the enclosing if has already ruled out null.
                            var modelname = eProfile.GetValue("Vehicle_Settings", "Car_Model_Name");
                            int modelid = Convert.ToInt32(eProfile.GetValue("Vehicle_Settings", "Car_Model_Id"));
                            CarModel md = new CarModel()
                            {
                                id = modelid,
                                model = modelname?.ToString()
                            };

                            // A missing year converts to 0, and 0 becomes a null Year in the
                            // CarData built below.
                            int makeyear = Convert.ToInt32(eProfile.GetValue("Vehicle_Settings", "Car_Year"));

                            var engname = eProfile.GetValue("Vehicle_Settings", "Car_EngineType_Name");
                            // The engine-type id is read even when the name is absent, but it is
                            // used only when the name exists. Otherwise EngineType stays null.
                            int engid = Convert.ToInt32(eProfile.GetValue("Vehicle_Settings", "Car_EngineType_Id"));
                            EngineType et = null;
                            if (engname != null)
                            {
                                et = new EngineType();
                                et.Id = engid;
                                et.Name = engname.ToString();
                            }

                            var gbname = eProfile.GetValue("Vehicle_Settings", "Car_GearBox_Name");
                            // The gearbox follows the same rule: a null Car_GearBox_Name leaves gb
                            // null whatever Car_GearBox_Id holds.
                            int gbid = Convert.ToInt32(eProfile.GetValue("Vehicle_Settings", "Car_GearBox_Id"));
                            GearBox gb = null;
                            if (gbname != null)
                            {
                                gb = new GearBox();
                                gb.Id = gbid;
                                gb.Name = gbname.ToString();
                            }

                            var wdname = eProfile.GetValue("Vehicle_Settings", "Car_Wheel_Name");
                            // The wheel drive follows the same rule: without Car_Wheel_Name, wd
                            // stays null and Car_Wheel_Id is ignored.
                            int wdid = Convert.ToInt32(eProfile.GetValue("Vehicle_Settings", "Car_Wheel_Id"));
                            WheelDrive wd = null;
                            if (wdname != null)
                            {
                                wd = new WheelDrive();
                                wd.Id = wdid;
                                wd.Name = wdname.ToString();
                            }
                            // A missing registration becomes an empty string when CarData is
                            // built, so Registration is never null.
                            var regno = eProfile.GetValue("Vehicle_Settings", "Car_Registration_Number");

                            // Year is null when makeyear is 0 and holds the converted value
                            // otherwise. Make and model objects are always set here, while engine
                            // type, wheel drive and gearbox may be null.
                            CarData updCar = new CarData()
                            {
                                CarMake = mk,
                                CarModel = md,
                                Year = makeyear == 0 ? null : (int?)makeyear,
                                EngineType = et,
                                WheelDrive = wd,
                                GearBox = gb,
                                Registration = regno == null ? "" : regno.ToString(),
                            };

                            // From here on the code uses Init's result, not updCar itself.
                            var curCar = _sessionHelper.Init(updCar);

                            // Storing data into local db only
                            await _sessionHelper.CreateLocalCarData(curCar);
                            // Each call is awaited in turn, so the car makes are fetched only
                            // after CreateLocalCarData has finished.
                            await GetCarMakes();

                            // A fixed one-second pause between fetching the makes and requesting
                            // the signal report listing.
                            await Task.Delay(1000);

                            // The last vehicle-data call. Its exceptions also end in the catch
                            // block, after the controls and arrays have already been updated.
                            await GetSignalReportListing();
                        }

                        #endregion
                        // A short pause before the bar shows 100.
                        await Task.Delay(100);
                        profileController.SetProgress(100);
                        // Keeps the full bar visible for one second before the dialog closes.
                        await Task.Delay(1000);
                        await profileController.CloseAsync();
                        // Clearing the field after closing lets the catch block's null check avoid
                        // a second close.
                        profileController = null;
                    }
                    else
                    {
                        // Declined overwrite: only the dialog closes. Controls, arrays and vehicle
                        // data keep their previous state, though eProfile.Name already points at
                        // the newly chosen file.
                        await profileController.CloseAsync();
                        profileController = null;
                    }
                    // Reached after both the completed and the declined paths, so the flag goes
                    // down in either case.
                    isFetchingProfile = false;
                }
                catch (Exception ex)
                {
                    // Lowered before any further await, so it is already false while the error
                    // message is shown.
                    isFetchingProfile = false;
                    // The field is null only if an earlier path has already closed the dialog and
                    // cleared it. Otherwise the still-open progress dialog is closed before the
                    // error dialog appears.
                    if (profileController != null)
                    {
                        await profileController.CloseAsync();
                        profileController = null;
                    }
                    // Only ex.Message is shown; the exception type and stack trace are not
                    // displayed. Controls and arrays changed before the failure stay changed.
                    await DialogManager.ShowMessageAsync(this, "Exception Occured", ex.Message);
                }
            }
        }
    }
}
