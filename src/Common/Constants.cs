/*
 * Holds the application's fixed strings, numbers and small enums in one namespace so other classes
 * can refer to them by name. Most entries are compile-time constants, but ALLOWED_ROLES and
 * PRODUCT_ID are static fields and can be changed at runtime. The file-name constants all begin
 * with a backslash because SessionHelper joins them to a folder path by plain string
 * concatenation. TextConstants and ByteName describe an eight-byte data block: DataBytesCount is
 * 8, and ByteName names positions ZERO through SEVEN, which have the values 0 to 7.
 */
using System.Collections.Generic;

namespace CAN_Master.Common
{
    public static class Constants
    {
        public const string EXCEPTION_TITLE = "EXCEPTION OCCURED";
        public const string GRID_HANDLER_EXCEPTION_TITLE = "GRID HANDLER EXCEPTION OCCURED";
        public const string END_OF_EXCEPTION = "--------------END OF EXCEPTION--------------";
        public const string SETTINGS_NOT_FOUND_EXCEPTION = "Settings not found";
        public const string ROLE_NOT_ALLOWED = "Cannot login with this user. Please contact administrator";
        public const string NON_ASSOCIATED_PRODUCT = "Access Denied";
        public const string PROVIDE_VALID_EMAIL = "Please provide valid email";
        public const string SOMETHING_WENT_WRONG = "Something went wrong";
        public const string PASSWORDS_NOT_MATCH = "Confirm Password did not match";
        public const string OTP_RESEND = "Verification Code is sent to your email";
        public const string VehicleSettings = "Vehicle_Settings";
        public const string CarMakeId = "Car_Make_Id";
        public const string CarMakeName = "Car_Make_Name";
        public const string CarModelId = "Car_Model_Id";
        public const string CarModelName = "Car_Model_Name";
        public const string CarYear = "Car_Year";
        public const string CarWheelId = "Car_Wheel_Id";
        public const string CarWheelName = "Car_Wheel_Name";
        public const string CarGearBoxId = "Car_GearBox_Id";
        public const string CarGearBoxName = "Car_GearBox_Name";
        public const string CarEngineTypeId = "Car_EngineType_Id";
        public const string CarEngineTypeName = "Car_EngineType_Name";
        public const string CarRegistrationNumber = "Car_Registration_Number";
        public const string CONSTANT_NAME_ID = "ID";
        public const string DEFAULT_ZERO_HEX = "00";
        public const string EMPTYSTRING = "";
        public const string EMAILREGEX = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";
        /// <summary>
        /// The leading backslash acts as the separator when this is appended, for example
        /// GetOrCreateFolder() + SESSION_FILE_PATH gives "&lt;Documents&gt;\CAN
        /// Master\Session.ini".
        /// </summary>
        public const string SESSION_FILE_PATH = "\\Session.ini";
        public const string CarData_FILE_PATH = "\\CarData.ini";
        public const string VehicleBrands_FILE_PATH = "\\VehicleBrands.ini";
        public const string VehicleModels_FILE_PATH = "\\VehicleModels.ini";
        public const string REMEMBER_ME_FILE = "\\RememberMe.txt";
        /// <summary>
        /// This is the folder name that SessionHelper creates under My Documents; every file-path
        /// constant above is placed inside it.
        /// </summary>
        public const string Folder_Name = "CAN Master";
        public const string Application_Title = "CAN Master Config Tool";
        public const int SESSION_EXPIRY_DAYS = 5;
        public const string APPLICATION_JSON_FORMAT = "application/json";
        public const string ASCENDING = "asc";
        public const string DESCENDING = "desc";
        public const string ENCRYPTION_KEY = "EncryptionKey";
        public const string ENCRYPTION_IV = "EncryptionIV";
        public const string BASE_URL = "BaseURL";
        public const string LOGIN_URL = "LoginURL";
        public const string LOGOUT_URL = "LogoutURL";
        public const string SEND_OTP_URL = "SendOTPURL";
        public const string FORGOT_PASS_URL = "ForgotPassURL";
        public const string PRODUCT_CONN_STATUS = "ProductConnStatus";
        /// <summary>
        /// This is a mutable static list rather than a const, so any code can add or remove role
        /// numbers at runtime and every reader sees the change.
        /// </summary>
        public static List<int> ALLOWED_ROLES = new List<int>()
        {
            1,2,3,4,5
        };
        /// <summary>
        /// This is a static field, not a const, so its value can be reassigned while the program
        /// runs.
        /// </summary>
        public static int PRODUCT_ID = 2;
    }
    /// <summary>
    /// The members take their default values, Ascending = 0 and Descending = 1.
    /// </summary>
    public enum SortBy
    {
        Ascending,
        Descending
    }
    public static class AppSettingsKeys
    {
        public const string UpdateXmlUrl = "https://updates.example/production/Can_Master_Releases/update.xml";
        public const int TotalFadeOutSeconds = 5;
    }
    public static class TextConstants
    {
        public const string DialogBoxChangeMessageContent = "The message ID, source and data bytes of this block are going to be reset. ";
        public const string DialogBoxMessageContentPleaseReview = "Please review the configuration afterwards.";
        public const uint DefaultIdExtended = 0x18FF2501u;
        public const byte DefaultIdSource = 1;
        public const int DataBytesCount = 8;
        public const string RadioBtnDefaultBitValue = "I";
        public const string RadioBtnOneBitValue = "1";
        public const byte OneBitValue = 1;
        public const byte ZeroBitValue = 0;
    }
    public static class CompanyConstants
    {
        /// <summary>
        /// Because this is a const that refers to a const, it is replaced with the same string
        /// value at compile time.
        /// </summary>
        public const string PromptCompanyNameApplicationName = Constants.Application_Title;
    }
    public enum ByteName
    {
        /// <summary>
        /// There are eight members, one per data byte, matching TextConstants.DataBytesCount.
        /// </summary>
        ZERO, ONE, TWO, THREE, FOUR, FIVE, SIX, SEVEN
    }
}
