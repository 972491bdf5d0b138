using CAN_Master.Helpers;
using CAN_Master.Models;
using CAN_Master.Profile;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Net.WebSockets;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace CAN_Master
{
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {
        #region To Progress Bar
        Array OB_COLLECTION_ARRAY; //To use for frequency msgs
        #endregion

        bool CONNECTED_ALREADY;

        #region Common For All
        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Init(int wnd, byte[] parm1);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Register(ref int pipe, uint vid, uint pid, int mi, byte rep_id, byte rep_len, byte rep_type);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Deregister(int pipe);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Write(int pipe, byte[] buffer, uint to_write, ref uint written);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Read(int pipe, byte[] buffer, uint to_read, ref uint read);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Attached(int pipe, IntPtr wparam, IntPtr lparam);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Request(int pipe);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Find(int pipe);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Info();

        [DllImport("kernel32.dll", EntryPoint = "LoadLibraryW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr LoadLibrary(string path);

        // Setup state tracking flag across whole application - CAN Master 0x2DAB 0xC028
        const string msgStatusConnected = "Device connected";
        const string msgStatusDisConnected = "Not connected";
        public uint IxtalioVID = 0x2DAB;
        public uint IxtalioPID = 0xC028;

        #region AHid Definitions

        const int WM_CREATE = 1;
        const int WM_DEVICECHANGE = 537;
        const int AHID_DATARECEIVED = 1125;
        const int AHID_REP_TYPE_INT_IN = 0;
        const int AHID_REP_TYPE_INT_OUT = 1;
        const int AHID_REP_TYPE_FEATURE = 2;
        const int AHID_OK = 0;
        const int AHID_ATTACHED = 1;
        const int AHID_REMOVED = 2;
        const int AHID_NOT_LISTED = 3;
        const int AHID_IO_ERROR = 4;
        const int AHID_NOT_INITIALIZED = 5;
        const int AHID_LICENSE_ERROR = 6;
        const int AHID_OTHER_ERROR = 7;
        const int AHID_WRONG_PARAMETER = 8;


        int _pipeOut;

        int _pipeIn;

        uint _repSize;

        int _register;

        int _deregister;

        int _write;

        public bool _connected;

        internal uint hwFirmwareVer;
        int rowIndex;

        ObservableCollection<DataGridItem> dataGridItems;

        ObservableCollection<DataGridItem> removedDataGridItems; //To store Deleted Items, in a list
        ExportItem exportedItem;


        SessionHelper _sessionHelper;
        public Session _sessionUser;

        internal DispatcherTimer dataSyncTimer;
        private int dataBlockCount;
        private int inProgress;


        #endregion

        #region Upload Related
        internal DispatcherTimer uploadTimer;

        internal DispatcherTimer serialUpTimer;

        internal string uploadMessages;

        protected ProgressDialogController uploadController;

        enum OpStages
        {
            Idle,
            Start,
            InitLoad,
            InitLoadProgress,
            Data,
            opGenSettings,
            opDataBlocks,
            EOF,
            ErrorOccured
        };

        OpStages uploadStage;

        /// <summary>
        /// Operation of a '$3' request (byte [2])
        /// </summary>
        enum OpModes : byte
        {
            WT_GEN = (byte)'a',
            WT_SENS_BLOCK = (byte)'b',
            RD_GEN = (byte)'c',
            RD_SENS_BLOCK = (byte)'d'
        };

        #endregion

        #region Download Related

        internal DispatcherTimer downloadTimer;

        internal string importMessages;

        protected ProgressDialogController importController;

        OpStages importStage;

        #endregion

        #region Scanner Controls
        ConcurrentDictionary<string, bool> dictionary = new ConcurrentDictionary<string, bool>();
        bool is_scanner_running = false;

        ObservableCollection<FilterValue> filterValues;

        bool is_AutoHide;


        int startInt, endInt;

        string sortBy;
        #endregion
        Dictionary<string, uint> messageIdDict;
        Dictionary<string, byte> messageSourceDict;
        Dictionary<string, bool> messageFormatDict;
        Dictionary<string, bool> customFlagDict;
        #endregion


        #region Input Window

        #region Signal Details input
        Dictionary<string, uint> msgIdInputDict;
        Dictionary<string, byte> msgSourceInputDict;
        Dictionary<string, bool> msgFormatInputDict;
        #endregion
        #endregion

        #region Profile Stuffs
        /// <summary>
        /// Profile controller
        /// </summary>
        protected ProgressDialogController profileController;

        /// <summary>
        /// Profile file from remote server
        /// </summary>
        Profile.Profile eProfile;

        /// <summary>
        /// Supported settings file
        /// </summary>
        Profile.Profile settingsFile;
        /// <summary>
        /// User notes file
        /// </summary>
        Profile.Profile userNotesFile;

        /// <summary>
        ///  To avoid messing up properties while retrives profile.
        /// </summary>
        public bool isFetchingProfile = false;

        /// <summary>
        ///  Check whether the car has been changed or not.
        /// </summary>
        public bool isCarChanged = false;
        public bool isModelChanged = false;

        /// <summary>
        /// Check if Signal_type has been changed
        /// </summary>
        public bool isSignalTypeChanged = false;

        /// <summary>
        /// Observable signal filter collection
        /// </summary>
        public ObservableCollection<SignalFilter> signalFilterCollection;

        /// <summary>
        /// Observable collection of signal ids
        /// </summary>
        public ObservableCollection<string> signalIdList;

        /// <summary>
        /// To ensure the operation happening for Make.
        /// </summary>
        private bool isCheckingMake = false;
        private bool isCheckingModel = false;


        int signalsPerPage;
        int currentPage;
        int maxPages;
        long totalRecords;
        #endregion


        /// <summary>
        /// To find Ixtalio, after connecting device.
        /// </summary>
        /// <param name="searchDelay"></param>
        /// <returns></returns>
        public async Task WaitForStatusSetup(int searchDelay)
        {
            await Task.Delay(searchDelay);
            if (_connected == true)
            {
                tbIxtalioStatus.Text = msgStatusConnected;
            }
            else
            {
                if (CONNECTED_ALREADY == true)
                {
                    CONNECTED_ALREADY = !CONNECTED_ALREADY;
                }
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;

        private const string radCMBitPrefix = "radCMBit";
        private bool bitValue = false;
        private int CMMsgLength12 = 8;
        private int CMMsgLength13 = 8;
        private int CMMsgLength14 = 8;

        public MainWindow(Session session)
        {
            _sessionHelper = new SessionHelper();
            _sessionUser = _sessionHelper.Init(session);

            dataGridItems = new ObservableCollection<DataGridItem>();
            removedDataGridItems = new ObservableCollection<DataGridItem>();
            exportedItem = new ExportItem();
            filterValues = new ObservableCollection<FilterValue>();
            messageIdDict = new Dictionary<string, uint>();
            messageSourceDict = new Dictionary<string, byte>();
            messageFormatDict = new Dictionary<string, bool>();
            customFlagDict = new Dictionary<string, bool>();
            msgIdInputDict = new Dictionary<string, uint>();
            msgSourceInputDict = new Dictionary<string, byte>();
            msgFormatInputDict = new Dictionary<string, bool>();
            eProfile = new Profile.Xml();
            signalFilterCollection = new ObservableCollection<SignalFilter>();
            signalsPerPage = 10;
            currentPage = 1;
            maxPages = 1;

            CANBUS_MSG_SOURCE = new ObservableCollection<byte>(new byte[18]);
            CANBUS_MSG_IDS = new ObservableCollection<uint>(new uint[18]);
            BTS0_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            BTS1_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT0_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT1_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT2_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT3_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT4_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT5_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT6_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT7_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT8_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT9_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT10_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT11_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT12_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT13_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT14_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            CMBIT15_DATA_BYTES = new ObservableCollection<byte>(new byte[24]);
            STATUS_BIT_COLOR = new ObservableCollection<SolidColorBrush>(Enumerable.Repeat(Brushes.Black, 18));
            CANBUS_MSG_SOURCE_COPY = new ObservableCollection<byte>(new byte[18]);
            CANBUS_MSG_IDS_COPY = new ObservableCollection<uint>(new uint[18]);
            MSG_FORMAT_COPY = new Dictionary<int, string>();
            CAN_PORT_COPY = new Dictionary<int, string>();
            BTS0_DATA_BYTES_COPY = new ObservableCollection<byte>();
            BTS1_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT0_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT1_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT2_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT3_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT4_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT5_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT6_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT7_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT8_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT9_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT10_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT11_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT12_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT13_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT14_DATA_BYTES_COPY = new ObservableCollection<byte>();
            CMBIT15_DATA_BYTES_COPY = new ObservableCollection<byte>();

            accountUserName.Text = _sessionUser?.UserName;
            tbGUIversion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
            tbIxtalioStatus.Text = msgStatusDisConnected;
            gridList.ItemsSource = dataGridItems;
        }

        #region Nested Types
        public enum enAccessMode
        {
            Export,
            Import
        }

        enum LOG_COLORS
        {
            NORMAL,
            SUCCESS,
            WARNING,
            ERROR
        }

        enum LOG_TYPE
        {
            INFO,
            DATA
        }

        delegate Point GetPosition(IInputElement element);

        public class GetMakeNames : CarMake
        {
        }

        public class GetModelNames : CarModel
        {
            public int makeId { get; set; }
        }

        public class Car
        {
            public List<GetMakeNames> getMakeNames { get; set; }
        }

        public class Model
        {
            public List<GetModelNames> getModelNames { get; set; }
        }

        public class GetSignalTypeNames
        {
            public int id { get; set; }
            public string name { get; set; }
        }

        public class SignalType
        {
            public List<GetSignalTypeNames> getSignalTypeNames { get; set; }
        }

        public class SignalFilter : CarSignals
        {
        }

        public class FetchSignalReponse : FetchSignalsReponse
        {
        }

        /// <summary>
        /// Request body of the signal report listing
        /// </summary>
        public class FetchSignal
        {
            public int page { get; set; }
            public int size { get; set; }
            public Dictionary<string, string>[] filterBy { get; set; }
        }

        public class FileDetail
        {
            public string FileName { get; set; }
            public long FileSize { get; set; }
        }

        /// <summary>
        /// Response of the signal file upload
        /// </summary>
        public class FileDetails
        {
            public List<FileDetail> listFileResponse { get; set; }
        }

        /// <summary>
        /// A scanned CAN ID in the filter list
        /// </summary>
        public class FilterValue : NotifyPropertyChanged
        {
            private bool _isCheck;

            public string ID { get; set; }
            public uint BinaryId { get; set; }
            public bool isCheck
            {
                get => _isCheck;
                set
                {
                    _isCheck = value;
                    OnPropertyChanged();
                }
            }
        }

        public class IpInfo
        {
            public string Ip { get; set; }
            public string Country { get; set; }
        }
        #endregion

        #region MainWindow Controls

        internal MainWindow MetroMain;

        #endregion

        #region StatusBar Controller
        internal TextBlock accountUserName;
        internal ComboBox RB_CMBit9EX_29S;
        internal ComboBox RB_CMBit10EX_29S;
        internal ComboBox RB_CMBit11EX_29S;
        internal RadioButton radCM15SetByte6Bit1;
        internal TabControl tabConMain;
        internal TabItem tiConfig;
        internal Button btnEnterBoot;
        internal ToggleSwitch tglDataSync;
        internal Border brUt0;
        internal Border brUt1;
        internal Border brCMbit0;
        internal Border brCMbit1;
        internal Border brCMbit2;
        internal Border brCMbit3;
        internal Border brCMbit4;
        internal Border brCMbit5;
        internal Border brCMbit6;
        internal Border brCMbit7;
        internal Border brCMbit8;
        internal Border brCMbit9;
        internal Border brCMbit10;
        internal Border brCMbit11;
        internal Border brCMbit12;
        internal Border brCMbit13;
        internal Border brCMbit14;
        internal Border brCMbit15;
        internal ScrollViewer configScrollerView;
        internal TextBlock tbGSCanvBaud;
        internal TextBlock tbGSCandrbBaud;
        internal TextBlock tbGSPwrEn;
        internal ComboBox cmbBaudCAN0;
        internal ToggleSwitch tglEnCanvPwr;
        internal CheckBox cbCMCanvPwrDown;
        internal NumericUpDown nudPwrInactTimer;
        internal CheckBox cbCMCanvWakeupDRB;
        internal CheckBox cbCMCanvWakeupOnRegMsg;
        internal ComboBox cmbBaudCAN1;
        internal CheckBox cbDRBAcceptSleepReq;
        internal CheckBox cbDRBAcceptWakepReq;
        internal CheckBox cbDRBSendSleepReq;
        internal ToggleSwitch tsPMgr;
        internal NumericUpDown nudPwrCMPos;
        internal RadioButton radOptMode0;
        internal RadioButton radOptMode1;
        internal RadioButton radOptMode2;
        internal NumericUpDown nudVoltMin;
        internal NumericUpDown nudVoltMax;
        internal NumericUpDown nudBts0Fuse;
        internal NumericUpDown nudBts1Fuse;
        internal TextBox tbxSampleBin;
        internal CheckBox cbShowHex_BTS0;
        internal CheckBox cbShowDec_BTS0;
        internal Button btnSignalReport0;
        internal Button btnFetchSignal0;
        internal System.Windows.Controls.Primitives.ToggleButton toggle0;
        internal Button btnClear0;
        internal CheckBox cbBts0Msg_custom;
        internal TextBox msgBtsId_0;
        internal RadioButton radBts0MsgTyS;
        internal RadioButton radBts0MsgTyE;
        internal StackPanel bts0ByteStack0;
        internal Button btnByte7Clear0;
        internal RadioButton radBts0B7I;
        internal RadioButton radBts0B7B;
        internal Button btnByte6Clear0;
        internal RadioButton radBts0B6I;
        internal RadioButton radBts0B6B;
        internal Button btnByte5Clear0;
        internal RadioButton radBts0B5I;
        internal RadioButton radBts0B5B;
        internal Button btnByte4Clear0;
        internal RadioButton radBts0B4I;
        internal RadioButton radBts0B4B;
        internal Button btnByte3Clear0;
        internal RadioButton radBts0B3I;
        internal RadioButton radBts0B3B;
        internal Button btnByte2Clear0;
        internal RadioButton radBts0B2I;
        internal RadioButton radBts0B2B;
        internal Button btnByte1Clear0;
        internal RadioButton radBts0B1I;
        internal RadioButton radBts0B1B;
        internal Button btnByte0Clear0;
        internal RadioButton radBts0B0I;
        internal RadioButton radBts0B0B;
        internal TextBlock tbSignalType0;
        internal TextBlock tbSignalDescription0;
        internal CheckBox cbShowHex_BTS1;
        internal CheckBox cbShowDec_BTS1;
        internal Button btnSignalReport1;
        internal Button btnFetchSignal1;
        internal System.Windows.Controls.Primitives.ToggleButton toggle1;
        internal Button btnClear1;
        internal CheckBox cbBts1Msg_custom;
        internal TextBox msgBtsId_1;
        internal RadioButton radBts1MsgTyS;
        internal RadioButton radBts1MsgTyE;
        internal Button btnByte7Clear1;
        internal RadioButton radBts1B7I;
        internal RadioButton radBts1B7B;
        internal Button btnByte6Clear1;
        internal RadioButton radBts1B6I;
        internal RadioButton radBts1B6B;
        internal Button btnByte5Clear1;
        internal RadioButton radBts1B5I;
        internal RadioButton radBts1B5B;
        internal Button btnByte4Clear1;
        internal RadioButton radBts1B4I;
        internal RadioButton radBts1B4B;
        internal Button btnByte3Clear1;
        internal RadioButton radBts1B3I;
        internal RadioButton radBts1B3B;
        internal Button btnByte2Clear1;
        internal RadioButton radBts1B2I;
        internal RadioButton radBts1B2B;
        internal Button btnByte1Clear1;
        internal RadioButton radBts1B1I;
        internal RadioButton radBts1B1B;
        internal Button btnByte0Clear1;
        internal RadioButton radBts1B0I;
        internal RadioButton radBts1B0B;
        internal TextBlock tbSignalType1;
        internal TextBlock tbSignalDescription1;
        internal CheckBox cbShowHex_CMBit0;
        internal CheckBox cbShowDec_CMBit0;
        internal Button btnSignalReport2;
        internal Button btnFetchSignal2;
        internal System.Windows.Controls.Primitives.ToggleButton toggle2;
        internal Button btnClear2;
        internal CheckBox cbCM0Msg_custom;
        internal TextBox msgCMId_0;
        internal RadioButton radCMBit0MsgTyS;
        internal RadioButton radCMBit0MsgTyE;
        internal Button btnByte7Clear2;
        internal RadioButton radCMBit0B7I;
        internal RadioButton radCMBit0B7B;
        internal Button btnByte6Clear2;
        internal RadioButton radCMBit0B6I;
        internal RadioButton radCMBit0B6B;
        internal Button btnByte5Clear2;
        internal RadioButton radCMBit0B5I;
        internal RadioButton radCMBit0B5B;
        internal Button btnByte4Clear2;
        internal RadioButton radCMBit0B4I;
        internal RadioButton radCMBit0B4B;
        internal Button btnByte3Clear2;
        internal RadioButton radCMBit0B3I;
        internal RadioButton radCMBit0B3B;
        internal Button btnByte2Clear2;
        internal RadioButton radCMBit0B2I;
        internal RadioButton radCMBit0B2B;
        internal Button btnByte1Clear2;
        internal RadioButton radCMBit0B1I;
        internal RadioButton radCMBit0B1B;
        internal Button btnByte0Clear2;
        internal RadioButton radCMBit0B0I;
        internal RadioButton radCMBit0B0B;
        internal TextBlock tbSignalType2;
        internal TextBlock tbSignalDescription2;
        internal CheckBox cbShowHex_CMBit1;
        internal CheckBox cbShowDec_CMBit1;
        internal Button btnSignalReport3;
        internal Button btnFetchSignal3;
        internal System.Windows.Controls.Primitives.ToggleButton toggle3;
        internal Button btnClear3;
        internal CheckBox cbCM1Msg_custom;
        internal TextBox msgCMId_1;
        internal RadioButton radCMBit1MsgTyS;
        internal RadioButton radCMBit1MsgTyE;
        internal Button btnByte7Clear3;
        internal RadioButton radCMBit1B7I;
        internal RadioButton radCMBit1B7B;
        internal Button btnByte6Clear3;
        internal RadioButton radCMBit1B6I;
        internal RadioButton radCMBit1B6B;
        internal Button btnByte5Clear3;
        internal RadioButton radCMBit1B5I;
        internal RadioButton radCMBit1B5B;
        internal Button btnByte4Clear3;
        internal RadioButton radCMBit1B4I;
        internal RadioButton radCMBit1B4B;
        internal Button btnByte3Clear3;
        internal RadioButton radCMBit1B3I;
        internal RadioButton radCMBit1B3B;
        internal Button btnByte2Clear3;
        internal RadioButton radCMBit1B2I;
        internal RadioButton radCMBit1B2B;
        internal Button btnByte1Clear3;
        internal RadioButton radCMBit1B1I;
        internal RadioButton radCMBit1B1B;
        internal Button btnByte0Clear3;
        internal RadioButton radCMBit1B0I;
        internal RadioButton radCMBit1B0B;
        internal TextBlock tbSignalType3;
        internal TextBlock tbSignalDescription3;
        internal CheckBox cbShowHex_CMBit2;
        internal CheckBox cbShowDec_CMBit2;
        internal Button btnSignalReport4;
        internal Button btnFetchSignal4;
        internal System.Windows.Controls.Primitives.ToggleButton toggle4;
        internal Button btnClear4;
        internal CheckBox cbCM2Msg_custom;
        internal TextBox msgCMId_2;
        internal RadioButton radCMBit2MsgTyS;
        internal RadioButton radCMBit2MsgTyE;
        internal Button btnByte7Clear4;
        internal RadioButton radCMBit2B7I;
        internal RadioButton radCMBit2B7B;
        internal Button btnByte6Clear4;
        internal RadioButton radCMBit2B6I;
        internal RadioButton radCMBit2B6B;
        internal Button btnByte5Clear4;
        internal RadioButton radCMBit2B5I;
        internal RadioButton radCMBit2B5B;
        internal Button btnByte4Clear4;
        internal RadioButton radCMBit2B4I;
        internal RadioButton radCMBit2B4B;
        internal Button btnByte3Clear4;
        internal RadioButton radCMBit2B3I;
        internal RadioButton radCMBit2B3B;
        internal Button btnByte2Clear4;
        internal RadioButton radCMBit2B2I;
        internal RadioButton radCMBit2B2B;
        internal Button btnByte1Clear4;
        internal RadioButton radCMBit2B1I;
        internal RadioButton radCMBit2B1B;
        internal Button btnByte0Clear4;
        internal RadioButton radCMBit2B0I;
        internal RadioButton radCMBit2B0B;
        internal TextBlock tbSignalType4;
        internal TextBlock tbSignalDescription4;
        internal CheckBox cbShowHex_CMBit3;
        internal CheckBox cbShowDec_CMBit3;
        internal Button btnSignalReport5;
        internal Button btnFetchSignal5;
        internal System.Windows.Controls.Primitives.ToggleButton toggle5;
        internal Button btnClear5;
        internal CheckBox cbCM3Msg_custom;
        internal TextBox msgCMId_3;
        internal RadioButton radCMBit3MsgTyS;
        internal RadioButton radCMBit3MsgTyE;
        internal Button btnByte7Clear5;
        internal RadioButton radCMBit3B7I;
        internal RadioButton radCMBit3B7B;
        internal Button btnByte6Clear5;
        internal RadioButton radCMBit3B6I;
        internal RadioButton radCMBit3B6B;
        internal Button btnByte5Clear5;
        internal RadioButton radCMBit3B5I;
        internal RadioButton radCMBit3B5B;
        internal Button btnByte4Clear5;
        internal RadioButton radCMBit3B4I;
        internal RadioButton radCMBit3B4B;
        internal Button btnByte3Clear5;
        internal RadioButton radCMBit3B3I;
        internal RadioButton radCMBit3B3B;
        internal Button btnByte2Clear5;
        internal RadioButton radCMBit3B2I;
        internal RadioButton radCMBit3B2B;
        internal Button btnByte1Clear5;
        internal RadioButton radCMBit3B1I;
        internal RadioButton radCMBit3B1B;
        internal Button btnByte0Clear5;
        internal RadioButton radCMBit3B0I;
        internal RadioButton radCMBit3B0B;
        internal TextBlock tbSignalType5;
        internal TextBlock tbSignalDescription5;
        internal CheckBox cbShowHex_CMBit4;
        internal CheckBox cbShowDec_CMBit4;
        internal Button btnSignalReport6;
        internal Button btnFetchSignal6;
        internal System.Windows.Controls.Primitives.ToggleButton toggle6;
        internal Button btnClear6;
        internal CheckBox cbCM4Msg_custom;
        internal TextBox msgCMId_4;
        internal RadioButton radCMBit4MsgTyS;
        internal RadioButton radCMBit4MsgTyE;
        internal Button btnByte7Clear6;
        internal RadioButton radCMBit4B7I;
        internal RadioButton radCMBit4B7B;
        internal Button btnByte6Clear6;
        internal RadioButton radCMBit4B6I;
        internal RadioButton radCMBit4B6B;
        internal Button btnByte5Clear6;
        internal RadioButton radCMBit4B5I;
        internal RadioButton radCMBit4B5B;
        internal Button btnByte4Clear6;
        internal RadioButton radCMBit4B4I;
        internal RadioButton radCMBit4B4B;
        internal Button btnByte3Clear6;
        internal RadioButton radCMBit4B3I;
        internal RadioButton radCMBit4B3B;
        internal Button btnByte2Clear6;
        internal RadioButton radCMBit4B2I;
        internal RadioButton radCMBit4B2B;
        internal Button btnByte1Clear6;
        internal RadioButton radCMBit4B1I;
        internal RadioButton radCMBit4B1B;
        internal Button btnByte0Clear6;
        internal RadioButton radCMBit4B0I;
        internal RadioButton radCMBit4B0B;
        internal TextBlock tbSignalType6;
        internal TextBlock tbSignalDescription6;
        internal CheckBox cbShowHex_CMBit5;
        internal CheckBox cbShowDec_CMBit5;
        internal Button btnSignalReport7;
        internal Button btnFetchSignal7;
        internal System.Windows.Controls.Primitives.ToggleButton toggle7;
        internal Button btnClear7;
        internal CheckBox cbCM5Msg_custom;
        internal TextBox msgCMId_5;
        internal RadioButton radCMBit5MsgTyS;
        internal RadioButton radCMBit5MsgTyE;
        internal Button btnByte7Clear7;
        internal RadioButton radCMBit5B7I;
        internal RadioButton radCMBit5B7B;
        internal Button btnByte6Clear7;
        internal RadioButton radCMBit5B6I;
        internal RadioButton radCMBit5B6B;
        internal Button btnByte5Clear7;
        internal RadioButton radCMBit5B5I;
        internal RadioButton radCMBit5B5B;
        internal Button btnByte4Clear7;
        internal RadioButton radCMBit5B4I;
        internal RadioButton radCMBit5B4B;
        internal Button btnByte3Clear7;
        internal RadioButton radCMBit5B3I;
        internal RadioButton radCMBit5B3B;
        internal Button btnByte2Clear7;
        internal RadioButton radCMBit5B2I;
        internal RadioButton radCMBit5B2B;
        internal Button btnByte1Clear7;
        internal RadioButton radCMBit5B1I;
        internal RadioButton radCMBit5B1B;
        internal Button btnByte0Clear7;
        internal RadioButton radCMBit5B0I;
        internal RadioButton radCMBit5B0B;
        internal TextBlock tbSignalType7;
        internal TextBlock tbSignalDescription7;
        internal CheckBox cbShowHex_CMBit6;
        internal CheckBox cbShowDec_CMBit6;
        internal Button btnSignalReport8;
        internal Button btnFetchSignal8;
        internal System.Windows.Controls.Primitives.ToggleButton toggle8;
        internal Button btnClear8;
        internal CheckBox cbCM6Msg_custom;
        internal TextBox msgCMId_6;
        internal RadioButton radCMBit6MsgTyS;
        internal RadioButton radCMBit6MsgTyE;
        internal Button btnByte7Clear8;
        internal RadioButton radCMBit6B7I;
        internal RadioButton radCMBit6B7B;
        internal Button btnByte6Clear8;
        internal RadioButton radCMBit6B6I;
        internal RadioButton radCMBit6B6B;
        internal Button btnByte5Clear8;
        internal RadioButton radCMBit6B5I;
        internal RadioButton radCMBit6B5B;
        internal Button btnByte4Clear8;
        internal RadioButton radCMBit6B4I;
        internal RadioButton radCMBit6B4B;
        internal Button btnByte3Clear8;
        internal RadioButton radCMBit6B3I;
        internal RadioButton radCMBit6B3B;
        internal Button btnByte2Clear8;
        internal RadioButton radCMBit6B2I;
        internal RadioButton radCMBit6B2B;
        internal Button btnByte1Clear8;
        internal RadioButton radCMBit6B1I;
        internal RadioButton radCMBit6B1B;
        internal Button btnByte0Clear8;
        internal RadioButton radCMBit6B0I;
        internal RadioButton radCMBit6B0B;
        internal TextBlock tbSignalType8;
        internal TextBlock tbSignalDescription8;
        internal CheckBox cbShowHex_CMBit7;
        internal CheckBox cbShowDec_CMBit7;
        internal Button btnSignalReport9;
        internal Button btnFetchSignal9;
        internal System.Windows.Controls.Primitives.ToggleButton toggle9;
        internal Button btnClear9;
        internal CheckBox cbCM7Msg_custom;
        internal TextBox msgCMId_7;
        internal RadioButton radCMBit7MsgTyS;
        internal RadioButton radCMBit7MsgTyE;
        internal Button btnByte7Clear9;
        internal RadioButton radCMBit7B7I;
        internal RadioButton radCMBit7B7B;
        internal Button btnByte6Clear9;
        internal RadioButton radCMBit7B6I;
        internal RadioButton radCMBit7B6B;
        internal Button btnByte5Clear9;
        internal RadioButton radCMBit7B5I;
        internal RadioButton radCMBit7B5B;
        internal Button btnByte4Clear9;
        internal RadioButton radCMBit7B4I;
        internal RadioButton radCMBit7B4B;
        internal Button btnByte3Clear9;
        internal RadioButton radCMBit7B3I;
        internal RadioButton radCMBit7B3B;
        internal Button btnByte2Clear9;
        internal RadioButton radCMBit7B2I;
        internal RadioButton radCMBit7B2B;
        internal Button btnByte1Clear9;
        internal RadioButton radCMBit7B1I;
        internal RadioButton radCMBit7B1B;
        internal Button btnByte0Clear9;
        internal RadioButton radCMBit7B0I;
        internal RadioButton radCMBit7B0B;
        internal TextBlock tbSignalType9;
        internal TextBlock tbSignalDescription9;
        internal CheckBox cbShowHex_CMBit8;
        internal CheckBox cbShowDec_CMBit8;
        internal Button btnSignalReport10;
        internal Button btnFetchSignal10;
        internal System.Windows.Controls.Primitives.ToggleButton toggle10;
        internal Button btnClear10;
        internal CheckBox cbCM8Msg_custom;
        internal TextBox msgCMId_8;
        internal RadioButton radCMBit8MsgTyS;
        internal RadioButton radCMBit8MsgTyE;
        internal Button btnByte7Clear10;
        internal RadioButton radCMBit8B7I;
        internal RadioButton radCMBit8B7B;
        internal Button btnByte6Clear10;
        internal RadioButton radCMBit8B6I;
        internal RadioButton radCMBit8B6B;
        internal Button btnByte5Clear10;
        internal RadioButton radCMBit8B5I;
        internal RadioButton radCMBit8B5B;
        internal Button btnByte4Clear10;
        internal RadioButton radCMBit8B4I;
        internal RadioButton radCMBit8B4B;
        internal Button btnByte3Clear10;
        internal RadioButton radCMBit8B3I;
        internal RadioButton radCMBit8B3B;
        internal Button btnByte2Clear10;
        internal RadioButton radCMBit8B2I;
        internal RadioButton radCMBit8B2B;
        internal Button btnByte1Clear10;
        internal RadioButton radCMBit8B1I;
        internal RadioButton radCMBit8B1B;
        internal Button btnByte0Clear10;
        internal RadioButton radCMBit8B0I;
        internal RadioButton radCMBit8B0B;
        internal TextBlock tbSignalType10;
        internal TextBlock tbSignalDescription10;
        internal CheckBox cbShowHex_CMBit9;
        internal CheckBox cbShowDec_CMBit9;
        internal Button btnSignalReport11;
        internal Button btnFetchSignal11;
        internal System.Windows.Controls.Primitives.ToggleButton toggle11;
        internal Button btnClear11;
        internal CheckBox cbCM9Msg_custom;
        internal TextBox msgCMId_9;
        internal RadioButton radCMBit9MsgTyS;
        internal RadioButton radCMBit9MsgTyE;
        internal Button btnByte7Clear11;
        internal RadioButton radCMBit9B7I;
        internal RadioButton radCMBit9B7B;
        internal Button btnByte6Clear11;
        internal RadioButton radCMBit9B6I;
        internal RadioButton radCMBit9B6B;
        internal Button btnByte5Clear11;
        internal RadioButton radCMBit9B5I;
        internal RadioButton radCMBit9B5B;
        internal Button btnByte4Clear11;
        internal RadioButton radCMBit9B4I;
        internal RadioButton radCMBit9B4B;
        internal Button btnByte3Clear11;
        internal RadioButton radCMBit9B3I;
        internal RadioButton radCMBit9B3B;
        internal Button btnByte2Clear11;
        internal RadioButton radCMBit9B2I;
        internal RadioButton radCMBit9B2B;
        internal Button btnByte1Clear11;
        internal RadioButton radCMBit9B1I;
        internal RadioButton radCMBit9B1B;
        internal Button btnByte0Clear11;
        internal RadioButton radCMBit9B0I;
        internal RadioButton radCMBit9B0B;
        internal TextBlock tbSignalType11;
        internal TextBlock tbSignalDescription11;
        internal CheckBox cbShowHex_CMBit10;
        internal CheckBox cbShowDec_CMBit10;
        internal Button btnSignalReport12;
        internal Button btnFetchSignal12;
        internal System.Windows.Controls.Primitives.ToggleButton toggle12;
        internal Button btnClear12;
        internal CheckBox cbCM10Msg_custom;
        internal TextBox msgCMId_10;
        internal RadioButton radCMBit10MsgTyS;
        internal RadioButton radCMBit10MsgTyE;
        internal Button btnByte7Clear12;
        internal RadioButton radCMBit10B7I;
        internal RadioButton radCMBit10B7B;
        internal Button btnByte6Clear12;
        internal RadioButton radCMBit10B6I;
        internal RadioButton radCMBit10B6B;
        internal Button btnByte5Clear12;
        internal RadioButton radCMBit10B5I;
        internal RadioButton radCMBit10B5B;
        internal Button btnByte4Clear12;
        internal RadioButton radCMBit10B4I;
        internal RadioButton radCMBit10B4B;
        internal Button btnByte3Clear12;
        internal RadioButton radCMBit10B3I;
        internal RadioButton radCMBit10B3B;
        internal Button btnByte2Clear12;
        internal RadioButton radCMBit10B2I;
        internal RadioButton radCMBit10B2B;
        internal Button btnByte1Clear12;
        internal RadioButton radCMBit10B1I;
        internal RadioButton radCMBit10B1B;
        internal Button btnByte0Clear12;
        internal RadioButton radCMBit10B0I;
        internal RadioButton radCMBit10B0B;
        internal TextBlock tbSignalType12;
        internal TextBlock tbSignalDescription12;
        internal CheckBox cbShowHex_CMBit11;
        internal CheckBox cbShowDec_CMBit11;
        internal Button btnSignalReport13;
        internal Button btnFetchSignal13;
        internal System.Windows.Controls.Primitives.ToggleButton toggle13;
        internal Button btnClear13;
        internal CheckBox cbCM11Msg_custom;
        internal TextBox msgCMId_11;
        internal RadioButton radCMBit11MsgTyS;
        internal RadioButton radCMBit11MsgTyE;
        internal Button btnByte7Clear13;
        internal RadioButton radCMBit11B7I;
        internal RadioButton radCMBit11B7B;
        internal Button btnByte6Clear13;
        internal RadioButton radCMBit11B6I;
        internal RadioButton radCMBit11B6B;
        internal Button btnByte5Clear13;
        internal RadioButton radCMBit11B5I;
        internal RadioButton radCMBit11B5B;
        internal Button btnByte4Clear13;
        internal RadioButton radCMBit11B4I;
        internal RadioButton radCMBit11B4B;
        internal Button btnByte3Clear13;
        internal RadioButton radCMBit11B3I;
        internal RadioButton radCMBit11B3B;
        internal Button btnByte2Clear13;
        internal RadioButton radCMBit11B2I;
        internal RadioButton radCMBit11B2B;
        internal Button btnByte1Clear13;
        internal RadioButton radCMBit11B1I;
        internal RadioButton radCMBit11B1B;
        internal Button btnByte0Clear13;
        internal RadioButton radCMBit11B0I;
        internal RadioButton radCMBit11B0B;
        internal TextBlock tbSignalType13;
        internal TextBlock tbSignalDescription13;
        internal CheckBox cbShowHex_CMBit12;
        internal CheckBox cbShowDec_CMBit12;
        internal Button btnSignalReport14;
        internal Button btnFetchSignal14;
        internal System.Windows.Controls.Primitives.ToggleButton toggle14;
        internal Button btnClear14;
        internal CheckBox cbCM12Msg_custom;
        internal TextBox msgCMId_12;
        internal RadioButton radCMBit12MsgTyS;
        internal RadioButton radCMBit12MsgTyE;
        internal Button btnByte7Clear14;
        internal RadioButton radCMBit12B7I;
        internal RadioButton radCMBit12B7B;
        internal Button btnByte6Clear14;
        internal RadioButton radCMBit12B6I;
        internal RadioButton radCMBit12B6B;
        internal Button btnByte5Clear14;
        internal RadioButton radCMBit12B5I;
        internal RadioButton radCMBit12B5B;
        internal Button btnByte4Clear14;
        internal RadioButton radCMBit12B4I;
        internal RadioButton radCMBit12B4B;
        internal Button btnByte3Clear14;
        internal RadioButton radCMBit12B3I;
        internal RadioButton radCMBit12B3B;
        internal Button btnByte2Clear14;
        internal RadioButton radCMBit12B2I;
        internal RadioButton radCMBit12B2B;
        internal Button btnByte1Clear14;
        internal RadioButton radCMBit12B1I;
        internal RadioButton radCMBit12B1B;
        internal Button btnByte0Clear14;
        internal RadioButton radCMBit12B0I;
        internal RadioButton radCMBit12B0B;
        internal TextBlock tbSignalType14;
        internal TextBlock tbSignalDescription14;
        internal CheckBox cbShowHex_CMBit13;
        internal CheckBox cbShowDec_CMBit13;
        internal Button btnSignalReport15;
        internal Button btnFetchSignal15;
        internal System.Windows.Controls.Primitives.ToggleButton toggle15;
        internal Button btnClear15;
        internal CheckBox cbCM13Msg_custom;
        internal TextBox msgCMId_13;
        internal RadioButton radCMBit13MsgTyS;
        internal RadioButton radCMBit13MsgTyE;
        internal Button btnByteClear15;
        internal RadioButton radCMBit13B7I;
        internal RadioButton radCMBit13B7B;
        internal Button btnByte6Clear15;
        internal RadioButton radCMBit13B6I;
        internal RadioButton radCMBit13B6B;
        internal Button btnByte5Clear15;
        internal RadioButton radCMBit13B5I;
        internal RadioButton radCMBit13B5B;
        internal Button btnByte4Clear15;
        internal RadioButton radCMBit13B4I;
        internal RadioButton radCMBit13B4B;
        internal Button btnByte3Clear15;
        internal RadioButton radCMBit13B3I;
        internal RadioButton radCMBit13B3B;
        internal Button btnByte2Clear15;
        internal RadioButton radCMBit13B2I;
        internal RadioButton radCMBit13B2B;
        internal Button btnByte1Clear15;
        internal RadioButton radCMBit13B1I;
        internal RadioButton radCMBit13B1B;
        internal Button btnByte0Clear15;
        internal RadioButton radCMBit13B0I;
        internal RadioButton radCMBit13B0B;
        internal TextBlock tbSignalType15;
        internal TextBlock tbSignalDescription15;
        internal CheckBox cbShowHex_CMBit14;
        internal CheckBox cbShowDec_CMBit14;
        internal Button btnSignalReport16;
        internal Button btnFetchSignal16;
        internal System.Windows.Controls.Primitives.ToggleButton toggle16;
        internal Button btnClear16;
        internal CheckBox cbCM14Msg_custom;
        internal TextBox msgCMId_14;
        internal RadioButton radCMBit14MsgTyS;
        internal RadioButton radCMBit14MsgTyE;
        internal Button btnByte7Clear16;
        internal RadioButton radCMBit14B7I;
        internal RadioButton radCMBit14B7B;
        internal Button btnByte6Clear16;
        internal RadioButton radCMBit14B6I;
        internal RadioButton radCMBit14B6B;
        internal Button btnByte5Clear16;
        internal RadioButton radCMBit14B5I;
        internal RadioButton radCMBit14B5B;
        internal Button btnByte4Clear16;
        internal RadioButton radCMBit14B4I;
        internal RadioButton radCMBit14B4B;
        internal Button btnByte3Clear16;
        internal RadioButton radCMBit14B3I;
        internal RadioButton radCMBit14B3B;
        internal Button btnByte2Clear16;
        internal RadioButton radCMBit14B2I;
        internal RadioButton radCMBit14B2B;
        internal Button btnByte1Clear16;
        internal RadioButton radCMBit14B1I;
        internal RadioButton radCMBit14B1B;
        internal Button btnByte0Clear16;
        internal RadioButton radCMBit14B0I;
        internal RadioButton radCMBit14B0B;
        internal TextBlock tbSignalType16;
        internal TextBlock tbSignalDescription16;
        internal CheckBox cbShowHex_CMBit15;
        internal CheckBox cbShowDec_CMBit15;
        internal Button btnSignalReport17;
        internal Button btnFetchSignal17;
        internal System.Windows.Controls.Primitives.ToggleButton toggle17;
        internal Button btnClear17;
        internal ComboBox cbCM15;
        internal CheckBox cbCM15Msg_custom;
        internal TextBox msgCMId_15;
        internal RadioButton radCMBit15MsgTyS;
        internal RadioButton radCMBit15MsgTyE;
        internal Button btnByte7Clear17;
        internal RadioButton radCMBit15B7I;
        internal RadioButton radCMBit15B7B;
        internal Button btnByte6Clear17;
        internal RadioButton radCMBit15B6I;
        internal RadioButton radCMBit15B6B;
        internal Button btnByte5Clear17;
        internal RadioButton radCMBit15B5I;
        internal RadioButton radCMBit15B5B;
        internal Button btnByte4Clear17;
        internal RadioButton radCMBit15B4I;
        internal RadioButton radCMBit15B4B;
        internal Button btnByte3Clear17;
        internal RadioButton radCMBit15B3I;
        internal RadioButton radCMBit15B3B;
        internal Button btnByte2Clear17;
        internal RadioButton radCMBit15B2I;
        internal RadioButton radCMBit15B2B;
        internal Button btnByte1Clear17;
        internal RadioButton radCMBit15B1I;
        internal RadioButton radCMBit15B1B;
        internal Button btnByte0Clear17;
        internal RadioButton radCMBit15B0I;
        internal RadioButton radCMBit15B0B;
        internal TextBlock tbSignalType17;
        internal TextBlock tbSignalDescription17;
        internal TabItem scanTab;
        internal ComboBox cmbScanBaudCAN0;
        internal ComboBox cmbScanBaudCAN1;
        internal Button btnStartStopScanner;
        internal Button btnClearSignals;
        internal MenuItem zeroByte_0_7_1;
        internal MenuItem zeroByte_0_7_2;
        internal MenuItem zeroByte_0_7_3;
        internal MenuItem zeroByte_0_7_4;
        internal MenuItem zeroByte_0_7_5;
        internal MenuItem zeroByte_0_7_6;
        internal MenuItem zeroByte_0_7_7;
        internal MenuItem zeroByte_0_7_8;
        internal MenuItem zeroByte_0_7_9;
        internal MenuItem zeroByte_0_7_10;
        internal MenuItem zeroByte_0_7_11;
        internal MenuItem zeroByte_0_7_12;
        internal MenuItem zeroByte_0_7_13;
        internal MenuItem zeroByte_0_7_14;
        internal MenuItem zeroByte_0_7_15;
        internal MenuItem zeroByte_0_7_16;
        internal MenuItem zeroByte_0_7_17;
        internal MenuItem zeroByte_0_7_18;
        internal Button clrSelectionBitsBtn;
        internal Button autoHideBtn;
        internal Grid dataList;
        internal DataGrid gridList;
        internal DataGridTemplateColumn port;
        internal DataGridTemplateColumn Zero;
        internal DataGridTemplateColumn One;
        internal DataGridTemplateColumn Two;
        internal DataGridTemplateColumn Three;
        internal DataGridTemplateColumn Four;
        internal DataGridTemplateColumn Five;
        internal DataGridTemplateColumn Six;
        internal DataGridTemplateColumn Seven;
        internal DataGrid filterGridList;
        internal Grid filterGrid;
        internal TextBox startHex, endhex;
        internal Button scannerFilterBtn;
        internal CheckBox filterGridCheck;
        internal TabItem tiCarSettings;
        internal ComboBox comboCar;
        internal ComboBox comboCarModel, comboYear, comboGearBox;
        internal ComboBox comboEngineType, comboWheelDrive, comboLightType, comboBodyType;
        internal Button signalSerach_BTN;
        internal ListView signalListView;
        internal Button previous_btn;
        internal Button next_btn;
        internal TextBox textRegistration;
        internal TextBox otherCarMake;
        internal TextBox otherCarModel;
        internal Button newModelBtn;
        internal TabItem tiTerminal;
        internal ComboBox FontChooser;
        internal NumericUpDown nudFontSize;
        internal ToggleSwitchButton btnTextWrap;
        internal ComboBox cmbTheme;
        internal Button btnClearLog;
        internal ScrollViewer svLog;
        internal RichTextBox mainRTB;
        internal FlowDocument flowDoc;
        internal System.Windows.Controls.Primitives.StatusBar stbDefault;
        internal TextBlock tbIxtalioStatus;
        internal TextBlock tbFirmware;
        internal TextBlock tbBuildStamp;
        internal TextBlock tbGUIversion;
        internal TextBlock tbGUIRelType;
        internal TextBlock internetStatus;
        internal FlyoutsControl flyoutsControl;
        internal Flyout flyoutSettings;
        internal GroupBox grpGeneralSettings;
        internal NumericUpDown nudSecToHide;
        internal CheckBox autoHide;
        internal CheckBox showHideDecHex;
        internal CheckBox arrowScroll;
        internal GroupBox grpDataView;
        internal CheckBox showDelta;
        internal CheckBox showTimeStamp;
        #endregion

    }

}
