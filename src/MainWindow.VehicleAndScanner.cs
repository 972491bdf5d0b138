/*
 * Ties the main window's vehicle-selection and signal-scanner controls to a remote vehicle API and
 * a local session cache. GetCarMakes fills the make, year, engine, gearbox and wheel-drive combos,
 * loading makes from the API or from cached brands when offline. It then restores the saved
 * vehicle into those combos. FetchSignal_Clicked uses the selected model to load signal types into
 * a FetchPopup. The hide/show, filter and bit-selection handlers update DataGridItem flags, the
 * shared removedDataGridItems list and exportedItem. Logout posts to the API, and BtnLogout_Click
 * then clears every cached session item before going back to the login window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using CAN_Master.Common;
using CAN_Master.Handlers;
using CAN_Master.Helpers;
using CAN_Master.Models;
using CAN_Master.Resources;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;

namespace CAN_Master
{
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// These selection indexes and the fetch flags below are plain auto-properties. Setting
        /// them raises no PropertyChanged, even though the window implements
        /// INotifyPropertyChanged, so bindings to them do not refresh by themselves.
        /// </summary>
        public int CarSelectionIndex { get; set; }

        public int ModelSelectionIndex { get; set; }

        public int YearSelectionIndex { get; set; }

        public int SignalSelectionIndex { get; set; }

        public int EngineTypeSelectionIndex { get; set; }

        public int GearBoxSelectionIndex { get; set; }

        public int WheelDriveSelectionIndex { get; set; }

        public bool BTS0_isFetched { get; set; }

        public bool BTS1_isFetched { get; set; }

        public bool CM0_isFetched { get; set; }

        public bool CM1_isFetched { get; set; }

        public bool CM2_isFetched { get; set; }

        public bool CM3_isFetched { get; set; }

        public bool CM4_isFetched { get; set; }

        public bool CM5_isFetched { get; set; }

        public bool CM6_isFetched { get; set; }

        public bool CM7_isFetched { get; set; }

        public bool CM8_isFetched { get; set; }

        public bool CM9_isFetched { get; set; }

        public bool CM10_isFetched { get; set; }

        public bool CM11_isFetched { get; set; }

        public bool CM12_isFetched { get; set; }

        public bool CM13_isFetched { get; set; }

        public bool CM14_isFetched { get; set; }

        public bool CM15_isFetched { get; set; }

        public bool CM16_isFetched { get; set; }

        /// <summary>
        /// Pings the host named by the InternetCheckHost app setting and reports true only on an
        /// IPStatus.Success reply. A timeout or unreachable status gives false. Any exception, such
        /// as a missing setting or a failed host lookup, is swallowed and also gives false. The
        /// call is synchronous, so the calling thread blocks until the ping finishes.
        /// </summary>
        public static bool IsInternetAvailable()
        {
            bool result;
            try
            {
                using (Ping ping = new Ping())
                {
                    result = (ping.Send(ConfigurationManager.AppSettings["InternetCheckHost"]).Status == IPStatus.Success);
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        public Dictionary<string, byte> GetByteValues()
        {
            Dictionary<string, byte> result = new Dictionary<string, byte>();
            return result;
        }

        /// <summary>
        /// Does nothing unless the window is connected. The popup is shown before any check, and
        /// each failure path (offline, missing vehicle, request error) closes it again before
        /// showing a dialog. On success the popup stays open with the signal-type list filled in
        /// and its progress ring hidden.
        /// </summary>
        private async void FetchSignal_Clicked(object sender, RoutedEventArgs e)
        {
            if (this._connected)
            {
                FetchPopup fetch = new FetchPopup(this);
                fetch.Owner = this;
                fetch.Show();
                Button button = (Button)sender;
                // Joins every digit in the button name, so a name containing digits 1 and 2 gives
                // "12". The undo handler below takes only the first run of digits instead.
                string num = new string(button.Name.Where(char.IsDigit).ToArray());
                fetch.tabIndex.Content = num;
                // The saved car data is read before the internet check but is only used in the
                // branch after it. A null result, meaning no saved vehicle, leads to the "Please
                // Select Vehicle First" dialog.
                CarData carData = await SessionHelper.CheckLocalCarData();
                if (!MainWindow.IsInternetAvailable())
                {
                    fetch.Close();
                    await DialogManager.ShowMessageAsync(this, "Internet Disconnected", "Internet is not available. Unable to call the API.", MessageDialogStyle.Affirmative, null);
                }
                else if (carData != null && this.comboCar.SelectedIndex != -1 && this.comboCarModel.SelectedIndex != -1)
                {
                    try
                    {
                        string token = this._sessionUser.Token;
                        fetch.progressRing.Visibility = Visibility.Visible;
                        string baseUrl = ConfigurationManager.AppSettings.Get("BaseURL").ToString();
                        string signalTypesUrl = ConfigurationManager.AppSettings.Get("SignalTypesURL").ToString();
                        using HttpClient httpClient = new HttpClient
                        {
                            BaseAddress = new Uri(baseUrl)
                        };
                        // Sets the TLS version process-wide on ServicePointManager, not only for
                        // this client. It runs before the request is sent.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                        // The selected model's id becomes the last path segment. The enum is
                        // formatted by member name, so with configured prefix P and model id 7 the
                        // request path is "PImport/7", resolved against BaseURL.
                        MainWindow.GetModelNames item = (MainWindow.GetModelNames)this.comboCarModel.SelectedItem;
                        HttpResponseMessage response = await httpClient.GetAsync(string.Format("{0}{1}/{2}", signalTypesUrl, MainWindow.enAccessMode.Import, item.id));
                        // Throws on any non-success status, which sends control to the catch
                        // below, where the popup is closed and an error dialog shown.
                        response.EnsureSuccessStatusCode();
                        if (response.IsSuccessStatusCode)
                        {
                            MainWindow.SignalType signal = JsonConvert.DeserializeObject<MainWindow.SignalType>(await response.Content.ReadAsStringAsync());
                            // LINQ Reverse returns a reversed sequence rather than an
                            // ObservableCollection, so the popup lists the signal types in the
                            // opposite order to the server response.
                            IEnumerable<MainWindow.GetSignalTypeNames> itemsSource = new ObservableCollection<MainWindow.GetSignalTypeNames>(signal.getSignalTypeNames).Reverse();
                            fetch.cmbSignalType.ItemsSource = itemsSource;
                            fetch.progressRing.Visibility = Visibility.Hidden;
                        }
                    }
                    catch (Exception)
                    {
                        fetch.Close();
                        await DialogManager.ShowMessageAsync(this, "Error", "something went wrong while fetching deatils", MessageDialogStyle.Affirmative, null);
                    }
                }
                else
                {
                    fetch.Close();
                    await DialogManager.ShowMessageAsync(this, "Vehicle!!!", "Please Select Vehicle First", MessageDialogStyle.Affirmative, null);
                }
            }
        }

        /// <summary>
        /// Unchecking makes the undo toggle visible again. The checked handler below hides it.
        /// </summary>
        private void Undo_Unchecked_Clicked(object sender, RoutedEventArgs e)
        {
            ((ToggleButton)sender).Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Takes the first run of digits in the toggle's name as the key to clear, so a name with
        /// digits 3 and 4 gives 34. A name without digits clears nothing. A digit run too large for
        /// an int makes int.Parse throw, and the catch shows the "Undo Failed" box. In every case
        /// the toggle is hidden afterwards.
        /// </summary>
        private void Undo_Checked_Clicked(object sender, RoutedEventArgs e)
        {
            ToggleButton button = (ToggleButton)sender;
            try
            {
                Match match = Regex.Match(button.Name, "\\d+");
                if (match.Success)
                {
                    string value = match.Value;
                    int key = int.Parse(value);
                    this.clearFetchedSignal(key);
                }
            }
            catch
            {
                MessageBox.Show("Could not remove the fetched signal from the list", "Undo Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            button.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Snapshots the grid items and filter values with ToList, so the loops walk copies even if
        /// the source collections change meanwhile. Every item is force-hidden and stamped with the
        /// current time, and every filter is unchecked. The flag loops run on thread-pool tasks
        /// that are not awaited, while the auto-hide list is cleared on the UI thread through the
        /// Dispatcher.
        /// </summary>
        private async void btnHideAll_Click(object sender, RoutedEventArgs e)
        {
            await Task.Factory.StartNew(async delegate ()
            {
                List<DataGridItem> listItems = this.dataGridItems.ToList();
                List<MainWindow.FilterValue> filterItems = this.filterValues.ToList();
                await this.Dispatcher.BeginInvoke(new Action(delegate ()
                {
                    Task.Run(delegate ()
                    {
                        listItems.ForEach(delegate (DataGridItem c)
                        {
                            c.HideItem = true;
                            c.ForceHide = true;
                            c.UpdatedTime = DateTime.Now;
                        });
                    });
                    Task.Run(delegate ()
                    {
                        filterItems.ForEach(delegate (MainWindow.FilterValue c)
                        {
                            c.isCheck = false;
                        });
                    });
                    this.removedDataGridItems.Clear();
                }));
            });
        }

        /// <summary>
        /// Mirror of btnHideAll_Click. It un-hides and clears ForceHide on every item snapshot and
        /// checks every filter, then empties the auto-hide list on the UI thread.
        /// </summary>
        private async void btnShowAll_Click(object sender, RoutedEventArgs e)
        {
            await Task.Factory.StartNew(async delegate ()
            {
                List<DataGridItem> listItems = this.dataGridItems.ToList();
                List<MainWindow.FilterValue> filterItems = this.filterValues.ToList();
                await this.Dispatcher.BeginInvoke(new Action(delegate ()
                {
                    Task.Run(delegate ()
                    {
                        listItems.ForEach(delegate (DataGridItem c)
                        {
                            c.HideItem = false;
                            c.ForceHide = false;
                            c.UpdatedTime = DateTime.Now;
                        });
                    });
                    Task.Run(delegate ()
                    {
                        filterItems.ForEach(delegate (MainWindow.FilterValue c)
                        {
                            c.isCheck = true;
                        });
                    });
                    this.removedDataGridItems.Clear();
                }));
            });
        }

        /// <summary>
        /// A row check from the grid cell always force-hides its item and unchecks the matching
        /// filter, because it passes isChecked false with forceHide true. It also drops the item
        /// from the auto-hide list. The filter is matched by the item's ID. If no filter matches,
        /// the null filterValue throws inside HandleFilterChanges after the item flags are already
        /// set, and the exception goes to the debug handler.
        /// </summary>
        private void OnRowChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                DataGridCell cell = (DataGridCell)sender;
                DataGridItem dataItem = (DataGridItem)cell.DataContext;
                MainWindow.FilterValue filterValue = this.filterValues.FirstOrDefault(delegate (MainWindow.FilterValue a)
                {
                    return a.ID == dataItem.ID;
                });
                this.HandleFilterChanges(dataItem, filterValue, false, true, true);
            }
            catch (Exception exception)
            {
                ExceptionHandler.DebugException(exception, null);
            }
        }

        /// <summary>
        /// A ClickCount of 2 marks a double click. The border's Tag, taken as a string, names the
        /// bits being clicked, and both go to SelectBitsForExport together with the row's
        /// DataGridItem. A border with no Tag throws on ToString, and the catch reports it through
        /// ExceptionHandler.DebugException.
        /// </summary>
        public async void BitsBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            try
            {
                Border border = (Border)sender;
                bool doubleClick = false;
                if (args.ClickCount == 2)
                {
                    doubleClick = true;
                }
                if (border != null)
                {
                    DataGridItem dataItem = (DataGridItem)border.DataContext;
                    await this.SelectBitsForExport(dataItem, border.Tag.ToString(), doubleClick);
                }
            }
            catch (Exception exception)
            {
                ExceptionHandler.DebugException(exception, null);
            }
        }

        /// <summary>
        /// Reacts only to double (or further) clicks and always passes true as the double-click
        /// flag. Single clicks on the byte text are ignored.
        /// </summary>
        public async void AllBytesSelectionEvent(object sender, MouseButtonEventArgs args)
        {
            try
            {
                if (args.ClickCount >= 2)
                {
                    TextBlock textBlock = (TextBlock)sender;
                    if (textBlock != null)
                    {
                        DataGridItem dataItem = (DataGridItem)textBlock.DataContext;
                        await this.SelectBitsForExport(dataItem, textBlock.Tag.ToString(), true);
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionHandler.DebugException(exception, null);
            }
        }

        /// <summary>
        /// The lookup by prevCanId runs on the caller's thread. Clearing the found row's selections
        /// and resetting exportedItem happen on the UI thread. If no row has that ID, only
        /// exportedItem is reset. The HexCanId becomes newCanId, which is empty by default.
        /// </summary>
        public async Task ResetExportItems(string prevCanId, string newCanId = "")
        {
            DataGridItem dataGrid = this.dataGridItems.FirstOrDefault(delegate (DataGridItem a)
            {
                return a.ID == prevCanId;
            });
            await this.Dispatcher.BeginInvoke(new Action(delegate ()
            {
                if (dataGrid != null)
                {
                    dataGrid.ClearAllSelectedItems();
                }
                this.exportedItem.HexCanId = newCanId;
                this.exportedItem.SelectedItems.Clear();
            }));
        }

        /// <summary>
        /// Sets HideItem to the inverse of isChecked, and ForceHide equals HideItem only when
        /// forceHide is true, otherwise it is false. For example, isChecked false with forceHide
        /// true gives HideItem true and ForceHide true, while isChecked true with forceHide true
        /// gives both false. Only checking refreshes UpdatedTime. The filterValue must not be null.
        /// </summary>
        public void HandleFilterChanges(DataGridItem dataGridItem, MainWindow.FilterValue filterValue, bool isChecked, bool removeFromAutoHide = false, bool forceHide = false)
        {
            dataGridItem.HideItem = !isChecked;
            dataGridItem.ForceHide = (forceHide ? dataGridItem.HideItem : forceHide);
            filterValue.isCheck = isChecked;
            if (isChecked)
            {
                dataGridItem.UpdatedTime = DateTime.Now;
            }
            if (removeFromAutoHide)
            {
                this.removedDataGridItems.Remove(dataGridItem);
            }
        }

        /// <summary>
        /// Opens the export button's context menu anchored to the button and marks the click
        /// handled. A sender that is not a Button, or has no menu, throws, and the exception goes
        /// to the debug handler.
        /// </summary>
        public void BtnExport_Click(object sender, RoutedEventArgs args)
        {
            try
            {
                Button button = sender as Button;
                ContextMenu contextMenu = button.ContextMenu;
                contextMenu.PlacementTarget = button;
                contextMenu.IsOpen = true;
                args.Handled = true;
            }
            catch (Exception exception)
            {
                ExceptionHandler.DebugException(exception, null);
            }
        }

        /// <summary>
        /// Clears the bit selection of the current export row and leaves exportedItem with an empty
        /// HexCanId.
        /// </summary>
        public async void btn_clearAllBitSelection(object sender, RoutedEventArgs args)
        {
            await this.ResetExportItems(this.exportedItem.HexCanId, string.Empty);
        }

        /// <summary>
        /// Opens the context menu of any FrameworkElement sender. Other senders are ignored.
        /// </summary>
        public void UserAccountButton_Click(object sender, RoutedEventArgs args)
        {
            FrameworkElement frameworkElement = sender as FrameworkElement;
            if (frameworkElement != null)
            {
                frameworkElement.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// The server logout and the form reset run only when the machine is online and a local
        /// session exists. Logout's result string is not checked. Whatever happens there, the local
        /// session, car data, car brands and car models are removed in that order before
        /// redirecting to the login window.
        /// </summary>
        public async void BtnLogout_Click(object sender, RoutedEventArgs args)
        {
            if (SystemInformationHelper.CheckInternet())
            {
                Session session = await SessionHelper.CheckLocalSession();
                if (session != null)
                {
                    await this.Logout(session.Token);
                    // An index of -1 clears each vehicle combo's selection.
                    this.comboCar.SelectedIndex = -1;
                    this.comboCarModel.SelectedIndex = -1;
                    this.comboYear.SelectedIndex = -1;
                    this.comboEngineType.SelectedIndex = -1;
                    this.comboGearBox.SelectedIndex = -1;
                    this.comboWheelDrive.SelectedIndex = -1;
                    this.otherCarMake.Visibility = Visibility.Hidden;
                    this.otherCarModel.Visibility = Visibility.Hidden;
                    this.textRegistration.Text = string.Empty;
                    this.signalListView.ItemsSource = null;
                }
            }
            await this._sessionHelper.RemoveLocalSession();
            await this._sessionHelper.RemoveLocalCarData();
            await this._sessionHelper.RemoveLocalCarBrands();
            await this._sessionHelper.RemoveLocalCarModels();
            this.RedirectToLoginWindow();
        }

        /// <summary>
        /// Toggles auto-hide from its button. When turning on, a missing seconds value defaults to
        /// 5.0. Because IsChecked is compared with false, a null (indeterminate) state takes the
        /// turning-off branch. Each branch applies the matching green or plain accent style.
        /// </summary>
        public void autoHideBtn_Click(object sender, RoutedEventArgs e)
        {
            if (this.autoHide.IsChecked == false)
            {
                this.nudSecToHide.Value = ((this.nudSecToHide.Value == null) ? 5.0 : this.nudSecToHide.Value);
                this.autoHide.IsChecked = true;
                this.autoHideBtn.SetResourceReference(FrameworkElement.StyleProperty, "AccentedGreenSquareButtonStyle");
                return;
            }
            this.autoHide.IsChecked = false;
            this.autoHideBtn.SetResourceReference(FrameworkElement.StyleProperty, "AccentedSquareButtonStyle");
        }

        /// <summary>
        /// Keeps the button style in step when the auto-hide checkbox is changed directly rather
        /// than through the button.
        /// </summary>
        public void autoHide_Checked(object sender, RoutedEventArgs e)
        {
            this.autoHideBtn.SetResourceReference(FrameworkElement.StyleProperty, "AccentedGreenSquareButtonStyle");
        }

        public void autoHide_Unchecked(object sender, RoutedEventArgs e)
        {
            this.autoHideBtn.SetResourceReference(FrameworkElement.StyleProperty, "AccentedSquareButtonStyle");
        }

        /// <summary>
        /// Builds the fixed engine, gearbox and wheel-drive lists, the year list and the make list,
        /// then selects entries from any saved vehicle. Selection is by index into these local
        /// collections, so the saved names must match the names defined here exactly.
        /// </summary>
        public async Task GetCarMakes()
        {
            ObservableCollection<EngineType> EngineTypes = new ObservableCollection<EngineType>
            {
                new EngineType
                {
                    Id = 1,
                    Name = "Petrol"
                },
                new EngineType
                {
                    Id = 2,
                    Name = "Diesel"
                },
                new EngineType
                {
                    Id = 3,
                    Name = "Electric"
                }
            };
            this.comboEngineType.ItemsSource = EngineTypes;
            // Editable plus read-only lets each combo show the "-- Select --" placeholder text
            // while stopping the user from typing into it.
            this.comboEngineType.IsEditable = true;
            this.comboEngineType.IsReadOnly = true;
            this.comboEngineType.Text = "-- Select --";
            ObservableCollection<GearBox> GearBoxes = new ObservableCollection<GearBox>
            {
                new GearBox
                {
                    Id = 1,
                    Name = "Automatic"
                },
                new GearBox
                {
                    Id = 2,
                    Name = "Manual"
                }
            };
            this.comboGearBox.ItemsSource = GearBoxes;
            this.comboGearBox.IsEditable = true;
            this.comboGearBox.IsReadOnly = true;
            this.comboGearBox.Text = "-- Select --";
            ObservableCollection<WheelDrive> WheelDrives = new ObservableCollection<WheelDrive>
            {
                new WheelDrive
                {
                    Id = 1,
                    Name = "Front Wheel Drive"
                },
                new WheelDrive
                {
                    Id = 2,
                    Name = "Rear Wheel Drive"
                },
                new WheelDrive
                {
                    Id = 3,
                    Name = "Four Wheel Drive"
                }
            };
            this.comboWheelDrive.ItemsSource = WheelDrives;
            this.comboWheelDrive.IsEditable = true;
            this.comboWheelDrive.IsReadOnly = true;
            this.comboWheelDrive.Text = "-- Select --";
            // Years run newest first, from the current year down to 1974, giving (current year −
            // 1973) entries. For a current year of 1974 + 51 that is 52 entries.
            List<int> list = Enumerable.Range(1974, DateTime.Now.Year - 1974 + 1).Reverse().ToList();
            ObservableCollection<int> yearListSource = new ObservableCollection<int>(list);
            this.comboYear.ItemsSource = yearListSource;
            this.comboYear.IsEditable = true;
            this.comboYear.IsReadOnly = true;
            this.comboYear.Text = "-- Select --";
            this.comboCar.IsEditable = true;
            this.comboCar.IsReadOnly = true;
            this.comboCar.Text = "-- Select --";
            this.comboCarModel.IsEditable = true;
            this.comboCarModel.IsReadOnly = true;
            this.comboCarModel.Text = "-- Select --";
            ObservableCollection<MainWindow.GetMakeNames> carMakeCollection = new ObservableCollection<MainWindow.GetMakeNames>();
            // Offline, the make list comes only from cached brands. With no cache it stays empty,
            // so a saved make later gets index -1.
            if (!MainWindow.IsInternetAvailable())
            {
                await DialogManager.ShowMessageAsync(this, "Internet Disconnected", "Internet is not available. Unable to call the API. (Locally)", MessageDialogStyle.Affirmative, null);
                MainWindow.Car car = await SessionHelper.CheckLocalCarBrands();
                if (car != null)
                {
                    carMakeCollection = new ObservableCollection<MainWindow.GetMakeNames>(car.getMakeNames);
                    this.comboCar.ItemsSource = carMakeCollection;
                }
            }
            else
            {
                try
                {
                    string token = this._sessionUser.Token;
                    string baseUrl = ConfigurationManager.AppSettings.Get("BaseURL").ToString();
                    string carMakeNamesUrl = ConfigurationManager.AppSettings.Get("CarMakeNamesURL").ToString();
                    using HttpClient httpClient = new HttpClient
                    {
                        BaseAddress = new Uri(baseUrl)
                    };
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    // The make request path is the configured prefix plus "Export" with no
                    // trailing slash. On success the makes fill the combo and are written to the
                    // local brand cache. A non-success status leaves the list empty and shows no
                    // dialog.
                    HttpResponseMessage response = await httpClient.GetAsync(string.Format("{0}{1}", carMakeNamesUrl, MainWindow.enAccessMode.Export));
                    if (response.IsSuccessStatusCode)
                    {
                        MainWindow.Car result = JsonConvert.DeserializeObject<MainWindow.Car>(await response.Content.ReadAsStringAsync());
                        carMakeCollection = new ObservableCollection<MainWindow.GetMakeNames>(result.getMakeNames);
                        this.comboCar.ItemsSource = carMakeCollection;
                        MainWindow.Car carBrands = this._sessionHelper.Init(result);
                        await this._sessionHelper.CreateLocalCarBrands(carBrands);
                    }
                }
                catch (Exception)
                {
                    await DialogManager.ShowMessageAsync(this, "Error", "something went wrong while fetching deatils", MessageDialogStyle.Affirmative, null);
                }
            }
            CarData carData = await SessionHelper.CheckLocalCarData();
            if (carData != null)
            {
                // Makes are matched by the make string. FirstOrDefault returns null when none
                // matches, and IndexOf(null) then gives -1.
                int makeIndex = carMakeCollection.IndexOf(carMakeCollection.FirstOrDefault(delegate (MainWindow.GetMakeNames item)
                {
                    return item.make == carData.CarMake.make;
                }));
                // The isCheckingMake flag lets the "No Make Found" dialog appear once; later calls
                // skip it. The model list is cleared and both checking flags are set. The -1 index
                // is still applied below, which clears the make selection.
                if (makeIndex == -1 && !this.isCheckingMake)
                {
                    await DialogManager.ShowMessageAsync(this, "No Make Found", "Selected Vehicle Make is Remove or Changed. Please Select again.", MessageDialogStyle.Affirmative, null);
                    this.comboCarModel.ItemsSource = null;
                    this.isCheckingMake = true;
                    this.isCheckingModel = true;
                }
                this.comboCar.SelectedIndex = makeIndex;
                if (carData.Year != null)
                {
                    // A saved year outside the generated range gives -1 and clears the year
                    // selection.
                    int year = yearListSource.IndexOf(Convert.ToInt32(carData.Year));
                    this.comboYear.SelectedIndex = year;
                }
                if (carData.EngineType != null)
                {
                    // Matched by Name against the fixed list above. An unknown name yields -1 and
                    // no selection. The gearbox and wheel-drive lookups below work the same way.
                    int engineTypeIndex = EngineTypes.IndexOf(EngineTypes.FirstOrDefault(delegate (EngineType item)
                    {
                        return item.Name == carData.EngineType.Name;
                    }));
                    this.comboEngineType.SelectedIndex = engineTypeIndex;
                }
                if (carData.GearBox != null)
                {
                    int gearBoxIndex = GearBoxes.IndexOf(GearBoxes.FirstOrDefault(delegate (GearBox item)
                    {
                        return item.Name == carData.GearBox.Name;
                    }));
                    this.comboGearBox.SelectedIndex = gearBoxIndex;
                }
                if (carData.WheelDrive != null)
                {
                    int wheelDriveIndex = WheelDrives.IndexOf(WheelDrives.FirstOrDefault(delegate (WheelDrive item)
                    {
                        return item.Name == carData.WheelDrive.Name;
                    }));
                    this.comboWheelDrive.SelectedIndex = wheelDriveIndex;
                }
                // The registration text is restored whenever saved car data exists, even if the
                // make could not be found.
                this.textRegistration.Text = carData.Registration;
            }
        }

        /// <summary>
        /// Offline it only shows a dialog. Online it requests the model names in Export mode; the
        /// path is the configured prefix plus "Export/", with a trailing slash. A successful
        /// response is passed through the session helper's Init and saved as the local car-model
        /// cache.
        /// </summary>
        public async Task GetCarModels()
        {
            if (!MainWindow.IsInternetAvailable())
            {
                await DialogManager.ShowMessageAsync(this, "Internet Disconnected", "Internet is not available. Unable to call the API.", MessageDialogStyle.Affirmative, null);
            }
            else
            {
                try
                {
                    string token = this._sessionUser.Token;
                    string baseUrl = ConfigurationManager.AppSettings.Get("BaseURL").ToString();
                    string carModelUrl = ConfigurationManager.AppSettings.Get("GetCarModelURL").ToString();
                    using HttpClient httpClient = new HttpClient
                    {
                        BaseAddress = new Uri(baseUrl)
                    };
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    HttpResponseMessage response = await httpClient.GetAsync(string.Format("{0}{1}/", carModelUrl, MainWindow.enAccessMode.Export));
                    if (response.IsSuccessStatusCode)
                    {
                        MainWindow.Model result = JsonConvert.DeserializeObject<MainWindow.Model>(await response.Content.ReadAsStringAsync());
                        IEnumerable<MainWindow.GetModelNames> itemsSource = new ObservableCollection<MainWindow.GetModelNames>(result.getModelNames);
                        MainWindow.Model carModels = this._sessionHelper.Init(result);
                        await this._sessionHelper.CreateLocalCarModels(carModels);
                    }
                }
                catch (Exception)
                {
                    await DialogManager.ShowMessageAsync(this, "Error", "something went wrong while fetching deatils", MessageDialogStyle.Affirmative, null);
                }
            }
        }

        /// <summary>
        /// Waits one second, then posts a logout request with the bearer token. It returns
        /// "Success" on a success status, or the Error field of the server's error body otherwise.
        /// Any exception, including an error body that cannot be parsed, is logged and returns
        /// "Something went wrong", as does an empty BaseURL or LogoutURL setting.
        /// </summary>
        public async Task<string> Logout(string jwtToken)
        {
            string result = string.Empty;
            await Task.Delay(1000);
            string baseUrl = ConfigurationManager.AppSettings.Get("BaseURL").ToString();
            string logoutUrl = ConfigurationManager.AppSettings.Get("LogoutURL").ToString();
            string jsonReq = "application/json";
            if (!string.IsNullOrEmpty(baseUrl) && !string.IsNullOrEmpty(logoutUrl))
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    try
                    {
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(jsonReq));
                        // The logout URL is plain concatenation of BaseURL and LogoutURL, so any
                        // separating slash must come from the settings themselves.
                        Uri requestUri = new Uri(baseUrl + logoutUrl);
                        // The local IP address and GUI version are paired and serialized by
                        // Newtonsoft as an object with Key and Value properties. That JSON string
                        // is then nested as the OtherDetails text inside the request body.
                        KeyValuePair<string, string> otherDetails = new KeyValuePair<string, string>(SystemInformationHelper.GetLocalIPAddress(), SystemInformationHelper.GetGUIVersion());
                        StringContent content = new StringContent(JsonConvert.SerializeObject(new UserLogoutRequest
                        {
                            ProductId = Constants.PRODUCT_ID,
                            OtherDetails = JsonConvert.SerializeObject(otherDetails)
                        }), Encoding.UTF8, jsonReq);
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", jwtToken);
                        HttpResponseMessage response = await httpClient.PostAsync(requestUri, content);
                        if (response.IsSuccessStatusCode)
                        {
                            result = "Success";
                        }
                        else
                        {
                            HttpErrorResponse httpErrorResponse = JsonConvert.DeserializeObject<HttpErrorResponse>(await response.Content.ReadAsStringAsync());
                            result = httpErrorResponse.Error;
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandler.DebugException(ex, "LOGOUT - API - ERROR: " + ex.Message);
                        result = "Something went wrong";
                    }
                }
            }
            else
            {
                result = "Something went wrong";
            }
            return result;
        }
    }
}
