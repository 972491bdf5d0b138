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

namespace CAN_Master
{
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {        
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
                if (_connected && uploadTimer == null && downloadTimer == null)
                {
                    var data = new byte[64];
                    data[0] = (byte)'$';
                    data[1] = (byte)'1';
                    writeUsbHid(data);
                }
            }
            catch (Exception ex) 
            {
                MessageBox.Show(ex.Message, "Data Sync Timer Exception");
                (sender as DispatcherTimer).Stop();
                tglDataSync.IsChecked = false;
            }
        }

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

            uploadMessages = @"Exporting configuration data to the CAN Master unit.";

            uploadController = await DialogManager.ShowProgressAsync(this, title, message, false, settings);
            uploadController.SetIndeterminate();
            uploadController.SetCancelable(true);
            uploadController.Canceled += uploadController_Canceled;
            uploadController.Minimum = 0;
            uploadController.Maximum = 18;

            dataBlockCount = 0;
            uploadStage = OpStages.opGenSettings;

            uploadTimer = new DispatcherTimer();
            uploadTimer.Interval = TimeSpan.FromMilliseconds(100);
            uploadTimer.Tick += new EventHandler(uploadTimer_Tick);
            uploadTimer.Start();
        }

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

                if (cmbBaudCAN0.SelectedItem != null)
                {
                    byte[] baud0 = BitConverter.GetBytes(
                    UInt16.Parse(new string(cmbBaudCAN0.SelectedItem.ToString().SkipWhile(c => !char.IsDigit(c)).TakeWhile(c => char.IsDigit(c)).ToArray()))
                    );
                    if (!BitConverter.IsLittleEndian) { Array.Reverse(baud0); }
                    Array.Copy(baud0, 0, data, 4, 2);
                    data[6] = (byte)((tglEnCanvPwr.IsChecked == true) ? 1 : 0);
                }
                else
                {
                    data[4] = 0x00;
                    data[5] = 0x00;
                }

                //Let's build our GEN CAN-V Configuration related settings
                data[7] = (byte)((cbCMCanvPwrDown.IsChecked == true) ? 1 : 0);
                data[7] |= (byte)((cbCMCanvWakeupDRB.IsChecked == true) ? 2 : 0);
                data[7] |= (byte)((cbCMCanvWakeupOnRegMsg.IsChecked == true) ? 4 : 0);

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
                data[16] |= (byte)((cbDRBAcceptWakepReq.IsChecked == true) ? 2 : 0);
                data[16] |= (byte)((cbDRBSendSleepReq.IsChecked == true) ? 4 : 0);

                data[24] = ((data[7] & 0x01) == 1 || (data[16] & 0x01) == 1) ? (byte)0x01 : (byte)0x00;
                byte[] timer = BitConverter.GetBytes((UInt16)nudPwrInactTimer.Value.Value);

                if (!BitConverter.IsLittleEndian) { Array.Reverse(timer); }
                Array.Copy(timer, 0, data, 25, 2);

                writeUsbHid(data);
                uploadStage++;
            }
            else if (uploadStage == OpStages.opDataBlocks)
            {
                var data = new byte[64];
                int idx = dataBlockCount;
                data[0] = (byte)'$';
                data[1] = (byte)'3';
                data[2] = (byte)OpModes.WT_SENS_BLOCK;
                data[3] = (byte)idx;

                bool[] BLOCKFETCHED = {
                        BTS0_isFetched, BTS1_isFetched, CM0_isFetched, CM1_isFetched,
                        CM2_isFetched, CM3_isFetched, CM4_isFetched, CM5_isFetched,
                        CM6_isFetched, CM7_isFetched, CM8_isFetched, CM9_isFetched,
                        CM10_isFetched, CM11_isFetched, CM12_isFetched, CM13_isFetched,
                        CM14_isFetched, CM15_isFetched
                    };

                if (BLOCKFETCHED[idx])
                {
                    data[4] = CANBUS_MSG_SOURCE_COPY[idx];

                    byte[] msgID = BitConverter.GetBytes(CANBUS_MSG_IDS_COPY[idx]);
                    if (!BitConverter.IsLittleEndian) { Array.Reverse(msgID); }
                    Array.Copy(msgID, 0, data, 5, 4);

                    var fetchedCBM = MSG_FORMAT_COPY.Where(x => x.Key == idx).FirstOrDefault();
                    data[34] = (fetchedCBM.Value == "EXT") ? (byte)1 : (byte)0;

                    data[35] = 1;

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

                    var byteList = new ObservableCollection<byte>[] {
                            BTS0_DATA_BYTES_COPY, BTS1_DATA_BYTES_COPY,	CMBIT0_DATA_BYTES_COPY, CMBIT1_DATA_BYTES_COPY, CMBIT2_DATA_BYTES_COPY, CMBIT3_DATA_BYTES_COPY,
                            CMBIT4_DATA_BYTES_COPY,	CMBIT5_DATA_BYTES_COPY, CMBIT6_DATA_BYTES_COPY,	CMBIT7_DATA_BYTES_COPY, CMBIT8_DATA_BYTES_COPY, CMBIT9_DATA_BYTES_COPY,
                            CMBIT10_DATA_BYTES_COPY, CMBIT11_DATA_BYTES_COPY, CMBIT12_DATA_BYTES_COPY, CMBIT13_DATA_BYTES_COPY, CMBIT14_DATA_BYTES_COPY, CMBIT15_DATA_BYTES_COPY
                        };

                    var dByte = byteList[idx];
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
                    data[4] = CANBUS_MSG_SOURCE[idx];
                    data[35] = 0;
                    byte[] msgID = BitConverter.GetBytes(CANBUS_MSG_IDS[idx]);
                    if (!BitConverter.IsLittleEndian) { Array.Reverse(msgID); }
                    Array.Copy(msgID, 0, data, 5, 4);

                    data[9] = 0x00;
                    
                    if (idx <= 1)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            data[9] |= (byte)(((this.FindName($"radBts{idx}B{i}I") as RadioButton).IsChecked == true) ? (1 << i) : 0);
                        }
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
                var data = new byte[64];
                data[0] = (byte)'$';
                data[1] = (byte)'8';
                data[2] = 1;

                writeUsbHid(data);

                (sender as DispatcherTimer).Stop();
                uploadTimer = null;

                dataBlockCount = 0;
                await uploadController.CloseAsync();
                uploadController = null;
                uploadStage = OpStages.opGenSettings;
            }
        }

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
                var data = new byte[_repSize];
                data[0] = (byte)'$';
                data[1] = (byte)'3';
                data[2] = (byte)OpModes.RD_SENS_BLOCK;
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
    }
}
