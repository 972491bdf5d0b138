/*
 * Drives the scanner grid and per-tab bit-export configuration of the main window. A CSV import
 * fills the grid with an unlinked DataTable view, and starting the scanner rebinds it to
 * dataGridItems, which scannerFrameReceived fills one row per ID and port pair. Clicking a row
 * records rowIndex for a drag that DragDropAction later consumes, moving dataGridItems and
 * filterValues by the same index so the two lists stay aligned. Each Output/CM button packs the
 * bits chosen in exportedItem into a mask byte and a trigger byte of its tab's array, and claims a
 * slot in CANBUS_MSG_IDS and CANBUS_MSG_SOURCE.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using CAN_Master.Handlers;
using CAN_Master.Helpers;
using CAN_Master.Models;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using Application = System.Windows.Application;
using ComboBox = System.Windows.Controls.ComboBox;
using DataGrid = System.Windows.Controls.DataGrid;

namespace CAN_Master
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// Loads a comma-separated file into a new DataTable and shows it through a DataView. The
        /// grid then holds DataRowView items, not DataGridItem, so the row drag in
        /// GridList_PreviewMouseLeftButtonDown returns early until the scanner rebinds
        /// dataGridItems.
        /// </summary>
        private async void btnImport_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "All Files (*.*)|*.*"
            };
            if (openFileDialog.ShowDialog() == true)
            {
                // ItemsSource is cleared first because WPF refuses Items.Clear while an
                // ItemsSource is bound.
                gridList.ItemsSource = null;
                gridList.Items.Clear();
                gridList.Items.Refresh();

                var filename = openFileDialog.FileName;
                var fullPath = Path.GetFullPath(openFileDialog.FileName);
                var item = new DataGridItem();
                // Rows.Add with an object array fills columns by position, so this column order is
                // the order in which each line's first 13 fields are stored.
                var tmpFrom = new DataTable();
                tmpFrom.Columns.Add("Delta", typeof(string));
                tmpFrom.Columns.Add("ID", typeof(string));
                tmpFrom.Columns.Add("TimeStamp", typeof(string));
                tmpFrom.Columns.Add("Port", typeof(string));
                tmpFrom.Columns.Add("MessageFormat", typeof(string));
                tmpFrom.Columns.Add("Zero", typeof(string));
                tmpFrom.Columns.Add("One", typeof(string));
                tmpFrom.Columns.Add("Two", typeof(string));
                tmpFrom.Columns.Add("Three", typeof(string));
                tmpFrom.Columns.Add("Four", typeof(string));
                tmpFrom.Columns.Add("Five", typeof(string));
                tmpFrom.Columns.Add("Six", typeof(string));
                tmpFrom.Columns.Add("Seven", typeof(string));

                using (var reader = new StreamReader(fullPath))
                {
                    while (!reader.EndOfStream)
                    {
                        var line = reader.ReadLine();
                        var strArr = line.Split(',');
                        // Lines with fewer than 13 comma-separated fields are skipped, e.g.
                        // "a,b,c" gives 3 fields; a blank line gives 1.
                        if (strArr.Length < tmpFrom.Columns.Count) continue;

                        item.Delta = strArr[0];
                        item.ID = strArr[1];
                        item.TimeStamp = strArr[2];
                        item.MessageFormat = strArr[3];
                        item.Port = strArr[4];
                        item.Zero = strArr[5];
                        item.One = strArr[6];
                        item.Two = strArr[7];
                        item.Three = strArr[8];
                        item.Four = strArr[9];
                        item.Five = strArr[10];
                        item.Six = strArr[11];
                        item.Seven = strArr[12];

                        // Take keeps only the first 13 fields, since Rows.Add throws when given
                        // more values than the table has columns.
                        tmpFrom.Rows.Add(strArr.Take(tmpFrom.Columns.Count).ToArray());

                    }
                    var dataView = new DataView(tmpFrom);
                    gridList.ItemsSource = dataView;
                }
            }
        }

        /// <summary>
        /// Writes whatever the grid shows, imported rows or live scanner rows, to a user-chosen CSV
        /// file.
        /// </summary>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            ExportToExcel(gridList);
        }


        /// <summary>
        /// Puts the eight data-byte columns in display slots 5..12 in reverse, byte Seven first and
        /// Zero last. Each assignment shifts only the columns between a column's old and new slot,
        /// so going from slot 12 down to 5 leaves the final order as listed.
        /// </summary>
        private void btnMSB_Click(object sender, RoutedEventArgs e)
        {
            Zero.DisplayIndex = 12;
            One.DisplayIndex = 11;
            Two.DisplayIndex = 10;
            Three.DisplayIndex = 9;
            Four.DisplayIndex = 8;
            Five.DisplayIndex = 7;
            Six.DisplayIndex = 6;
            Seven.DisplayIndex = 5;
        }

        /// <summary>
        /// Puts the data-byte columns back in ascending order in slots 5..12, byte Zero first.
        /// </summary>
        private void btnLSB_Click(object sender, RoutedEventArgs e)
        {
            Zero.DisplayIndex = 5;
            One.DisplayIndex = 6;
            Two.DisplayIndex = 7;
            Three.DisplayIndex = 8;
            Four.DisplayIndex = 9;
            Five.DisplayIndex = 10;
            Six.DisplayIndex = 11;
            Seven.DisplayIndex = 12;
        }

        /// <summary>
        /// Only marks the click as handled; no recording happens here.
        /// </summary>
        private void btnRecord_Click(object sender, RoutedEventArgs e) => e.Handled = true;

        /// <summary>
        /// Turns automatic hiding off, then passes the first grid item whose ID matches the checked
        /// filter entry to HandleFilterChanges with true. The match is on ID alone, so when one ID
        /// shows on both ports only the first row in dataGridItems is passed.
        /// </summary>
        private void OnCheckedId(object sender, RoutedEventArgs e)
        {
            is_AutoHide = false;
            var checkBox = (CheckBox)sender;
            var selectedValue = (FilterValue)checkBox.DataContext;
            var selectedIndex = filterValues.IndexOf(selectedValue);
            var dataGridRow = dataGridItems.Where(x => x.ID == selectedValue.ID).FirstOrDefault();
            if (dataGridRow != null)
            {
                HandleFilterChanges(dataGridRow, selectedValue, true);
            }
        }

        /// <summary>
        /// Counterpart of OnCheckedId that passes false, leaving is_AutoHide unchanged.
        /// </summary>
        private void OnUnCheckedId(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            var selectedValue = (FilterValue)checkBox.DataContext;
            var dataGridRow = dataGridItems.Where(x => x.ID == selectedValue.ID).FirstOrDefault();
            if (dataGridRow != null)
            {
                HandleFilterChanges(dataGridRow, selectedValue, false);
            }
        }

        /// <summary>
        /// Copies every cell to the clipboard as tab-separated text, asks for a file name, writes
        /// the text with tabs turned into commas, and opens the file. The copy runs before the
        /// dialog, so cancelling still leaves the grid text on the clipboard.
        /// </summary>
        public void ExportToExcel(DataGrid dg)
        {
            try
            {
                // Extended mode is set so SelectAllCells can select every cell, not just one,
                // before the Copy command runs.
                dg.SelectionMode = DataGridSelectionMode.Extended;
                dg.SelectAllCells();
                Clipboard.Clear();
                ApplicationCommands.Copy.Execute(null, dg);
                var sfd = new SaveFileDialog
                {
                    DefaultExt = ".csv",
                    Filter = "Common Seprated Documents (.csv)|*.csv"
                };
                if (sfd.ShowDialog() == true)
                {
                    var copiedData = Clipboard.GetText();
                    // Each tab becomes a comma, e.g. "1A\t00\tFF" is written as "1A,00,FF",
                    // encoded as UTF-8.
                    File.WriteAllText(sfd.FileName, copiedData.Replace('\t', ','), Encoding.UTF8);
                    // With UseShellExecute the file is opened by the program the shell associates
                    // with .csv, instead of being started as an executable.
                    Process.Start(new ProcessStartInfo(sfd.FileName) { UseShellExecute = true });
                }

                // Clears the selection and returns the grid to single selection; when an exception
                // is thrown above, these two lines are skipped and the grid stays in Extended
                // mode.
                dg.UnselectAllCells();
                dg.SelectionMode = DataGridSelectionMode.Single;
            }
            catch (Exception ex)
            {
                // Reports the error and clears the clipboard so partial copied text is not left
                // behind.
                MessageBox.Show(ex.Message);
                Clipboard.Clear();
            }
        }
        /// <summary>
        /// Creates a checked filter entry for a new scanner ID. The add is queued on the
        /// dispatcher, so filterValues gains the entry after dataGridItems has gained its row; the
        /// index-based moves elsewhere rely on both lists ending up with entries in the same order.
        /// </summary>
        public void filterList(string Id, uint binaryId)
        {
            FilterValue newData = new FilterValue
            {
                ID = Id,
                BinaryId = binaryId,
                isCheck = true
            };

            Dispatcher.BeginInvoke(new Action(() =>
            {
                filterValues.Add(newData);
                // Reassigning the same collection has no effect after the first time, but makes
                // sure the filter grid is bound to it.
                filterGridList.ItemsSource = filterValues;
            }));
        }

        /// <summary>
        /// Result index 0 holds the most significant bit. Example: 0x05 (00000101) gives
        /// [F,F,T,F,F,F,F,F]... reversed to [F,F,F,F,F,T,F,T].
        /// </summary>
        private static bool[] ConvertByteToBoolArray(byte b)
        {
            // prepare the return result
            bool[] result = new bool[8];

            // check each bit in the byte. if 1 set to true, if 0 set to false
            for (int i = 0; i < 8; i++)
                result[i] = (b & (1 << i)) != 0;

            // reverse the array
            Array.Reverse(result);

            return result;
        }

        /// <summary>
        /// The row move runs later on the dispatcher queue rather than inside the drop event;
        /// DragDropAction reads the drop position from the captured event arguments.
        /// </summary>
        private void GridList_Drop(object sender, DragEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                DragDropAction(sender, e);
            }));
        }

        /// <summary>
        /// Records the index of the row under the cursor in rowIndex, which DragDropAction uses as
        /// the move source, then starts a move drag with that row's item. DoDragDrop does not
        /// return until the drag ends; when a target accepted the drop, the item is selected again
        /// because its index may have changed.
        /// </summary>
        private void GridList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                rowIndex = GetCurrentRowIndex(e.GetPosition);
                if (rowIndex < 0)
                    return;
                gridList.SelectedIndex = rowIndex;
                // The cast gives null for imported DataRowView rows, so those rows cannot be
                // dragged.
                var selectedRow = gridList.Items[rowIndex] as DataGridItem;
                if (selectedRow == null)
                    return;
                var dragDropEffects = DragDropEffects.Move;
                if (DragDrop.DoDragDrop(gridList, selectedRow, dragDropEffects)
                    != DragDropEffects.None)
                {
                    gridList.SelectedItem = selectedRow;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex);
            }
        }

        /// <summary>
        /// The sender is the clicked cell; its DataGridItem has IsSelected toggled. Selecting an
        /// item moves it and the filter entry at the same index to the top of their lists.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var btnData = (DataGridItem)((DataGridCell)sender).DataContext;
            btnData.IsSelected = !btnData.IsSelected;

            if (btnData.IsSelected)
            {
                var index = dataGridItems.IndexOf(btnData);
                dataGridItems.Move(index, 0);
                filterValues.Move(index, 0);
                // Resets the drag source so a pending drop cannot move rows using an index that is
                // now stale; DragDropAction returns when rowIndex is negative.
                rowIndex = -1;

                if (!is_scanner_running)
                {
                    // While the scanner is stopped, visible items are renumbered 1..n in list
                    // order, e.g. visible A, B, C become 1, 2, 3; hidden items keep their old
                    // RollNo.
                    var updatedGrid = dataGridItems.Where(a => !a.HideItem).ToList();
                    updatedGrid.ForEach(o => { o.RollNo = updatedGrid.IndexOf(updatedGrid.Where(z => z.ID == o.ID).FirstOrDefault()) + 1; });
                }
            }
        }

        /// <summary>
        /// Moves the row recorded in rowIndex to the row under the drop point, in both
        /// dataGridItems and filterValues so the two stay aligned by index.
        /// </summary>
        private void DragDropAction(object sender, DragEventArgs e)
        {
            try
            {

                // Sorting is cleared so the grid order matches the collection order that the Move
                // indexes refer to.
                gridList.Items.SortDescriptions.Clear();
                var tempIndex = GetCurrentRowIndex(e.GetPosition);

                // Nothing moves when there is no source or target row, when they are the same, or
                // when the drop lands on the last row; with 5 rows, a drop on index 4 is ignored.
                if (rowIndex < 0 || tempIndex < 0 || rowIndex == tempIndex || (tempIndex == gridList.Items.Count - 1))
                    return;

                dataGridItems.Move(rowIndex, tempIndex);
                filterValues.Move(rowIndex, tempIndex);

                // Same renumbering as in CheckBox_Click, skipped while the scanner is running.
                if (!is_scanner_running)
                {
                    var updatedGrid = dataGridItems.Where(a => !a.HideItem).ToList();
                    updatedGrid.ForEach(o => { o.RollNo = updatedGrid.IndexOf(updatedGrid.Where(z => z.ID == o.ID).FirstOrDefault()) + 1; });
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex);
            }
        }

        /// <summary>
        /// Tests whether the mouse lies inside a row: the bounds of the row's visual content are in
        /// the row's own coordinates, and the position delegate gives the mouse point relative to
        /// that same row. A null row, such as one with no generated container, counts as a miss.
        /// </summary>
        private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            if (theTarget == null)
                return false;
            var rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }

        /// <summary>
        /// Returns null until the grid has generated its row containers; a row without a container,
        /// e.g. one scrolled out of view under virtualization, also yields null.
        /// </summary>
        private DataGridRow GetRowItem(int index)
        {
            if (gridList.ItemContainerGenerator.Status
                != GeneratorStatus.ContainersGenerated)
            {
                return null;
            }
            return gridList.ItemContainerGenerator.ContainerFromIndex(index)
                                                            as DataGridRow;
        }

        /// <summary>
        /// Scans rows from the top and returns the index of the first one containing the mouse
        /// point, or -1 when none does.
        /// </summary>
        private int GetCurrentRowIndex(GetPosition pos)
        {
            int curIndex = -1;
            for (int i = 0; i < gridList.Items.Count; i++)
            {
                var itm = GetRowItem(i);
                if (GetMouseTargetRow(itm, pos))
                {
                    curIndex = i;
                    break;
                }
            }
            return curIndex;
        }

        /// <summary>
        /// The first element becomes the highest of the used bits and shorter arrays are
        /// right-aligned. Example: [T,F,T] starts at index 5, setting bit 2 and bit 0, giving 0x05;
        /// for 8 elements, element 0 becomes bit 7.
        /// </summary>
        private static byte ConvertBoolArrayToByte(bool[] source)
        {
            byte result = 0;
            // This assumes the array never contains more than 8 elements!
            int index = 8 - source.Length;

            // Loop through the array
            foreach (bool b in source)
            {
                // if the element is 'true' set the bit at that position
                if (b)
                    result |= (byte)(1 << (7 - index));

                index++;
            }

            return result;
        }

        /// <summary>
        /// True when both arrays hold the same value at index; ElementAt throws if index is past
        /// either array's end.
        /// </summary>
        private static bool CheckIfCurrentBitIsAlreadyExist(bool[] previousArray, bool[] currentArray, int index)
        {
            var storedBit = previousArray.ElementAt(index);
            var currentBit = currentArray.ElementAt(index);
            if (storedBit == currentBit)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exact opposite of CheckIfCurrentBitIsAlreadyExist: true when the two bits at index
        /// differ.
        /// </summary>
        private static bool IsSelectBitChanged(bool[] previousArray, bool[] currentArray, int index)
        {
            var storedBit = previousArray.ElementAt(index);
            var currentBit = currentArray.ElementAt(index);
            if (storedBit != currentBit)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exports the selected bits into the first BTS tab: array BTS0_DATA_BYTES, radio names
        /// built from "radBts" with tab 0, and message slot 0. The request holds the array
        /// reference, so ExportBytesToConfiguration writes straight into the field.
        /// </summary>
        private async void Output1_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
            {
                BitDataBytes = BTS0_DATA_BYTES,
                ChkboxName = "cbBts0Msg_custom",
                TabIndex = 0,
                RadioBtnPrefix = "radBts",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radBts0MsgTyS,
                RadioBtnExtendedMsgType = radBts0MsgTyE,
                CanMsgIdIndex = 0,
                CanMsgSourceIndex = 0
            };
            ExportBytesToConfiguration(request);
        }
        /// <summary>
        /// Same as Output1_Click for the second BTS tab, using tab 1 and message slot 1.
        /// </summary>
        private async void Output2_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
            {
                BitDataBytes = BTS1_DATA_BYTES,
                ChkboxName = "cbBts1Msg_custom",
                TabIndex = 1,
                RadioBtnPrefix = "radBts",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radBts1MsgTyS,
                RadioBtnExtendedMsgType = radBts1MsgTyE,
                CanMsgIdIndex = 1,
                CanMsgSourceIndex = 1
            };
            ExportBytesToConfiguration(request);
        }
        /// <summary>
        /// First CM tab: CMBIT0_DATA_BYTES, radio names from "radCMBit" with tab 0, and message
        /// slot 2. Each CMn button uses tab n-1 and slot n+1, after the two BTS slots.
        /// </summary>
        private async void CM1_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
            {
                BitDataBytes = CMBIT0_DATA_BYTES,
                ChkboxName = "cbCM0Msg_custom",
                TabIndex = 0,
                RadioBtnPrefix = "radCMBit",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radCMBit0MsgTyS,
                RadioBtnExtendedMsgType = radCMBit0MsgTyE,
                CanMsgIdIndex = 2,
                CanMsgSourceIndex = 2
            };
            ExportBytesToConfiguration(request);
        }
        private async void CM2_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
            {
                BitDataBytes = CMBIT1_DATA_BYTES,
                ChkboxName = "cbCM1Msg_custom",
                TabIndex = 1,
                RadioBtnPrefix = "radCMBit",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radCMBit1MsgTyS,
                RadioBtnExtendedMsgType = radCMBit1MsgTyE,
                CanMsgIdIndex = 3,
                CanMsgSourceIndex = 3
            };
            ExportBytesToConfiguration(request);
        }
        private async void CM3_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
            {
                BitDataBytes = CMBIT2_DATA_BYTES,
                ChkboxName = "cbCM2Msg_custom",
                TabIndex = 2,
                RadioBtnPrefix = "radCMBit",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radCMBit2MsgTyS,
                RadioBtnExtendedMsgType = radCMBit2MsgTyE,
                CanMsgIdIndex = 4,
                CanMsgSourceIndex = 4
            };
            ExportBytesToConfiguration(request);
        }
        private async void CM4_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
            {
                BitDataBytes = CMBIT3_DATA_BYTES,
                ChkboxName = "cbCM3Msg_custom",
                TabIndex = 3,
                RadioBtnPrefix = "radCMBit",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radCMBit3MsgTyS,
                RadioBtnExtendedMsgType = radCMBit3MsgTyE,
                CanMsgIdIndex = 5,
                CanMsgSourceIndex = 5
            };
            ExportBytesToConfiguration(request);
        }
        private async void CM5_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
            {
                BitDataBytes = CMBIT4_DATA_BYTES,
                ChkboxName = "cbCM4Msg_custom",
                TabIndex = 4,
                RadioBtnPrefix = "radCMBit",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radCMBit4MsgTyS,
                RadioBtnExtendedMsgType = radCMBit4MsgTyE,
                CanMsgIdIndex = 6,
                CanMsgSourceIndex = 6
            };
            ExportBytesToConfiguration(request);
        }
        private async void CM6_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
            {
                BitDataBytes = CMBIT5_DATA_BYTES,
                ChkboxName = "cbCM5Msg_custom",
                TabIndex = 5,
                RadioBtnPrefix = "radCMBit",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radCMBit5MsgTyS,
                RadioBtnExtendedMsgType = radCMBit5MsgTyE,
                CanMsgIdIndex = 7,
                CanMsgSourceIndex = 7
            };
            ExportBytesToConfiguration(request);
        }
        private async void CM7_Click(object sender, RoutedEventArgs e)
        {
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
        private async void CM8_Click(object sender, RoutedEventArgs e)
        {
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
        private async void CM9_Click(object sender, RoutedEventArgs e)
        {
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
        private async void CM10_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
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
            ExportBytesToConfiguration(request);
        }
        private async void CM11_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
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
        private async void CM12_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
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
        private async void CM13_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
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
            ExportBytesToConfiguration(request);
        }
        private async void CM14_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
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
            ExportBytesToConfiguration(request);
        }
        private async void CM15_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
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
            ExportBytesToConfiguration(request);
        }
        /// <summary>
        /// Last CM tab: tab 15 and slot 17, the highest slot used by these buttons.
        /// </summary>
        private async void CM16_Click(object sender, RoutedEventArgs e)
        {
            var request = new ExportRequest()
            {
                BitDataBytes = CMBIT15_DATA_BYTES,
                ChkboxName = "cbCM15Msg_custom",
                TabIndex = 15,
                RadioBtnPrefix = "radCMBit",
                SeparatorKey = "B",
                SepratorIgnore = "I",
                RadioBtnStandardMsgType = radCMBit15MsgTyS,
                RadioBtnExtendedMsgType = radCMBit15MsgTyE,
                CanMsgIdIndex = 17,
                CanMsgSourceIndex = 17
            };
            ExportBytesToConfiguration(request);
        }
         
        /// <summary>
        /// Each tab array holds eight mask bytes followed by eight trigger bytes, so byte n's
        /// trigger is at n + 8. For the grid row whose ID equals exportedItem.HexCanId, every
        /// selected byte gets a mask of the chosen bits and a trigger of those bits' current
        /// values. The tab's message slot is then claimed or, after confirmation, replaced. Nothing
        /// happens when no row matches.
        /// </summary>
        private async void ExportBytesToConfiguration(ExportRequest request)
        {
            #region INIT

            var canSourceIndex = request.CanMsgSourceIndex;
            var canIdIndex = request.CanMsgIdIndex;

            if (exportedItem.HasSelectedBits)
            {
                var dataGridRow = dataGridItems
                                    .ToList()
                                    .Where(a => a.ID == exportedItem.HexCanId)
                                    .FirstOrDefault();
                if (dataGridRow != null)
                {

                    var port = dataGridRow.Port;
                    var canMsgTypeBit = dataGridRow.MessageFormat;
                    // The grid ID is hexadecimal text, e.g. "1A3" becomes 419.
                    var canMsgId = Convert.ToUInt32(dataGridRow.ID, 16);

                    var ocPort = ExtensionHelper.GetCanPortInteger(port);

                    foreach (var item in exportedItem.SelectedItems)
                    {
                        var bit0Position = item.ByteNumber;
                        var bitsArray = item.SelectedBytes;
                        var selectedBits = new bool[8];
                        var triggerBits = new bool[8];

                        var trigger = bit0Position + 8;

                        var masterVal = request.BitDataBytes[bit0Position]; //Master
                        var triggerVal = request.BitDataBytes[trigger]; //Trigger
                        var masterData = new List<bool>();

                        var chkboxName = request.ChkboxName;
                        // Unchecks the tab's custom-message check box before bits are written.
                        var chkbx = (CheckBox)FindName(chkboxName);
                        if (chkbx.IsChecked == true)
                        {
                            chkbx.IsChecked = false;

                        }

                        #region BITS

                        // Only selected positions copy the row's current bit; unselected positions
                        // stay false in triggerBits.
                        for (var bitIndex = 0; bitIndex < bitsArray.Count; bitIndex++)
                        {
                            if (bitsArray[bitIndex])
                            {
                                var exportBit = ExtensionHelper.GetSpecificCollectionBytes(dataGridRow, bit0Position)[bitIndex];
                                triggerBits[bitIndex] = exportBit;
                            }
                        }

                        selectedBits = bitsArray.ToArray();
                        // Reversing before packing makes element 0 the lowest bit. Example:
                        // selection [T,T,F,F,F,F,F,F] gives mask 0x03, and if the row's bits at
                        // those two positions are true and false, the trigger is 0x01.
                        var maskByte = ConvertBoolArrayToByte(selectedBits.Reverse().ToArray());
                        var triggerByte = ConvertBoolArrayToByte(triggerBits.Reverse().ToArray());

                        #endregion


                        #region APPLY_TO_CONFIG

                        var tabIndex = request.TabIndex;
                        var rbPref = request.RadioBtnPrefix;
                        var sepratorKey = request.SeparatorKey;
                        var sepratorIgnore = request.SepratorIgnore;

                        // Name of this byte's radio button, e.g. prefix "radCMBit", tab 3 and byte
                        // 5 give "radCMBit3B5B".
                        var radioBtnCompareName = $"{rbPref}{tabIndex}{sepratorKey}{bit0Position}{sepratorKey}";
                        var radioBtnCompare = (RadioButton)FindName(radioBtnCompareName);

                        var metroDialogSettings = new MetroDialogSettings()
                        {
                            ColorScheme = MetroDialogColorScheme.Inverted
                        };

                        // "11" marks a standard 11-bit ID as set by scannerFrameReceived; anything
                        // else selects the extended type.
                        if (canMsgTypeBit == "11")
                        {
                            request.RadioBtnStandardMsgType.IsChecked = true;
                        }
                        else
                        {
                            request.RadioBtnExtendedMsgType.IsChecked = true;
                        }

                        // A different non-zero ID already in this slot needs confirmation. Yes
                        // replaces the source and ID, clears all 16 bytes, sets every byte's
                        // ignore radio, then writes this byte. No returns at once, so selected
                        // bytes not yet reached are left unwritten.
                        if (CANBUS_MSG_IDS[canIdIndex] != 0 && CANBUS_MSG_IDS[canIdIndex] != canMsgId)
                        {
                            var existedCanId = CANBUS_MSG_IDS[canIdIndex];
                            var result = await DialogManager.ShowMessageAsync(MetroMain, "Do you want to replace the data?",
                            $"Another bit is already exist with id {existedCanId} at tab CM Position 1",
                            MessageDialogStyle.AffirmativeAndNegative, metroDialogSettings);
                            if (result == MessageDialogResult.Affirmative)
                            {
                                CANBUS_MSG_SOURCE[canSourceIndex] = (byte)ocPort;
                                CANBUS_MSG_IDS[canIdIndex] = canMsgId;

                                for (var i = 0; i < 8; i++)
                                {
                                    request.BitDataBytes[i] = 0x00;
                                    request.BitDataBytes[i + 8] = 0x00;
                                    var ignoreCallBack = $"{rbPref}{tabIndex}{sepratorKey}{i}{sepratorIgnore}";
                                    var radioBtnIgnoreCompare = (RadioButton)FindName(ignoreCallBack);
                                    radioBtnIgnoreCompare.IsChecked = true;
                                }

                                request.BitDataBytes[bit0Position] = maskByte;
                                request.BitDataBytes[trigger] = triggerByte;

                                radioBtnCompare.IsChecked = true;
                                request.RadioBtnExtendedMsgType.IsChecked = !(canMsgTypeBit == "11");

                            }
                            else
                            {
                                return;
                            }
                        }

                        // An empty slot, or one already holding this ID with no mask for this
                        // byte, is claimed: source port and ID are stored and this byte's radio is
                        // checked.
                        if (CANBUS_MSG_IDS[canIdIndex] == 0 || (CANBUS_MSG_IDS[canIdIndex] == canMsgId && request.BitDataBytes[bit0Position] == 0x00))
                        {
                            CANBUS_MSG_SOURCE[canSourceIndex] = (byte)ocPort;
                            CANBUS_MSG_IDS[canIdIndex] = canMsgId;
                            radioBtnCompare.IsChecked = true;
                        }

                        // The mask and trigger are always written, overwriting any earlier mask
                        // for this byte under the same ID.
                        request.BitDataBytes[bit0Position] = maskByte;
                        request.BitDataBytes[trigger] = triggerByte;
                        #endregion
                    }

                }

                #endregion

            }
            else
            {
                await DialogManager.ShowMessageAsync(MetroMain, "Export Selection", "No bits are selected! Please select bits for export.");
            }
        }

        #region Scanner Feed

        /// <summary>
        /// Starts or stops scanning: '$0' with [2] = 1 (start) or 0 (stop) and the two scan baud indexes
        /// </summary>
        private void btnStartStopScanner_Click(object sender, RoutedEventArgs e)
        {
            // Starting the scanner rebinds the grid to dataGridItems, replacing any imported
            // DataView; stopping leaves the binding as it is.
            is_scanner_running = !is_scanner_running;
            if (is_scanner_running)
            {
                gridList.ItemsSource = dataGridItems;
            }

            byte[] packet = new byte[64];
            packet[0] = (byte)'$';
            packet[1] = (byte)'0';
            packet[2] = (byte)(is_scanner_running ? 1 : 0);
            // Bytes 5..63 stay zero. A combo with no selection has index -1, which the byte cast
            // turns into 0xFF.
            packet[3] = (byte)cmbScanBaudCAN0.SelectedIndex;
            packet[4] = (byte)cmbScanBaudCAN1.SelectedIndex;
            writeUsbHid(packet);

            btnStartStopScanner.Content = is_scanner_running ? "Stop" : "Start";
        }

        /// <summary>
        /// Clears the three lists together, so filterValues and dataGridItems stay aligned by
        /// index.
        /// </summary>
        private void btnClearSignals_Click(object sender, RoutedEventArgs e)
        {
            dataGridItems.Clear();
            removedDataGridItems.Clear();
            filterValues.Clear();
        }

        /// <summary>
        /// Applies a '$2' frame: [2] port (1 = CAN-V, 2 = CAN), [3] 1 = 29-bit, [4..7] message ID,
        /// [8] length, [9..16] data bytes 0..7, [17..20] device time in ms
        /// </summary>
        private void scannerFrameReceived(byte[] report)
        {
            // BitConverter uses the machine's byte order, little-endian on x86/x64; bytes 23 01 00
            // 00 give 0x123, shown as "123" with no leading zeros.
            uint binaryId = BitConverter.ToUInt32(report, 4);
            string id = binaryId.ToString("X");
            // Any port value other than 1 is shown as "CAN".
            string port = report[2] == 1 ? "CAN-V" : "CAN";
            uint deviceTime = BitConverter.ToUInt32(report, 17);

            // Rows are keyed by ID and port together, so one ID seen on both ports gets two rows.
            DataGridItem item = dataGridItems.FirstOrDefault(x => x.ID == id && x.Port == port);
            // The range filter is active only while endInt is above zero. With 0x100..0x1FF, ID
            // 0x200 hides its existing row, which is added to removedDataGridItems only once
            // thanks to the HideItem check. An out-of-range ID with no row gets none.
            if (endInt > 0 && (binaryId < startInt || binaryId > endInt))
            {
                if (item != null && !item.HideItem)
                {
                    item.HideItem = true;
                    removedDataGridItems.Add(item);
                }
                return;
            }

            if (item == null)
            {
                // A new row is numbered after the current rows and gets a matching filter entry
                // through filterList.
                item = new DataGridItem { ID = id, BinaryId = binaryId, Port = port, RollNo = dataGridItems.Count + 1, Delta = "0" };
                item.ClearAllSelectedItems();
                dataGridItems.Add(item);
                filterList(id, binaryId);
            }
            else
            {
                // Delta is the device time since this row's previous frame, e.g. 1250 - 1000 gives
                // "250"; being uint arithmetic, a smaller new time wraps around instead of going
                // negative.
                item.Delta = (deviceTime - uint.Parse(item.TimeStamp)).ToString();
            }

            // A 1 in byte 3 marks a 29-bit ID; this "11"/"29" text is what
            // ExportBytesToConfiguration checks.
            item.MessageFormat = report[3] == 1 ? "29" : "11";
            item.TimeStamp = deviceTime.ToString();
            item.UpdatedTime = DateTime.Now;

            // Payload bytes 9..16 as two-digit uppercase hex, e.g. 0x0A becomes "0A".
            string[] hex = report.Skip(9).Take(8).Select(b => b.ToString("X2")).ToArray();
            item.Zero = hex[0];
            item.One = hex[1];
            item.Two = hex[2];
            item.Three = hex[3];
            item.Four = hex[4];
            item.Five = hex[5];
            item.Six = hex[6];
            item.Seven = hex[7];

            var changedBytes = new List<bool>();
            var canBytes = new[] { item.zeroByte, item.oneByte, item.twoByte, item.threeByte, item.fourByte, item.fiveByte, item.sixByte, item.sevenByte };
            for (int i = 0; i < canBytes.Length; i++)
            {
                // Each byte holder's bit collection is rebuilt from its new hex value, then
                // OnByteChanged is called with one list shared by all eight bytes.
                canBytes[i].ByteCollection = ExtensionHelper.BitDataCollection(hex[i]);
                canBytes[i].OnByteChanged(changedBytes);
            }

            // A row in removedDataGridItems that receives an in-range frame is shown again; rows
            // hidden without being in that list stay hidden.
            if (removedDataGridItems.Remove(item))
            {
                item.HideItem = false;
            }

            // With auto-hide on, every frame also hides each visible row idle longer than the set
            // seconds, e.g. with 5 s a row last updated 7 s ago is hidden. The row just updated is
            // never hidden here, and the check runs only when frames arrive.
            if (autoHide.IsChecked == true && nudSecToHide.Value != null)
            {
                foreach (DataGridItem idleItem in dataGridItems.Where(x => !x.HideItem && DateTime.Now.Subtract(x.UpdatedTime).TotalSeconds > nudSecToHide.Value.Value).ToList())
                {
                    idleItem.HideItem = true;
                    removedDataGridItems.Add(idleItem);
                }
            }
        }

        #endregion
    }
}
