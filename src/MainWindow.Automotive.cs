/*
 * Handles the main window's vehicle and scanner-tab interactions. It reports product connectivity
 * to a web API, and it fetches car models and paged signal reports using the session user's token
 * as a bearer header, falling back to locally stored models when offline. Make, model and
 * free-text entries feed CheckSignalSerachButton, which gates saving the vehicle. Saving writes
 * the car data locally, resets to page 1 and loads the report list, whose page state (currentPage,
 * maxPages, totalRecords) the previous and next buttons share. Hex range inputs are checked as
 * typed and stored in startInt and endInt, and scan baud choices are saved to the local session
 * and mirrored to the matching baud combos.
 */
using CAN_Master.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CAN_Master.Common;
using CAN_Master.Helpers;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using System.Configuration;
using System.Text;
using MahApps.Metro.Controls;
using System.Data;
using System.Net.Sockets;
using CAN_Master.Handlers;
using CAN_Master.Resources;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CAN_Master
{
    public partial class MainWindow
    {
        #region Update Connectivity || Connectivity Status
        /// <summary>
        /// Posts the product id and the given status as JSON, with the token as a bearer header,
        /// after a fixed one-second wait. Returns "Success" on a 2xx reply. Otherwise it returns
        /// the Error field parsed from the reply body, or "Something went wrong" when a setting is
        /// empty or the call or the parsing throws.
        /// </summary>
        public async Task<string> ConnectivityStatus(bool status, string jwtToken)
        {
            var errorMsg = string.Empty;
            await Task.Delay(1000);

            // Both settings come from the application config, and an empty value skips the request
            // entirely and returns the generic message.
            var baseURL = ConfigurationManager.AppSettings.Get("BaseURL").ToString();
            var connectivityURL = ConfigurationManager.AppSettings.Get("ProductConnStatus").ToString();
            var JSON = "application/json";

            if (!string.IsNullOrEmpty(baseURL) && !string.IsNullOrEmpty(connectivityURL))
            {
                using (var httpClient = new HttpClient())
                {
                    try
                    {
                        // ServicePointManager is process-wide, so this protocol choice also
                        // applies to every later connection the application opens.
                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(JSON));

                        // The endpoint is built by plain concatenation, so the two settings must
                        // join without a missing or doubled slash.
                        Uri requestURI = new Uri(baseURL + connectivityURL);
                        var localServerIpAddress = SystemInformationHelper.GetLocalIPAddress();
                        var localSoftwareVersion = SystemInformationHelper.GetGUIVersion();

                        dynamic connFields =
                                            new
                                            {
                                                Adapter = localServerIpAddress,
                                                Version = localSoftwareVersion
                                            };

                        ProductConnectivityRequest productConnectivityRequest = new ProductConnectivityRequest()
                        {
                            ProductId = Constants.PRODUCT_ID,
                            Status = status,
                        };
                        StringContent content = new StringContent(JsonConvert.SerializeObject(productConnectivityRequest), Encoding.UTF8, JSON);

                        httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", jwtToken);
                        var response = await httpClient.PostAsync(requestURI, content);

                        if (response.IsSuccessStatusCode)
                            return "Success";
                        else
                        {
                            var errorResponse = await response.Content.ReadAsStringAsync();
                            // A body that cannot be read as an error object throws here and lands
                            // in the catch below, which replaces it with the generic message.
                            errorMsg = JsonConvert.DeserializeObject<HttpErrorResponse>(errorResponse).Error;
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandler.DebugException(ex, $"CONNECTIVITY STATUS - API - ERROR: {ex.Message}");
                        errorMsg = "Something went wrong";
                    }
                }
            }
            else
            {
                errorMsg = "Something went wrong";
            }
            
            return errorMsg;
        }
        #endregion

        /// <summary>
        /// Hide, rather than Close, keeps this window and its state alive, and the login window
        /// receives a reference to it through _mainWindow.
        /// </summary>
        private void RedirectToLoginWindow()
        {
            LoginWindow loginWindow = new LoginWindow
            {
                _mainWindow = this
            };

            loginWindow.Show();
            Hide();
        }
        /// <summary>
        /// Toggles bits of one byte in a grid row for export. exportedItem holds selections for a
        /// single row, identified by HexCanId. The tag has the form "byte_bit", so "3_5" addresses
        /// bit 5 of byte 3.
        /// </summary>
        private async Task SelectBitsForExport(DataGridItem item, string tag, bool selectAllBytes = false)
        {
            try
            {
                var tagByteIndex = 0;
                var tagBitIndex = 1;

                // An empty HexCanId means nothing is selected yet, so the first click claims this
                // row without asking.
                if (!string.IsNullOrEmpty(exportedItem.HexCanId))
                {
                    if (exportedItem.HexCanId != item.ID)
                    {
                        // Picking a bit in another row discards the old row's choices through
                        // ResetExportItems, so the user must confirm first. Declining returns with
                        // nothing changed.
                        var result = await DialogManager.ShowMessageAsync(MetroMain, "Bits Selection", "All the selection will be removed if you change the row, Do you want to proceed?", MessageDialogStyle.AffirmativeAndNegative);

                        if (result == MessageDialogResult.Affirmative)
                            await ResetExportItems(exportedItem.HexCanId, item.ID);
                        else
                            return;
                    }
                }
                else
                    exportedItem.HexCanId = item.ID;

                var items = tag.Split('_');

                // A malformed tag, or a bit index outside the byte's collection, throws here and
                // is only logged by the catch at the end, with no bit changed.
                var byteIndex = int.Parse(items[tagByteIndex]);
                var bitIndex = int.Parse(items[tagBitIndex]);

                ObservableCollection<bool> selectedBytes = item.GetSpecificSelectedBytes(byteIndex);
                
                if(selectAllBytes)
                {
                    // Whole-byte mode clears the byte when more than one bit is set and otherwise
                    // sets every bit. For example, a byte with bits 0 and 4 set is cleared, while
                    // a byte with none or one set becomes all set.
                    if (selectedBytes.Where(a => a).Count() > 1)
                    {
                        for (int i = 0; i < selectedBytes.Count; i++)
                            selectedBytes[i] = false;
                    }
                    else
                    {
                        for (int i = 0; i < selectedBytes.Count; i++)
                            selectedBytes[i] = true;
                    }
                }
                else
                    selectedBytes[bitIndex] = !selectedBytes[bitIndex];

                // Keeps one entry per byte number: a byte not yet listed adds an entry, and a
                // listed byte has its bit collection replaced.
                var selectedItem = exportedItem.SelectedItems.Where(a => a.ByteNumber == byteIndex).FirstOrDefault();

                if (selectedItem == null)
                    exportedItem.SelectedItems.Add(new SelectedExportItem()
                    {
                        ByteNumber = byteIndex,
                        SelectedBytes = selectedBytes
                    });
                else
                    selectedItem.SelectedBytes = selectedBytes;
                  
                   
                
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex);
            }
        }


        private async void tiCarSettings_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Walks up the visual tree from target and returns true when originalSource is target
        /// itself or one of its ancestors. Reaching the root, where the parent is null, gives
        /// false.
        /// </summary>
        private bool IsTabItemOrDescendant(DependencyObject target, DependencyObject originalSource)
        {
            if (target == null || originalSource == null) return false;
            // Check if the target is the original source itself.
            if (target == originalSource) return true;
            // Recursively check the parent.
            return IsTabItemOrDescendant(VisualTreeHelper.GetParent(target), originalSource);
        }

        /// <summary>
        /// Reloads the model list for the chosen make, re-selects the model stored with the saved
        /// vehicle and shows or hides the free-text boxes. Any exception, including a non-success
        /// status raised by EnsureSuccessStatusCode, ends in a generic error dialog.
        /// </summary>
        private async void Combo_Car_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var selectedItem = (GetMakeNames)comboCar.SelectedValue;
                if (selectedItem != null)
                {
                    var carModelList = new ObservableCollection<GetModelNames>();

                    if (IsInternetAvailable())
                    {
                        var jwtToken = _sessionUser.Token;
                        var baseURL = ConfigurationManager.AppSettings.Get("BaseURL").ToString();
                        var GetCarMakeURL = ConfigurationManager.AppSettings.Get("GetCarModelURL").ToString();

                        using var httpClient = new HttpClient
                        {
                            BaseAddress = new Uri(baseURL)
                        };

                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", jwtToken);

                        // The enum value is interpolated by its name, so the path reads
                        // {GetCarModelURL}Export/{makeId}, for example ending in Export/12 for
                        // make id 12.
                        var response = await httpClient.GetAsync($"{GetCarMakeURL}{MainWindow.enAccessMode.Export}/{selectedItem.id}");

                        response.EnsureSuccessStatusCode();

                        //  fetching car models from api
                        var carModelData = JsonConvert.DeserializeObject<Model>(await response.Content.ReadAsStringAsync());
                        carModelList = new ObservableCollection<GetModelNames>(carModelData.getModelNames);

                        //  updating car model dropdown from api
                        comboCarModel.ItemsSource = null;
                        // Assigning null first drops the previous make's list before the new one
                        // is bound.
                        comboCarModel.ItemsSource = carModelList;
                    }
                    else
                    {
                        await DialogManager.ShowMessageAsync(this, "Internet Disconnected", $"Internet is not available. Getting Data from local Storage. (Locally)", MessageDialogStyle.Affirmative);

                        // The stored model list may hold models of several makes, so it is
                        // filtered by the selected make id. When nothing is stored, the combo
                        // keeps its old items.
                        var localModelData = await SessionHelper.CheckLocalCarModels();
                        if (localModelData != null)
                        {
                            carModelList = new ObservableCollection<GetModelNames>(localModelData.getModelNames.Where(o => o.makeId == selectedItem.id));

                            //  updating car model dropdown local stored data
                            comboCarModel.ItemsSource = null;
                            comboCarModel.ItemsSource = carModelList;
                        }
                    }

                    // Saved vehicle data, when present, decides which model is pre-selected in the
                    // new list.
                    var localCarData = await SessionHelper.CheckLocalCarData();

                    if (localCarData != null)
                    {
                       
                        var carMake = localCarData.CarMake;
                        var currentMake = (GetMakeNames)comboCar.SelectedItem;
                        // Finds the saved model by name in the new list. The result is -1 when it
                        // is absent, and assigning -1 below clears the model selection.
                        var indexOfModel = carModelList.IndexOf(carModelList.FirstOrDefault(o => o.model == localCarData.CarModel.model));
                        // The warning appears only when the saved make is the one now chosen and
                        // isCheckingModel is still false. Setting the flag stops repeats until a
                        // vehicle save clears it.
                        if (indexOfModel == -1 && isCheckingModel == false && carMake.make == currentMake.make)
                        {
                            await DialogManager.ShowMessageAsync(this, "No Model Found", $"Selected Vehicle Model is Remove or Changed, Please Select again.", MessageDialogStyle.Affirmative);
                            isCheckingModel = true;
                        }
                        comboCarModel.SelectedIndex = indexOfModel;
                    }

                    // The "Other" make needs a typed make, so its text box is shown. Any listed
                    // make hides both free-text boxes.
                    if (selectedItem.make == "Other")
                    {
                        otherCarMake.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        otherCarMake.Visibility = Visibility.Collapsed;
                        otherCarModel.Visibility = Visibility.Collapsed;
                    }

                    // Re-evaluated here because the model list and selection may have just
                    // changed.
                    CheckSignalSerachButton();
                    newModelBtn.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(this, "Error", "something went wrong while fetching car models.", MessageDialogStyle.Affirmative);
                return;
            }


        }

        private void Combo_CarModel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // An "Other" model reveals the free-text model box. A null selection, such as after
            // the list is replaced, leaves visibility as it is.
            var selectedModel = (GetModelNames)comboCarModel.SelectedValue;
            if (selectedModel != null)
            {
                if (selectedModel.model == "Other")
                {
                    otherCarModel.Visibility = Visibility.Visible;
                }
                else
                {
                    otherCarModel.Visibility = Visibility.Collapsed;
                }
            }

            CheckSignalSerachButton();
        }

        /// <summary>
        /// Requests one page of signal reports for the selected model and fills the list view. It
        /// throws on transport errors or a non-2xx status, so its callers wrap it in try/catch.
        /// </summary>
        public async Task GetSignalReportListing()
        {
            var jwtToken = _sessionUser.Token;
            var baseURL = ConfigurationManager.AppSettings.Get("BaseURL").ToString();
            var GetSignalReportURL = ConfigurationManager.AppSettings.Get("GetSignalReportURL").ToString();
            var selectedMake = (GetMakeNames)comboCar.SelectedValue;
            var carMakeId = selectedMake?.id;
            var carModel = (GetModelNames)comboCarModel.SelectedValue;
            var modelId = 0;
            // With no model selected, the filter sends carModelId 0.
            modelId = carModel?.id ?? 0;


            // The body serializes as page, size and a one-element filterBy array, for example
            // filterBy [{carModelId: "7"}] for model 7.
            Dictionary<string, string>[] filterBy = new Dictionary<string, string>[1];
            filterBy[0] = new Dictionary<string, string>();
            filterBy[0].Add("carModelId", modelId.ToString());
            StringContent filterData =
                                new StringContent(JsonConvert.SerializeObject(new FetchSignal
                                {
                                    page = currentPage,
                                    size = signalsPerPage,
                                    filterBy = filterBy
                                }), Encoding.UTF8, "application/json");

            using var httpClient = new HttpClient
            {
                BaseAddress = new Uri(baseURL)
            };

            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", jwtToken);

            var response = await httpClient.PostAsync(GetSignalReportURL, filterData);
            response.EnsureSuccessStatusCode();

            var signaleCollection = new ObservableCollection<CarSignals>();
            if (response.IsSuccessStatusCode)
            {
                //  fetching signal reports from api
                var apiResponse = JsonConvert.DeserializeObject<FetchSignalReponse>(await response.Content.ReadAsStringAsync());

                totalRecords = apiResponse.totalRecords;
                // The double cast avoids integer division. For example, 45 records at 20 per page
                // gives 2.25, rounded up to 3 pages, while 0 records gives 0 pages, which leaves
                // next disabled.
                int maxPage = (int)Math.Ceiling((double)totalRecords / signalsPerPage);
                maxPages = maxPage;
                // Ids number rows within this page only, so every page starts again at 1.
                int serialNumber = 1;
                foreach (var item in apiResponse.SignalReports)
                {
                    var listItem = new CarSignals()
                    {
                        Id = serialNumber,
                        FileName = item.FileName,
                        FileURL = item.FileURL,
                        BaudRate = item.BaudRate,
                        isVerified = item.isVerified,
                        Status = item.isVerified ? "Verified" : "Not Verified",
                        CANConnection = item.CANConnection,
                        Description = item.Description,
                        SignalTypeName = item.SignalTypeName,
                        Year = item.Year,
                        Date = ConvertUtcToLocalTime(item.Date)
                    };

                    signaleCollection.Add(listItem);
                    serialNumber++;
                }

                //Finally Adding ItemSource to the ListView
                signalListView.ItemsSource = signaleCollection;
                signalListView.Visibility = Visibility.Visible;
                // The paging buttons follow the new bounds; for example, on page 1 of 3, previous
                // is disabled and next enabled.
                previous_btn.IsEnabled = currentPage > 1;
                next_btn.IsEnabled = currentPage < maxPages;
            }
        }

        /// <summary>
        /// ConvertTimeFromUtc throws ArgumentException for a value whose Kind is Local, and it
        /// treats Unspecified values as UTC.
        /// </summary>
        public static DateTime ConvertUtcToLocalTime(DateTime dateTime)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(dateTime, TimeZoneInfo.Local);
        }

        /// <summary>
        /// Saves the chosen vehicle locally and loads page 1 of its signal reports behind a
        /// progress dialog the user cannot cancel. Both the failing and succeeding listing paths
        /// close the dialog and set profileController to null. The saved message appears only after
        /// the listing loads.
        /// </summary>
        private async void signalSerach_BTN_Click(object sender, RoutedEventArgs e)
        {
            //  Progress Bar Profile Controller whene Signal proccessing and Configuration.
            var progressLoaderSettings = new MetroDialogSettings { AnimateShow = false, AnimateHide = false };
            var messageTitle = "Vehicle";
            var message = "Saving Vehicle Data";
            profileController = await DialogManager.ShowProgressAsync(this, messageTitle, message, false, progressLoaderSettings);
            profileController.SetIndeterminate();
            profileController.Minimum = 0;
            profileController.Maximum = 100;
            profileController.SetProgress(20);
            var selectedMake = (GetMakeNames)comboCar.SelectedValue;
            var carMake = new CarMake()
            {
                id = selectedMake.id,
                make = selectedMake.make,
            };
            profileController.SetProgress(40);
            var selectedModel = (GetModelNames)comboCarModel.SelectedValue;

            var carModel = new CarModel()
            {

                id = selectedModel.id,
                model = selectedModel.model,
            };
            profileController.SetProgress(60);
            var carData = new CarData()
            {
                CarMake = carMake,
                CarModel = carModel,
                Year = (int?)comboYear.SelectedValue,
                Registration = textRegistration.Text,
                EngineType = (EngineType)comboEngineType?.SelectedValue,
                GearBox = (GearBox)comboGearBox?.SelectedValue,
                WheelDrive = (WheelDrive)comboWheelDrive?.SelectedValue,
            };

            profileController.SetProgress(80);
            // The object returned by Init is what gets stored locally, and whether it is null
            // decides which closing message is shown.
            var car = _sessionHelper.Init(carData);

            await _sessionHelper.CreateLocalCarData(car);
            // A newly saved vehicle always starts its listing at the first page.
            currentPage = 1;
            try
            {
                await GetSignalReportListing();
            }
            catch (Exception)
            {
                await profileController.CloseAsync();
                profileController = null;
                await DialogManager.ShowMessageAsync(this, "Error", "something went wrong while fetching signal reports.", MessageDialogStyle.Affirmative);
                return;
            }

            // Update progress to 100% when complete
            profileController.SetProgress(100);

            await profileController.CloseAsync();
            profileController = null;

            if (car != null)
            {
                await DialogManager.ShowMessageAsync(this, "Vehicle!!!", "Vehicle Saved Successfull", MessageDialogStyle.Affirmative);
                // Clearing isCheckingModel lets the "No Model Found" warning show again on a later
                // change of make.
                isCheckingModel = false;
                isCheckingMake = false;

            }
            else
            {
                await DialogManager.ShowMessageAsync(this, "Error", "something went wrong while fetching car models.", MessageDialogStyle.Affirmative);
                return;
            }
        }

        /// <summary>
        /// Enables the save button only when both a make and a model are chosen. When either one is
        /// "Other", the matching free-text box must be non-empty instead, so make "Other" with an
        /// empty otherCarMake box keeps the button disabled.
        /// </summary>
        public void CheckSignalSerachButton()
        {
            bool signalSearchButtonState = false;
            var isCarSelected = (comboCar.SelectedValue != null);
            var isCarModelSelected = (comboCarModel.SelectedValue != null);
            var year = comboYear.SelectedValue;
            var engineType = comboEngineType.SelectedValue;
            var gearBox = comboGearBox.SelectedValue;
            var wheelDrive = comboWheelDrive.SelectedValue;

            var selectedMake = (GetMakeNames)comboCar.SelectedValue;
            if (selectedMake != null)
            {
                if (selectedMake.make == "Other")
                {
                    isCarSelected = !String.IsNullOrEmpty(otherCarMake.Text);
                }
            }
            var selectedModel = (GetModelNames)comboCarModel.SelectedValue;
            if (selectedModel != null)
            {
                if (selectedModel.model == "Other")
                {
                    isCarModelSelected = !String.IsNullOrEmpty(otherCarModel.Text);
                }
            }
            if (isCarSelected == true && isCarModelSelected == true)
            {
                signalSearchButtonState = true;
            }
            signalSerach_BTN.IsEnabled = signalSearchButtonState;
        }

        /// <summary>
        /// Moves back one page and reloads, with page 1 as the lower bound. A failed load shows an
        /// error dialog.
        /// </summary>
        private async void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentPage > 1)
            {
                currentPage--;
                try
                {
                    await GetSignalReportListing();
                }
                catch (Exception)
                {
                    await DialogManager.ShowMessageAsync(this, "Error", "something went wrong while fetching signal reports.", MessageDialogStyle.Affirmative);
                }
            }
        }

        private async void NextButton_Click(object sender, RoutedEventArgs e)
        {
            // maxPages comes from the last successful listing, so this does nothing when it is 0
            // or when currentPage already equals it.
            if (currentPage < maxPages)
            {
                currentPage++;
                try
                {
                    await GetSignalReportListing();
                }
                catch (Exception)
                {
                    await DialogManager.ShowMessageAsync(this, "Error", "something went wrong while fetching signal reports.", MessageDialogStyle.Affirmative);
                }
            }
        }

        private void Combo_Year_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckSignalSerachButton();
        }

        private void Combo_GearBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckSignalSerachButton();
        }

        private void Combo_EngineType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckSignalSerachButton();
        }

        private void Combo_WheelDrive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CheckSignalSerachButton();
        }

        private void OtherCarMake_Entered(object sender, TextChangedEventArgs e)
        {
            CheckSignalSerachButton();
        }

        private void OtherCarModel_Entered(object sender, TextChangedEventArgs e)
        {
            CheckSignalSerachButton();
        }

        //  Handle Border Filter World for Scanner Tab
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Reads IsChecked instead of relying on the event, so one handler serves both states.
            // Unchecking hides the range inputs, empties them and resets the stored range to 0 and
            // 0.
            if (filterGridCheck.IsChecked == true)
            {
                filterGrid.Visibility = Visibility.Visible;
            }
            else
            {
                filterGrid.Visibility = Visibility.Hidden;
                startHex.Text = null;
                endhex.Text = null;
                startInt = 0;
                endInt = 0;
            }
        }

        //  Save Filter Values Start End for Scanner Tab
        private async void ScannerFilterButton_Clicked(object sender, RoutedEventArgs e)
        {
            // Both boxes are parsed in base 16, so "1A0" gives 416 and "7FF" gives 2047. Eight
            // digits with the top bit set come back negative ("80000000" gives int.MinValue), and
            // more than eight digits throw OverflowException.
            var startHexValue = Convert.ToInt32(startHex.Text, 16);
            var endHexValue = Convert.ToInt32(endhex.Text, 16);
            // An equal start and end is accepted as a one-value range. Only a start above the end
            // is rejected, and then the stored range is left as it was.
            if(startHexValue > endHexValue)
            {
                await DialogManager.ShowMessageAsync(this, "Error", "End value must be grater", MessageDialogStyle.Affirmative);
                
            }
            else
            {
                startInt = startHexValue;
                endInt = endHexValue;
            }
        }
        /// <summary>
        /// Enables the filter button when both boxes hold text and neither is marked red. The
        /// reference comparison matches because HexTextBox_TextChanged marks bad input by assigning
        /// Brushes.Red itself.
        /// </summary>
        public void CheckFilterSignalButton()
        {
            bool filterSearchButtonState = false;
            var startHex_isNotempty = !string.IsNullOrEmpty(startHex.Text) && startHex.Background != Brushes.Red; ;
            var endhex_isNotempty = !string.IsNullOrEmpty(endhex.Text) && endhex.Background != Brushes.Red; ;
            
            if (startHex_isNotempty == true && endhex_isNotempty == true)
            {
                filterSearchButtonState = true;
            }
            scannerFilterBtn.IsEnabled = filterSearchButtonState;
        }

        //  Check if Input start and end values are only Hex
        private void HexTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stripping every non-hex character and comparing the result with the text detects bad
            // input: "0x1A" loses the x, so it differs and turns red. Empty text matches and stays
            // normal, while CheckFilterSignalButton still keeps the button disabled for an empty
            // box.
            TextBox textBox = (TextBox)sender;

            // Define a regex to allow only hexadecimal characters
            string filtered = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9A-Fa-f]", "");

            // Convert allowed characters to uppercase
            string upperCaseText = textBox.Text.ToUpper();

            // Mark the TextBox red when it holds non-hex characters
            if (textBox.Text != filtered)
            {
                textBox.Background = Brushes.Red;
            }
            else
            {
                textBox.Background = SystemColors.WindowBrush;
            }
            CheckFilterSignalButton();
        }

        private void TabItem_KeyDown(object sender, KeyEventArgs e)
        {
            //for scroll the page with arrow tkeys on tabs
            var isArrowScrollEnabled = arrowScroll.IsChecked;
            // Only up and down are handled. Tab 0, or no selected tab, scrolls configScrollerView
            // by 5 offset units per press, tab 1 scrolls the first ScrollViewer inside gridList by
            // 1, and other tabs keep default key handling.
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                ScrollViewer scrollViewer = null;

                // IsChecked is nullable, so comparing it with true treats an indeterminate box as
                // off.
                if (isArrowScrollEnabled == true)
                {
                    int offset = 0;
                    if (tabConMain.SelectedIndex == 0 || tabConMain.SelectedIndex == -1)
                    {
                        scrollViewer = configScrollerView;
                        offset = 5;
                    }
                    else if (tabConMain.SelectedIndex == 1)
                    {
                        scrollViewer = FindVisualChild<ScrollViewer>(gridList);
                        offset = 1;
                    }
                    else
                    {
                        scrollViewer = null;
                    }

                    if (scrollViewer != null)
                    {
                        // Handled is set only when a scroll actually happened, so in every other
                        // case the key keeps its normal behaviour.
                        if (e.Key == Key.Up)
                        {
                            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - offset);
                            e.Handled = true;
                        }
                        else if (e.Key == Key.Down)
                        {
                            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + offset);
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        // Find the visual child of a parent DependencyObject
        private T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            // This is a depth-first search in child order: each child is tested, then its whole
            // subtree, before the next sibling. A match deep under child 0 therefore wins over a
            // direct match at child 1, and null comes back when nothing matches, including when no
            // children exist yet.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T typedChild)
                    return typedChild;

                var descendant = FindVisualChild<T>(child);
                if (descendant != null)
                    return descendant;
            }
            return null;
        }

        /// <summary>
        /// Saves the chosen scan baud index into the local session as CanVIndex, then mirrors it
        /// onto cmbBaudCAN0 shifted down by one, because entry 0 of the scan list has no
        /// counterpart. Scan index 3 selects baud index 2, while index 0 or a cleared selection
        /// (-1) leaves cmbBaudCAN0 unchanged. With no stored session nothing is saved, but the
        /// mirroring still runs.
        /// </summary>
        private async void cmbScanBaudCAN0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var session = await SessionHelper.CheckLocalSession();
            if (session != null)
            {
                session.CanVIndex = cmbScanBaudCAN0.SelectedIndex;
                await _sessionHelper.CreateLocalSession(session);
            }

            var index = cmbScanBaudCAN0.SelectedIndex - 1;
            if (index >= 0)
            {
                cmbBaudCAN0.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Works like the CAN0 handler, but stores the index as CanIndex and mirrors it onto
        /// cmbBaudCAN1 with the same shift by one.
        /// </summary>
        private async void cmbScanBaudCAN1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var session = await SessionHelper.CheckLocalSession();
            if (session != null)
            {
                session.CanIndex = cmbScanBaudCAN1.SelectedIndex;
                await _sessionHelper.CreateLocalSession(session);
            }

            // Get the index of the selected item in cmbScanBaudCAN1
            var index = cmbScanBaudCAN1.SelectedIndex - 1;

            // Set the selected index of cmbBaudCAN1
            if (index >= 0)
            {
                cmbBaudCAN1.SelectedIndex = index;
            }
        }
    }
}
