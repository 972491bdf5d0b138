using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace CAN_Master.Models
{
    /// <summary>
    /// Export selection for one CAN ID: the chosen bits per byte. SelectedItems starts empty and is
    /// non-null unless replaced.
    /// </summary>
    public class ExportItem : NotifyPropertyChanged
    {
        public ExportItem()
        {
            this.SelectedItems = new ObservableCollection<SelectedExportItem>();
        }

        /// <summary>
        /// This public auto-property is the backing store for HexCanId; setting it directly skips
        /// change notification.
        /// </summary>
        public string _HexCanId { get; set; }
        public string HexCanId
        {
            get => this._HexCanId;
            set
            {
                this._HexCanId = value;
                OnPropertyChanged(nameof(HexCanId));
            }
        }

        public ObservableCollection<SelectedExportItem> SelectedItems { get; set; }

        /// <summary>
        /// True only when at least one bit in some SelectedBytes is set. An empty SelectedItems
        /// gives false. An item whose SelectedBytes is null throws.
        /// </summary>
        public bool HasSelectedBits
        {
            get
            {
                if (SelectedItems.Count() > 0)
                {
                    return SelectedItems.Any(i => i.SelectedBytes.Any(b => b == true));
                }
                return false;
            }
        }
    }

    public class SelectedExportItem : NotifyPropertyChanged
    {
        public int _ByteNumber { get; set; }
        public int ByteNumber
        {
            get => this._ByteNumber;
            set
            {
                this._ByteNumber = value;
                OnPropertyChanged(nameof(ByteNumber));
            }
        }

        public ObservableCollection<bool> _SelectedBytes { get; set; }
        public ObservableCollection<bool> SelectedBytes
        {
            get => this._SelectedBytes;
            set
            {
                this._SelectedBytes = value;
                OnPropertyChanged(nameof(SelectedBytes));
            }
        }
    }

    /// <summary>
    /// Holds live RadioButton controls alongside plain values. Reading their state must happen on
    /// the UI thread, as with any WPF control.
    /// </summary>
    public class ExportRequest
    {
        /// <summary>
        /// Prefix CheckBox names, i.e: zeroByteCheckBox
        /// Here chkboxName = Zero
        /// </summary>
        public string ChkboxName { get; set; }
        /// <summary>
        /// Collection of selected CAN-BUS Bits
        /// </summary>
        public ObservableCollection<byte> BitDataBytes { get; set; }
        /// <summary>
        /// Prefix RadioButton names
        /// Example: zeroPanelRadioBtn0
        /// Here radioBtnPrefix = Panel
        /// </summary>
        public string RadioBtnPrefix { get; set; }
        /// <summary>
        /// Tab Index. 
        /// 0 => Simple BIT CALCULATOR
        /// 1 => Advanced BIT CALCULATOR
        /// </summary>
        public int TabIndex { get; set; }
        /// <summary>
        /// Key to Seperate exported elements
        /// </summary>
        public string SeparatorKey { get; set; }
        /// <summary>
        /// Ignore spliting of single text element
        /// </summary>
        public string SepratorIgnore { get; set; }
        /// <summary>
        /// Standard Message Type Mask Selector Option
        /// </summary>
        public RadioButton RadioBtnStandardMsgType { get; set; }
        /// <summary>
        /// Extended Message Type Mask Selector Option
        /// </summary>
        public RadioButton RadioBtnExtendedMsgType { get; set; }
        /// <summary>
        /// CAN Message Source Selectable Option
        /// </summary>
        public int CanMsgSourceIndex { get; set; }
        /// <summary>
        /// To Select CAN-ID Message for Advanced Bit Calculator
        /// </summary>
        public int CanMsgIdIndex { get; set; }
        /// <summary>
        /// Value of the bit to set after a reset ("1" sets it)
        /// </summary>
        public string BitValue { get; set; }
    }
}
