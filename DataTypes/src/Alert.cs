/*
 * Holds one alert row for a patient as an object that can be bound to a UI and serialized. Each
 * public property is a data contract member with a mapping attribute naming its column and SQL
 * type, and Id is tagged as the primary key. Most setters store the new value only when it
 * differs, then raise PropertyChanged with the property's name, so bound views refresh once per
 * real change. Description is cut to 60 characters, and both dates have their kind reset to
 * Unspecified before storage. Equals compares the listed properties by value rather than by
 * reference.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// TableMapping ties this class to the ActiveAlert name. The protected fields below back the
    /// notifying properties and stay reachable from derived types.
    /// </summary>
    [DataContract]
    [TableMapping("ActiveAlert")]
    public class Alert : INotifyPropertyChanged
    {
        #region Private Variables
        protected int? _alertTypeId = null;
        protected int? _defaultId;
        protected string _description;
        protected DateTime? _endDate;
        protected bool _isGridStop;
        protected bool _isLedgerStop;
        protected bool _isMedical;
        protected bool _isPatientStop;
        protected bool _isPostTransactionStop;
        protected bool _isSignInStop;
        protected DateTime? _startDate;
        #endregion

        [DataMember]
        [FieldMapping("aaAYid", SqlDbType.Int)]
        public int? AlertTypeId
        {
            get
            {
                return _alertTypeId;
            }
            set
            {
                // The lifted int? comparison treats null to null as unchanged, and null to 5 or 5
                // to null as a change, so the event fires only on a real difference.
                if (value != _alertTypeId)
                {
                    _alertTypeId = value;
                    NotifyPropertyChanged("AlertTypeId");
                }
            }
        }

        [DataMember]
        [FieldMapping("aaAlertListLink", SqlDbType.Int)]
        public int? DefaultId
        {
            get
            {
                return _defaultId;
            }
            set
            {
                if (value != _defaultId)
                {
                    _defaultId = value;
                    NotifyPropertyChanged("DefaultId");
                }
            }
        }

        [DataMember]
        [FieldMapping("aaDescr", SqlDbType.NVarChar)]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // The check compares the incoming text with the stored text, which may already be
                // shortened. Assigning the same 75-character string twice therefore stores and
                // notifies both times, because 75 characters never equal the stored 60.
                if (value != _description)
                {
                    _description = value;

                    // Keeps at most 60 characters: a 75-character value is stored as its first 60,
                    // while null or a string of 60 or fewer is stored as given. The event still
                    // fires after trimming.
                    if (_description != null && _description.Length > 60)
                        _description = _description.Substring(0, 60);

                    NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        [FieldMapping("aaExpirationDate", SqlDbType.DateTime)]
        public DateTime? EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                // DateTime equality ignores Kind and compares ticks only. A Utc value with the
                // same ticks as the stored one is treated as no change, and its kind is not
                // applied.
                if (value != _endDate)
                {
                    // Only the Kind flag is reset to Unspecified and the ticks are kept, so 09:00
                    // Utc is stored as 09:00 with no zone rather than converted. Null passes
                    // through unchanged.
                    _endDate = (value == null) ? null : (DateTime?)DateTime.SpecifyKind((DateTime)value, DateTimeKind.Unspecified);
                    NotifyPropertyChanged("EndDate");
                }
            }
        }

        /// <summary>
        /// Auto-property, so setting the key raises no PropertyChanged notification.
        /// </summary>
        [DataMember]
        [PrimaryKey("aaid")]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("aaStopGrid", SqlDbType.TinyInt)]
        public bool IsGridStop
        {
            get
            {
                return _isGridStop;
            }
            set
            {
                if (value != _isGridStop)
                {
                    _isGridStop = value;
                    NotifyPropertyChanged("IsGridStop");
                }
            }
        }

        [DataMember]
        [FieldMapping("aaStopLedger", SqlDbType.TinyInt)]
        public bool IsLedgerStop
        {
            get
            {
                return _isLedgerStop;
            }
            set
            {
                if (value != _isLedgerStop)
                {
                    _isLedgerStop = value;
                    NotifyPropertyChanged("IsLedgerStop");
                }
            }
        }

        [DataMember]
        [FieldMapping("aaALMedical", SqlDbType.TinyInt)]
        public bool IsMedical
        {
            get
            {
                return _isMedical;
            }
            set
            {
                if (value != _isMedical)
                {
                    _isMedical = value;
                    NotifyPropertyChanged("IsMedical");
                }
            }
        }

        [DataMember]
        [FieldMapping("aaStopPatient", SqlDbType.TinyInt)]
        public bool IsPatientStop
        {
            get
            {
                return _isPatientStop;
            }
            set
            {
                if (value != _isPatientStop)
                {
                    _isPatientStop = value;
                    NotifyPropertyChanged("IsPatientStop");
                }
            }
        }

        [DataMember]
        [FieldMapping("aaStopTransaction", SqlDbType.TinyInt)]
        public bool IsPostTransactionStop
        {
            get
            {
                return _isPostTransactionStop;
            }
            set
            {
                if (value != _isPostTransactionStop)
                {
                    _isPostTransactionStop = value;
                    NotifyPropertyChanged("IsPostTransactionStop");
                }
            }
        }

        [DataMember]
        [FieldMapping("aaOnDeckSignIn", SqlDbType.TinyInt)]
        public bool IsSignInStop
        {
            get
            {
                return _isSignInStop;
            }
            set
            {
                if (value != _isSignInStop)
                {
                    _isSignInStop = value;
                    NotifyPropertyChanged("IsSignInStop");
                }
            }
        }

        /// <summary>
        /// Like Id, this is a plain auto-property, so changing the patient link is not announced to
        /// listeners.
        /// </summary>
        [DataMember]
        [FieldMapping("aaPAid", SqlDbType.Int)]
        public int PatientId { get; set; }

        [DataMember]
        [FieldMapping("aaFirstDisplayDate", SqlDbType.DateTime)]
        public DateTime? StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                if (value != _startDate)
                {
                    // Uses the same kind reset as EndDate, so both ends of the display window are
                    // held without zone information and compare by ticks alone.
                    _startDate = (value == null) ? null : (DateTime?)DateTime.SpecifyKind((DateTime)value, DateTimeKind.Unspecified);
                    NotifyPropertyChanged("StartDate");
                }
            }
        }

        #region Inotifypropertychanged implementation
        /// <summary>
        /// Raised by NotifyPropertyChanged from the notifying setters; it is null while nobody has
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Null, or an object that is not an Alert or a subclass of it, gives false; otherwise
        /// every listed property must match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            Alert a = obj as Alert;
            if (a == null)
                return false;

            // AlertTypeId is not part of this comparison, so two alerts that differ only in type
            // compare equal. Strings compare by content, nullable ints and dates treat two nulls
            // as equal, and dates compare by ticks regardless of Kind.
            if (this.Id == a.Id &&
                this.PatientId == a.PatientId &&
                this.DefaultId == a.DefaultId &&
                this.Description == a.Description &&
                this.IsPatientStop == a.IsPatientStop &&
                this.IsGridStop == a.IsGridStop &&
                this.IsPostTransactionStop == a.IsPostTransactionStop &&
                this.IsMedical == a.IsMedical &&
                this.IsLedgerStop == a.IsLedgerStop &&
                this.IsSignInStop == a.IsSignInStop &&
                this.StartDate == a.StartDate &&
                this.EndDate == a.EndDate)
                return true;

            return false;
        }

        /// <summary>
        /// This method is public, so code outside the setters can announce a property by name. With
        /// no subscribers the call does nothing.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
        #endregion
    }
}
