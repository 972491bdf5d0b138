/*
 * Collects a CAN signal capture from the fields on this window and submits it to a web API in
 * three requests. The constructor fills in a serial number, the user's IP address and the current
 * CAN0 baud rate. The signal-type combo box and the "Other" text box set isSignalTypeSelected,
 * which CheckValidation turns into the enabled state of the Save button. On save,
 * SignalReportRecord posts the message id, masks, triggers and logic values to obtain a record id.
 * GenerateXMLDocument then builds a Profile XML that is uploaded as a file, and a final JSON
 * report ties the uploaded file name and size, the vehicle data and that record id together. A
 * single progress dialog held in profileController is advanced through these steps, and every
 * error is reported on the main window.
 */
using CAN_Master.Helpers;
using CAN_Master.Models;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;

namespace CAN_Master.Resources
{
    /// <summary>
    /// Interaction logic for SignalReport.xaml
    /// </summary>
    public partial class SignalReport : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Owner window, used for the baud-rate combo box, the session token, the tab control, the
        /// signal-type index and as the host for every dialog.
        /// </summary>
        MainWindow mainWindow;


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so a setter can call
        /// OnPropertyChanged() with no arguments.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string name = null)
        {
            // Copying the event to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public bool isCarChanged;
        public bool isModelChanged;
        public bool isSignalTypeChanged;

        public bool isCarSelected;
        public bool isModelSelected;
        /// <summary>
        /// True once a usable signal type is chosen: a normal type, or "Other" with non-blank text.
        /// CheckValidation reads it to enable Save0.
        /// </summary>
        public bool isSignalTypeSelected;
        public bool isBtnSubmit;

        /// <summary>
        /// Progress dialog shown on the main window while saving. It is set back to null after each
        /// CloseAsync so the outer catch in the save handler can tell whether a dialog is still
        /// open.
        /// </summary>
        protected ProgressDialogController profileController;
        public SignalReport(MainWindow _mainWindow)
        {
            InitializeComponent();
            mainWindow = _mainWindow;


            ObservableCollection<int> years = new ObservableCollection<int>(
                Enumerable.Range(1974, DateTime.Now.Year - 1974 + 1).Reverse()
                .ToList());


            // Each window gets a fresh random serial number. It is shown in a label and later read
            // back from that label for the report's serialKey.
            var serialNumber = GenerateSerialNumber();
            this.serialNumber.Content = serialNumber;

            // The IP address and baud rate are captured once, when the window opens. Changing the
            // main window's CAN0 baud rate afterwards is not reflected in a report saved from this
            // window.
            string ipAddress =
                  MainWindow.GetUserIpAddress();
            this.ipValue.Content = ipAddress;
            this.baudRate.Content = mainWindow.cmbBaudCAN0.Text;

        }

        /// <summary>
        /// Four cryptographically random bytes become an unsigned int. The modulo keeps it in
        /// 0..99,999,999, and D12 left-pads it to twelve characters, so the result always starts
        /// with at least four zeros. Example: the bytes read as 1234567890, the modulo gives
        /// 34567890, and the result is "000034567890".
        /// </summary>
        public static string GenerateSerialNumber()
        {
            byte[] randomBytes = new byte[4];
            System.Security.Cryptography.RandomNumberGenerator.Create().GetBytes(randomBytes);

            // Reduce the random bytes to a number below 100000000
            uint randomNumber = BitConverter.ToUInt32(randomBytes, 0) % 100000000;

            // Ensure the number has 12 digits by padding with zeros if needed
            return string.Format("{0:D12}", randomNumber);
        }
        // Method to check validation
        public void CheckValidation()
        {
            // The null check covers calls made before the Save0 field has been assigned.
            if (this.Save0 != null)
            {
                // Save is enabled exactly when the flag is true, and disabled otherwise.
                if (isSignalTypeSelected)
                {
                    this.Save0.IsEnabled = true;
                }
                else
                {
                    this.Save0.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Locks the signal type, description, CAN connection, Save and Cancel controls.
        /// </summary>
        public void DisableInputs()
        {
            this.cmbSignalType.IsEnabled = false;
            this.signalDescription.IsEnabled = false;
            this.Save0.IsEnabled = false;
            this.Cancel0.IsEnabled = false;
            this.canConnection.IsEnabled = false;

        }

        /// <summary>
        /// Save0 is deliberately left as it is here. Its state is restored only through
        /// CheckValidation, so an incomplete form does not become submittable.
        /// </summary>
        public void EnableInputs()
        {
            this.cmbSignalType.IsEnabled = true;
            this.signalDescription.IsEnabled = true;
            this.Cancel0.IsEnabled = true;
            this.canConnection.IsEnabled = true;
      
        }

        #region Cascading Dropdown

        private async void CB_Car_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           
        }

        private void CB_Model_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void CB_SignalType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue is cast to the main window's signal-type item. An item of another type
            // throws InvalidCastException, while no selection gives null.
            MainWindow.GetSignalTypeNames signalType = (MainWindow.GetSignalTypeNames)cmbSignalType.SelectedValue;

            // The selected index is stored on the main window whether or not an item is selected,
            // so -1 is stored when the selection is cleared.
            mainWindow.SignalSelectionIndex = cmbSignalType.SelectedIndex;
            if (signalType != null)
            {
                // Choosing "Other" shows the free-text box and clears the flag.
                // OtherSignalType_Entered then sets the flag again once non-blank text is typed.
                if (signalType != null && signalType.name == "Other")
                {
                    otherSignalType.Visibility = Visibility.Visible;
                    isSignalTypeSelected = false;
                }
                else
                {
                    otherSignalType.Visibility = Visibility.Collapsed;
                    isSignalTypeSelected = true;
                }


            }
            // When nothing is selected the flag keeps its previous value, and CheckValidation
            // applies it as it stands.
            CheckValidation();
        }


        /// <summary>
        /// Runs the whole save sequence: connectivity check, vehicle check, signal record, XML
        /// upload, then the report post. The window closes at the start, so all later dialogs are
        /// shown on mainWindow, and the remaining steps still read values from this window's
        /// controls.
        /// </summary>
        private async void Save_SignalReport_Clicked(object sender, RoutedEventArgs e)
        {
            
            Close();

            try {
                // When no connection is detected, the user is told and no request is made.
                if (!MainWindow.IsInternetAvailable())
                {

                    Close();
                    await DialogManager.ShowMessageAsync(mainWindow, "Internet Disconnected", "Internet is not available. Unable to call the API.");
                }
                else {
                    try
                    {

                        // The vehicle comes from locally stored car data. Without it the user is
                        // sent to the main window's vehicle tab (index 2), and nothing is sent.
                        var carData = await SessionHelper.CheckLocalCarData();
                        if(carData == null)
                        {
                            await DialogManager.ShowMessageAsync(mainWindow, "Vehicle!!!", "Please Select Vehicle First");
                            Close();
                            mainWindow.tabConMain.SelectedIndex = 2;
                            return;
                        }


                        // These three AppSettings keys must exist. A missing key makes Get return
                        // null, the ToString call throws, and the outer catch shows "Error occur
                        // while saving signal." before any progress dialog exists.
                        string _BaseURL =
                         ConfigurationManager.AppSettings.Get("BaseURL").ToString();
                        string _FileUploadURL =
                         ConfigurationManager.AppSettings.Get("FileUploadURL").ToString();

                        string _AddSignalReportURL =
                            ConfigurationManager.AppSettings.Get("SignalReportURL").ToString();
                        // The upload and the report use the main window's session token, while
                        // SignalReportRecord reads its token from the local session store.
                        string jwtToken = mainWindow._sessionUser.Token;

                        var metroDialog = new MetroDialogSettings()
                        {
                            AnimateShow = false,
                            AnimateHide = false
                        };

                        // Animations are turned off and the dialog cannot be cancelled by the
                        // user. The Minimum and Maximum set after SetIndeterminate define the
                        // 0–100 scale used by the later SetProgress calls.
                        profileController = await DialogManager.ShowProgressAsync(mainWindow, "Saving Signal", "Please wait while the signal report is saving.", false, metroDialog);
                        profileController.SetIndeterminate();
                        profileController.Minimum = 0;
                        profileController.Maximum = 100;

                        // Simulate a buffer process
                        await Task.Delay(100);

                        profileController.SetProgress(10);
                        // The record must be created first, because its id goes into the final
                        // report. A return value of 0 means SignalReportRecord failed and has
                        // already shown its own error, so the only thing left is to close the
                        // progress dialog.
                        int signalRecordId = await SignalReportRecord();

                        if (signalRecordId == 0)
                        {
                            await profileController.CloseAsync();
                            profileController = null;
                            return;
                        }

                        Button clickedButton = (Button)sender;
                        // The tab index is made of the digits in the clicked button's name. For
                        // the button "Save0" this gives "0", which names the uploaded file
                        // "SR0.xml".
                        string tabIndex = new string(clickedButton.Name.Where(char.IsDigit).ToArray());
                        // The selected item is read again here. If the selection is empty at this
                        // point, reading its id throws, and the outer catch reports the error.
                        MainWindow.GetSignalTypeNames signalContent = (MainWindow.GetSignalTypeNames)this.cmbSignalType.SelectedValue;

                        int _SignalTypeId = signalContent.id;

                        // Only the letters of tabName's text are kept. For example, "Tab 3"
                        // becomes "Tab".
                        string tabNameOnlyStr = new string(tabName.Text.Where(char.IsLetter).ToArray());
                        // The XML carries the make and model ids of the stored vehicle, plus the
                        // chosen signal type id.
                        XmlDocument xmlConfigResult = await GenerateXMLDocument(tabIndex, tabNameOnlyStr, carData.CarMake.id, carData.CarModel.id, _SignalTypeId);

                        byte[] bytes = Encoding.Default.GetBytes(xmlConfigResult.OuterXml);

                        var content = new ByteArrayContent(bytes);

                        // Simulate a buffer process
                        await Task.Delay(100);

                        profileController.SetProgress(40);

                        var formData = new MultipartFormDataContent();

                        // The part's own Content-Type is set to multipart/form-data. The part is
                        // named "ListFiles" so the upload endpoint can find it.
                        content.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/form-data");
                        formData.Add(content, "ListFiles", "SR" + tabIndex + ".xml");

                        // BaseAddress lets the relative upload and report URLs from config be
                        // resolved against BaseURL. The same client, and its bearer header, is
                        // used for both POSTs.
                        using var httpClient = new HttpClient
                        {
                            BaseAddress = new Uri(_BaseURL),
                        };

                        try
                        {
                            // This setting is process-wide in .NET, so it applies to every
                            // connection opened afterwards, not just this client.
                            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;


                            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", jwtToken);
                            HttpResponseMessage response = await httpClient.PostAsync(_FileUploadURL, formData);
                            // EnsureSuccessStatusCode throws on any non-2xx status, which sends
                            // control to the catch below. The 60% step is therefore only reached
                            // after a successful upload.
                            response.EnsureSuccessStatusCode();

                            if (response.IsSuccessStatusCode)
                            {
                                // Simulate a buffer process
                                await Task.Delay(100);

                                profileController.SetProgress(60);
                            }



                            string responseBody = await response.Content.ReadAsStringAsync();

                            // Deserialize single object
                            MainWindow.FileDetails fileDetailsResult = JsonConvert.DeserializeObject<MainWindow.FileDetails>(responseBody);

                            string FileSize = fileDetailsResult.listFileResponse[0].FileSize.ToString();
                            string FileName = fileDetailsResult.listFileResponse[0].FileName.ToString();

                            // An empty description is sent as null, not as an empty string.
                            string _Category = string.IsNullOrEmpty(signalDescription.Text) ? null : signalDescription.Text;


                        
                            string _SignalType = signalContent.name;
                            // For "Other", the typed type name is added to the end of the
                            // description. Example: description "Door lock" and other text "Alarm"
                            // give "Door lock // Signal Type : Alarm". With an empty description,
                            // the null concatenates as an empty string, giving " // Signal Type :
                            // Alarm".
                            if (_SignalType.Equals("Other") && !string.IsNullOrEmpty(otherSignalType.Text))
                            {
                                _Category = _Category + " // Signal Type : " + otherSignalType.Text;
                            }

                          

                            string Serial = string.IsNullOrEmpty(serialNumber.Content.ToString()) ? null : serialNumber.Content.ToString();
                            string IpAddress = ipValue.Content == null ? null : ipValue.Content.ToString();
                            string CanConnection = string.IsNullOrEmpty(canConnection.Text) ? null : canConnection.Text;

                            // Keys are sent exactly as spelled here. Engine, gearbox and
                            // wheel-drive names go out as note1–note3 and may be null when the
                            // vehicle lacks them. note4 is always null.
                            var dictionary = new Dictionary<string, object>
                            {
                                { "fileSize", FileSize },
                                { "fileName", FileName },
                                { "carMakeId", carData.CarMake.id },
                                { "carModelId", carData.CarModel.id },
                                { "signalTypeId", signalContent.id },
                                { "year", carData.Year },
                                { "note1", carData.EngineType?.Name },
                                { "note2", carData.GearBox?.Name },
                                { "note3", carData.WheelDrive?.Name },
                                { "note4", null },
                                { "canConnection", CanConnection },
                                { "serialKey", Serial },
                                { "ipAddress", IpAddress },
                                 { "baudRate", this.baudRate.Content },
                                { "registration",  carData.Registration},
                                { "description", _Category },
                                { "signalFileRecordId", signalRecordId },
                            };

                            var dataContent = new StringContent(JsonConvert.SerializeObject(dictionary), Encoding.UTF8, "application/json");

                            // Make HTTP POST request
                            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;


                            // A report rejected here closes the progress dialog and shows a
                            // generic error. The uploaded file and the signal record created
                            // earlier are left as they are.
                            HttpResponseMessage reportSignalResponse = await httpClient.PostAsync(_AddSignalReportURL, dataContent);

                            // Check response
                            if (reportSignalResponse.IsSuccessStatusCode)
                            {

                                // Simulate a buffer process
                                await Task.Delay(100);

                                profileController.SetProgress(80);

                            
                                
                            }
                            else
                            {
                                await profileController.CloseAsync();
                                profileController = null;
                                await DialogManager.ShowMessageAsync(mainWindow, "Error", "something went wrong while saving signal report");
                                return;
                            }

                            // Simulate a buffer process
                            await Task.Delay(100);

                            profileController.SetProgress(100);

                            // The one-second pause keeps the 100% state on screen before the
                            // dialog closes.
                            await Task.Delay(1000);

                            await profileController.CloseAsync();
                            profileController = null;


                        }
                        catch (Exception ex)
                        {
                            // Catches failures from the upload, the response parsing and the
                            // report post. The dialog was opened before this try, so it is closed
                            // here.
                            await profileController.CloseAsync();
                            profileController = null;
                            await DialogManager.ShowMessageAsync(mainWindow, "Error", "something went wrong while saving signal report");

                        }


                    }
                    catch (Exception ex)
                    {
                        // The null check is needed because failures before ShowProgressAsync, such
                        // as missing config or vehicle data, reach this catch with no dialog open.
                        if (profileController != null)
                        {
                            await profileController.CloseAsync();
                            profileController = null;
                        }
                        await DialogManager.ShowMessageAsync(mainWindow, "Error", "Error occur while saving signal.");
                    }
                }
                
               
              
            }
            catch (Exception ex)
            {
               await DialogManager.ShowMessageAsync(mainWindow, "Error", "something went wrong while saving signal report");
            }
        }

        /// <summary>
        /// Posts the message id, format, source bus and the eight masks, triggers and logic values,
        /// then returns the new record's Id. Every failure, whether a non-numeric field, a
        /// non-success status or a network error, closes the window, shows a message and returns 0,
        /// which the save handler treats as "stop".
        /// </summary>
        public async Task<int> SignalReportRecord()
        {
            int response = 0;
            string _BaseURL =
                         ConfigurationManager.AppSettings.Get("BaseURL").ToString();

            string _AddSignalFileRecordURL =
                ConfigurationManager.AppSettings.Get("AddSignalFileRecordURL").ToString();

            using var httpClient = new HttpClient()
            {
                BaseAddress = new Uri(_BaseURL)
            };

            try
            {

                // Every int.Parse requires its field to hold a plain integer. Empty or
                // hexadecimal-style text throws FormatException and lands in the catch below.
                var dictionary = new SignalFileRecordDTO()
                {
                    CanSource = sourceCanBus.Text,
                    Format = Format.Text,
                  
                    MessageId = int.Parse(MessageID.Text),
                    Mask0 = int.Parse(Mask0.Text),
                    Mask1 = int.Parse(Mask1.Text),
                    Mask2 = int.Parse(Mask2.Text),
                    Mask3 = int.Parse(Mask3.Text),
                    Mask4 = int.Parse(Mask4.Text),
                    Mask5 = int.Parse(Mask5.Text),
                    Mask6 = int.Parse(Mask6.Text),
                    Mask7 = int.Parse(Mask7.Text),
                    Trigger0 = int.Parse(Trigger0.Text),
                    Trigger1 = int.Parse(Trigger1.Text),
                    Trigger2 = int.Parse(Trigger2.Text),
                    Trigger3 = int.Parse(Trigger3.Text),
                    Trigger4 = int.Parse(Trigger4.Text),
                    Trigger5 = int.Parse(Trigger5.Text),
                    Trigger6 = int.Parse(Trigger6.Text),
                    Trigger7 = int.Parse(Trigger7.Text),
                    Logic0 = int.Parse(Logic0.Text),
                    Logic1 = int.Parse(Logic1.Text),
                    Logic2 = int.Parse(Logic2.Text),
                    Logic3 = int.Parse(Logic3.Text),
                    Logic4 = int.Parse(Logic4.Text),
                    Logic5 = int.Parse(Logic5.Text),
                    Logic6 = int.Parse(Logic6.Text),
                    Logic7 = int.Parse(Logic7.Text),



                };

                var httpContent = new
                StringContent(JsonConvert.SerializeObject(dictionary), Encoding.UTF8,
                   "application/json");

                // Make HTTP POST request
                ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                // The token is read from the locally stored session at call time.
                Session session = await SessionHelper.CheckLocalSession();
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", session.Token);

                HttpResponseMessage httpResponse = await httpClient.PostAsync(_AddSignalFileRecordURL, httpContent);

                if (httpResponse.IsSuccessStatusCode)
                {
                    var apiResponse = JsonConvert.DeserializeObject<SignalFileRecordResponse>(await httpResponse.Content.ReadAsStringAsync());
                    response = apiResponse.Id;

                }
                else
                {
                    // On a non-success status the error body is parsed, and its Error text is
                    // shown to the user as it stands.
                    var apiResponse = JsonConvert.DeserializeObject<HttpErrorResponse>(await httpResponse.Content.ReadAsStringAsync());
                    this.Close();
                    await DialogManager.ShowMessageAsync(mainWindow, "Error", apiResponse.Error);
                }


            }
            catch (Exception ex)
            {
                this.Close();
                await DialogManager.ShowMessageAsync(mainWindow, "Error", "something went wrong while saving signal report");
            }

            return response;
        }
        /// <summary>
        /// Builds a Profile root with a single Section named "Signal". It holds one entry element
        /// per value, with the value name in the name attribute and the value as inner text.
        /// TabIndex and TabName are accepted but not written, and car data is reloaded from local
        /// storage.
        /// </summary>
        public async Task<XmlDocument> GenerateXMLDocument(string TabIndex, string TabName, int CarMakeId, int CarModelId, int SignalTypeId)
        {
            var carData = await SessionHelper.CheckLocalCarData();
            XmlDocument xmlDoc = new XmlDocument();


            XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xmlDoc.AppendChild(xmlDeclaration);

            XmlElement rootElement = xmlDoc.CreateElement("Profile");
            xmlDoc.AppendChild(rootElement);


            XmlElement sectionElement = xmlDoc.CreateElement("Section");
            sectionElement.SetAttribute("name", "Signal");
            rootElement.AppendChild(sectionElement);

            XmlElement TabsEntryNameCanSource = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(TabsEntryNameCanSource);
            TabsEntryNameCanSource.SetAttribute("name", "CanSource");
            // A source bus of "none" is written as "CAN-D". Any other text is copied unchanged.
            TabsEntryNameCanSource.InnerText = sourceCanBus.Text == "none" ? "CAN-D" : sourceCanBus.Text;

            // The entry ends up holding the CarMakeId argument as text. The model entry below
            // likewise holds CarModelId.
            XmlElement TabsEntryNameCarMakeId = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(TabsEntryNameCarMakeId);
            TabsEntryNameCarMakeId.SetAttribute("name", "CarMakeId");
            TabsEntryNameCarMakeId.InnerText = carData.CarMake.make;
            TabsEntryNameCarMakeId.InnerText = CarMakeId.ToString();


            XmlElement TabsEntryName = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(TabsEntryName);
            TabsEntryName.SetAttribute("name", "CarModelId");
            TabsEntryName.InnerText = carData.CarModel.model;
            TabsEntryName.InnerText = CarModelId.ToString();


            // The year comes from the stored vehicle data, not from a control on this window.
            XmlElement TabsEntryYear = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(TabsEntryYear);
            TabsEntryYear.SetAttribute("name", "Year");
            TabsEntryYear.InnerText = carData.Year.ToString();

            string yearValue = string.Empty;
            yearValue = carData.Year.ToString();
            TabsEntryYear.InnerText = yearValue;





            XmlElement TabsEntrySignalTypeId = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(TabsEntrySignalTypeId);
            TabsEntrySignalTypeId.SetAttribute("name", "SignalTypeId");
            TabsEntrySignalTypeId.InnerText = SignalTypeId.ToString();

            XmlElement TabsRegistrationEntry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(TabsRegistrationEntry);
            TabsRegistrationEntry.SetAttribute("name", "Registration");
            TabsRegistrationEntry.InnerText = carData.Registration;

            XmlElement TabsDescriptionEntry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(TabsDescriptionEntry);
            TabsDescriptionEntry.SetAttribute("name", "SignalDescription");
            // The description is written exactly as typed. The "Other" signal-type suffix added in
            // the report JSON is not included here.
            TabsDescriptionEntry.InnerText = this.signalDescription.Text;

  
            XmlElement BaudRateEntry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(BaudRateEntry);
            BaudRateEntry.SetAttribute("name", "BaudRate");
            // The baud rate is the value captured from the main window when this window opened.
            BaudRateEntry.InnerText = this.baudRate.Content.ToString();
           

            XmlElement MessageIDEntry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(MessageIDEntry);
            MessageIDEntry.SetAttribute("name", "MessageID");
            // The capture fields are found by name and must be TextBlocks. Any other element type
            // makes the cast yield null, and reading Text then throws.
            TextBlock messageID = this.FindName("MessageID") as TextBlock;
            MessageIDEntry.InnerText = messageID.Text;


            XmlElement FormatEntry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(FormatEntry);
            FormatEntry.SetAttribute("name", "Format");
            TextBlock Format = this.FindName("Format") as TextBlock;
            FormatEntry.InnerText = Format.Text;

            // Masks, triggers and logic are written as raw text, in the order Mask0–7, Trigger0–7,
            // Logic0–7. The record JSON sends the same fields parsed as integers.
            XmlElement Mask0Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Mask0Entry);
            Mask0Entry.SetAttribute("name", "Mask0");
            TextBlock Mask0 = this.FindName("Mask0") as TextBlock;
            Mask0Entry.InnerText = Mask0.Text;

            XmlElement Mask1Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Mask1Entry);
            Mask1Entry.SetAttribute("name", "Mask1");
            TextBlock Mask1 = this.FindName("Mask1") as TextBlock;
            Mask1Entry.InnerText = Mask1.Text;


            XmlElement Mask2Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Mask2Entry);
            Mask2Entry.SetAttribute("name", "Mask2");
            TextBlock Mask2 = this.FindName("Mask2") as TextBlock;
            Mask2Entry.InnerText = Mask2.Text;


