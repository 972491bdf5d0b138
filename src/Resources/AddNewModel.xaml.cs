/*
 * Adds a car model to the make currently selected in the main window's make combo box. The
 * constructor captures that make's id. The click handler validates the typed name and builds the
 * request object. AddModel posts it as JSON, with the session user's bearer token, to a URL built
 * from two app settings. On success the dialog closes and the main window reloads makes and
 * models; on an error status the server's error text is shown.
 */
using CAN_Master.Models;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace CAN_Master.Resources
{
    /// <summary>
    /// Interaction logic for AddNewModel.xaml
    /// </summary>
    public partial class AddNewModel : Window, INotifyPropertyChanged
    {
        MainWindow mainWindow;
        public int CarMakeId;
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        public AddNewModel(MainWindow _mainWindow)
        {
            InitializeComponent();
            mainWindow = _mainWindow;
            // This cast expects the combo's SelectedValue to be a MainWindow.GetMakeNames, so a
            // make must be selected before the dialog is opened, or reading its id fails.
            var selectedValue = (MainWindow.GetMakeNames)_mainWindow.comboCar.SelectedValue;
            CarMakeId = selectedValue.id;
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            progressRing.Visibility = Visibility.Visible;
            var CarModel = carModelName.Text;
            // A null or empty name shows the validation message and sends nothing, but a name made
            // only of spaces still passes.
            if (string.IsNullOrEmpty(CarModel))
            {
                validationMessage.Visibility = Visibility.Visible;
                progressRing.Visibility = Visibility.Hidden;
                return;
            }
            validationMessage.Visibility = Visibility.Hidden;

            // CarModelId 0 with isActive true describes a new, active model under the make
            // captured in the constructor.
            AddCarModelDTO addCarModelDTO = new AddCarModelDTO()
            {
                CarMakeId = this.CarMakeId,
                CarModelId = 0,
                isActive = true,
                Model = CarModel
            };
            await AddModel(addCarModelDTO);
        }
        private async Task AddModel(AddCarModelDTO addCarModelDTO)
        {
            // Both keys must be present in the app config, and these lines run before the try, so
            // a missing key is not handled by the catch below.
            string BaseURL = ConfigurationManager.AppSettings.Get("BaseURL").ToString();
            string AddCarModelURL = ConfigurationManager.AppSettings.Get("AddCarModelURL").ToString();
            string Token = mainWindow._sessionUser.Token;
            using HttpClient httpClient = new HttpClient
            {
                BaseAddress = new Uri(BaseURL),
            };

            try
            {
                // This sets TLS 1.2 process-wide through ServicePointManager, which affects every
                // later connection and not just this request.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", Token);
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(addCarModelDTO);
                var data = new StringContent(json, Encoding.UTF8, "application/json");
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                HttpResponseMessage httpResponse = await httpClient.PostAsync(AddCarModelURL, data);
                if (httpResponse.IsSuccessStatusCode)
                {
                    var results = await httpResponse.Content.ReadAsStringAsync();
                    var res = Newtonsoft.Json.JsonConvert.DeserializeObject<AddCarModelResponse>(results);
                    // The dialog closes first, then the main window refreshes its make and model
                    // lists and is shown again.
                    this.Close();
                    await mainWindow.GetCarMakes();
                    await mainWindow.GetCarModels();
                    mainWindow.Show();
                    errorMessage.Visibility = Visibility.Hidden;
                }
                else
                {
                    var results = await httpResponse.Content.ReadAsStringAsync();
                    // An error body is expected as JSON with an Error field, whose text is shown
                    // to the user unchanged.
                    var res = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorResponse>(results);
                    errorMessage.Visibility = Visibility.Visible;
                    errorMessage.Text = res.Error;
                }
                progressRing.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                progressRing.Visibility = Visibility.Hidden;
                // Any exception, including one from the main window's reloads after a successful
                // post, ends with this generic message shown over the main window.
                await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(mainWindow, "Error", "something went wrong while Adding new Model");
            }
        }
        /// <summary>
        /// Only the CarModel field is mapped from a successful response body.
        /// </summary>
        public class AddCarModelResponse
        {
            public string CarModel { get; set; }
        }
        public class ErrorResponse
        {
            public string Error { get; set; }
        }
    }
}
