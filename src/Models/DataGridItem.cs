/*
 * Models one row of the CAN message grid and the per-byte state behind its eight data columns. For
 * each byte position, DataGridItem holds a display string (Zero to Seven) and a CanByte object
 * (zeroByte to sevenByte) that carries the byte's bits, previous bits, selection and hold flag.
 * Event, the base of CanByte, tracks when a byte's bits last changed. OnByteChanged compares the
 * current bits with the previous ones, records a change in the caller's list and puts the byte on
 * hold once it has stayed unchanged longer than the configured fade-out time.
 * ClearAllSelectedItems resets the selection of all eight CanByte columns at once.
 */
using CAN_Master.Common;
using CAN_Master.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CAN_Master.Models
{
    /// <summary>
    /// Implements INotifyPropertyChanged directly instead of inheriting NotifyPropertyChanged, so
    /// its OnPropertyChanged is public and other code can raise a change event for any property
    /// name.
    /// </summary>
    public class DataGridItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));  
        }

        /// <summary>
        /// The backing fields are public, so writing one directly changes the value without raising
        /// PropertyChanged.
        /// </summary>
        public string _Delta;
        public string Delta
        {
            get => this._Delta;
            set
            {
                if (value != this._Delta)
                {
                    this._Delta = value;
                }
                // The event is raised outside the equality check, so assigning the same value
                // still notifies listeners; every setter in this class does this.
                OnPropertyChanged(nameof(Delta));
            }
        }

        public bool _IsSelected;
        public bool IsSelected
        {
            get => this._IsSelected;
            set
            {
                if (value != this._IsSelected)
                {
                    this._IsSelected = value;
                }
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public int _RollNo;
        public int RollNo
        {
            get => this._RollNo;
            set
            {
                if (value != this._RollNo)
                {
                    this._RollNo = value;
                }
                OnPropertyChanged(nameof(RollNo));
            }
        }

        public string _ID;
        public string ID
        {
            get => this._ID;
            set
            {
                if (value != this._ID)
                {
                    this._ID = value;
                }
                OnPropertyChanged(nameof(ID));
            }
        }

        public uint _BinaryId;
        public uint BinaryId
        {
            get => this._BinaryId;
            set
            {
                if (value != this._BinaryId)
                {
                    this._BinaryId = value;
                }
                OnPropertyChanged(nameof(BinaryId));
            }
        }

        public string _TimeStamp;
        public string TimeStamp
        {
            get => this._TimeStamp;
            set
            {
                if (value != this._TimeStamp)
                {
                    this._TimeStamp = value;
                }
                OnPropertyChanged(nameof(TimeStamp));
            }
        }

        public DateTime _UpdatedTime;
        public DateTime UpdatedTime
        {
            get => this._UpdatedTime;
            set
            {
                if (value != this._UpdatedTime)
                {
                    this._UpdatedTime = value;
                }
                OnPropertyChanged(nameof(UpdatedTime));
            }
        }

        public string _Port;
        public string Port
        {
            get => this._Port;
            set
            {
                if (value != this._Port)
                {
                    this._Port = value;
                }
                OnPropertyChanged(nameof(Port));
            }
        }

        public string _MessageFormat;
        public string MessageFormat
        {
            get => this._MessageFormat;
            set
            {
                if (value != this._MessageFormat)
                {
                    this._MessageFormat = value;
                }
                OnPropertyChanged(nameof(MessageFormat));
            }
        }

        /// <summary>
        /// Starts with one false placeholder entry. ExtensionHelper.BitDataCollection removes that
        /// entry before adding eight bits, so the collection of a fresh item has one entry, not
        /// eight.
        /// </summary>
        public ObservableCollection<bool> ByteCollection { get; set; } = new ObservableCollection<bool>() { false };

        public string _Zero;
        public string Zero
        {
            get => this._Zero;
            set
            {
                if (value != this._Zero)
                {
                    this._Zero = value;
                }
                OnPropertyChanged(nameof(Zero));
            }
        }

        /// <summary>
        /// Each CanByte gets its name from the ByteName member's ToString; for example,
        /// ByteName.ZERO gives "ZERO".
        /// </summary>
        public CanByte _zeroByte = new CanByte(ByteName.ZERO.ToString());
        public CanByte zeroByte
        {
            get => this._zeroByte;
            set
            {
                // This is a reference comparison, because CanByte does not override equality, so
                // only a different object counts as new. Null is accepted here and would later
                // make ClearAllSelectedItems throw.
                if (value != this._zeroByte)
                {
                    this._zeroByte = value;
                }
                OnPropertyChanged(nameof(zeroByte));
            }
        }

        public string _One;
        public string One
        {
            get => this._One;
            set
            {
                if (value != this._One)
                {
                    this._One = value;
                }
                OnPropertyChanged(nameof(One));
            }
        }

        public CanByte _oneByte = new CanByte(ByteName.ONE.ToString());
        public CanByte oneByte
        {
            get => this._oneByte;
            set
            {
                if (value != this._oneByte)
                {
                    this._oneByte = value;
                }
                OnPropertyChanged(nameof(oneByte));
            }
        }

        public string _Two;
        public string Two
        {
            get => this._Two;
            set
            {
                if (value != this._Two)
                {
                    this._Two = value;
                }
                OnPropertyChanged(nameof(Two));
            }
        }

        public CanByte _twoByte = new CanByte(ByteName.TWO.ToString());
        public CanByte twoByte
        {
            get => this._twoByte;
            set
            {
                if (value != this._twoByte)
                {
                    this._twoByte = value;
                }
                OnPropertyChanged(nameof(twoByte));
            }
        }

        public string _Three;
        public string Three
        {
            get => this._Three;
            set
            {
                if (value != this._Three)
                {
                    this._Three = value;
                }
                OnPropertyChanged(nameof(Three));
            }
        }

        public CanByte _threeByte = new CanByte(ByteName.THREE.ToString());
        public CanByte threeByte
        {
            get => this._threeByte;
            set
            {
                if (value != this._threeByte)
                {
                    this._threeByte = value;
                }
                OnPropertyChanged(nameof(threeByte));
            }
        }

        public string _Four;
        public string Four
        {
            get => this._Four;
            set
            {
                if (value != this._Four)
                {
                    this._Four = value;
                }
                OnPropertyChanged(nameof(Four));
            }
        }

        public CanByte _fourByte = new CanByte(ByteName.FOUR.ToString());
        public CanByte fourByte
        {
            get => this._fourByte;
            set
            {
                if (value != this._fourByte)
                {
                    this._fourByte = value;
                }
                OnPropertyChanged(nameof(fourByte));
            }
        }

        public string _Five;
        public string Five
        {
            get => this._Five;
            set
            {
                if (value != this._Five)
                {
                    this._Five = value;
                }
                OnPropertyChanged(nameof(Five));
            }
        }

        public CanByte _fiveByte = new CanByte(ByteName.FIVE.ToString());
        public CanByte fiveByte
        {
            get => this._fiveByte;
            set
            {
                if (value != this._fiveByte)
                {
                    this._fiveByte = value;
                }
                OnPropertyChanged(nameof(fiveByte));
            }
        }

        public string _Six;
        public string Six
        {
            get => this._Six;
            set
            {
                if (value != this._Six)
                {
                    this._Six = value;
                }
                OnPropertyChanged(nameof(Six));
            }
        }

        public CanByte _sixByte = new CanByte(ByteName.SIX.ToString());
        public CanByte sixByte
        {
            get => this._sixByte;
            set
            {
                if (value != this._sixByte)
                {
                    this._sixByte = value;
                }
                OnPropertyChanged(nameof(sixByte));
            }
        }

        public string _Seven;
        public string Seven
        {
            get => this._Seven;
            set
            {
                if (value != this._Seven)
                {
                    this._Seven = value;
                }
                OnPropertyChanged(nameof(Seven));
            }
        }

        public CanByte _sevenByte = new CanByte(ByteName.SEVEN.ToString());
        public CanByte sevenByte
        {
            get => this._sevenByte;
            set
            {
                if (value != this._sevenByte)
                {
                    this._sevenByte = value;
                }
                OnPropertyChanged(nameof(sevenByte));
            }
        }

        public void ClearAllSelectedItems()
        {
            // Reflection picks every public property whose declared type is exactly CanByte, which
            // means the eight properties zeroByte to sevenByte; ByteCollection and the string
            // columns are skipped. Each one gets a fresh eight-false collection from
            // BitDataCollection("00"). The old collection is replaced rather than cleared, so the
            // BytesSelected setter raises a change event.
            foreach (var Item in this.GetType().GetProperties().ToList())
                if (Item.PropertyType == typeof(CanByte))
                {
                    ((CanByte)Item.GetValue(this, null)).BytesSelected = ExtensionHelper.BitDataCollection("00");
                }
        }


        /// <summary>
        /// Unlike the setters above, HideItem and ForceHide have no equality check, but the effect
        /// is the same: every assignment stores the value and notifies.
        /// </summary>
        public bool _HideItem;

        public bool HideItem
        {
            get { return _HideItem; }
            set
            {
                _HideItem = value;
                OnPropertyChanged(nameof(HideItem));
            }
        }

        public bool _ForceHide;
        public bool ForceHide
        {
            get { return _ForceHide; }
            set
            {
                _ForceHide = value;
                OnPropertyChanged(nameof(ForceHide));
            }
        }

        /// <summary>
        /// Adds only a name to Event; the parameterless constructor leaves ByteName null.
        /// </summary>
        public class CanByte : Event
        {
            public CanByte() { }
            public CanByte(string name)
            {
                ByteName = name;
            }
            public string ByteName { get; set; }
        }

        /// <summary>
        /// ZeroByte to SevenByte add nothing to Event.
        /// </summary>
        public class ZeroByte : Event
        {
            
        }

        public class OneByte : Event
        {
            
        }

        public class TwoByte : Event
        {
            
        }
        public class ThreeByte : Event
        {

        }

        public class FourByte : Event
        {

        }

        public class FiveByte : Event
        {

        }

        public class SixByte : Event
        {

        }

        public class SevenByte : Event
        {

        }
    }

    /// <summary>
    /// Per-byte state: the current bits, the bits last seen as different, the user's bit selection,
    /// whether the byte is on hold and when its bits last changed. Notifications go through
    /// NotifyPropertyChanged.
    /// </summary>
    public class Event: NotifyPropertyChanged
    {
        /// <summary>
        /// Public backing fields: OnByteChanged reads _ByteCollection directly, and writes made
        /// through these fields skip notifications.
        /// </summary>
        public bool _CollectionOnHold;
        public DateTime _LastTimeUpdated;
        public ObservableCollection<bool> _ByteCollection = new ObservableCollection<bool>();
        public ObservableCollection<bool> _PreviousCollection = new ObservableCollection<bool>();
        public ObservableCollection<bool> _BytesSelected = new ObservableCollection<bool>();
        public Event()
        {
            // Starting the clock at construction means a byte whose bits never change goes on hold
            // once the fade-out time has passed since the object was created.
            LastTimeUpdated = DateTime.Now;
        }

        public ObservableCollection<bool> ByteCollection
        {
            get => _ByteCollection;
            set
            {
                // Only ByteCollection's setter checks for a new instance; the other setters store
                // and notify unconditionally. Assigning a new collection here is what lets
                // OnByteChanged see a change.
                if (value != _ByteCollection)
                {
                    _ByteCollection = value;
                }
                OnPropertyChanged(nameof(ByteCollection));
            }
        }

        public ObservableCollection<bool> PreviousCollection
        {
            get => _PreviousCollection; 
            set
            {
                _PreviousCollection = value;
                OnPropertyChanged(nameof(PreviousCollection));
            }
        }

        public bool CollectionOnHold
        {
            get => _CollectionOnHold; 
            set
            {
                _CollectionOnHold = value;
                OnPropertyChanged(nameof(CollectionOnHold));
            }
        }

        public DateTime LastTimeUpdated
        {
            get => _LastTimeUpdated;
            set
            {
                _LastTimeUpdated = value;
                OnPropertyChanged(nameof(LastTimeUpdated));
            }
        }

        public ObservableCollection<bool> BytesSelected
        {
            get => _BytesSelected; 
            set
            {
                _BytesSelected = value;
                OnPropertyChanged(nameof(BytesSelected));
            }
        }

        /// <summary>
        /// The list belongs to the caller. True is added to it when the bits differ from the
        /// previous ones, so one list can gather changes across several bytes. Empty bits do
        /// nothing, and any exception is logged and swallowed.
        /// </summary>
        public void OnByteChanged(List<bool> byteChangedList)
        {
            try
            {
                if (_ByteCollection.Count > 0)
                {
                    int SecondsToFadeOutCollection = AppSettingsKeys.TotalFadeOutSeconds;
                    // The app setting replaces the default from
                    // AppSettingsKeys.TotalFadeOutSeconds only when it parses as an int; a missing
                    // or non-numeric value keeps the default.
                    if (int.TryParse(System.Configuration.ConfigurationManager.AppSettings["TotalFadeOutSeconds"], out int fadeOutSeconds)) SecondsToFadeOutCollection = fadeOutSeconds;
                    if (PreviousCollection.Count <= 0)
                    {
                        // Stores the same collection object, not a copy. While both names point to
                        // one instance, the comparison below is always equal, so a change is
                        // detected only after ByteCollection is assigned a different collection
                        // with different contents; edits made in place are not seen.
                        PreviousCollection = _ByteCollection;
                    }

                    // SequenceEqual compares length and each element in order, so [true,false]
                    // against [true,false,false] counts as different.
                    if (!_ByteCollection.SequenceEqual(PreviousCollection))
                    {
                        PreviousCollection = _ByteCollection;
                        // A change ends any hold and restarts the fade-out clock.
                        CollectionOnHold = false;
                        LastTimeUpdated = DateTime.Now;
                        byteChangedList.Add(true);
                    }
                    else if (DateTime.Now.Subtract(LastTimeUpdated).TotalSeconds > SecondsToFadeOutCollection)
                    {
                        // The hold is set only when the bits are equal and the elapsed time is
                        // strictly longer than the limit. With a 5-second limit, 6 seconds since
                        // the last change sets the hold and exactly 5 does not. Once set, the hold
                        // stays true until the next change.
                        CollectionOnHold = true;
                    }
                }
            }
            catch (Exception ex)
            {
                CAN_Master.Handlers.ExceptionHandler.DebugException(ex);
            }
        }
    }
}