            XmlElement Mask3Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Mask3Entry);
            Mask3Entry.SetAttribute("name", "Mask3");
            TextBlock Mask3 = this.FindName("Mask3") as TextBlock;
            Mask3Entry.InnerText = Mask3.Text;

            XmlElement Mask4Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Mask4Entry);
            Mask4Entry.SetAttribute("name", "Mask4");
            TextBlock Mask4 = this.FindName("Mask4") as TextBlock;
            Mask4Entry.InnerText = Mask4.Text;

            XmlElement Mask5Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Mask5Entry);
            Mask5Entry.SetAttribute("name", "Mask5");
            TextBlock Mask5 = this.FindName("Mask5") as TextBlock;
            Mask5Entry.InnerText = Mask5.Text;

            XmlElement Mask6Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Mask6Entry);
            Mask6Entry.SetAttribute("name", "Mask6");
            TextBlock Mask6 = this.FindName("Mask6") as TextBlock;
            Mask6Entry.InnerText = Mask6.Text;

            XmlElement Mask7Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Mask7Entry);
            Mask7Entry.SetAttribute("name", "Mask7");
            TextBlock Mask7 = this.FindName("Mask7") as TextBlock;
            Mask7Entry.InnerText = Mask7.Text;

            XmlElement Trigger0Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Trigger0Entry);
            Trigger0Entry.SetAttribute("name", "Trigger0");
            TextBlock Trigger0 = this.FindName("Trigger0") as TextBlock;
            Trigger0Entry.InnerText = Trigger0.Text;

            XmlElement Trigger1Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Trigger1Entry);
            Trigger1Entry.SetAttribute("name", "Trigger1");
            TextBlock Trigger1 = this.FindName("Trigger1") as TextBlock;
            Trigger1Entry.InnerText = Trigger1.Text;

            XmlElement Trigger2Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Trigger2Entry);
            Trigger2Entry.SetAttribute("name", "Trigger2");
            TextBlock Trigger2 = this.FindName("Trigger2") as TextBlock;
            Trigger2Entry.InnerText = Trigger2.Text;

            XmlElement Trigger3Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Trigger3Entry);
            Trigger3Entry.SetAttribute("name", "Trigger3");
            TextBlock Trigger3 = this.FindName("Trigger3") as TextBlock;
            Trigger3Entry.InnerText = Trigger3.Text;

            XmlElement Trigger4Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Trigger4Entry);
            Trigger4Entry.SetAttribute("name", "Trigger4");
            TextBlock Trigger4 = this.FindName("Trigger4") as TextBlock;
            Trigger4Entry.InnerText = Trigger4.Text;

            XmlElement Trigger5Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Trigger5Entry);
            Trigger5Entry.SetAttribute("name", "Trigger5");
            TextBlock Trigger5 = this.FindName("Trigger5") as TextBlock;
            Trigger5Entry.InnerText = Trigger5.Text;

            XmlElement Trigger6Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Trigger6Entry);
            Trigger6Entry.SetAttribute("name", "Trigger6");
            TextBlock Trigger6 = this.FindName("Trigger6") as TextBlock;
            Trigger6Entry.InnerText = Trigger6.Text;

            XmlElement Trigger7Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Trigger7Entry);
            Trigger7Entry.SetAttribute("name", "Trigger7");
            TextBlock Trigger7 = this.FindName("Trigger7") as TextBlock;
            Trigger7Entry.InnerText = Trigger7.Text;

            XmlElement Logic0Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Logic0Entry);
            Logic0Entry.SetAttribute("name", "Logic0");
            TextBlock Logic0 = this.FindName("Logic0") as TextBlock;
            Logic0Entry.InnerText = Logic0.Text;

            XmlElement Logic1Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Logic1Entry);
            Logic1Entry.SetAttribute("name", "Logic1");
            TextBlock Logic1 = this.FindName("Logic1") as TextBlock;
            Logic1Entry.InnerText = Logic1.Text;

            XmlElement Logic2Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Logic2Entry);
            Logic2Entry.SetAttribute("name", "Logic2");
            TextBlock Logic2 = this.FindName("Logic2") as TextBlock;
            Logic2Entry.InnerText = Logic2.Text;

            XmlElement Logic3Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Logic3Entry);
            Logic3Entry.SetAttribute("name", "Logic3");
            TextBlock Logic3 = this.FindName("Logic3") as TextBlock;
            Logic3Entry.InnerText = Logic3.Text;

            XmlElement Logic4Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Logic4Entry);
            Logic4Entry.SetAttribute("name", "Logic4");
            TextBlock Logic4 = this.FindName("Logic4") as TextBlock;
            Logic4Entry.InnerText = Logic4.Text;

            XmlElement Logic5Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Logic5Entry);
            Logic5Entry.SetAttribute("name", "Logic5");
            TextBlock Logic5 = this.FindName("Logic5") as TextBlock;
            Logic5Entry.InnerText = Logic5.Text;

            XmlElement Logic6Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Logic6Entry);
            Logic6Entry.SetAttribute("name", "Logic6");
            TextBlock Logic6 = this.FindName("Logic6") as TextBlock;
            Logic6Entry.InnerText = Logic6.Text;

            XmlElement Logic7Entry = xmlDoc.CreateElement("entry");
            sectionElement.AppendChild(Logic7Entry);
            Logic7Entry.SetAttribute("name", "Logic7");
            TextBlock Logic7 = this.FindName("Logic7") as TextBlock;
            Logic7Entry.InnerText = Logic7.Text;


            // The declaration states utf-8, but the caller converts OuterXml to bytes with
            // Encoding.Default before uploading.
            return xmlDoc;

        }
        /// <summary>
        /// Closing here sends nothing and creates no record.
        /// </summary>
        private void Cancel_ReportSignal_Clicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
        #region Other Car Names
        private void OtherCar_Entered(object sender, TextChangedEventArgs e)
        {
        }
        #endregion
        #region Other Model Names
        private void OtherModel_Entered(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Non-blank text counts as a chosen signal type. Whitespace only does not.
        /// </summary>
        private void OtherSignalType_Entered(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(otherSignalType.Text))
            {
                isSignalTypeSelected = true;
            }
            else
            {
                isSignalTypeSelected = false;
            }
            CheckValidation();
        }
        #endregion
        #region Car Models
        private void CB_Year_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion

        #region EngineTypes


        /// <summary>
        /// Id/name pairs with the same shape as the vehicle's engine type, gearbox and wheel-drive
        /// entries.
        /// </summary>
        public class EngineType
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }
        public class GearBox
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }
        public class WheelDrive
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }
        public ObservableCollection<EngineType> EngineTypes { get; set; }

        public ObservableCollection<GearBox> GearBoxes { get; set; }
        public ObservableCollection<WheelDrive> WheelDrives { get; set; }

        private void CB_EngineType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        private void CB_GearBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        private void CB_WheelDrive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion
    }
}
