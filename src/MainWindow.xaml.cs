/*
 * Main window of the CAN Master WPF application, built on a MahApps MetroWindow. It imports native
 * AHid.dll entry points for talking to the USB HID device over registered pipes and defines the
 * AHid message, report-type and result codes. It also holds the state shared by the upload and
 * import flows, the CAN ID scanner, the vehicle profile lookups and the paged signal list. The
 * constructor must build every bound collection before InitializeComponent, then fill the header
 * text blocks from the session and assembly version. WaitForStatusSetup rechecks the connection
 * flag after a delay, and the nested types are plain data shapes used by the rest of the class.
 */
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
        /// <summary>
        /// Typed as the non-generic System.Array, so elements read from it come back as object and
        /// must be cast.
        /// </summary>
        Array OB_COLLECTION_ARRAY; //To use for frequency msgs
        #endregion

        /// <summary>
        /// Starts false; WaitForStatusSetup clears it when the device is found not connected after
        /// its delay.
        /// </summary>
        bool CONNECTED_ALREADY;

        #region Common For All
        /// <summary>
        /// Every AHid import uses Cdecl, so each managed signature must match the native export
        /// exactly or the call stack is corrupted. The window handle is passed as an int here.
        /// </summary>
        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Init(int wnd, byte[] parm1);

        /// <summary>
        /// The pipe handle comes back through the ref parameter; vid and pid are uint like
        /// IxtalioVID and IxtalioPID, and the report type is a byte, so the 0–2 AHID_REP_TYPE
        /// values fit it.
        /// </summary>
        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Register(ref int pipe, uint vid, uint pid, int mi, byte rep_id, byte rep_len, byte rep_type);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Deregister(int pipe);

        /// <summary>
        /// to_write is the number of bytes to send from buffer, and the count actually sent is
        /// returned through written; AHid_Read mirrors this with to_read and read.
        /// </summary>
        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Write(int pipe, byte[] buffer, uint to_write, ref uint written);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Read(int pipe, byte[] buffer, uint to_read, ref uint read);

        /// <summary>
        /// Takes wparam and lparam in the shape of a window-message handler's arguments, which
        /// pairs with the WM_DEVICECHANGE constant below.
        /// </summary>
        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Attached(int pipe, IntPtr wparam, IntPtr lparam);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Request(int pipe);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Find(int pipe);

        [DllImport("AHid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AHid_Info();

        /// <summary>
        /// Explicit LoadLibraryW with a Unicode path; it returns IntPtr.Zero on failure, and
        /// SetLastError makes the cause readable through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibraryW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr LoadLibrary(string path);

        // Setup state tracking flag across whole application - CAN Master 0x2DAB 0xC028
        const string msgStatusConnected = "Device connected";
        /// <summary>
        /// These two strings are the only texts this code writes to tbIxtalioStatus: the
        /// disconnected one in the constructor, the connected one in WaitForStatusSetup.
        /// </summary>
        const string msgStatusDisConnected = "Not connected";
        /// <summary>
        /// Public and mutable, typed uint to match the vid and pid parameters of AHid_Register.
        /// </summary>
        public uint IxtalioVID = 0x2DAB;
        public uint IxtalioPID = 0xC028;

        #region AHid Definitions

        /// <summary>
        /// WM_CREATE (1) and WM_DEVICECHANGE (537, hex 0x0219) are the standard Win32 message IDs.
        /// </summary>
        const int WM_CREATE = 1;
        const int WM_DEVICECHANGE = 537;
        const int AHID_DATARECEIVED = 1125;
        /// <summary>
        /// Report types 0 to 2, sized to fit the byte rep_type parameter of AHid_Register.
        /// </summary>
        const int AHID_REP_TYPE_INT_IN = 0;
        const int AHID_REP_TYPE_INT_OUT = 1;
        const int AHID_REP_TYPE_FEATURE = 2;
        /// <summary>
        /// Result codes run 0 to 8, with AHID_OK as 0, so success means a return equal to AHID_OK.
        /// </summary>
        const int AHID_OK = 0;
        const int AHID_ATTACHED = 1;
        const int AHID_REMOVED = 2;
        const int AHID_NOT_LISTED = 3;
        const int AHID_IO_ERROR = 4;
        const int AHID_NOT_INITIALIZED = 5;
        const int AHID_LICENSE_ERROR = 6;
        const int AHID_OTHER_ERROR = 7;
        const int AHID_WRONG_PARAMETER = 8;


        /// <summary>
        /// Separate pipe handles for the outgoing and incoming directions, each an int as filled by
        /// AHid_Register through its ref parameter.
        /// </summary>
        int _pipeOut;

        int _pipeIn;

        uint _repSize;

        int _register;

        int _deregister;

        int _write;

        /// <summary>
        /// Public, and it is the flag WaitForStatusSetup reads once its delay has passed.
        /// </summary>
        public bool _connected;

        internal uint hwFirmwareVer;
        int rowIndex;

        /// <summary>
        /// Bound as gridList's ItemsSource in the constructor; being observable, adds and removes
        /// appear in the grid without rebinding.
        /// </summary>
        ObservableCollection<DataGridItem> dataGridItems;

        ObservableCollection<DataGridItem> removedDataGridItems; //To store Deleted Items, in a list
        ExportItem exportedItem;


        /// <summary>
        /// SessionHelper.Init turns the incoming session into _sessionUser, which may be null; the
        /// constructor guards that with a null-conditional read.
        /// </summary>
        SessionHelper _sessionHelper;
        public Session _sessionUser;

        /// <summary>
        /// DispatcherTimer ticks on the UI thread, so its handlers may touch controls directly.
        /// </summary>
        internal DispatcherTimer dataSyncTimer;
        private int dataBlockCount;
        private int inProgress;


        #endregion

        #region Upload Related
        internal DispatcherTimer uploadTimer;

        internal DispatcherTimer serialUpTimer;

        internal string uploadMessages;

        protected ProgressDialogController uploadController;

        /// <summary>
        /// Idle is the zero value, so uploadStage and importStage start at Idle before anything
        /// assigns them.
        /// </summary>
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
            /// <summary>
            /// The modes are the ASCII letters 'a' to 'd', that is bytes 0x61 to 0x64.
            /// </summary>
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
        /// <summary>
        /// ConcurrentDictionary allows reads and writes from several threads without an explicit
        /// lock.
        /// </summary>
        ConcurrentDictionary<string, bool> dictionary = new ConcurrentDictionary<string, bool>();
        bool is_scanner_running = false;

        ObservableCollection<FilterValue> filterValues;

        bool is_AutoHide;


        /// <summary>
        /// Plain int fields, both starting at 0.
        /// </summary>
        int startInt, endInt;

        string sortBy;
        #endregion
        /// <summary>
        /// The message lookups are keyed by string, so any lookup must use exactly the same key
        /// text that was stored.
        /// </summary>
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
        /// <summary>
        /// Companion to isCarChanged, for the model selection.
        /// </summary>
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
        /// <summary>
        /// Companion to isCheckingMake, for the model lookup.
        /// </summary>
        private bool isCheckingModel = false;


        /// <summary>
        /// Paging starts at ten signals per page on page 1 of 1, so page numbers are 1-based;
        /// totalRecords is a long and starts at 0.
        /// </summary>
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
            // The await frees the calling thread during the delay; when called from the UI thread,
            // the continuation returns to it, which setting tbIxtalioStatus.Text requires.
            await Task.Delay(searchDelay);
            // Only the connected branch changes the status text; when not connected the text is
            // left as it was.
            if (_connected == true)
            {
                tbIxtalioStatus.Text = msgStatusConnected;
            }
            else
            {
                if (CONNECTED_ALREADY == true)
                {
                    // Flipping a flag known to be true always gives false.
                    CONNECTED_ALREADY = !CONNECTED_ALREADY;
                }
            }

        }

        /// <summary>
        /// The INotifyPropertyChanged event that bindings on this window subscribe to.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private const string radCMBitPrefix = "radCMBit";
        private bool bitValue = false;
        /// <summary>
        /// The three lengths for messages 12 to 14 each start at 8.
        /// </summary>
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

            // Each live collection is filled to a fixed size, 18 message slots and 24 data bytes,
            // so index-based writes work without Add. An index outside that size throws.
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
            // All 18 slots share the single frozen Brushes.Black instance, so a colour is changed
            // by replacing a slot, not by editing the brush.
            STATUS_BIT_COLOR = new ObservableCollection<SolidColorBrush>(Enumerable.Repeat(Brushes.Black, 18));
            CANBUS_MSG_SOURCE_COPY = new ObservableCollection<byte>(new byte[18]);
            CANBUS_MSG_IDS_COPY = new ObservableCollection<uint>(new uint[18]);
            MSG_FORMAT_COPY = new Dictionary<int, string>();
            CAN_PORT_COPY = new Dictionary<int, string>();
            // Unlike the live collections, the copies start empty, so indexing one before it is
            // filled throws.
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

            // after the collections: the view binds to them once, when it is created
            InitializeComponent();
            // With a null session user the text becomes null and the block shows nothing.
            accountUserName.Text = _sessionUser?.UserName;
            tbGUIversion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
            tbIxtalioStatus.Text = msgStatusDisConnected;
            gridList.ItemsSource = dataGridItems;
        }

        #region Nested Types
        /// <summary>
        /// Public nested enum naming the direction of a file transfer.
        /// </summary>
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

        /// <summary>
        /// Matches the shape of the GetPosition methods on WPF mouse and drag event arguments,
        /// which return a Point relative to the given element.
        /// </summary>
        delegate Point GetPosition(IInputElement element);

        /// <summary>
        /// Adds nothing to CarMake; it only renames the type for the Car wrapper's list.
        /// </summary>
        public class GetMakeNames : CarMake
        {
        }

        /// <summary>
        /// Adds makeId to CarModel, linking each model back to its make.
        /// </summary>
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
            /// <summary>
            /// The 1-based page number and page size for the request; filterBy carries each filter
            /// as a dictionary of string pairs.
            /// </summary>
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
            /// <summary>
            /// The setter raises OnPropertyChanged on every assignment, even when the value is
            /// unchanged. ID and BinaryId are plain properties that raise nothing, so changing them
            /// after binding does not refresh the view.
            /// </summary>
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

        /// <summary>
        /// Two string fields holding an IP address and its country.
        /// </summary>
        public class IpInfo
        {
            public string Ip { get; set; }
            public string Country { get; set; }
        }
        #endregion
    }

}
