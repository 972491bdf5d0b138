/*
 * Switches CAN message rows between a default message ID/source/format and a custom one the user
 * typed, for two groups of rows (Bts and CM) driven by custom checkboxes. Checking a box backs up
 * the row's current CANBUS_MSG_IDS and CANBUS_MSG_SOURCE entries and its Standard radio state into
 * messageIdDict, messageSourceDict and messageFormatDict, then loads the custom input saved
 * earlier in msgIdInputDict, msgSourceInputDict and msgFormatInputDict, or zeros. Unchecking a Bts
 * box saves the current values as custom input, writes the backup back and removes it.
 * customFlagDict marks rows already confirmed so the reset dialog is asked only once, and
 * isFetchingProfile suppresses the dialog.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CAN_Master
{
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// Switches a Bts row into custom mode: it may ask for confirmation, then stores the row's
        /// current values as a backup for CustomBT_Unchecked and loads any custom input that
        /// CustomBT_Unchecked saved earlier.
        /// </summary>
        private async void CustomBT_Checked(object sender, RoutedEventArgs e)
        {
            string separator = "msgBtsId_";
            CheckBox checkBox = (CheckBox)sender;
            // All digits in the checkbox name are joined into the row number, so a box named
            // "chkBts12" gives "12"; the name must contain digits or Convert.ToInt32 fails further
            // down.
            string id = new string(checkBox.Name.Where(Char.IsDigit).ToArray());
            // This key is shared by the ID, source and flag dictionaries, while format entries are
            // keyed by the Standard radio's name instead.
            string textBoxName = separator + id;

            string rbStandardName = "radBts" + id + "MsgTyS";
            string rbExtendedName = "radBts" + id + "MsgTyE";

            // Both radio buttons must exist in the XAML under exactly these built names, because
            // their IsChecked is read and set below.
            RadioButton rbStandard = (RadioButton)this.FindName(rbStandardName);
            RadioButton rbExtended = (RadioButton)this.FindName(rbExtendedName);

            //Restore input
            var inputId = msgIdInputDict.Where(x => x.Key == textBoxName).FirstOrDefault();

            // A missing entry yields a default pair with a null Key and Value 0, so a row with no
            // saved input is reset to 0.
            var inputSource = msgSourceInputDict.Where(x => x.Key == textBoxName).FirstOrDefault();

            // Because a missing format entry also has Value false, the Key null check further down
            // is what tells "saved as Extended" apart from "never saved".
            var inputFormatStandard = msgFormatInputDict.Where(x => x.Key == rbStandardName).FirstOrDefault();

            // Bts rows index CANBUS_MSG_IDS and CANBUS_MSG_SOURCE directly by their row number,
            // unlike CM rows, which are offset by 2.
            UInt32 currentMsgId = CANBUS_MSG_IDS[Convert.ToInt32(id)];
            var metroDs = new MetroDialogSettings { ColorScheme = MetroDialogColorScheme.Inverted };
            // While a profile is being fetched the default is Negative, so the row is switched
            // only if its flag is already set.
            var dgr = isFetchingProfile ? MessageDialogResult.Negative : MessageDialogResult.Affirmative;
            var isFlagOn = customFlagDict.Where(x => x.Key == textBoxName).FirstOrDefault();

            // The dialog appears only for a row not yet confirmed that already has a nonzero ID,
            // outside profile fetching; for example, ID 0 with no flag skips the dialog and keeps
            // Affirmative.
            if (isFlagOn.Value == false)
                if (isFlagOn.Key != null || currentMsgId > 0)
                    if (isFetchingProfile == false)
                        dgr = await DialogManager.ShowMessageAsync(MetroMain, "Do you want to change Message Id?", "It is going to be reset", MessageDialogStyle.AffirmativeAndNegative, metroDs);

            // On Negative, with no flag set, nothing is backed up or changed.
            if (dgr == MessageDialogResult.Affirmative || isFlagOn.Value == true)
            {
                // Once added, the flag stays true because nothing in this file clears it, so later
                // checks of this row skip the dialog.
                if (!customFlagDict.Where(x => x.Key == textBoxName).Any())
                    customFlagDict.Add(textBoxName, true);
                //Set Backup
                messageIdDict.Add(textBoxName, CANBUS_MSG_IDS[Convert.ToInt32(id)]);
                // These backup Add calls need the keys to be absent, which CustomBT_Unchecked
                // ensures by removing them after it restores the values.
                messageSourceDict.Add(textBoxName, CANBUS_MSG_SOURCE[Convert.ToInt32(id)]);
                // The Standard radio's state is recorded as the format: true means Standard and
                // false means Extended.
                messageFormatDict.Add(rbStandardName, (bool)rbStandard.IsChecked);

                //Reset to Default
                if (inputId.Value > 0) CANBUS_MSG_IDS[Convert.ToInt32(id)] = inputId.Value;
                else CANBUS_MSG_IDS[Convert.ToInt32(id)] = 0;

                // An input ID or source of 0 and a missing input both leave the slot at 0.
                if (inputSource.Value > 0) CANBUS_MSG_SOURCE[Convert.ToInt32(id)] = inputSource.Value;
                else CANBUS_MSG_SOURCE[Convert.ToInt32(id)] = 0;

                // Only a radio that is currently unchecked is set, so no Checked event fires on a
                // radio already showing the wanted format.
                if (inputFormatStandard.Key != null)
                { //found custom bt with format definition
                    if (inputFormatStandard.Value == false)
                    {
                        if (rbExtended.IsChecked == false)
                            rbExtended.IsChecked = true;
                    }
                    else if (inputFormatStandard.Value == true)
                    {
                        if (rbStandard.IsChecked == false)
                            rbStandard.IsChecked = true;
                    }
                }
                else //No Custom format defined
                {
                    // With no saved custom format the row falls back to Standard.
                    if (rbStandard.IsChecked == false)
                        rbStandard.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Leaves custom mode: it saves the row's current ID, source and format as custom input for
        /// the next CustomBT_Checked, then restores the backup that call stored and deletes it.
        /// </summary>
        private async void CustomBT_Unchecked(object sender, RoutedEventArgs e)
        {
            string separator = "msgBtsId_";
            CheckBox checkBox = (CheckBox)sender;
            string Id = new string(checkBox.Name.Where(Char.IsDigit).ToArray());
            string textBoxName = separator + Id;
            TextBox textBox = (TextBox)FindName(textBoxName);

            string rbStandardName = "radBts" + Id + "MsgTyS";
            string rbExtendedName = "radBts" + Id + "MsgTyE";

            RadioButton rbStandard = (RadioButton)this.FindName(rbStandardName);
            RadioButton rbExtended = (RadioButton)this.FindName(rbExtendedName);

            //Restore backup
            var backupId = messageIdDict.Where(x => x.Key == textBoxName).FirstOrDefault();
            // A missing backup gives Value 0, so the slot is then cleared to 0 rather than left as
            // it was.
            var backupSource = messageSourceDict.Where(x => x.Key == textBoxName).FirstOrDefault();
            var backupFormatStandard = messageFormatDict.Where(x => x.Key == rbStandardName).FirstOrDefault();

            //Store input
            UInt32 inputId = CANBUS_MSG_IDS[Convert.ToInt32(Id)];
            byte inputSource = CANBUS_MSG_SOURCE[Convert.ToInt32(Id)];
            // The current format is captured before the radios are restored below, since restoring
            // them changes IsChecked.
            bool? inputFormat = rbStandard.IsChecked;

            // Works as an insert-or-update: nothing happens if the same value is already stored,
            // an existing different value is overwritten, otherwise a new entry is added.
            if (!msgIdInputDict.Any(x => x.Key == textBoxName && x.Value == inputId))
            {
                if (msgIdInputDict.Any(x => x.Key == textBoxName && x.Value != inputId))
                {
                    var target = msgIdInputDict.Where(x => x.Key == textBoxName && x.Value != inputId).FirstOrDefault();
                    msgIdInputDict[target.Key] = inputId;
                }
                else
                {
                    msgIdInputDict.Add(textBoxName, inputId);
                }
            }

            if (!msgSourceInputDict.Any(x => x.Key == textBoxName && x.Value == inputSource))
            {
                if (msgSourceInputDict.Any(x => x.Key == textBoxName && x.Value != inputSource))
                {
                    var target = msgSourceInputDict.Where(x => x.Key == textBoxName && x.Value != inputSource).FirstOrDefault();
                    msgSourceInputDict[target.Key] = inputSource;
                }
                else
                {
                    msgSourceInputDict.Add(textBoxName, inputSource);
                }
            }

            // Same insert-or-update for the format, keyed by the Standard radio's name so that it
            // matches the lookup in CustomBT_Checked.
            if (!msgFormatInputDict.Any(x => x.Key == rbStandardName && x.Value == inputFormat))
            {
                if (msgFormatInputDict.Any(x => x.Key == rbStandardName && x.Value != inputFormat))
                {
                    var target = msgFormatInputDict.Where(x => x.Key == rbStandardName && x.Value != inputFormat).FirstOrDefault();
                    msgFormatInputDict[target.Key] = (bool)inputFormat;
                }
                else
                {
                    msgFormatInputDict.Add(rbStandardName, (bool)rbStandard.IsChecked);
                }
            }

            //Restore default
            CANBUS_MSG_SOURCE[Convert.ToInt32(Id)] = backupSource.Value;
            // The ID and source are restored before the backup entries are removed at the end of
            // the method.
            CANBUS_MSG_IDS[Convert.ToInt32(Id)] = backupId.Value;

            // A saved false selects Extended and a saved true selects Standard; with no backup the
            // row falls back to Standard.
            if (backupFormatStandard.Key != null)
            { //found backup with format definition
                if (backupFormatStandard.Value == false)
                {
                    if (rbExtended.IsChecked == false)
                        rbExtended.IsChecked = true;
                }
                else if (backupFormatStandard.Value == true)
                {
                    if (rbStandard.IsChecked == false)
                        rbStandard.IsChecked = true;
                }
            }
            else //No backupFormatStandard
            {
                if (rbStandard.IsChecked == false)
                    rbStandard.IsChecked = true;
            }
            // Removing the backups lets the next CustomBT_Checked Add them again without a
            // duplicate key.
            if (backupId.Key != null)
                this.messageIdDict.Remove(backupId.Key);

            if (backupSource.Key != null)
                this.messageSourceDict.Remove(backupSource.Key);

            if (backupFormatStandard.Key != null)
                this.messageFormatDict.Remove(backupFormatStandard.Key);
        }

        /// <summary>
        /// Same flow as CustomBT_Checked for CM rows, with "msgCMId_" and "radCMBit" names; the
        /// separate prefixes keep CM entries apart from Bts entries in the shared dictionaries.
        /// </summary>
        private async void CustomCM_Checked(object sender, RoutedEventArgs e)
        {
            string separator = "msgCMId_";
            CheckBox checkBox = (CheckBox)sender;
            string Id = new string(checkBox.Name.Where(Char.IsDigit).ToArray());
            string textBoxName = separator + Id;

            string rbStandardName = "radCMBit" + Id + "MsgTyS";
            string rbExtendedName = "radCMBit" + Id + "MsgTyE";

            RadioButton rbStandard = (RadioButton)this.FindName(rbStandardName);
            RadioButton rbExtended = (RadioButton)this.FindName(rbExtendedName);

            //Restore input
            var inputId = msgIdInputDict.Where(x => x.Key == textBoxName).FirstOrDefault();

            var inputSource = msgSourceInputDict.Where(x => x.Key == textBoxName).FirstOrDefault();

            var inputFormatStandard = msgFormatInputDict.Where(x => x.Key == rbStandardName).FirstOrDefault();

            // CM row numbers map to array slots offset by 2, so CM row 1 uses CANBUS_MSG_IDS[3]
            // and CANBUS_MSG_SOURCE[3].
            int tabIndexCan = Convert.ToInt32(Id) + 2;
            UInt32 currentMsgId = CANBUS_MSG_IDS[tabIndexCan];

            var metroDs = new MetroDialogSettings { ColorScheme = MetroDialogColorScheme.Inverted };
            var dgr = isFetchingProfile ? MessageDialogResult.Negative : MessageDialogResult.Affirmative;
            var isFlagOn = customFlagDict.Where(x => x.Key == textBoxName).FirstOrDefault();

            if (isFlagOn.Value == false)
                if (isFlagOn.Key != null || currentMsgId > 0)
                    if (isFetchingProfile == false)
                        dgr = await DialogManager.ShowMessageAsync(MetroMain, "Do you want to change Message Id?", "It is going to be reset", MessageDialogStyle.AffirmativeAndNegative, metroDs);

            if (dgr == MessageDialogResult.Affirmative || isFlagOn.Value == true)
            {
                if (!customFlagDict.Where(x => x.Key == textBoxName).Any())
                    customFlagDict.Add(textBoxName, true);
                //Set Backup
                messageIdDict.Add(textBoxName, CANBUS_MSG_IDS[tabIndexCan]);
                // The backup is taken from the same offset slots that are then overwritten with
                // the custom input.
                messageSourceDict.Add(textBoxName, CANBUS_MSG_SOURCE[tabIndexCan]);
                messageFormatDict.Add(rbStandardName, (bool)rbStandard.IsChecked);

                //Reset to Default
                if (inputId.Value > 0) CANBUS_MSG_IDS[tabIndexCan] = inputId.Value;
                else CANBUS_MSG_IDS[tabIndexCan] = 0;

                if (inputSource.Value > 0) CANBUS_MSG_SOURCE[tabIndexCan] = inputSource.Value;
                else CANBUS_MSG_SOURCE[tabIndexCan] = 0;

                if (inputFormatStandard.Key != null)
                { //found custom bt with format definition
                    if (inputFormatStandard.Value == false)
                    {
                        if (rbExtended.IsChecked == false)
                            rbExtended.IsChecked = true;
                    }
                    else if (inputFormatStandard.Value == true)
                    {
                        if (rbStandard.IsChecked == false)
                            rbStandard.IsChecked = true;
                    }
                }
                else //No Custom format defined
                {
                    if (rbStandard.IsChecked == false)
                        rbStandard.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Asks whether the message ID is to be changed
        /// </summary>
        private async Task<MessageDialogResult> ChkboxIDChangeMesgBox()
        {
            // Shows the same inverted-scheme prompt that the Checked handlers build inline and
            // returns the button chosen, either Affirmative or Negative.
            var metroDs = new MetroDialogSettings { ColorScheme = MetroDialogColorScheme.Inverted };
            return await DialogManager.ShowMessageAsync(MetroMain, "Do you want to change Message Id?", "It is going to be reset", MessageDialogStyle.AffirmativeAndNegative, metroDs);
        }
    }
}
