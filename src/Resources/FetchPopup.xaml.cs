/*
 * Lets the user search a paged list of remote signal reports for the current vehicle and a chosen
 * signal type, view one report's details, then fetch its XML file into a tab of the owning main
 * window. Picking a signal type enables Search. Search, Previous and Next share currentPage,
 * maxPages and signalsPerPage, and each rebuilds the list through GetSigalReportListing. Checking
 * a row's radio button copies that row into the detail labels, and Fetch_SignalReport_Clicked
 * later reads the row back from those labels rather than from the row. Fetching parses the file
 * into a 24-byte block and writes it, with message id, format and port, into the main window's
 * per-tab copy collections through SetValueToUI and CloneSignalIntoCollection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using MahApps.Metro.Controls.Dialogs;
using System.Threading.Tasks;
using System.Xml;
using System.Linq;
using System.ComponentModel;
using CAN_Master.Models;
using CAN_Master.Helpers;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using CAN_Master.Profile;


namespace CAN_Master.Resources
{
    /// <summary>
    /// Interaction logic for FetchPopup.xaml
    /// </summary>
    public partial class FetchPopup : Window
    {
        /// <summary>
        /// Owning window whose shared collections, flags and named controls this popup writes into;
        /// set once in the constructor.
        /// </summary>
        private MainWindow mainWindow = null;
        public Boolean isCarSelected = false;
        public Boolean isModelSelected = false;
        public Boolean isModelYearSelected = false;
        /// <summary>
        /// Set by the signal-type selection handler and read by CheckValidation to decide whether
        /// Search is enabled.
        /// </summary>
        public Boolean isSignalTypeSelected = false;

        protected ProgressDialogController profileController;
        private Profile.Profile eProfile = new Profile.Xml();
        /// <summary>
        /// Record count the server reports for the whole query, not only the current page; used to
        /// derive maxPages.
        /// </summary>
        private long totalRecords;

        /// <summary>
        /// Paging state: currentPage is 1-based and maxPages is recomputed from totalRecords after
        /// every successful listing.
        /// </summary>
        int signalsPerPage = 10; // Number of signals per page
        int currentPage = 1;
        int maxPages = 1;

        /// <summary>
        /// Keeps a reference to the main window so later handlers can reach its collections and
        /// controls.
        /// </summary>
        public FetchPopup(MainWindow _mainWindow)
        {
            InitializeComponent();
            mainWindow = _mainWindow;
        }

        /// <summary>
        /// Enables Search only while a signal type is selected; the null check covers calls made
        /// before searchSignalBtn exists.
        /// </summary>
        public void CheckValidation()
        {
            if (searchSignalBtn != null)
            {
                if (isSignalTypeSelected)
                {
                    searchSignalBtn.IsEnabled = true;
                }
                else
                {
                    searchSignalBtn.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Only ever enables the fetch button; nothing in this class disables it again.
        /// </summary>
        public void FetchEnable()
        {
            if (description.Text != null && canConnection.Text != null)
            {
                fetchSignalButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Updates the selection flag and Search button state whenever the signal-type combo
        /// changes.
        /// </summary>
        private async void CB_SignalType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                progressRing.Visibility = Visibility.Visible;
                if ((MainWindow.GetSignalTypeNames)cmbSignalType.SelectedValue != null)
                {
                    isSignalTypeSelected = true;
                }
                else
                {
                    isSignalTypeSelected = false;
                }
                CheckValidation();
                progressRing.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                await DialogManager.ShowMessageAsync(mainWindow, "Error", "something went wrong while fetching car models.");
            }
        }
       
        /// <summary>
        /// Posts one page request for the selected car model and signal type, then rebuilds the
        /// shared list and the paging buttons; HTTP or parsing failures propagate to the calling
        /// handler.
        /// </summary>
        public async Task GetSigalReportListing()
        {
            // Both keys must exist in app settings, because Get returns null for a missing key and
            // the ToString call then throws.
            string baseURL = ConfigurationManager.AppSettings.Get("BaseURL").ToString();
            string getSignalReportURL = ConfigurationManager.AppSettings.Get("GetSignalReportURL").ToString();

            // Without stored vehicle data no request is sent, and the list and page state stay as
            // they were.
            CarData carData = await SessionHelper.CheckLocalCarData();
            if (carData == null)
            {
                await DialogManager.ShowMessageAsync(mainWindow, "Vehicle!!!", "Please Select Vehicle First");
                return;
            }
            
            // Prepare the request data
            progressRing.Visibility = Visibility.Visible;
            searchSignalBtn.IsEnabled = false;

            // The list is detached before the shared collection it was bound to is cleared.
            signalList.ItemsSource = null;

            // This collection lives on the main window, so each page replaces its whole contents
            // there too.
            mainWindow.signalFilterCollection.Clear();

            // Needs a selected signal type; a null SelectedValue would throw here, which the
            // callers' catch blocks handle.
            var signalTypeID = ((MainWindow.GetSignalTypeNames)cmbSignalType.SelectedValue).id;

            // The filter is an array holding one dictionary, so it serializes as a JSON list with
            // a single object of string ids.
            var filterArray = new[]
                {
                    new Dictionary<string, string>
                    {
                        { "carModelId", carData.CarModel.id.ToString() },
                        { "signalTypeId", signalTypeID.ToString() }
                       
                    }
                };

            // The request asks for page currentPage with signalsPerPage records per page.
            var filterSignal = new MainWindow.FetchSignal
            {
                page = currentPage,
                size = signalsPerPage,
                filterBy = filterArray
            };

            var content = new StringContent(JsonConvert.SerializeObject(filterSignal), Encoding.UTF8, "application/json");
           
            // The session user's token goes out as a Bearer authorization header.
            string token = mainWindow._sessionUser.Token;
            using HttpClient client = new HttpClient { BaseAddress = new Uri(baseURL), };
            // Sets the process-wide ServicePointManager protocol to TLS 1.2 before the request is
            // sent.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
           
            // Make the API call
            using HttpResponseMessage response = await client.PostAsync(getSignalReportURL, content);                        
            // A non-success status throws here, so the block below runs only for successful
            // responses.
            response.EnsureSuccessStatusCode();

           
            if (response.IsSuccessStatusCode)
            {
                
                // Deserialize the paged signal report response
                var resultObject = JsonConvert.DeserializeObject<MainWindow.FetchSignalReponse>(await response.Content.ReadAsStringAsync());
                // Stored so the page count below and the Next button reflect the whole result set.
                totalRecords = resultObject.totalRecords;


                // Calculate the number of pages
                int totalPages = (int)Math.Ceiling((double)totalRecords / signalsPerPage);
                // Example: 23 records at 10 per page gives ceiling(2.3) = 3 pages; 0 records gives
                // 0, and Next stays disabled because 1 < 0 is false.
                maxPages = totalPages;

                // Add each signal report to the collection
                int i = 1;
                
                // Id is the position within this page, starting at 1 on every page, not a server
                // identifier.
                foreach (var resultRecord in resultObject.SignalReports)
                {
                  
                    // Copies the report fields the detail panel and fetch step later need.
                    var signalFilterItems = new MainWindow.SignalFilter();
                    signalFilterItems.Id = i;
                    signalFilterItems.FileName = resultRecord.FileName;
                    signalFilterItems.FileURL = resultRecord.FileURL;
                    signalFilterItems.BaudRate = resultRecord.BaudRate;
                    signalFilterItems.isVerified = resultRecord.isVerified;
                    signalFilterItems.CANConnection = resultRecord.CANConnection;
                    signalFilterItems.Year = resultRecord.Year;
                    signalFilterItems.Description = resultRecord.Description;
                    signalFilterItems.SignalTypeName = resultRecord.SignalTypeName;

                    mainWindow.signalFilterCollection.Add(signalFilterItems);
                    i++;
                }

                // Rebinding to the refilled collection shows the new page.
                signalList.ItemsSource = mainWindow.signalFilterCollection;

                // Count is zero when the server returned no reports for this page, which shows the
                // empty message.
                if (signalList.ItemsSource == null || (signalList.Items.Count == 0))
                {
                    emptyTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    emptyTextBlock.Visibility = Visibility.Hidden;
                }

                progressRing.Visibility = Visibility.Hidden;

                // Update the button state
                prev.IsEnabled = currentPage > 1;
                // Next is allowed only while a later page exists by the last computed page count.
                next.IsEnabled = currentPage < maxPages;
                // Re-enabled only on the success path, since a failed request leaves this method
                // before this line.
                searchSignalBtn.IsEnabled = true;

            }
    
        }

        /// <summary>
        /// Acts only while the main window reports a connection; otherwise the click does nothing.
        /// </summary>
        private async void Search_ReportSignal_Clicked(object sender, RoutedEventArgs e)
        {

            if (mainWindow._connected)
            {

                try
                {

                    // Without internet the popup closes first and the message appears on the main
                    // window, which outlives the popup.
                    if (!MainWindow.IsInternetAvailable())
                    {
                        Close();
                        await DialogManager.ShowMessageAsync(mainWindow, "Internet Disconnected", "Internet is not available. Unable to call the API.");
                        return;
                    }


                    try
                    {
                        // Checks the vehicle before the page reset, so a missing vehicle leaves
                        // the current page untouched.
                        CarData carData = await SessionHelper.CheckLocalCarData();
                        if (carData == null)
                        {
                            await DialogManager.ShowMessageAsync(mainWindow, "Vehicle!!!", "Please Select Vehicle First");
                            return;
                        }


                        // A new search always starts from the first page.
                        currentPage = 1;
                        await GetSigalReportListing();
                        searchSignalBtn.IsEnabled = true;


                    }
                    catch (Exception ex)
                    {
                        // Any failure closes the popup and reports on the main window.
                        Close();
                        await DialogManager.ShowMessageAsync(mainWindow, "Error", "something went wrong while saving signal report");
                    }
                }
                catch (Exception exception)
                {
                    Close();

                    await DialogManager.ShowMessageAsync(mainWindow, "Error", "something went wrong while saving signal report");
                }


            }


        }

        /// <summary>
        /// Fills the detail panel from the row whose radio button was checked; the details come
        /// from the already loaded row.
        /// </summary>
        private async void FetchById_Checked(object sender, RoutedEventArgs e)
        {
           
           

            try
            {

                if (!MainWindow.IsInternetAvailable())
                {
                    Close();
                    await DialogManager.ShowMessageAsync(mainWindow,"Internet Disconnected","Internet is not available. Unable to call the API.");
                    return;
                }

                
                progressRing.Visibility = Visibility.Visible;

                // Each row's radio button has the bound SignalFilter record as its DataContext.
                var signalRecord = (MainWindow.SignalFilter)((RadioButton)sender).DataContext;

                string baseURL = ConfigurationManager.AppSettings.Get("BaseURL").ToString();
                string getSignalById = ConfigurationManager.AppSettings.Get("GetSignalReportURL").ToString();

              
                // These labels are the only source Fetch_SignalReport_Clicked reads the chosen
                // report from.
                if (signalRecord != null)
                {
                    canConnection.Text = signalRecord.CANConnection;
                    signalYearLabel.Content = signalRecord.Year;
                    description.Text = signalRecord.Description;                    
                    signalFileURL.Content = signalRecord.FileURL.ToString();
                    // bool.ToString yields "True" or "False", which the fetch step compares
                    // against "True".
                    status.Content = signalRecord.isVerified.ToString();
                    signalTypeName.Content = signalRecord.SignalTypeName.ToString();

                   
                }
                progressRing.Visibility = Visibility.Hidden;
                // Enables fetching once a row has filled the description and connection fields.
                FetchEnable();


            }
            catch (Exception ex)
            {                
                progressRing.Visibility = Visibility.Hidden;
                // Any failure while filling details closes the popup and reports on the main
                // window.
                Close();               
                await DialogManager.ShowMessageAsync(mainWindow, "Error", "Error occured while fetching details");
            }
        }

        /// <summary>
        /// Downloads the chosen report's XML, builds its message settings and 24-byte block, checks
        /// baud rate and verification with the user, then writes everything into the target tab and
        /// closes.
        /// </summary>
        private async void Fetch_SignalReport_Clicked(object sender, RoutedEventArgs e)
        {

            if (mainWindow._connected)
            {


                try
                {

                    if (!MainWindow.IsInternetAvailable())
                    {
                        Close();
                        await DialogManager.ShowMessageAsync(mainWindow, "Internet Disconnected", "Internet is not available. Unable to call the API.");
                        return;
                    }

                    progressRing.Visibility = Visibility.Visible;

                    // Fetch the Data

                    
                        
                    // Get form data
                   
                    string canDescription = description.Text;
                    string signalName = signalTypeName.Content.ToString();

                    // Get the Selected button index
                    int tabIndex = Convert.ToInt32(this.tabIndex.Content);
                    // The target toggle is found by name in the main window, e.g. tab 3 gives
                    // toggle3; a missing name yields null and SetValueToUI then throws.
                    string toggleButtonName = "toggle";

                    ToggleButton toggleButton = (ToggleButton)mainWindow.FindName(string.Format("{0}{1}", toggleButtonName, tabIndex));

                   
                    // The file URL and verification status come from the labels filled when a row
                    // was checked.
                    string signalFileURL = this.signalFileURL.Content.ToString();
                    bool isVerified = false;
                    if (this.status.Content.ToString() == "True")
                    {
                        isVerified = true;

                    }

                    // Download the signal file
                    WebClient webClient = new WebClient();
                    // Blocks until the whole file is read; network errors throw into the catch
                    // below.
                    string xmlFileContent = webClient.DownloadString(signalFileURL);

                    // Load the XML content
                    var doc = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external resources such as DTDs
                    // referenced by the file.
                    doc.XmlResolver = null;
                    doc.LoadXml(xmlFileContent);

                    // Retrieve all signals and values within the xml
                    Dictionary<string, string> dictSignals = new Dictionary<string, string>();

                    // Selects every entry element that is a direct child of any Section element,
                    // at any depth; an entry without a name attribute throws, and a repeated name
                    // throws on Add.
                    foreach (XmlNode node in doc.SelectNodes("//Section/entry"))
                    {
                        string key = node.Attributes["name"].Value;
                        string value = node.InnerText;

                        dictSignals.Add(key, value);
                    }

                    // Key names expected in the file; the Function variable holds "Logic", so
                    // logic bytes come from Logic0 to Logic7.
                    string Mask = "Mask";
                    string Trigger = "Trigger";
                    String MessageID = "MessageID";
                    String Format = "Format";
                    String BaudRate = "BaudRate";
                    String Function = "Logic";
                    String CanSource = "CanSource";

                    // Keys are unique in the dictionary, so Single fails only when a required key
                    // is absent, which lands in the catch.
                    var MessageIDValue = dictSignals.Single(x => x.Key == MessageID);
                    var FormatValue = dictSignals.Single(x => x.Key == Format);

                    // Parses the MessageID text as a decimal unsigned 32-bit number; non-numeric
                    // text throws.
                    uint msgIdByte = Convert.ToUInt32(MessageIDValue.Value);
                    var BaudRateValue = dictSignals.Single(x => x.Key == BaudRate);
                    var CanSourceValue = dictSignals.Single(x => x.Key == CanSource);

                    // Layout: bytes 0-7 hold Mask0-7, bytes 8-15 Trigger0-7, bytes 16-23 Logic0-7.
                    // Example: for i = 2, Mask2 goes to index 2, Trigger2 to 10 and Logic2 to 18.
                    // Each value must parse as a decimal 0 to 255 or the conversion throws.
                    byte[] byteArray = new byte[8 * 3];
                    for (var i = 0; i < 8; i++)
                    {
                        var maskByte = dictSignals.Single(x => x.Key == string.Format("{0}{1}", Mask, i));
                        byteArray[i] = Convert.ToByte(maskByte.Value);


                        var triggerByte = dictSignals.Single(x => x.Key == string.Format("{0}{1}", Trigger, i));
                        byteArray[i + 8] = Convert.ToByte(triggerByte.Value);


                        var functionByte = dictSignals.Single(x => x.Key == string.Format("{0}{1}", Function, i));
                        byteArray[i + 8 + 8] = Convert.ToByte(functionByte.Value);
                    }

                    // baudrate check

                    if (mainWindow.cmbBaudCAN0.Text != BaudRateValue.Value)
                    {
                        // Your dynamic strings
                        string message1 = "Buad rate is unmatched";
                        // message2 is passed as the second argument of MessageBox.Show, so it
                        // becomes the box's caption.
                        string message2 = "Do you want to change baud rate?";


                        // Create a MessageBoxResult variable
                        MessageBoxResult result = MessageBox.Show(message1, message2, MessageBoxButton.OKCancel);


                        // Check the result
                        if (result == MessageBoxResult.OK)
                        {
                            // Cancel keeps the current baud rate, and the fetch continues either
                            // way after this check.
                            int index = -1;

                            for (int i = 0; i < mainWindow.cmbBaudCAN0.Items.Count; i++)
                            {
                                // Every combo item is cast to ComboBoxItem; if no item's content
                                // matches, the selection stays unchanged.
                                if (((ComboBoxItem)mainWindow.cmbBaudCAN0.Items[i]).Content.ToString() == BaudRateValue.Value)
                                {
                                    index = i;
                                    break; // exit the loop once the index is found
                                }
                            }

                            if (index != -1) // check if the item index is found
                            {
                                mainWindow.cmbBaudCAN0.SelectedIndex = index;
                            }

                            
                        }
                    }

                    // Add a confirmation box if it's an unverified signal
                    if (isVerified == false)
                    {
                        // Your dynamic strings
                        string message1 = "You are fetching unverified signal.";
                        // For unverified reports, Cancel writes nothing and leaves the popup open.
                        string message2 = "Do you want to fetch signal?";


                        // Create a MessageBoxResult variable
                        MessageBoxResult result = MessageBox.Show(message1, message2, MessageBoxButton.OKCancel);


                        // Check the result
                        if (result == MessageBoxResult.OK)
                        {
                            // SetValueToUI runs before the byte copy and close, so the main
                            // window's settings and bytes for the tab are written together.
                            SetValueToUI(tabIndex, CanSourceValue.Value, msgIdByte, FormatValue.Value, canDescription, signalName, toggleButton);
                            CloneSignalIntoCollection(tabIndex,byteArray);
                            Close();
                        }
                    }
                    else
                    {
                        SetValueToUI(tabIndex, CanSourceValue.Value, msgIdByte, FormatValue.Value, canDescription, signalName, toggleButton);
                        CloneSignalIntoCollection(tabIndex, byteArray);
                        Close();
                    }

                    // Also reached on the cancel path, where the popup stays open.
                    progressRing.Visibility = Visibility.Hidden;

                }
                catch (Exception exception)
                {

                    // Unlike the search handlers, a fetch failure keeps the popup open so another
                    // report can be tried.
                    await DialogManager.ShowMessageAsync(mainWindow, "Error", "something went wrong while fetching signal");
                    progressRing.Visibility = Visibility.Hidden;

                }

            }
        }

        /// <summary>
        /// Appends all bytes to the copy list picked by tab index and marks that tab as fetched.
        /// Bytes are added after any existing contents, and an index outside 0 to 17 changes
        /// nothing.
        /// </summary>
        public void CloneSignalIntoCollection(int tabIndex, byte[] byteArray)
        {
            if (tabIndex == 0)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.BTS0_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.BTS0_isFetched = true;

            }

            if (tabIndex == 1)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.BTS1_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.BTS1_isFetched = true;

            }

            // From here on, the collection number is the tab index minus two: tab 2 feeds CMBIT0
            // and CM0, up to tab 17 feeding CMBIT15 and CM15.
            if (tabIndex == 2)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT0_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM0_isFetched = true;

            }

            if (tabIndex == 3)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT1_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM1_isFetched = true;

            }

            if (tabIndex == 4)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT2_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM2_isFetched = true;

            }

            if (tabIndex == 5)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT3_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM3_isFetched = true;

            }


            if (tabIndex == 6)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT4_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM4_isFetched = true;

            }

            if (tabIndex == 7)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT5_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM5_isFetched = true;

            }

            if (tabIndex == 8)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT6_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM6_isFetched = true;

            }

            if (tabIndex == 9)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT7_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM7_isFetched = true;

            }

            if (tabIndex == 10)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT8_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM8_isFetched = true;

            }

            if (tabIndex == 11)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT9_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM9_isFetched = true;

            }

            if (tabIndex == 12)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT10_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM10_isFetched = true;

            }

            if (tabIndex == 13)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT11_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM11_isFetched = true;

            }

            if (tabIndex == 14)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT12_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM12_isFetched = true;

            }

            if (tabIndex == 15)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT13_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM13_isFetched = true;

            }

            if (tabIndex == 16)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT14_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM14_isFetched = true;

            }

            if (tabIndex == 17)
            {
                for (var i = 0; i < byteArray.Length; i++)
                {
                    mainWindow.CMBIT15_DATA_BYTES_COPY.Add(byteArray[i]);
                }
                mainWindow.CM15_isFetched = true;

            }
        }

        /// <summary>
        /// Shows the tab's toggle unchecked and records the message id, format, port and source for
        /// the tab, then fills the tab's description and type text blocks.
        /// </summary>
        public void SetValueToUI(int tabIndex, string canPort, uint msgIdByte, string format, string canDescription, string signalName, ToggleButton toggleButton)
        {

            toggleButton.Visibility = Visibility.Visible;
            toggleButton.IsChecked = false;
            // Message ids and sources are indexed by the tab number, while format and port are
            // added keyed by it.
            mainWindow.CANBUS_MSG_IDS_COPY[tabIndex] = msgIdByte;
            // The format passes through the popup's msgFormat label and is read back from it for
            // storage.
            msgFormat.Content = format;
            mainWindow.MSG_FORMAT_COPY.Add(tabIndex, msgFormat.Content.ToString());

            mainWindow.CAN_PORT_COPY.Add(tabIndex, canPort);

            // Case-sensitive exact match: only "CAN-V" maps to source 1, and any other port text
            // maps to 2.
            if (canPort.Equals("CAN-V"))
            {
                mainWindow.CANBUS_MSG_SOURCE_COPY[tabIndex] = 1;
            }
            else
            {
                mainWindow.CANBUS_MSG_SOURCE_COPY[tabIndex] = 2;
            }



            string textBlockDescription = "tbSignalDescription";
            string textBlockSignalType = "tbSignalType";

            // Example: tab 4 looks up tbSignalDescription4 and tbSignalType4 in the main window; a
            // missing control gives null and the assignment below throws.
            TextBlock textBlockDescriptionControl = (TextBlock)mainWindow.FindName(string.Format("{0}{1}", textBlockDescription, tabIndex));
            TextBlock textBlockSignalTypeControl = (TextBlock)mainWindow.FindName(string.Format("{0}{1}", textBlockSignalType, tabIndex));

            textBlockDescriptionControl.Text = canDescription;
            textBlockSignalTypeControl.Text = signalName;
        }

        /// <summary>
        /// The page is decremented before the request, and a failed request closes the popup.
        /// </summary>
        private async void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentPage > 1)
            {
                currentPage--;
                try
                {
                    await GetSigalReportListing();
                }
                catch (Exception)
                {
                    Close();
                    await DialogManager.ShowMessageAsync(mainWindow, "Error", "something went wrong while fetching signal reports");
                }
            }
        }

        /// <summary>
        /// Bounded by maxPages from the last successful listing; a failed request closes the popup
        /// as Previous does.
        /// </summary>
        private async void NextButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentPage < maxPages)
            {
                currentPage++;
                try
                {
                    await GetSigalReportListing();
                }
                catch (Exception)
                {
                    Close();
                    await DialogManager.ShowMessageAsync(mainWindow, "Error", "something went wrong while fetching signal reports");
                }
            }
        }


    }
}
