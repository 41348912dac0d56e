/*
 * A serializable cell entity that tracks its own changes: scalar setters raise PropertyChanged and
 * mark the shared ChangeTracker Modified, while the key-like int fields tie the cell to a
 * PatientModel, Phase, TxList and TxRow. Setting a navigation reference runs a fixup that moves
 * the cell between the related objects' TxCells collections, copies the related Id into the
 * matching key field and records the original reference. Setting a key field that disagrees with
 * the loaded reference clears that reference, which runs the same fixup. While the data contract
 * serializer is reading, IsDeserializing suppresses both mechanisms so references and keys are
 * kept as read, and tracking is switched on once reading ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    /// <summary>
    /// IsReference=true makes the serializer write shared instances once and refer to them
    /// afterwards, so the cycle cell → Patient → TxCells → cell is serialized as references rather
    /// than followed endlessly; the KnownType entries let it resolve the related entity types.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Phase))]
    [KnownType(typeof(TxRow))]
    [KnownType(typeof(PatientModel))]
    [KnownType(typeof(TxList))]
    public class TxCell : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property: once tracking is enabled it may only change while the cell is in the Added
        /// state; otherwise the setter throws.
        /// </summary>
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                // Assigning the current value returns early, so no event fires and the tracker
                // state is left alone.
                if (_id != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;
    
        /// <summary>
        /// Plain scalars like this one only store the value and call OnPropertyChanged, which moves
        /// an Unchanged cell to Modified.
        /// </summary>
        [DataMember]
        public System.DateTime Date
        {
            get { return _date; }
            set
            {
                if (_date != value)
                {
                    _date = value;
                    OnPropertyChanged("Date");
                }
            }
        }
        private System.DateTime _date;
    
        /// <summary>
        /// Key pointing at the loaded Patient. Example: with Patient.Id = 5, setting 7 records 5 as
        /// the original, sets Patient to null (detaching the cell from that patient's TxCells),
        /// then stores 7.
        /// </summary>
        [DataMember]
        public int tlPAid
        {
            get { return _tlPAid; }
            set
            {
                if (_tlPAid != value)
                {
                    ChangeTracker.RecordOriginalValue("tlPAid", _tlPAid);
                    // Skipped while deserializing, so a Patient reference that was already read is
                    // not dropped because the key has not been read yet.
                    if (!IsDeserializing)
                    {
                        if (Patient != null && Patient.Id != value)
                        {
                            Patient = null;
                        }
                    }
                    _tlPAid = value;
                    OnPropertyChanged("tlPAid");
                }
            }
        }
        private int _tlPAid;
    
        [DataMember]
        public int BackColor
        {
            get { return _backColor; }
            set
            {
                if (_backColor != value)
                {
                    _backColor = value;
                    OnPropertyChanged("BackColor");
                }
            }
        }
        private int _backColor;
    
        [DataMember]
        public int TextColor
        {
            get { return _textColor; }
            set
            {
                if (_textColor != value)
                {
                    _textColor = value;
                    OnPropertyChanged("TextColor");
                }
            }
        }
        private int _textColor;
    
        [DataMember]
        public byte Bold
        {
            get { return _bold; }
            set
            {
                if (_bold != value)
                {
                    _bold = value;
                    OnPropertyChanged("Bold");
                }
            }
        }
        private byte _bold;
    
        [DataMember]
        public byte Italic
        {
            get { return _italic; }
            set
            {
                if (_italic != value)
                {
                    _italic = value;
                    OnPropertyChanged("Italic");
                }
            }
        }
        private byte _italic;
    
        [DataMember]
        public byte Underlined
        {
            get { return _underlined; }
            set
            {
                if (_underlined != value)
                {
                    _underlined = value;
                    OnPropertyChanged("Underlined");
                }
            }
        }
        private byte _underlined;
    
        [DataMember]
        public short FontSize
        {
            get { return _fontSize; }
            set
            {
                if (_fontSize != value)
                {
                    _fontSize = value;
                    OnPropertyChanged("FontSize");
                }
            }
        }
        private short _fontSize;
    
        [DataMember]
        public string FontStyle
        {
            get { return _fontStyle; }
            set
            {
                if (_fontStyle != value)
                {
                    _fontStyle = value;
                    OnPropertyChanged("FontStyle");
                }
            }
        }
        private string _fontStyle;
    
        [DataMember]
        public double Width
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged("Width");
                }
            }
        }
        private double _width;
    
        [DataMember]
        public short Position
        {
            get { return _position; }
            set
            {
                if (_position != value)
                {
                    _position = value;
                    OnPropertyChanged("Position");
                }
            }
        }
        private short _position;
    
        [DataMember]
        public byte ColHeading
        {
            get { return _colHeading; }
            set
            {
                if (_colHeading != value)
                {
                    _colHeading = value;
                    OnPropertyChanged("ColHeading");
                }
            }
        }
        private byte _colHeading;
    
        [DataMember]
        public byte Plan
        {
            get { return _plan; }
            set
            {
                if (_plan != value)
                {
                    _plan = value;
                    OnPropertyChanged("Plan");
                }
            }
        }
        private byte _plan;
    
        [DataMember]
        public byte Strikethrough
        {
            get { return _strikethrough; }
            set
            {
                if (_strikethrough != value)
                {
                    _strikethrough = value;
                    OnPropertyChanged("Strikethrough");
                }
            }
        }
        private byte _strikethrough;
    
        /// <summary>
        /// Nullable values compare with lifted operators: null against null counts as equal and
        /// raises nothing, while null against any number counts as a change.
        /// </summary>
        [DataMember]
        public Nullable<short> RowPosition
        {
            get { return _rowPosition; }
            set
            {
                if (_rowPosition != value)
                {
                    _rowPosition = value;
                    OnPropertyChanged("RowPosition");
                }
            }
        }
        private Nullable<short> _rowPosition;
    
        [DataMember]
        public short Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }
        private short _type;
    
        /// <summary>
        /// Because value is nullable, setting null while a TxList is loaded makes TxList.Id != null
        /// true, so the TxList reference is cleared as well.
        /// </summary>
        [DataMember]
        public Nullable<int> tlTZid
        {
            get { return _tlTZid; }
            set
            {
                if (_tlTZid != value)
                {
                    ChangeTracker.RecordOriginalValue("tlTZid", _tlTZid);
                    if (!IsDeserializing)
                    {
                        if (TxList != null && TxList.Id != value)
                        {
                            TxList = null;
                        }
                    }
                    _tlTZid = value;
                    OnPropertyChanged("tlTZid");
                }
            }
        }
        private Nullable<int> _tlTZid;
    
        [DataMember]
        public Nullable<int> tlPHid
        {
            get { return _tlPHid; }
            set
            {
                if (_tlPHid != value)
                {
                    ChangeTracker.RecordOriginalValue("tlPHid", _tlPHid);
                    if (!IsDeserializing)
                    {
                        if (Phase != null && Phase.Id != value)
                        {
                            Phase = null;
                        }
                    }
                    _tlPHid = value;
                    OnPropertyChanged("tlPHid");
                }
            }
        }
        private Nullable<int> _tlPHid;
    
        [DataMember]
        public Nullable<System.DateTime> OpEntryDate
        {
            get { return _opEntryDate; }
            set
            {
                if (_opEntryDate != value)
                {
                    _opEntryDate = value;
                    OnPropertyChanged("OpEntryDate");
                }
            }
        }
        private Nullable<System.DateTime> _opEntryDate;
    
        [DataMember]
        public Nullable<int> OPidEntry
        {
            get { return _oPidEntry; }
            set
            {
                if (_oPidEntry != value)
                {
                    _oPidEntry = value;
                    OnPropertyChanged("OPidEntry");
                }
            }
        }
        private Nullable<int> _oPidEntry;
    
        [DataMember]
        public Nullable<int> OPidChange
        {
            get { return _oPidChange; }
            set
            {
                if (_oPidChange != value)
                {
                    _oPidChange = value;
                    OnPropertyChanged("OPidChange");
                }
            }
        }
        private Nullable<int> _oPidChange;
    
        [DataMember]
        public Nullable<System.DateTime> OPidChangeDate
        {
            get { return _oPidChangeDate; }
            set
            {
                if (_oPidChangeDate != value)
                {
                    _oPidChangeDate = value;
                    OnPropertyChanged("OPidChangeDate");
                }
            }
        }
        private Nullable<System.DateTime> _oPidChangeDate;
    
        [DataMember]
        public Nullable<int> PlanNumber
        {
            get { return _planNumber; }
            set
            {
                if (_planNumber != value)
                {
                    _planNumber = value;
                    OnPropertyChanged("PlanNumber");
                }
            }
        }
        private Nullable<int> _planNumber;
    
        [DataMember]
        public Nullable<byte> OnWeb
        {
            get { return _onWeb; }
            set
            {
                if (_onWeb != value)
                {
                    _onWeb = value;
                    OnPropertyChanged("OnWeb");
                }
            }
        }
        private Nullable<byte> _onWeb;
    
        [DataMember]
        public Nullable<int> tlTWid
        {
            get { return _tlTWid; }
            set
            {
                if (_tlTWid != value)
                {
                    ChangeTracker.RecordOriginalValue("tlTWid", _tlTWid);
                    if (!IsDeserializing)
                    {
                        if (TxRow != null && TxRow.Id != value)
                        {
                            TxRow = null;
                        }
                    }
                    _tlTWid = value;
                    OnPropertyChanged("tlTWid");
                }
            }
        }
        private Nullable<int> _tlTWid;
    
        /// <summary>
        /// The array is compared by reference: assigning a new array with equal content still
        /// raises the event and marks the cell Modified, while editing bytes inside the current
        /// array raises nothing.
        /// </summary>
        [DataMember]
        public byte[] BinaryText
        {
            get { return _binaryText; }
            set
            {
                if (_binaryText != value)
                {
                    _binaryText = value;
                    OnPropertyChanged("BinaryText");
                }
            }
        }
        private byte[] _binaryText;
    
        [DataMember]
        public byte RTF
        {
            get { return _rTF; }
            set
            {
                if (_rTF != value)
                {
                    _rTF = value;
                    OnPropertyChanged("RTF");
                }
            }
        }
        private byte _rTF;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Only a different instance triggers work. The old reference is kept so FixupPatient can
        /// detach the cell from it after the field has been updated.
        /// </summary>
        [DataMember]
        public PatientModel Patient
        {
            get { return _patient; }
            set
            {
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    // Navigation changes only notify here; the Modified state comes from the key
                    // assignment done inside the fixup.
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private PatientModel _patient;
    
        [DataMember]
        public Phase Phase
        {
            get { return _phase; }
            set
            {
                if (!ReferenceEquals(_phase, value))
                {
                    var previousValue = _phase;
                    _phase = value;
                    FixupPhase(previousValue);
                    OnNavigationPropertyChanged("Phase");
                }
            }
        }
        private Phase _phase;
    
        [DataMember]
        public TxList TxList
        {
            get { return _txList; }
            set
            {
                if (!ReferenceEquals(_txList, value))
                {
                    var previousValue = _txList;
                    _txList = value;
                    FixupTxList(previousValue);
                    OnNavigationPropertyChanged("TxList");
                }
            }
        }
        private TxList _txList;
    
        [DataMember]
        public TxRow TxRow
        {
            get { return _txRow; }
            set
            {
                if (!ReferenceEquals(_txRow, value))
                {
                    var previousValue = _txRow;
                    _txRow = value;
                    FixupTxRow(previousValue);
                    OnNavigationPropertyChanged("TxRow");
                }
            }
        }
        private TxRow _txRow;

        #endregion

        #region ChangeTracking
    
        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// The public event forwards to a private backing event, so the On… methods can raise it
        /// directly; that backing event is null while nothing is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
    
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are left as they are, so a new or deleted cell keeps that state
            // when it is edited; any other state becomes Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        #endregion
    
        #region INotifyPropertyChanged Members
    
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        #endregion
    
        #region ChangeTracking Members
    
        /// <summary>
        /// The tracker is created on first access and is serialized along with the cell. The setter
        /// moves the state-change handler from the old tracker to the new one, so only the current
        /// tracker's Deleted transition clears the navigation properties.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
	        get
	        {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
	        }
	        set
	        {
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
	        }
        }
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// When the cell is marked Deleted, its references are cleared so it leaves every related
        /// TxCells collection.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks; the key setters and
        /// the fixup methods read it to stay passive while data is being read.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Once reading ends, change tracking is switched on, so later edits to a received cell are
        /// recorded.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each assignment runs its fixup, removing the cell from the related TxCells collection;
        /// Phase, TxList and TxRow also have their key set to null, while tlPAid keeps its last
        /// value.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Patient = null;
            Phase = null;
            TxList = null;
            TxRow = null;
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Keeps both sides of the Patient link consistent after the field has changed. It has no
        /// branch for a null Patient because tlPAid is a non-nullable int, so clearing Patient
        /// leaves the key unchanged.
        /// </summary>
        private void FixupPatient(PatientModel previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Checking Contains before Remove and before Add keeps the cell out of the old
            // patient's list and stops it from appearing twice in the new one.
            if (previousValue != null && previousValue.TxCells.Contains(this))
            {
                previousValue.TxCells.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.TxCells.Contains(this))
                {
                    Patient.TxCells.Add(this);
                }
                // Assigning Patient.Id goes through the tlPAid setter; since Patient.Id already
                // equals the value, that setter does not clear Patient again.
                tlPAid = Patient.Id;
            }
    
            // Original-value bookkeeping. Example: changing Patient from A to B records A;
            // changing it back to A finds the stored original equal to the current reference and
            // removes the entry, so the cell no longer reports a Patient change.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && (ChangeTracker.OriginalValues["Patient"] == Patient))
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                // Starts tracking on the newly attached patient, so its own later edits are
                // recorded as well.
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupPatient for Phase. Because tlPHid is nullable, clearing Phase also
        /// sets tlPHid to null unless skipKeys is true, in which case the key keeps its value.
        /// </summary>
        private void FixupPhase(Phase previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.TxCells.Contains(this))
            {
                previousValue.TxCells.Remove(this);
            }
    
            if (Phase != null)
            {
                if (!Phase.TxCells.Contains(this))
                {
                    Phase.TxCells.Add(this);
                }
                tlPHid = Phase.Id;
            }
            else if (!skipKeys)
            {
                // Phase is already null at this point, so the tlPHid setter's check against
                // Phase.Id does not run and the call does not recurse.
                tlPHid = null;
            }
    
            // When the reference returns to the recorded original Phase, the entry is dropped;
            // otherwise the previous Phase is recorded.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Phase")
                    && (ChangeTracker.OriginalValues["Phase"] == Phase))
                {
                    ChangeTracker.OriginalValues.Remove("Phase");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Phase", previousValue);
                }
                if (Phase != null && !Phase.ChangeTracker.ChangeTrackingEnabled)
                {
                    Phase.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupPhase for the TxList link and the tlTZid key, including the skipKeys rule
        /// for a null reference.
        /// </summary>
        private void FixupTxList(TxList previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.TxCells.Contains(this))
            {
                previousValue.TxCells.Remove(this);
            }
    
            if (TxList != null)
            {
                if (!TxList.TxCells.Contains(this))
                {
                    TxList.TxCells.Add(this);
                }
                // The tlTZid setter sees TxList.Id equal to the value and leaves the TxList
                // reference in place.
                tlTZid = TxList.Id;
            }
            else if (!skipKeys)
            {
                tlTZid = null;
            }
    
            // Only runs once tracking is enabled, so changes made before tracking starts leave no
            // original-value entry.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TxList")
                    && (ChangeTracker.OriginalValues["TxList"] == TxList))
                {
                    ChangeTracker.OriginalValues.Remove("TxList");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TxList", previousValue);
                }
                if (TxList != null && !TxList.ChangeTracker.ChangeTrackingEnabled)
                {
                    TxList.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupPhase for the TxRow link and the tlTWid key: the cell is moved between the
        /// TxRow TxCells collections, and tlTWid follows TxRow.Id or becomes null.
        /// </summary>
        private void FixupTxRow(TxRow previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.TxCells.Contains(this))
            {
                previousValue.TxCells.Remove(this);
            }
    
            if (TxRow != null)
            {
                if (!TxRow.TxCells.Contains(this))
                {
                    TxRow.TxCells.Add(this);
                }
                // Because the reference is already set, the tlTWid setter finds matching ids and
                // does not clear TxRow.
                tlTWid = TxRow.Id;
            }
            else if (!skipKeys)
            {
                tlTWid = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TxRow")
                    && (ChangeTracker.OriginalValues["TxRow"] == TxRow))
                {
                    ChangeTracker.OriginalValues.Remove("TxRow");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TxRow", previousValue);
                }
                // A TxRow that is not yet tracking starts tracking once the cell refers to it, so
                // edits on both sides of the link are recorded.
                if (TxRow != null && !TxRow.ChangeTracker.ChangeTrackingEnabled)
                {
                    TxRow.StartTracking();
                }
            }
        }

        #endregion

        #endregion
    }
}
