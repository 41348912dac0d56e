/*
 * Maps one entity of the model's Procedure type to an object that both the ObjectContext change
 * tracker and DataContractSerializer can handle. Each scalar property keeps its value in a private
 * backing field, and every write runs in the same order: a partial Changing hook,
 * ReportPropertyChanging, the assignment through StructuralObject.SetValidValue,
 * ReportPropertyChanged, then a partial Changed hook. Navigation properties hold no fields of
 * their own; they read and write through the RelationshipManager, keyed by a relationship name and
 * a target role from the model. CreateProcedure fills the required columns, and the last two
 * members carry a serialized entity state and a list of changed references beside the context's
 * own tracking.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes.Entities
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="DorvolorMasterModel", Name="Procedure")]
    public partial class Procedure : EntityObject, IEntityStateTracking
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Procedure object.
        /// </summary>
        /// <param name="prid">Initial value of the prid property.</param>
        /// <param name="prInactive">Initial value of the prInactive property.</param>
        /// <param name="prRecall">Initial value of the prRecall property.</param>
        /// <param name="prApplianceDate">Initial value of the prApplianceDate property.</param>
        /// <param name="prOpenStart">Initial value of the prOpenStart property.</param>
        /// <param name="prProgressDate">Initial value of the prProgressDate property.</param>
        /// <param name="prDismissal">Initial value of the prDismissal property.</param>
        /// <param name="prLength">Initial value of the prLength property.</param>
        /// <param name="prPriorSearchDayOffset">Initial value of the prPriorSearchDayOffset property.</param>
        /// <param name="prFutureSearchDayOffset">Initial value of the prFutureSearchDayOffset property.</param>
        public static Procedure CreateProcedure(global::System.Int32 prid, global::System.Boolean prInactive, global::System.Boolean prRecall, global::System.Boolean prApplianceDate, global::System.Boolean prOpenStart, global::System.Boolean prProgressDate, global::System.Boolean prDismissal, global::System.Int32 prLength, global::System.Int32 prPriorSearchDayOffset, global::System.Int32 prFutureSearchDayOffset)
        {
            // Takes one argument for each property whose attribute says IsNullable=false, so a new
            // object starts with every required column set. Nullable numbers, dates, times and
            // strings stay null until assigned, and navigation properties start empty.
            Procedure procedure = new Procedure();
            // Each assignment goes through the public setter, so hooks and change reports fire
            // even on this detached object. Because _prid starts at 0, CreateProcedure(0, ...)
            // finds the values equal, skips the prid setter body, and no prid hooks run.
            procedure.prid = prid;
            procedure.prInactive = prInactive;
            procedure.prRecall = prRecall;
            procedure.prApplianceDate = prApplianceDate;
            procedure.prOpenStart = prOpenStart;
            procedure.prProgressDate = prProgressDate;
            procedure.prDismissal = prDismissal;
            // The length and both day offsets are stored as given; a negative or zero value passes
            // through unchanged, because nothing in this class checks a range.
            procedure.prLength = prLength;
            procedure.prPriorSearchDayOffset = prPriorSearchDayOffset;
            procedure.prFutureSearchDayOffset = prFutureSearchDayOffset;
            // The object is not attached to any ObjectContext; it must be added to or attached to
            // a context before a save can include it.
            return procedure;
        }

        #endregion

        #region Primitive Properties
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 prid
        {
            // The getter returns the entity key. EntityKeyProperty=true on the attribute marks
            // this as the value the ObjectStateManager uses to tell one Procedure from another.
            get
            {
                return _prid;
            }
            set
            {
                // Only this setter compares before writing. For example, assigning prid = 5 when
                // it already holds 5 returns at once, without calling the hooks or the change
                // reports, while every other scalar setter in this class reports even an unchanged
                // value.
                if (_prid != value)
                {
                    // The partial hook runs before ReportPropertyChanging, so an implementation
                    // can inspect the incoming key, or throw on it, while _prid still holds the
                    // old one and the tracker has not yet been told.
                    OnpridChanging(value);
                    // ReportPropertyChanging has to come before the assignment so that, for a
                    // tracked entity, the context sees the old value and can register the change
                    // to a key member.
                    ReportPropertyChanging("prid");
                    // For an Int32, SetValidValue returns the value as passed. Storing through it
                    // keeps every setter on the same path.
                    _prid = StructuralObject.SetValidValue(value);
                    // ReportPropertyChanged comes after the store, so handlers of the
                    // PropertyChanged event and the tracker both read the new value from the
                    // getter.
                    ReportPropertyChanged("prid");
                    OnpridChanged();
                }
            }
        }
        /// <summary>
        /// Backing field for the key. It defaults to 0, which is why the equality check above
        /// treats 0 as already assigned on a new object.
        /// </summary>
        private global::System.Int32 _prid;
        /// <summary>
        /// Partial method declarations: if no other part of this partial class gives them a body,
        /// the language drops the declaration and every call to it, so the setter does only the
        /// reporting and the store.
        /// </summary>
        partial void OnpridChanging(global::System.Int32 value);
        partial void OnpridChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int32> prOPidEntry
        {
            // Nullable number. Null is a legal value here, matching IsNullable=true, and the
            // getter returns null until a value is set.
            get
            {
                return _prOPidEntry;
            }
            set
            {
                // The Changing hook gets the proposed value first. A hook that throws leaves both
                // the field and the change tracker untouched, because the report and the store
                // come after it.
                OnprOPidEntryChanging(value);
                ReportPropertyChanging("prOPidEntry");
                // For a Nullable<Int32>, SetValidValue passes the value through as given, null
                // included.
                _prOPidEntry = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prOPidEntry");
                OnprOPidEntryChanged();
            }
        }
        /// <summary>
        /// Defaults to null, both on a new object and on one from CreateProcedure, which takes no
        /// argument for it.
        /// </summary>
        private Nullable<global::System.Int32> _prOPidEntry;
        partial void OnprOPidEntryChanging(Nullable<global::System.Int32> value);
        partial void OnprOPidEntryChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.DateTime> prOPEntryDate
        {
            get
            {
                // Returns the stored DateTime, or null, as last assigned.
                return _prOPEntryDate;
            }
            set
            {
                OnprOPEntryDateChanging(value);
                ReportPropertyChanging("prOPEntryDate");
                // The DateTime is stored as passed, Kind included; nothing here converts between
                // local and universal time, and no DateTime range is checked.
                _prOPEntryDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prOPEntryDate");
                OnprOPEntryDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _prOPEntryDate;
        partial void OnprOPEntryDateChanging(Nullable<global::System.DateTime> value);
        partial void OnprOPEntryDateChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int32> prOPidChange
        {
            get
            {
                // Nullable number, separate from prOPidEntry; writing one never changes the other.
                return _prOPidChange;
            }
            set
            {
                OnprOPidChangeChanging(value);
                ReportPropertyChanging("prOPidChange");
                // The change reports happen even when the value is null or equal to the current
                // one, so each write to a tracked entity reaches the tracker.
                _prOPidChange = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prOPidChange");
                OnprOPidChangeChanged();
            }
        }
        private Nullable<global::System.Int32> _prOPidChange;
        partial void OnprOPidChangeChanging(Nullable<global::System.Int32> value);
        partial void OnprOPidChangeChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.DateTime> prOPidChangeDate
        {
            get
            {
                // Like prOPEntryDate, this is a nullable DateTime returned exactly as stored.
                return _prOPidChangeDate;
            }
            set
            {
                OnprOPidChangeDateChanging(value);
                ReportPropertyChanging("prOPidChangeDate");
                // No ordering against prOPEntryDate is applied; each date is stored on its own
                // terms.
                _prOPidChangeDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prOPidChangeDate");
                OnprOPidChangeDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _prOPidChangeDate;
        partial void OnprOPidChangeDateChanging(Nullable<global::System.DateTime> value);
        partial void OnprOPidChangeDateChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String prDescr
        {
            get
            {
                // Returns the stored text or null; no trimming or defaulting happens on read.
                return _prDescr;
            }
            set
            {
                OnprDescrChanging(value);
                ReportPropertyChanging("prDescr");
                // The second argument of SetValidValue is its nullable flag. True lets null be
                // stored, matching IsNullable=true on the attribute; with false, a null would
                // raise a ConstraintException instead of being stored.
                _prDescr = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("prDescr");
                OnprDescrChanged();
            }
        }
        /// <summary>
        /// No length limit is checked in this class, so any string, empty or long, is held in this
        /// field as given.
        /// </summary>
        private global::System.String _prDescr;
        partial void OnprDescrChanging(global::System.String value);
        partial void OnprDescrChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String prCode
        {
            get
            {
                // Returns the code text as stored, null until assigned.
                return _prCode;
            }
            set
            {
                OnprCodeChanging(value);
                ReportPropertyChanging("prCode");
                // The same nullable string path as prDescr: null and empty strings are both
                // accepted and kept distinct.
                _prCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("prCode");
                OnprCodeChanged();
            }
        }
        private global::System.String _prCode;
        partial void OnprCodeChanging(global::System.String value);
        partial void OnprCodeChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String prLayDescr
        {
            get
            {
                // Nullable text returned as stored.
                return _prLayDescr;
            }
            set
            {
                OnprLayDescrChanging(value);
                ReportPropertyChanging("prLayDescr");
                // Stored through the same nullable string path; writing it does not touch prDescr.
                _prLayDescr = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("prLayDescr");
                OnprLayDescrChanged();
            }
        }
        private global::System.String _prLayDescr;
        partial void OnprLayDescrChanging(global::System.String value);
        partial void OnprLayDescrChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String prLayLength
        {
            get
            {
                // Typed as String, not as a number, so this holds free text and is not
                // interchangeable with the Int32 prLength.
                return _prLayLength;
            }
            set
            {
                OnprLayLengthChanging(value);
                ReportPropertyChanging("prLayLength");
                // Any text, null included, is accepted; nothing parses or checks it against
                // prLength.
                _prLayLength = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("prLayLength");
                OnprLayLengthChanged();
            }
        }
        private global::System.String _prLayLength;
        partial void OnprLayLengthChanging(global::System.String value);
        partial void OnprLayLengthChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int32> prFillForeColor
        {
            get
            {
                // Nullable Int32 returned as stored; no conversion to or from a color type happens
                // here.
                return _prFillForeColor;
            }
            set
            {
                OnprFillForeColorChanging(value);
                ReportPropertyChanging("prFillForeColor");
                // The raw integer is kept as given, negative values included, since SetValidValue
                // passes an Int32 through.
                _prFillForeColor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prFillForeColor");
                OnprFillForeColorChanged();
            }
        }
        private Nullable<global::System.Int32> _prFillForeColor;
        partial void OnprFillForeColorChanging(Nullable<global::System.Int32> value);
        partial void OnprFillForeColorChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int32> prFillBackColor
        {
            get
            {
                // Stored and returned independently of prFillForeColor; each of the two can be
                // null while the other is set.
                return _prFillBackColor;
            }
            set
            {
                OnprFillBackColorChanging(value);
                ReportPropertyChanging("prFillBackColor");
                // Same store path as prFillForeColor; null means no value was assigned.
                _prFillBackColor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prFillBackColor");
                OnprFillBackColorChanged();
            }
        }
        private Nullable<global::System.Int32> _prFillBackColor;
        partial void OnprFillBackColorChanging(Nullable<global::System.Int32> value);
        partial void OnprFillBackColorChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean prInactive
        {
            get
            {
                // Non-nullable flag. It reads false on a new object unless CreateProcedure or the
                // setter assigns it.
                return _prInactive;
            }
            set
            {
                OnprInactiveChanging(value);
                ReportPropertyChanging("prInactive");
                // A Boolean cannot be null, so SetValidValue has nothing to reject here and
                // returns the flag as passed.
                _prInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prInactive");
                OnprInactiveChanged();
            }
        }
        private global::System.Boolean _prInactive;
        partial void OnprInactiveChanging(global::System.Boolean value);
        partial void OnprInactiveChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean prRecall
        {
            get
            {
                // Required Boolean, set by CreateProcedure; defaults to false otherwise.
                return _prRecall;
            }
            set
            {
                OnprRecallChanging(value);
                ReportPropertyChanging("prRecall");
                // Writing the same flag twice still raises both change reports, since there is no
                // equality guard.
                _prRecall = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prRecall");
                OnprRecallChanged();
            }
        }
        private global::System.Boolean _prRecall;
        partial void OnprRecallChanging(global::System.Boolean value);
        partial void OnprRecallChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean prApplianceDate
        {
            get
            {
                // Required Boolean flag, supplied through CreateProcedure.
                return _prApplianceDate;
            }
            set
            {
                OnprApplianceDateChanging(value);
                ReportPropertyChanging("prApplianceDate");
                // The value is stored as is; no other property in this class reads it.
                _prApplianceDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prApplianceDate");
                OnprApplianceDateChanged();
            }
        }
        private global::System.Boolean _prApplianceDate;
        partial void OnprApplianceDateChanging(global::System.Boolean value);
        partial void OnprApplianceDateChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean prOpenStart
        {
            get
            {
                // Required Boolean flag, false until assigned.
                return _prOpenStart;
            }
            set
            {
                OnprOpenStartChanging(value);
                ReportPropertyChanging("prOpenStart");
                // Stored through the common path; the hooks can react to it, but this class
                // attaches no rule to it.
                _prOpenStart = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prOpenStart");
                OnprOpenStartChanged();
            }
        }
        private global::System.Boolean _prOpenStart;
        partial void OnprOpenStartChanging(global::System.Boolean value);
        partial void OnprOpenStartChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean prProgressDate
        {
            get
            {
                // Required Boolean flag; despite its name it holds true or false, not a date.
                return _prProgressDate;
            }
            set
            {
                OnprProgressDateChanging(value);
                ReportPropertyChanging("prProgressDate");
                // Stored as passed; no DateTime is derived from it here.
                _prProgressDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prProgressDate");
                OnprProgressDateChanged();
            }
        }
        private global::System.Boolean _prProgressDate;
        partial void OnprProgressDateChanging(global::System.Boolean value);
        partial void OnprProgressDateChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean prDismissal
        {
            get
            {
                // Required Boolean flag, set through CreateProcedure.
                return _prDismissal;
            }
            set
            {
                OnprDismissalChanging(value);
                ReportPropertyChanging("prDismissal");
                // Stored through the common path, with change reports on every write.
                _prDismissal = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prDismissal");
                OnprDismissalChanged();
            }
        }
        private global::System.Boolean _prDismissal;
        partial void OnprDismissalChanging(global::System.Boolean value);
        partial void OnprDismissalChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int32> prApptCardRMid
        {
            get
            {
                // Nullable number. No navigation property in this class exposes a related entity
                // for it, so it is read and written as a bare value.
                return _prApptCardRMid;
            }
            set
            {
                OnprApptCardRMidChanging(value);
                ReportPropertyChanging("prApptCardRMid");
                // Null is stored as is; nothing checks that the number refers to an existing row.
                _prApptCardRMid = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prApptCardRMid");
                OnprApptCardRMidChanged();
            }
        }
        private Nullable<global::System.Int32> _prApptCardRMid;
        partial void OnprApptCardRMidChanging(Nullable<global::System.Int32> value);
        partial void OnprApptCardRMidChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 prLength
        {
            get
            {
                // Required Int32, supplied by CreateProcedure.
                return _prLength;
            }
            set
            {
                OnprLengthChanging(value);
                ReportPropertyChanging("prLength");
                // Any Int32, zero or negative included, is stored; no range is enforced in this
                // class.
                _prLength = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prLength");
                OnprLengthChanged();
            }
        }
        private global::System.Int32 _prLength;
        partial void OnprLengthChanging(global::System.Int32 value);
        partial void OnprLengthChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int32> prDoctorTime
        {
            get
            {
                // Nullable number, null until assigned; it is stored separately from prLength and
                // never compared with it.
                return _prDoctorTime;
            }
            set
            {
                OnprDoctorTimeChanging(value);
                ReportPropertyChanging("prDoctorTime");
                // Stored as passed, with no check against prLength.
                _prDoctorTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prDoctorTime");
                OnprDoctorTimeChanged();
            }
        }
        private Nullable<global::System.Int32> _prDoctorTime;
        partial void OnprDoctorTimeChanging(Nullable<global::System.Int32> value);
        partial void OnprDoctorTimeChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 prPriorSearchDayOffset
        {
            get
            {
                // Required Int32, set through CreateProcedure.
                return _prPriorSearchDayOffset;
            }
            set
            {
                OnprPriorSearchDayOffsetChanging(value);
                ReportPropertyChanging("prPriorSearchDayOffset");
                // No sign rule is applied, so both positive and negative values are stored
                // unchanged.
                _prPriorSearchDayOffset = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prPriorSearchDayOffset");
                OnprPriorSearchDayOffsetChanged();
            }
        }
        private global::System.Int32 _prPriorSearchDayOffset;
        partial void OnprPriorSearchDayOffsetChanging(global::System.Int32 value);
        partial void OnprPriorSearchDayOffsetChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 prFutureSearchDayOffset
        {
            get
            {
                // Required Int32, paired in CreateProcedure with prPriorSearchDayOffset but stored
                // on its own.
                return _prFutureSearchDayOffset;
            }
            set
            {
                OnprFutureSearchDayOffsetChanging(value);
                ReportPropertyChanging("prFutureSearchDayOffset");
                // Stored as passed; no relation to prPriorSearchDayOffset is checked here.
                _prFutureSearchDayOffset = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prFutureSearchDayOffset");
                OnprFutureSearchDayOffsetChanged();
            }
        }
        private global::System.Int32 _prFutureSearchDayOffset;
        partial void OnprFutureSearchDayOffsetChanging(global::System.Int32 value);
        partial void OnprFutureSearchDayOffsetChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int32> prRMid
        {
            get
            {
                // Nullable number kept as a bare value, like prApptCardRMid, with no navigation
                // property bound to it in this class.
                return _prRMid;
            }
            set
            {
                OnprRMidChanging(value);
                ReportPropertyChanging("prRMid");
                // Null is accepted and stored, matching IsNullable=true.
                _prRMid = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prRMid");
                OnprRMidChanged();
            }
        }
        private Nullable<global::System.Int32> _prRMid;
        partial void OnprRMidChanging(Nullable<global::System.Int32> value);
        partial void OnprRMidChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.TimeSpan> prStartTime
        {
            get
            {
                // Nullable TimeSpan, null until assigned; the value is returned exactly as stored.
                return _prStartTime;
            }
            set
            {
                OnprStartTimeChanging(value);
                ReportPropertyChanging("prStartTime");
                // SetValidValue passes the TimeSpan through. Nothing here compares it with
                // prEndTime, so the two are stored independently.
                _prStartTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prStartTime");
                OnprStartTimeChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _prStartTime;
        partial void OnprStartTimeChanging(Nullable<global::System.TimeSpan> value);
        partial void OnprStartTimeChanged();
    
        ///<summary>
        /// No Metadata Documentation available.
        ///</summary>
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.TimeSpan> prEndTime
        {
            get
            {
                // Nullable TimeSpan returned as stored.
                return _prEndTime;
            }
            set
            {
                OnprEndTimeChanging(value);
                ReportPropertyChanging("prEndTime");
                // Stored without any check against prStartTime; an end earlier than the start is
                // accepted by this setter.
                _prEndTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("prEndTime");
                OnprEndTimeChanged();
            }
        }
        private Nullable<global::System.TimeSpan> _prEndTime;
        partial void OnprEndTimeChanging(Nullable<global::System.TimeSpan> value);
        partial void OnprEndTimeChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Cancelled", "Workflow")]
        public Workflow Workflow
        {
            // The value is read through the RelationshipManager rather than a field: the
            // relationship name FK_Procedures_Workflow_Cancelled and the role Workflow select the
            // reference, and Value is null when it holds no related Workflow. XmlIgnore and
            // SoapIgnore keep the XML and SOAP serializers from walking into related entities,
            // while DataMember still includes it in DataContract output, where IsReference=true on
            // the class lets shared and circular references round-trip.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Cancelled", "Workflow").Value;
            }
            // Assigning Value changes the relationship itself; assigning null removes the link
            // from this end.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Cancelled", "Workflow").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [BrowsableAttribute(false)]
        public EntityReference<Workflow> WorkflowReference
        {
            // Exposes the EntityReference so callers can check IsLoaded or call Load before
            // reading Workflow. Browsable(false) hides it from property grids.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Cancelled", "Workflow");
            }
            set
            {
                // A null assignment is ignored and the current reference stays in place. A
                // non-null one, such as a reference rebuilt during deserialization, is attached
                // through InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Cancelled", "Workflow", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Changed", "Workflow")]
        public Workflow Workflow1
        {
            // Same pattern as Workflow, but bound to FK_Procedures_Workflow_Changed. The numbered
            // names differ only in the relationship string they pass, so the string, not the
            // suffix, decides which link is read.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Changed", "Workflow").Value;
            }
            // Setting this changes only the Changed relationship; the other Workflow links keep
            // their targets, even when they point to the same Workflow.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Changed", "Workflow").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [BrowsableAttribute(false)]
        public EntityReference<Workflow> Workflow1Reference
        {
            // The reference object for the Changed relationship, used to load it or to check
            // IsLoaded.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Changed", "Workflow");
            }
            set
            {
                // Null is ignored here, as in WorkflowReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Changed", "Workflow", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Deleted", "Workflow")]
        public Workflow Workflow2
        {
            // Reads the Workflow linked through FK_Procedures_Workflow_Deleted.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Deleted", "Workflow").Value;
            }
            // Writes only the Deleted relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Deleted", "Workflow").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [BrowsableAttribute(false)]
        public EntityReference<Workflow> Workflow2Reference
        {
            // The reference object for the Deleted relationship.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Deleted", "Workflow");
            }
            set
            {
                // Only a non-null reference is attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Deleted", "Workflow", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Kept", "Workflow")]
        public Workflow Workflow3
        {
            // Reads the Workflow linked through FK_Procedures_Workflow_Kept.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Kept", "Workflow").Value;
            }
            // Writes only the Kept relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Kept", "Workflow").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [BrowsableAttribute(false)]
        public EntityReference<Workflow> Workflow3Reference
        {
            // The reference object for the Kept relationship.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Kept", "Workflow");
            }
            set
            {
                // Only a non-null reference is attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Kept", "Workflow", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Made", "Workflow")]
        public Workflow Workflow4
        {
            // Reads the Workflow linked through FK_Procedures_Workflow_Made.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Made", "Workflow").Value;
            }
            // Writes only the Made relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Made", "Workflow").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [BrowsableAttribute(false)]
        public EntityReference<Workflow> Workflow4Reference
        {
            // The reference object for the Made relationship.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Made", "Workflow");
            }
            set
            {
                // Only a non-null reference is attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Made", "Workflow", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures_Workflow_Missed", "Workflow")]
        public Workflow Workflow5
        {
            // Reads the Workflow linked through FK_Procedures_Workflow_Missed, the last of the six
            // Workflow references in this class.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Missed", "Workflow").Value;
            }
            // Writes only the Missed relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Missed", "Workflow").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [BrowsableAttribute(false)]
        public EntityReference<Workflow> Workflow5Reference
        {
            // The reference object for the Missed relationship.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Missed", "Workflow");
            }
            set
            {
                // Only a non-null reference is attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Workflow>("DorvolorMasterModel.FK_Procedures_Workflow_Missed", "Workflow", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [SoapIgnoreAttribute()]
        [XmlIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_Procedures2ProcedureGroup_Procedures", "Procedures2ProcedureGroup")]
        public EntityCollection<Procedures2ProcedureGroup> Procedures2ProcedureGroup
        {
            // Returns the related collection for FK_Procedures2ProcedureGroup_Procedures. Adding
            // to or removing from the returned EntityCollection changes the links that the context
            // tracks; there is no setter path for that.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Procedures2ProcedureGroup>("DorvolorMasterModel.FK_Procedures2ProcedureGroup_Procedures", "Procedures2ProcedureGroup");
            }
            set
            {
                // A null assignment is ignored, so the property cannot be cleared by setting it to
                // null. A non-null collection is attached through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Procedures2ProcedureGroup>("DorvolorMasterModel.FK_Procedures2ProcedureGroup_Procedures", "Procedures2ProcedureGroup", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [SoapIgnoreAttribute()]
        [XmlIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_ProcedureType_Procedures", "ProcedureType")]
        public ProcedureType ProcedureType
        {
            // A single reference, not a collection: Value is one ProcedureType, or null when none
            // is related.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProcedureType>("DorvolorMasterModel.FK_ProcedureType_Procedures", "ProcedureType").Value;
            }
            // Assigning null removes the ProcedureType link from this end.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProcedureType>("DorvolorMasterModel.FK_ProcedureType_Procedures", "ProcedureType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [BrowsableAttribute(false)]
        public EntityReference<ProcedureType> ProcedureTypeReference
        {
            // The reference object for ProcedureType, used to load it or to check IsLoaded.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProcedureType>("DorvolorMasterModel.FK_ProcedureType_Procedures", "ProcedureType");
            }
            set
            {
                // Null is ignored; only a non-null reference is attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ProcedureType>("DorvolorMasterModel.FK_ProcedureType_Procedures", "ProcedureType", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [SoapIgnoreAttribute()]
        [XmlIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceDetail_Procedures", "TreatmentSequenceDetail")]
        public EntityCollection<TreatmentSequenceDetail> TreatmentSequenceDetail
        {
            // The related TreatmentSequenceDetail entities, as a live collection bound to
            // FK_TreatmentSequenceDetail_Procedures.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TreatmentSequenceDetail>("DorvolorMasterModel.FK_TreatmentSequenceDetail_Procedures", "TreatmentSequenceDetail");
            }
            set
            {
                // Null is ignored; a non-null collection is attached through
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TreatmentSequenceDetail>("DorvolorMasterModel.FK_TreatmentSequenceDetail_Procedures", "TreatmentSequenceDetail", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [SoapIgnoreAttribute()]
        [XmlIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "FK_TreatmentSequenceTemplateDetail_Procedures", "TreatmentSequenceTemplateDetail")]
        public EntityCollection<TreatmentSequenceTemplateDetail> TreatmentSequenceTemplateDetail
        {
            // The related TreatmentSequenceTemplateDetail entities, bound to
            // FK_TreatmentSequenceTemplateDetail_Procedures.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TreatmentSequenceTemplateDetail>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_Procedures", "TreatmentSequenceTemplateDetail");
            }
            set
            {
                // Null is ignored, as with the other collection setters.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TreatmentSequenceTemplateDetail>("DorvolorMasterModel.FK_TreatmentSequenceTemplateDetail_Procedures", "TreatmentSequenceTemplateDetail", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DorvolorMasterModel", "Procedures2Class", "Class")]
        public EntityCollection<Class> Class
        {
            // The related Class entities, bound to the relationship Procedures2Class. Changes to
            // the returned collection change the tracked links.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Class>("DorvolorMasterModel.Procedures2Class", "Class");
            }
            set
            {
                // Null is ignored; a non-null collection is attached through
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Class>("DorvolorMasterModel.Procedures2Class", "Class", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// The Unchanged default applies only when the constructor runs. DataContractSerializer
        /// creates instances without running field initializers, so after deserialization the value
        /// is whatever EntityStateTracker carried in the payload.
        /// </summary>
        private EntityState _entityState = EntityState.Unchanged;

        /// <summary>
        /// A plain get and set with no change reporting. This value is separate from the
        /// EntityState that EntityObject reports from the context, and setting it does not change
        /// how an ObjectContext tracks the entity.
        /// </summary>
        [DataMember]
        public EntityState EntityStateTracker
        {
            get { return _entityState; }
            set { _entityState = value; }
        }

        /// <summary>
        /// Has no initializer, so ChangedReferences is null on a new object until a caller assigns
        /// a list, and code reading it must handle null. It is serialized with the entity as a
        /// DataMember.
        /// </summary>
        [DataMember]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set; }
    }
}
