/*
 * Stores the login session, car data, brand list, model list and remembered login text as files in
 * a "CAN Master" folder under My Documents. Each object except the login text is serialized to
 * JSON, passed through EncryptionHelper.EncryptData and written. Reading runs the same steps in
 * reverse. Removing an entry writes an encrypted empty string instead of deleting the file. The
 * getters then turn empty decrypted text into null, so "never saved", "cleared" and "unreadable"
 * all look the same to callers. The Init overloads only cache an object in a field and never touch
 * disk. The static Check methods build a new helper and call the matching getter.
 */
using CAN_Master.Common;
using CAN_Master.Handlers;
using CAN_Master.Models;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;


namespace CAN_Master.Helpers
{
    public class SessionHelper
    {
        /// <summary>
        /// This handler writes and reads the encrypted session file; each handler below is bound to
        /// one file in the folder.
        /// </summary>
        private FileHandler _fileHandler;
        private FileHandler _credsFileHandler;
        private FileHandler _carFileHandler;
        private FileHandler _vehicleBrandsfileHandler;
        private FileHandler _vehicleModelsfileHandler;
        /// <summary>
        /// The Init overloads assign these cached copies; the Create methods take their data as
        /// arguments instead of reading from these fields.
        /// </summary>
        private Session _session;
        private CarData _carData;
        private MainWindow.Car _carBrands;
        private MainWindow.Model _carModels;
        /// <summary>
        /// If the folder cannot be created, the error is only printed to the console and the path
        /// is still returned. Later writes under that path then fail when they run.
        /// </summary>
        private static string GetOrCreateFolder()
        {
            // Get the "My Documents" folder path
            string myDocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

            // Create a folder named "CAN Master" in the "My Documents" directory
            string folderName = Constants.Folder_Name;
            string folderPath = System.IO.Path.Combine(myDocumentsPath, folderName);

            // Check if the folder already exists
            if (!System.IO.Directory.Exists(folderPath))
            {
                try
                {
                    // If the folder doesn't exist, create it
                    System.IO.Directory.CreateDirectory(folderPath);
                    Console.WriteLine("Folder created successfully.");
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Error creating folder: {ex.Message}");
                }
            }
            else
            {
                Console.WriteLine("Folder already exists.");
            }

            return folderPath;
        }
        /// <summary>
        /// The constructor calls GetOrCreateFolder once per file, so the existence check runs five
        /// times for each new helper.
        /// </summary>
        public SessionHelper()
        {
            _session = new Session();
            _carData = new CarData();
            _fileHandler = new FileHandler(GetOrCreateFolder() + Constants.SESSION_FILE_PATH);
            _credsFileHandler = new FileHandler(GetOrCreateFolder() + Constants.REMEMBER_ME_FILE);
            _carFileHandler = new FileHandler(GetOrCreateFolder() + Constants.CarData_FILE_PATH);
            _vehicleBrandsfileHandler = new FileHandler(GetOrCreateFolder() + Constants.VehicleBrands_FILE_PATH);
            _vehicleModelsfileHandler = new FileHandler(GetOrCreateFolder() + Constants.VehicleModels_FILE_PATH);
        }
        /// <summary>
        /// LastSignedIn is stamped with the local clock at the moment of the call. The expiry value
        /// is copied from LocalSessionExpiryTime, not calculated here.
        /// </summary>
        public Session Init(UserLoginResponse response)
        {
            _session = new Session()
            {
                Email = response.Email,
                UserName = response.UserName,
                RoleId = response.RoleId,
                Token = response.Token,
                LastSignedIn = DateTime.Now,
                TokenExpiryTime = response.LocalSessionExpiryTime
            };
            return _session;
        }
        public Session Init(Session response)
        {
            _session = response;
            return _session;
        }
        public CarData Init(CarData response)
        {
            _carData = response;
            return _carData;
        }
        public void TestCreate()
        {
            // The task is started and not awaited, so the method returns before the write
            // finishes. Any exception inside the task is not seen by the caller.
            Task.Run(async () =>
            {
                var session = await EncryptionHelper.EncryptData(string.Empty);
                await _fileHandler.WriteToFileAsync(session);
            });
        }
        public async Task CreateLocalCarData(CarData carData)
        {
            var encrypted_car_data = await EncryptionHelper.EncryptData(JsonConvert.SerializeObject(carData));
            await _carFileHandler.WriteToFileAsync(encrypted_car_data);
        }
        /// <summary>
        /// A missing file reads as "", and that empty string is passed to DecryptData. An empty or
        /// null result gives null. Any exception, such as a decryption failure or malformed JSON,
        /// is passed to DebugException and also gives null.
        /// </summary>
        public async Task<CarData> GetLocalCarData()
        {
            try
            {
                var encrypted_car_data = _carFileHandler.ReadFromFile();
                var data = await EncryptionHelper.DecryptData(encrypted_car_data);
                if (string.IsNullOrEmpty(data))
                {
                    return null;
                }
                var result = JsonConvert.DeserializeObject<CarData>(data);
                return result;
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex);
                return null;
            }
        }
        public MainWindow.Car Init(MainWindow.Car response)
        {
            _carBrands = response;
            return _carBrands;
        }
        public async Task CreateLocalCarBrands(MainWindow.Car carBrands)
        {
            var encrypted_car_brands = await EncryptionHelper.EncryptData(JsonConvert.SerializeObject(carBrands));
            await _vehicleBrandsfileHandler.WriteToFileAsync(encrypted_car_brands);
        }
        public async Task<MainWindow.Car> GetLocalCarBrands()
        {
            try
            {
                var encrypted_car_brands = _vehicleBrandsfileHandler.ReadFromFile();
                var data = await EncryptionHelper.DecryptData(encrypted_car_brands);
                if (string.IsNullOrEmpty(data))
                {
                    return null;
                }
                var result = JsonConvert.DeserializeObject<MainWindow.Car>(data);
                return result;
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex);
                return null;
            }
        }
        /// <summary>
        /// The file is not deleted; it is overwritten with an encrypted empty string.
        /// GetLocalCarBrands then decrypts this to "" and returns null.
        /// </summary>
        public async Task RemoveLocalCarBrands()
        {
            var session = await EncryptionHelper.EncryptData(string.Empty);
            await _vehicleBrandsfileHandler.WriteToFileAsync(session);
        }

        public MainWindow.Model Init(MainWindow.Model response)
        {
            _carModels = response;
            return _carModels;
        }
        public async Task CreateLocalCarModels(MainWindow.Model carModels)
        {
            var encrypted_car_models = await EncryptionHelper.EncryptData(JsonConvert.SerializeObject(carModels));
            await _vehicleModelsfileHandler.WriteToFileAsync(encrypted_car_models);
        }
        public async Task<MainWindow.Model> GetLocalCarModels()
        {
            try
            {
                var encrypted_car_models = _vehicleModelsfileHandler.ReadFromFile();
                var data = await EncryptionHelper.DecryptData(encrypted_car_models);
                if (string.IsNullOrEmpty(data))
                {
                    return null;
                }
                var result = JsonConvert.DeserializeObject<MainWindow.Model>(data);
                return result;
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex);
                return null;
            }
        }
        public async Task RemoveLocalCarModels()
        {
            var session = await EncryptionHelper.EncryptData(string.Empty);
            await _vehicleModelsfileHandler.WriteToFileAsync(session);
        }
        public void TestRead()
        {
            // The decrypted text is assigned but not returned or stored, and the caller does not
            // wait for the task.
            Task.Run(async () =>
            {
                var session = await _fileHandler.ReadFromFileAsync();
                var data = await EncryptionHelper.DecryptData(session);
            });
        }
        public async Task CreateLocalSession(Session session)
        {
            var encrypted_session = await EncryptionHelper.EncryptData(JsonConvert.SerializeObject(session));
            await _fileHandler.WriteToFileAsync(encrypted_session);
        }
        /// <summary>
        /// Unlike the other writers, this writes the string exactly as given, with no JSON or
        /// EncryptionHelper step. The file holds only whatever form the caller supplies.
        /// </summary>
        public async Task SaveLoginInfo(string creds)
        {
            await _credsFileHandler.WriteToFileAsync(creds);
        }
        /// <summary>
        /// Both a missing file and an empty file give null, because ReadFromFile returns "" for a
        /// missing file.
        /// </summary>
        public string GetLoginInfo()
        {
            try
            {
                var temp_session = _credsFileHandler.ReadFromFile();
                if (string.IsNullOrEmpty(temp_session))
                {
                    return null;
                }
                return temp_session;
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex);
                return null;
            }
        }
        /// <summary>
        /// Clearing the session follows the same pattern as the other Remove methods, so
        /// GetLocalSession returns null afterwards.
        /// </summary>
        public async Task RemoveLocalSession()
        {
            var session = await EncryptionHelper.EncryptData(string.Empty);
            await _fileHandler.WriteToFileAsync(session);
        }
        public async Task RemoveLocalCarData()
        {
            var session = await EncryptionHelper.EncryptData(string.Empty);
            await _carFileHandler.WriteToFileAsync(session);
        }
        /// <summary>
        /// The steps mirror GetLocalCarData: read synchronously, decrypt, treat empty text as no
        /// session, and otherwise deserialize. Any failure is reported through DebugException and
        /// gives null.
        /// </summary>
        public async Task<Session> GetLocalSession()
        {
            try
            {
                var encrypted_session = _fileHandler.ReadFromFile();
                var data = await EncryptionHelper.DecryptData(encrypted_session);
                if (string.IsNullOrEmpty(data))
                {
                    return null;
                }
                var result = JsonConvert.DeserializeObject<Session>(data);
                return result;
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex);
                return null;
            }
        }
        /// <summary>
        /// Each static Check method creates a new helper, which also makes sure the folder exists,
        /// and discards the helper after a single read.
        /// </summary>
        public static async Task<Session> CheckLocalSession()
        {
            SessionHelper sessionHelper = new SessionHelper();
            var result = await sessionHelper.GetLocalSession();
            return result;
        }
        public static async Task<CarData> CheckLocalCarData()
        {
            SessionHelper sessionHelper = new SessionHelper();
            var result = await sessionHelper.GetLocalCarData();
            return result;
        }
        public static async Task<MainWindow.Car> CheckLocalCarBrands()
        {
            SessionHelper sessionHelper = new SessionHelper();
            var result = await sessionHelper.GetLocalCarBrands();
            return result;
        }
        public static async Task<MainWindow.Model> CheckLocalCarModels()
        {
            SessionHelper sessionHelper = new SessionHelper();
            var result = await sessionHelper.GetLocalCarModels();
            return result;
        }
        public static string CheckLoginInfo()
        {
            SessionHelper sessionHelper = new SessionHelper();
            var result = sessionHelper.GetLoginInfo();
            return result;
        }
    }
}
