/*
 * Talks to the CAN Master over USB HID through the AHid library and moves its configuration
 * between the device and the window's controls. OnSourceInitialized hooks WndProc and sets up the
 * pipes; WndProc then turns device-change and data-received messages into attach, remove and reply
 * handling. Every request goes through writeUsbHid, which pads it to one report and drops it while
 * no device is connected. Upload and import each run on a 100 ms DispatcherTimer that sends one
 * packet per tick: general settings, then one block for each of the 18 slots, then a last step.
 * Both use the shared dataBlockCount and pause the status polling of the data sync timer. Replies
 * come back in no fixed order and are written into the same controls and slot collections the
 * upload reads from.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using System.Data;
using System.Security.Cryptography;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Documents;
using Newtonsoft.Json;
using System.Linq;
using System.Net.Http;
using AutoUpdaterDotNET;
using System.Configuration;
using System.Text;
using System.Windows.Interop;

namespace CAN_Master
{
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {        
        /// <summary>
        /// Appends one paragraph to mainRTB: a separator, the current time, the message and a
        /// closing separator, then scrolls svLog to the end. The message colour comes from logColor
        /// and logType: SUCCESS with DATA gives cyan, SUCCESS otherwise lime green, WARNING yellow,
        /// ERROR red, and anything else Gainsboro. A failure here shows a message box instead of
        /// throwing, so callers can log from inside their own catch blocks.
        /// </summary>
        private void logDataNow(string logData, LOG_COLORS logColor = LOG_COLORS.NORMAL, LOG_TYPE logType = LOG_TYPE.INFO)
        {
            try
            {
                Brush outputBrush = Brushes.Gainsboro;
                
                if (logColor == LOG_COLORS.SUCCESS)
                {
                    if (logType == LOG_TYPE.DATA) { outputBrush = Brushes.Cyan; }
                    else { outputBrush = Brushes.LimeGreen; }
                }
                else if (logColor == LOG_COLORS.WARNING) { outputBrush = Brushes.Yellow; }
                else if (logColor == LOG_COLORS.ERROR) { outputBrush = Brushes.Red; }

                Paragraph para = new Paragraph();
                para.Inlines.Add(new Run("----------------------------------------------------"));
                para.Inlines.Add(new Run("\r> " + string.Format("{0}", DateTime.Now) + "\r\n"));

                // A null or empty message still produces an entry, with a placeholder text.
                Run rLogData = new Run(string.IsNullOrEmpty(logData) ? "> No Data to log" : "> " + logData);
                rLogData.Foreground = outputBrush;
                para.Inlines.Add(rLogData);

                para.Inlines.Add(new Run("\r----------------------------------------------------"));

                rLogData.Foreground = outputBrush;
                mainRTB.Document.Blocks.Add(para);
                svLog.ScrollToBottom();
               
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Log error:"); }
        }
        /// <summary>
        /// Turning the toggle on starts polling. Turning it off stops the timer, drops it and
        /// paints all 18 status entries (0 to 17) black. Because dataSyncTimer is null afterwards,
        /// applyStatusReply ignores any status reply that is still on its way, so the borders stay
        /// black.
        /// </summary>
        private void tglDataSync_IsCheckedChanged(object sender, EventArgs e)
        {
            if (tglDataSync.IsChecked == true)
                startDataSyncTimer();
            else
            {
                if (dataSyncTimer != null)
                {
                    dataSyncTimer.Stop();
                    dataSyncTimer = null;
                    SolidColorBrush fill = Brushes.Black;
                    for (int j = 0; j <= 17; j++)
                    {
                        STATUS_BIT_COLOR[j] = fill;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a new timer on every call, ticking every 100 ms.
        /// </summary>
        private void startDataSyncTimer()
        {
            dataSyncTimer = new DispatcherTimer();
            dataSyncTimer.Interval = TimeSpan.FromMilliseconds(100);
            dataSyncTimer.Tick += new EventHandler(dataSyncTimer_Tick);
            dataSyncTimer.Start();
        }
        private void dataSyncTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Polls only while a device is connected and neither an upload nor an import is
                // running. This keeps the status requests out of the packet sequence of a
                // transfer.
                if (_connected && uploadTimer == null && downloadTimer == null)
                {
                    // The '$1' request is answered by a '$1' status reply, which
                    // usbHidReportReceived passes to applyStatusReply.
                    var data = new byte[64];
                    data[0] = (byte)'$';
                    data[1] = (byte)'1';
                    writeUsbHid(data);
                }
            }
            catch (Exception ex) 
            {
                // After an error, the timer stops and the toggle is unchecked so that it matches
                // the stopped timer.
                MessageBox.Show(ex.Message, "Data Sync Timer Exception");
                (sender as DispatcherTimer).Stop();
                tglDataSync.IsChecked = false;
            }
        }

        /// <summary>
        /// The 32-byte request is padded to a full report by writeUsbHid. The device answers with a
        /// '$3' 'e' reply, which is logged as the serial number.
        /// </summary>
        private void readBackSerialNumber()
        {
            try
            {
                if (_connected)
                {
                    var data = new byte[32];
                    data[0] = (byte)'$';
                    data[1] = (byte)'3';
                    data[2] = (byte)'e'; 
                    writeUsbHid(data);
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Serial Read error:"); }
        }

        /// <summary>
        /// The device answers with a '$5' reply, which fills hwFirmwareVer and tbFirmware.
        /// </summary>
        private void readBackFirmware()
        {
            try
            {
                if (_connected)
                {
                    var data = new byte[32];
                    data[0] = (byte)'$';
                    data[1] = (byte)'5';
                    writeUsbHid(data);
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Firmware Version Read error:"); }
        }

        /// <summary>
        /// Shows a cancelable progress dialog whose maximum of 18 equals the number of slot blocks,
        /// resets the counter and the stage, and then starts the upload timer. The timer starts
        /// only after the awaited dialog exists, because every tick uses uploadController. Each
        /// tick sends one packet: WT_GEN first, then 18 WT_SENS_BLOCK packets, then '$8'.
        /// </summary>
        private async void startUploading()
        {
            var settings = new MetroDialogSettings()
            {
                NegativeButtonText = "Cancel",
                AnimateShow = false,
                AnimateHide = false,
                ColorScheme = MetroDialogColorScheme.Inverted
            };

            string title = "Export Settings";
            string message = "Exporting configuration data to the CAN Master unit.";

            // The last tick logs this field as the success line, so the log shows the final block
            // count.
            uploadMessages = @"Exporting configuration data to the CAN Master unit.";

            uploadController = await DialogManager.ShowProgressAsync(this, title, message, false, settings);
            uploadController.SetIndeterminate();
            uploadController.SetCancelable(true);
            uploadController.Canceled += uploadController_Canceled;
            uploadController.Minimum = 0;
            uploadController.Maximum = 18;

            // dataBlockCount is shared with the import, which resets it the same way.
            dataBlockCount = 0;
            uploadStage = OpStages.opGenSettings;

            uploadTimer = new DispatcherTimer();
            uploadTimer.Interval = TimeSpan.FromMilliseconds(100);
            uploadTimer.Tick += new EventHandler(uploadTimer_Tick);
            uploadTimer.Start();
        }

        /// <summary>
        /// Stops and drops the timer before closing the dialog, so no later tick uses
        /// uploadController after it becomes null. With uploadTimer null again, the data sync
        /// polling resumes.
        /// </summary>
        private async void uploadController_Canceled(object sender, EventArgs e)
        {
            if (uploadTimer != null)
            {
                uploadTimer.Stop();
                uploadTimer = null;
            }
            
            logDataNow("Uploading cancelled!", LOG_COLORS.WARNING);
            
            await uploadController.CloseAsync();
            uploadController = null;
        }

        /// <summary>
        /// Runs as a small state machine on uploadStage, sending one 64-byte packet per tick.
        /// uploadStage++ moves to the next stage, so this relies on opDataBlocks coming directly
        /// after opGenSettings in OpStages.
        /// </summary>
        private async void uploadTimer_Tick(object sender, EventArgs e)
        {
            if (uploadStage == OpStages.opGenSettings)
            {
                var data = new byte[64];
                int idx = dataBlockCount;
                data[0] = (byte)'$';
                data[1] = (byte)'3';
                data[2] = (byte)OpModes.WT_GEN;
                data[3] = 0;

                // The CAN-V baud is the first run of digits in the item text. For example, "500
                // kbps" gives 500 = 0x01F4, written as F4 01 into [4..5]. An item text without
                // digits makes UInt16.Parse throw.
                if (cmbBaudCAN0.SelectedItem != null)
                {
                    byte[] baud0 = BitConverter.GetBytes(
                    UInt16.Parse(new string(cmbBaudCAN0.SelectedItem.ToString().SkipWhile(c => !char.IsDigit(c)).TakeWhile(c => char.IsDigit(c)).ToArray()))
                    );
                    // Reversing on a big-endian machine keeps the byte order on the wire
                    // little-endian, as the reply parser expects.
                    if (!BitConverter.IsLittleEndian) { Array.Reverse(baud0); }
                    Array.Copy(baud0, 0, data, 4, 2);
                    // The output-power byte [6] is set only when a CAN-V baud is selected;
                    // otherwise it stays 0.
                    data[6] = (byte)((tglEnCanvPwr.IsChecked == true) ? 1 : 0);
                }
                else
                {
                    data[4] = 0x00;
                    data[5] = 0x00;
                }

                //Let's build our GEN CAN-V Configuration related settings
                data[7] = (byte)((cbCMCanvPwrDown.IsChecked == true) ? 1 : 0);
                // Bits of the CAN-V flags: bit 0 power down, bit 1 wake-up by DRB, bit 2 wake-up
                // on a registered message. For example, power down plus wake-up on a registered
                // message gives 1 | 4 = 5.
                data[7] |= (byte)((cbCMCanvWakeupDRB.IsChecked == true) ? 2 : 0);
                data[7] |= (byte)((cbCMCanvWakeupOnRegMsg.IsChecked == true) ? 4 : 0);

                // The CAN-D baud is parsed the same way into [14..15]. No selection writes zeros.
                if(cmbBaudCAN1.SelectedItem != null)
                {
                    byte[] baud1 = BitConverter.GetBytes(
                    UInt16.Parse(new string(cmbBaudCAN1.SelectedItem.ToString().SkipWhile(c => !char.IsDigit(c)).TakeWhile(c => char.IsDigit(c)).ToArray()))
                    );
                    if (!BitConverter.IsLittleEndian) { Array.Reverse(baud1); }
                    Array.Copy(baud1, 0, data, 14, 2);
                }
                else
                {
                    data[14] = 0x00;
                    data[15] = 0x00;
                }

                //Let's build our GEN DR Bit related settings
                data[16] = (byte)((cbDRBAcceptSleepReq.IsChecked == true) ? 1 : 0);
                // Bits of the DRB flags: bit 0 accept sleep, bit 1 accept wake-up, bit 2 send
                // sleep.
                data[16] |= (byte)((cbDRBAcceptWakepReq.IsChecked == true) ? 2 : 0);
                data[16] |= (byte)((cbDRBSendSleepReq.IsChecked == true) ? 4 : 0);

                // [24] is 1 when either CAN-V power down or DRB accept sleep is set. For example,
                // data[7] = 5 and data[16] = 2 gives 5 & 1 = 1, so [24] = 1. applyGenSettingsReply
                // shows the inactivity timer only when this byte is 1.
                data[24] = ((data[7] & 0x01) == 1 || (data[16] & 0x01) == 1) ? (byte)0x01 : (byte)0x00;
                // The inactivity timer goes into [25..26], low byte first. Value.Value throws if
                // the numeric box holds no value.
                byte[] timer = BitConverter.GetBytes((UInt16)nudPwrInactTimer.Value.Value);

                if (!BitConverter.IsLittleEndian) { Array.Reverse(timer); }
                Array.Copy(timer, 0, data, 25, 2);

                // After this single packet, the next tick starts the slot blocks.
                writeUsbHid(data);
                uploadStage++;
            }
            else if (uploadStage == OpStages.opDataBlocks)
            {
                // Sends one slot per tick, with idx = dataBlockCount running from 0 to 17. [3]
                // carries the slot, and the device echoes it in its reply.
                var data = new byte[64];
                int idx = dataBlockCount;
                data[0] = (byte)'$';
                data[1] = (byte)'3';
                data[2] = (byte)OpModes.WT_SENS_BLOCK;
                data[3] = (byte)idx;

                // Rebuilt on every tick so that it reads the current flags. The index follows the
                // slot numbering: 0 BTS0, 1 BTS1, 2 to 17 CM0 to CM15.
                bool[] BLOCKFETCHED = {
                        BTS0_isFetched, BTS1_isFetched, CM0_isFetched, CM1_isFetched,
                        CM2_isFetched, CM3_isFetched, CM4_isFetched, CM5_isFetched,
                        CM6_isFetched, CM7_isFetched, CM8_isFetched, CM9_isFetched,
                        CM10_isFetched, CM11_isFetched, CM12_isFetched, CM13_isFetched,
                        CM14_isFetched, CM15_isFetched
                    };

                // A fetched slot is sent from the _COPY fields captured for it, not from the
                // controls, and [35] = 1 marks it as fetched.
                if (BLOCKFETCHED[idx])
                {
                    data[4] = CANBUS_MSG_SOURCE_COPY[idx];

                    byte[] msgID = BitConverter.GetBytes(CANBUS_MSG_IDS_COPY[idx]);
                    if (!BitConverter.IsLittleEndian) { Array.Reverse(msgID); }
                    Array.Copy(msgID, 0, data, 5, 4);

                    // When the slot has no entry, FirstOrDefault gives a default pair with a null
                    // Value, which is not "EXT", so [34] becomes 0 (11-bit).
                    var fetchedCBM = MSG_FORMAT_COPY.Where(x => x.Key == idx).FirstOrDefault();
                    data[34] = (fetchedCBM.Value == "EXT") ? (byte)1 : (byte)0;

                    data[35] = 1;

                    // Each of these 18 checks matches only its own idx. Bit j of [9] marks data
                    // byte j as ignored when both its mask copy [j] and its trigger copy [j + 8]
                    // are zero. For example, mask byte 3 = 0 and trigger byte 3 = 0 set 0x08.
                    if (BTS0_isFetched && idx == 0)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (BTS0_DATA_BYTES_COPY[j] == 0 && BTS0_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (BTS1_isFetched && idx == 1)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (BTS1_DATA_BYTES_COPY[j] == 0 && BTS1_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM0_isFetched && idx == 2)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT0_DATA_BYTES_COPY[j] == 0 && CMBIT0_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM1_isFetched && idx == 3)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT1_DATA_BYTES_COPY[j] == 0 && CMBIT1_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM2_isFetched && idx == 4)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT2_DATA_BYTES_COPY[j] == 0 && CMBIT2_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM3_isFetched && idx == 5)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT3_DATA_BYTES_COPY[j] == 0 && CMBIT3_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM4_isFetched && idx == 6)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT4_DATA_BYTES_COPY[j] == 0 && CMBIT4_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM5_isFetched && idx == 7)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT5_DATA_BYTES_COPY[j] == 0 && CMBIT5_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM6_isFetched && idx == 8)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT6_DATA_BYTES_COPY[j] == 0 && CMBIT6_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM7_isFetched && idx == 9)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT7_DATA_BYTES_COPY[j] == 0 && CMBIT7_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM8_isFetched && idx == 10)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT8_DATA_BYTES_COPY[j] == 0 && CMBIT8_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM9_isFetched && idx == 11)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT9_DATA_BYTES_COPY[j] == 0 && CMBIT9_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM10_isFetched && idx == 12)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT10_DATA_BYTES_COPY[j] == 0 && CMBIT10_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM11_isFetched && idx == 13)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT11_DATA_BYTES_COPY[j] == 0 && CMBIT11_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM12_isFetched && idx == 14)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT12_DATA_BYTES_COPY[j] == 0 && CMBIT12_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM13_isFetched && idx == 15)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT13_DATA_BYTES_COPY[j] == 0 && CMBIT13_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM14_isFetched && idx == 16)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT14_DATA_BYTES_COPY[j] == 0 && CMBIT14_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }
                    if (CM15_isFetched && idx == 17)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (CMBIT15_DATA_BYTES_COPY[j] == 0 && CMBIT15_DATA_BYTES_COPY[j + 8] == 0)
                            {
                                data[9] |= (byte)(1 << j);
                            }
                        }
                    }

                    // Same order as slotDataBytes. The 24 copied bytes fill [10..33]: mask,
                    // trigger and logic function.
                    var byteList = new ObservableCollection<byte>[] {
                            BTS0_DATA_BYTES_COPY, BTS1_DATA_BYTES_COPY,	CMBIT0_DATA_BYTES_COPY, CMBIT1_DATA_BYTES_COPY, CMBIT2_DATA_BYTES_COPY, CMBIT3_DATA_BYTES_COPY,
                            CMBIT4_DATA_BYTES_COPY,	CMBIT5_DATA_BYTES_COPY, CMBIT6_DATA_BYTES_COPY,	CMBIT7_DATA_BYTES_COPY, CMBIT8_DATA_BYTES_COPY, CMBIT9_DATA_BYTES_COPY,
                            CMBIT10_DATA_BYTES_COPY, CMBIT11_DATA_BYTES_COPY, CMBIT12_DATA_BYTES_COPY, CMBIT13_DATA_BYTES_COPY, CMBIT14_DATA_BYTES_COPY, CMBIT15_DATA_BYTES_COPY
                        };

                    var dByte = byteList[idx];
                    // A copy with fewer than 24 entries throws here. The error is shown, and the
                    // packet is still sent with the bytes that were not filled left at zero.
                    try
                    {
                        for (int i = 0; i < 24; i++)
                        {
                            data[i + 10] = dByte[i];
                        }
                    }
                    catch(Exception ex) { MessageBox.Show(ex.Message, "Error in data preparation"); }
                }
                else
                {
                    // A slot that was not fetched takes its source and message ID from the live
                    // arrays, which applySensBlockReply also writes. [35] = 0.
                    data[4] = CANBUS_MSG_SOURCE[idx];
                    data[35] = 0;
                    byte[] msgID = BitConverter.GetBytes(CANBUS_MSG_IDS[idx]);
                    if (!BitConverter.IsLittleEndian) { Array.Reverse(msgID); }
                    Array.Copy(msgID, 0, data, 5, 4);

                    // The ignore bits are read from radio buttons by name. For example, idx 5 and
                    // i 2 give "radCMBit3B2I", and a checked button sets 0x04. These names must
                    // match those that applySensBlockReply checks through checkRadio.
                    data[9] = 0x00;
                    
                    if (idx <= 1)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            data[9] |= (byte)(((this.FindName($"radBts{idx}B{i}I") as RadioButton).IsChecked == true) ? (1 << i) : 0);
                        }
                        // The "MsgTyE" radio selects 29-bit. The import path checks either MsgTyE
                        // or MsgTyS.
                        data[34] = (byte)(((this.FindName($"radBts{idx}MsgTyE") as RadioButton).IsChecked == true) ? 1 : 0);
                    }
                    else if (idx <= 17)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            data[9] |= (byte)(((this.FindName($"radCMBit{idx - 2}B{i}I") as RadioButton).IsChecked == true) ? (1 << i) : 0);
                        }
                        data[34] = (byte)(((this.FindName($"radCMBit{idx - 2}MsgTyE") as RadioButton).IsChecked == true) ? 1 : 0);
                    }

                    // These are the live collections the import writes into, so an import followed
                    // by an upload sends back the imported bytes.
                    var byteList = new ObservableCollection<byte>[] {
                            BTS0_DATA_BYTES, BTS1_DATA_BYTES,	CMBIT0_DATA_BYTES, CMBIT1_DATA_BYTES, CMBIT2_DATA_BYTES, CMBIT3_DATA_BYTES,
                            CMBIT4_DATA_BYTES,	CMBIT5_DATA_BYTES, CMBIT6_DATA_BYTES,	CMBIT7_DATA_BYTES, CMBIT8_DATA_BYTES, CMBIT9_DATA_BYTES,
                            CMBIT10_DATA_BYTES, CMBIT11_DATA_BYTES, CMBIT12_DATA_BYTES, CMBIT13_DATA_BYTES, CMBIT14_DATA_BYTES, CMBIT15_DATA_BYTES
                        };

                    var dByte = byteList[idx];
                    
                    for (int i = 0; i < 24; i++)
                    {
                        data[i + 10] = dByte[i];
                    }
                }
                // Once slots 0 to 17 are written, the count reaches 18 and the stage moves on, so
                // the next tick sends the closing packet. Progress uses the same count against the
                // maximum of 18.
                writeUsbHid(data);
                dataBlockCount++;
                if (dataBlockCount >= 18)
                    uploadStage++;
                uploadMessages = string.Format("Exporting configuration data to the CAN Master unit.\nBlocks Written: {0}", dataBlockCount);
                uploadController.SetMessage(uploadMessages);
                uploadController.SetProgress(dataBlockCount);
            }
            else
            {
                // The closing '$8' packet gets no reply. Afterwards the count and the stage are
                // reset, so the next upload starts again at the general settings.
                var data = new byte[64];
                data[0] = (byte)'$';
                data[1] = (byte)'8';
                data[2] = 1;

                writeUsbHid(data);
                logDataNow(uploadMessages, LOG_COLORS.SUCCESS);

                (sender as DispatcherTimer).Stop();
                // With uploadTimer null, the data sync ticks may send status requests again.
                uploadTimer = null;

                dataBlockCount = 0;
                // The timer is already stopped, so no tick can reach the controller while it
                // closes or after it is set to null.
                await uploadController.CloseAsync();
                uploadController = null;
                uploadStage = OpStages.opGenSettings;
            }
        }

        /// <summary>
        /// Mirrors startUploading with read requests: RD_GEN, then RD_SENS_BLOCK for slots 0 to 17,
        /// then closing. The ticks do not wait for answers; replies arrive through WndProc and are
        /// applied as they come.
        /// </summary>
        private async void startImporting()
        {
            var settings = new MetroDialogSettings()
            {
                NegativeButtonText = "Cancel",
                AnimateShow = false,
                AnimateHide = false,
                ColorScheme = MetroDialogColorScheme.Inverted
            };

            string title = "Import Settings";
            string message = "Importing configuration data from the CAN Master unit.";

            importMessages = @"Importing configuration data from the CAN Master unit.";

            importController = await DialogManager.ShowProgressAsync(this, title, message, false, settings);
            importController.SetIndeterminate();
            importController.SetCancelable(true);
            importController.Canceled += importController_Canceled;
            importController.Minimum = 0;
            importController.Maximum = 18;

            dataBlockCount = 0;
            importStage = OpStages.opGenSettings;

            downloadTimer = new DispatcherTimer();
            downloadTimer.Interval = TimeSpan.FromMilliseconds(100);
            downloadTimer.Tick += new EventHandler(importTimer_Tick);
            downloadTimer.Start();
        }

        /// <summary>
        /// Stops and drops downloadTimer before closing, which also lets the data sync polling
        /// resume. Replies already requested are still applied when they arrive.
        /// </summary>
        private async void importController_Canceled(object sender, EventArgs e)
        {
            if (downloadTimer != null)
            {
                downloadTimer.Stop();
                downloadTimer = null;
            }
            logDataNow("Configuration import cancelled!", LOG_COLORS.WARNING);
            await importController.CloseAsync();
            importController = null;
        }

        /// <summary>
        /// Uses the same stages as the upload. Each request carries no body; the device answers
        /// with the stored settings.
        /// </summary>
        private async void importTimer_Tick(object sender, EventArgs e)
        {
            if (importStage == OpStages.opGenSettings)
            {
                var data = new byte[64];
                int idx = dataBlockCount;
                data[0] = (byte)'$';
                data[1] = (byte)'3';
                data[2] = (byte)OpModes.RD_GEN;
                data[3] = 0;

                writeUsbHid(data);
                importStage++;
            }
            else if (importStage == OpStages.opDataBlocks)
            {
                // _repSize is 64 once initUsbHid has run.
                var data = new byte[_repSize];
                data[0] = (byte)'$';
                data[1] = (byte)'3';
                data[2] = (byte)OpModes.RD_SENS_BLOCK;
                // The slot sent in [3] comes back in the reply's [3], which is how
                // applySensBlockReply finds the slot.
                data[3] = (byte)dataBlockCount;

                writeUsbHid(data);
                dataBlockCount++;
                if (dataBlockCount >= 18)
                    importStage++;
                importMessages = string.Format("Importing configuration data from the CAN Master unit.\nBlocks Read: {0}", dataBlockCount);
                importController.SetMessage(importMessages);
                importController.SetProgress(dataBlockCount);
            }
            else
            {
                (sender as DispatcherTimer).Stop();
                downloadTimer = null;

                dataBlockCount = 0;
                importStage = OpStages.opGenSettings;
                await importController.CloseAsync();
                importController = null;
            }
        }

        #region Config tab buttons
        /// <summary>
        /// Starts the upload without waiting; the dialog and the timer take over from here.
        /// </summary>
        private void btnWriteConfig_Click(object sender, RoutedEventArgs e)
        {
            startUploading();
        }

        private void btnReadConfig_Click(object sender, RoutedEventArgs e)
        {
            startImporting();
        }
        #endregion

        #region USB HID connection (AHid)
        /// <summary>
        /// AHid.dll is initialised with an accepted licence: device messages are handled and both pipes are deregistered on close.
        /// A licence refusal (or a missing AHid.dll) leaves it false for the whole session.
        /// </summary>
        private bool usbHidReady;

        /// <summary>
        /// The window handle exists from this point on. WndProc is hooked before initUsbHid, so
        /// messages that the library posts to this window are seen from the start.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            HwndSource.FromHwnd(hwnd).AddHook(WndProc);
            initUsbHid(hwnd);
        }

        /// <summary>
        /// Sets the report size and the disconnected status, then initialises AHid with the window
        /// handle and the licence from the AHidLicense app setting (empty when missing). It
        /// registers an IN and an OUT pipe for the device. usbHidReady becomes true unless the
        /// registration reports a licence error. A failing AHid_Init leaves it false. When both
        /// pipes register, the device is treated as attached immediately.
        /// </summary>
        private void initUsbHid(IntPtr hwnd)
        {
            _repSize = 64;
            tbIxtalioStatus.Text = msgStatusDisConnected;
            try
            {
                string licence = ConfigurationManager.AppSettings["AHidLicense"] ?? string.Empty;
                // The appended NUL ends the licence as a C string for the native call.
                byte[] licenceBytes = Encoding.ASCII.GetBytes(licence + "\0");

                // unchecked keeps the cast to int from throwing for a handle value outside the int
                // range.
                int result = AHid_Init(unchecked((int)hwnd.ToInt64()), licenceBytes);
                if (result == AHID_OK)
                {
                    int registerIn = AHid_Register(ref _pipeIn, IxtalioVID, IxtalioPID, -1, 0, (byte)_repSize, AHID_REP_TYPE_INT_IN);
                    int registerOut = AHid_Register(ref _pipeOut, IxtalioVID, IxtalioPID, -1, 0, (byte)_repSize, AHID_REP_TYPE_INT_OUT);
                    // The IN pipe's failure is reported first. For example, IN OK with OUT failing
                    // gives the OUT code.
                    _register = (registerIn != AHID_OK) ? registerIn : registerOut;
                    result = _register;
                    usbHidReady = (result != AHID_LICENSE_ERROR);
                }

                if (result == AHID_OK)
                {
                    usbHidAttached();
                }
                else if (result == AHID_LICENSE_ERROR)
                {
                    tbIxtalioStatus.Text = "Licence error";
                    logDataNow("AHid licence error: the CAN Master cannot be used.", LOG_COLORS.ERROR);
                }
            }
            catch (Exception ex)
            {
                usbHidReady = false;
                logDataNow("USB HID library error: " + ex.Message, LOG_COLORS.ERROR);
            }
        }

        /// <summary>
        /// Does nothing until the library is ready. A device change is checked against the IN pipe
        /// and leads to attach or remove handling, and is left unhandled for other hooks. A
        /// data-received message reads one report and marks the message as handled. Only a
        /// successful, non-empty read is passed on.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (!usbHidReady)
            {
                return IntPtr.Zero;
            }

            if (msg == WM_DEVICECHANGE)
            {
                int state = AHid_Attached(_pipeIn, wParam, lParam);
                if (state == AHID_ATTACHED)
                {
                    usbHidAttached();
                }
                else if (state == AHID_REMOVED)
                {
                    usbHidRemoved();
                }
            }
            else if (msg == AHID_DATARECEIVED)
            {
                // The read buffer has the report size, which matches the 64-byte minimum that
                // usbHidReportReceived requires.
                var report = new byte[_repSize];
                uint read = 0;
                if (AHid_Read(_pipeIn, report, _repSize, ref read) == AHID_OK && read > 0)
                {
                    usbHidReportReceived(report);
                }
                handled = true;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// The connected flags must be set before the two requests, because writeUsbHid drops every
        /// packet while _connected is false. The task returned by WaitForStatusSetup is discarded,
        /// so the requests go out at once.
        /// </summary>
        private void usbHidAttached()
        {
            _connected = true;
            CONNECTED_ALREADY = true;
            _ = WaitForStatusSetup(1000);
            readBackFirmware();
            readBackSerialNumber();
        }

        /// <summary>
        /// Once _connected is false, writes become no-ops, so polling and transfers stop sending
        /// until the device is attached again.
        /// </summary>
        private void usbHidRemoved()
        {
            _connected = false;
            CONNECTED_ALREADY = false;
            tbIxtalioStatus.Text = msgStatusDisConnected;
        }

        /// <summary>
        /// Sends one report: data padded with zeros (or cut) to _repSize. Does nothing while no device is connected.
        /// </summary>
        private void writeUsbHid(byte[] data)
        {
            if (!_connected)
            {
                return;
            }

            // A shorter request is zero-padded. For example, the 32-byte serial request is sent as
            // 64 bytes with [32..63] = 0. A failed write logs the code and the command character,
            // such as '3'.
            var buffer = new byte[_repSize];
            Array.Copy(data, buffer, Math.Min(data.Length, buffer.Length));
            uint written = 0;
            _write = AHid_Write(_pipeOut, buffer, _repSize, ref written);
            if (_write != AHID_OK)
            {
                logDataNow(string.Format("USB write error {0} (command '{1}')", _write, (char)buffer[1]), LOG_COLORS.ERROR);
            }
        }

        /// <summary>
        /// Runs after Window_Closing (which sends the '$0' stop packet): releases both pipes.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // usbHidReady is cleared first, so WndProc ignores any message that arrives during
            // teardown. Deregistering happens only after a successful initialisation.
            if (usbHidReady)
            {
                usbHidReady = false;
                _connected = false;
                _deregister = AHid_Deregister(_pipeIn);
                _deregister = AHid_Deregister(_pipeOut);
            }
            base.OnClosed(e);
        }
        #endregion

        #region Device replies
        /*
         * Reply layouts (device -> host; 64 bytes; [0] '$', [1] command; numbers little-endian;
         * slot s: 0 = BTS0, 1 = BTS1, 2..17 = CM0..CM15). The slot of a reply is its own byte [3], never a counter:
         * the requests go out every 100 ms without waiting for answers.
         *   '$' '1'                  status: [2+s] = 1 when slot s's message ID is on the bus, else 0 (s = 0..17)
         *   '$' '2'                  scanner frame: [2] port (1 = CAN-V, 2 = CAN), [3] 0 = 11-bit / 1 = 29-bit,
         *                            [4..7] message ID, [8] length 0..8, [9..16] data bytes 0..7, [17..20] device time in ms
         *   '$' '3' 'e'              serial number: [3..14] ASCII, 0-padded
         *   '$' '3' RD_GEN 0         the WT_GEN body last written: [4..5] CAN-V baud, [6] CAN-V output power (1 = on),
         *                            [7] CAN-V flags (bit 0 power down, bit 1 wake-up by DRB, bit 2 wake-up on registered msg),
         *                            [14..15] CAN-D baud, [16] DRB flags (bit 0 accept sleep, bit 1 accept wake-up,
         *                            bit 2 send sleep), [24] power-down path on, [25..26] inactivity timer
         *   '$' '3' RD_SENS_BLOCK s  the WT_SENS_BLOCK body of slot s last written (zeros if never written):
         *                            [4] source (0 none, 1 CAN-V, 2 CAN-D), [5..8] message ID, [9] bit i set = byte i ignored,
         *                            [10..17] mask, [18..25] trigger, [26..33] logic function, [34] 1 = 29-bit, [35] 1 = fetched
         *   '$' '5'                  firmware: [2] major, [3] minor, [4] patch
         * WT_GEN, WT_SENS_BLOCK, '$8' and '$0' get no reply.
         */
        private void usbHidReportReceived(byte[] report)
        {
            // Drops reports that are short or do not start with '$', then dispatches on the
            // command byte [1].
            if (report.Length < 64 || report[0] != (byte)'$')
            {
                return;
            }

            try
            {
                switch ((char)report[1])
                {
                    case '1':
                        applyStatusReply(report);
                        break;
                    case '2':
                        scannerFrameReceived(report);
                        break;
                    case '3':
                        if (report[2] == (byte)'e')
                        {
                            // Searches [3..14] for the first zero. With none, all 12 bytes are
                            // used (15 - 3). For example, "AB12" followed by zeros gives end = 7
                            // and a 4-character serial.
                            int end = Array.IndexOf(report, (byte)0, 3, 12);
                            string serial = Encoding.ASCII.GetString(report, 3, ((end < 0) ? 15 : end) - 3);
                            logDataNow("Serial number: " + serial);
                        }
                        else if (report[2] == (byte)OpModes.RD_GEN)
                        {
                            applyGenSettingsReply(report);
                        }
                        else if (report[2] == (byte)OpModes.RD_SENS_BLOCK)
                        {
                            applySensBlockReply(report);
                        }
                        break;
                    case '5':
                        // Packs the version as major << 16 | minor << 8 | patch. For example, 1,
                        // 2, 3 gives 0x010203 and the text "1.2.3".
                        hwFirmwareVer = (uint)(report[2] << 16 | report[3] << 8 | report[4]);
                        tbFirmware.Text = string.Format("{0}.{1}.{2}", report[2], report[3], report[4]);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the reply handlers is logged with its command character, so
                // it never leaves the window procedure.
                logDataNow(string.Format("Device reply '{0}' error: {1}", (char)report[1], ex.Message), LOG_COLORS.ERROR);
            }
        }

        /// <summary>
        /// Applies a status reply only while data sync is on.
        /// </summary>
        private void applyStatusReply(byte[] report)
        {
            if (dataSyncTimer == null)
            {
                return; // data sync switched off: the borders stay black
            }

            for (int s = 0; s < 18; s++)
            {
                // Byte [2 + s] equal to 1 paints slot s lime green; any other value paints it
                // black. For example, [7] = 1 lights slot 5 (CM3). A brush is written only when it
                // differs from the current one.
                SolidColorBrush fill = (report[2 + s] == 1) ? Brushes.LimeGreen : Brushes.Black;
                if (STATUS_BIT_COLOR[s] != fill)
                {
                    STATUS_BIT_COLOR[s] = fill;
                }
            }
        }

        /// <summary>
        /// Writes the general settings into the controls while isFetchingProfile is true. The
        /// finally block restores the earlier value rather than false, so an outer caller's flag
        /// survives.
        /// </summary>
        private void applyGenSettingsReply(byte[] report)
        {
            bool wasFetching = isFetchingProfile;
            isFetchingProfile = true;
            try
            {
                // Bauds arrive little-endian. For example, [4] = 0xF4 and [5] = 0x01 give 500.
                selectBaudItem(cmbBaudCAN0, report[4] | report[5] << 8);
                selectBaudItem(cmbBaudCAN1, report[14] | report[15] << 8);
                tglEnCanvPwr.IsChecked = report[6] == 1;
                cbCMCanvPwrDown.IsChecked = (report[7] & 0x01) != 0;
                cbCMCanvWakeupDRB.IsChecked = (report[7] & 0x02) != 0;
                cbCMCanvWakeupOnRegMsg.IsChecked = (report[7] & 0x04) != 0;
                cbDRBAcceptSleepReq.IsChecked = (report[16] & 0x01) != 0;
                cbDRBAcceptWakepReq.IsChecked = (report[16] & 0x02) != 0;
                cbDRBSendSleepReq.IsChecked = (report[16] & 0x04) != 0;
                int timer = report[25] | report[26] << 8;
                // The timer is shown only when the power-down path byte [24] is 1; otherwise the
                // box shows 0. For example, [25] = 0x2C and [26] = 0x01 give 300.
                nudPwrInactTimer.Value = report[24] == 1 ? timer : 0;
            }
            finally
            {
                isFetchingProfile = wasFetching;
            }
        }

        /// <summary>
        /// Selects the item whose first number (as the upload parses it) equals baud; none when no item matches.
        /// </summary>
        private static void selectBaudItem(ComboBox combo, int baud)
        {
            // Uses the same first-digit-run rule as the upload, so a written baud selects the same
            // item again. A null item becomes an empty string and never matches. With no match,
            // SelectedIndex -1 clears the selection.
            int index = -1;
            for (int i = 0; i < combo.Items.Count; i++)
            {
                string digits = new string(Convert.ToString(combo.Items[i]).SkipWhile(c => !char.IsDigit(c)).TakeWhile(c => char.IsDigit(c)).ToArray());
                if (int.TryParse(digits, out int value) && value == baud)
                {
                    index = i;
                    break;
                }
            }
            combo.SelectedIndex = index;
        }

        private void applySensBlockReply(byte[] report)
        {
            // The slot is taken from the reply's own [3]. Values above 17 are dropped because
            // there are only 18 slots.
            int s = report[3];
            if (s > 17)
            {
                return;
            }

            // The radio name prefix: slot 0 gives "radBts0", and slot 5 gives "radCMBit3".
            string rbPref = (s <= 1) ? $"radBts{s}" : $"radCMBit{s - 2}";
            bool wasFetching = isFetchingProfile;
            isFetchingProfile = true;
            try
            {
                // Radios first: their handlers may change the slot, the device's values below then win.
                checkRadio(rbPref + ((report[34] == 1) ? "MsgTyE" : "MsgTyS"));
                // A set bit i checks "…B{i}I", a clear bit checks "…B{i}B". For example, [9] =
                // 0x05 marks bytes 0 and 2 as ignored.
                for (int i = 0; i < 8; i++)
                {
                    checkRadio($"{rbPref}B{i}" + (((report[9] & (1 << i)) != 0) ? "I" : "B"));
                }

                // The message ID arrives little-endian. For example, [5..8] = 78 56 34 12 gives
                // 0x12345678.
                CANBUS_MSG_SOURCE[s] = report[4];
                CANBUS_MSG_IDS[s] = (uint)(report[5] | report[6] << 8 | report[7] << 16 | report[8] << 24);

                // The 24 bytes are written in place into the slot's live collection. The
                // collection must hold at least 24 entries.
                var dByte = slotDataBytes()[s];
                for (int i = 0; i < 24; i++)
                {
                    dByte[i] = report[i + 10];
                }

                // Dropping the fetched copy makes the next upload send this slot from the values
                // just imported.
                clearFetchedSignal(s);
            }
            finally
            {
                isFetchingProfile = wasFetching;
            }
        }

        /// <summary>
        /// Checks the button only when it is unchecked, so its handlers do not run again for no
        /// change. An unknown name or an indeterminate button leaves everything as it is.
        /// </summary>
        private void checkRadio(string name)
        {
            if (FindName(name) is RadioButton rb && rb.IsChecked == false)
            {
                rb.IsChecked = true;
            }
        }

        /// <summary>
        /// Returns a new array on each call, in slot order; the collections inside it are the
        /// shared live ones.
        /// </summary>
        private ObservableCollection<byte>[] slotDataBytes()
        {
            return new ObservableCollection<byte>[] {
                    BTS0_DATA_BYTES, BTS1_DATA_BYTES, CMBIT0_DATA_BYTES, CMBIT1_DATA_BYTES, CMBIT2_DATA_BYTES, CMBIT3_DATA_BYTES,
                    CMBIT4_DATA_BYTES, CMBIT5_DATA_BYTES, CMBIT6_DATA_BYTES, CMBIT7_DATA_BYTES, CMBIT8_DATA_BYTES, CMBIT9_DATA_BYTES,
                    CMBIT10_DATA_BYTES, CMBIT11_DATA_BYTES, CMBIT12_DATA_BYTES, CMBIT13_DATA_BYTES, CMBIT14_DATA_BYTES, CMBIT15_DATA_BYTES
                };
        }

        /// <summary>
        /// The slot forgets its fetched signal (flag, bytes, format, port): upload takes it from the UI, and a later fetch starts clean.
        /// </summary>
        private void clearFetchedSignal(int slot)
        {
            // The slot indexes this array directly, so callers must pass 0 to 17.
            var clearFlag = new Action[] {
                    () => BTS0_isFetched = false, () => BTS1_isFetched = false, () => CM0_isFetched = false, () => CM1_isFetched = false,
                    () => CM2_isFetched = false, () => CM3_isFetched = false, () => CM4_isFetched = false, () => CM5_isFetched = false,
                    () => CM6_isFetched = false, () => CM7_isFetched = false, () => CM8_isFetched = false, () => CM9_isFetched = false,
                    () => CM10_isFetched = false, () => CM11_isFetched = false, () => CM12_isFetched = false, () => CM13_isFetched = false,
                    () => CM14_isFetched = false, () => CM15_isFetched = false
                };
            clearFlag[slot]();

            var dataBytesCopy = new ObservableCollection<byte>[] {
                    BTS0_DATA_BYTES_COPY, BTS1_DATA_BYTES_COPY, CMBIT0_DATA_BYTES_COPY, CMBIT1_DATA_BYTES_COPY, CMBIT2_DATA_BYTES_COPY,
                    CMBIT3_DATA_BYTES_COPY, CMBIT4_DATA_BYTES_COPY, CMBIT5_DATA_BYTES_COPY, CMBIT6_DATA_BYTES_COPY, CMBIT7_DATA_BYTES_COPY,
                    CMBIT8_DATA_BYTES_COPY, CMBIT9_DATA_BYTES_COPY, CMBIT10_DATA_BYTES_COPY, CMBIT11_DATA_BYTES_COPY, CMBIT12_DATA_BYTES_COPY,
                    CMBIT13_DATA_BYTES_COPY, CMBIT14_DATA_BYTES_COPY, CMBIT15_DATA_BYTES_COPY
                };
            // Empties the slot's byte copy and removes its format and port entries, so a later
            // fetch starts from nothing.
            dataBytesCopy[slot].Clear();
            MSG_FORMAT_COPY.Remove(slot);
            CAN_PORT_COPY.Remove(slot);
        }
        #endregion
    }
}
