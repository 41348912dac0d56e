/*
 * Holds one patient record as a bindable entity: attributes map its fields to columns of a Patient
 * table and mark which members are serialized as data contract members. Each property setter
 * compares the new value with the stored one and, only on a change, raises PropertyChanged for
 * itself and for every computed property that reads it, such as FullName, Header, Age and
 * SSNMasked. Validation runs through the IDataErrorInfo indexer, which checks a fixed set of
 * required columns and records failures in a lazily created dictionary that Error reads back.
 * Clone, SetProperties and Equals each work over a different subset of the properties.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.DataClasses;
using System.Runtime.Serialization;
using System.Data;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Stored members carry FieldMapping or ForeignKey column names, while computed members such as
    /// Age, FullName and Header have no mapping and exist only for display and binding.
    /// </summary>
    [DataContract]
    [TableMapping("Patient")]
    public class Patient : INotifyPropertyChanged, IDataErrorInfo
    {
        protected int _assistantId;
        protected DateTime? _birthDate;
        protected string _firstName;
        string _gender;
        byte[] _imageBytes;
        protected string _lastName;
        protected string _middleInitial;
        protected string _nickName;
        protected int _officeId;
        protected int _orthodontistId;
        string _orthodontistName;
        PatientUserDef1 _patientUserDef1;
        Phase _phase;
        protected string _phonetic;
        protected string _primaryCode;
        protected string _secondaryCode;
        string _SSN;
        Status _status;
        protected string _tag;
        protected string _title;
        string _userDefTextValue;
        /// <summary>
        /// Failed validation messages keyed by property name; it is filled and emptied only by the
        /// indexer and created on first use by ErrorMessages.
        /// </summary>
        Dictionary<string, string> _errorMessages;

        /// <summary>
        /// These three start as empty strings rather than null, so a new patient shows blank
        /// abbreviations before any data is loaded.
        /// </summary>
        protected string _assistantAbbreviation = string.Empty;
        protected string _officeAbbreviation = string.Empty;
        protected string _orthodontistAbbreviation = string.Empty;

        #region  Public properties

        public string Age
        {
            // Null when there is no birth date, because the null-conditional operator skips the
            // formatting call.
            get { return BirthDate?.ToAgeString(); }
        }


        public int? AgeMonthsFromYearBoundary
        {
            get
            {
                // A missing birth date or one later than now gives null instead of a negative age;
                // otherwise the month count comes from DateHelper against the current clock, so
                // the value can change between reads.
                return BirthDate == null || BirthDate.Value > DateTime.Now ? null : (int?) DateHelper.GetAgeInMonths(BirthDate, DateTime.Now);
            }
        }


        public int? AgeYears
        {
            get
            {
                // Same guard as AgeMonthsFromYearBoundary: no birth date or a future one gives
                // null, otherwise whole years come from DateHelper measured to now.
                return BirthDate == null || BirthDate.Value > DateTime.Now ? null : (int?) DateHelper.GetAgeInYears(BirthDate, DateTime.Now);
            }
        }


        [FieldMapping("paASAbbr", SqlDbType.NVarChar, IsReadOnly = true)]
        [DataMember]
        public string AssistantAbbreviation
        {
            get { return _assistantAbbreviation; }
            set
            {
                // Uses the EqualityCheckWithNull extension instead of != so the comparison goes
                // through one helper whichever side is null; the same pattern appears in the other
                // abbreviation and name setters.
                if ( ! (_assistantAbbreviation).EqualityCheckWithNull(value))
                {
                    _assistantAbbreviation = value;
                    NotifyPropertyChanged("AssistantAbbreviation");
                }
            }
        }


        [DataMember]
        [FieldMapping("paASid", SqlDbType.Int, KeyNullValue = 0)]
        public int AssistantId
        {
            get
            {
                return _assistantId;
            }
            set
            {
                if (value != _assistantId)
                {
                    _assistantId = value;
                    NotifyPropertyChanged("AssistantId");
                }
            }
        }


        [FieldMapping("paBirthdate", SqlDbType.DateTime)]
        [DataMember]
        public DateTime? BirthDate
        {
            get { return _birthDate; }
            set
            {
                // Nullable comparison: null to null counts as unchanged, null to a date counts as
                // a change.
                if (value != _birthDate)
                {
                    _birthDate = value;
                    NotifyPropertyChanged("BirthDate");
                    // The three age properties and Age are computed from BirthDate, so bindings to
                    // them must be told to refresh here as well.
                    NotifyPropertyChanged("AgeYears");
                    NotifyPropertyChanged("AgeMonthsFromYearBoundary");
                    NotifyPropertyChanged("Age");
                }
            }
        }


        [DataMember]
        [FieldMapping("paFirstName", SqlDbType.NVarChar)]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (value != _firstName)
                {
                    _firstName = value;
                    NotifyPropertyChanged("FirstName");
                    // FullName and Header both include the first name, so each is re-announced.
                    NotifyPropertyChanged("FullName");
                    NotifyPropertyChanged("Header");
                    // NickName falls back to the first name only while _nickName is null, so in
                    // that case its visible value changes too.
                    if (_nickName == null) NotifyPropertyChanged("NickName");
                }
            }
        }

        public string FullName
        {
            get
            {
                // Builds the name from the raw fields rather than the properties; changes to
                // Title, FirstName, MiddleInitial or LastName all raise FullName for that reason.
                return NameHelper.UpdateName(_title, _firstName, _middleInitial, _lastName);
            }
        }

        [FieldMapping("paGender", SqlDbType.NVarChar)]
        [DataMember]
        public string Gender
        {
            get { return _gender; }
            set
            {
                if (value != _gender)
                {
                    _gender = value;
                    NotifyPropertyChanged("Gender");
                    // IsFemale is derived from Gender, so it is raised alongside it.
                    NotifyPropertyChanged("IsFemale");
                }
            }
        }  


        public string Header
        {
            get
            {
                // The status abbreviation is appended only when both Status and its Abbreviation
                // exist; for example FullName "Ann Lee", PrimaryCode "1001", abbreviation "AC"
                // gives "Ann Lee - 1001 - AC", and without a status "Ann Lee - 1001".
                return Status == null || Status.Abbreviation == null ? FullName + " - " + PrimaryCode : FullName + " - " + PrimaryCode + " - " + Status.Abbreviation;
            }
        }


        [PrimaryKey("paid")]
        [DataMember]
        public int Id { get; set; }


        [DataMember]
        public byte[] ImageBytes
        {
            get { return _imageBytes; }
            set
            {
                if (value != _imageBytes)
                {
                    _imageBytes = value;
                    NotifyPropertyChanged("ImageBytes");
                }
            }
        }


        public bool? IsFemale
        {
            // Three-way result: null or empty Gender gives null, exactly "F" gives true, and any
            // other text, including lowercase "f", gives false.
            get { return Gender == null || Gender == "" ? (bool?)null : Gender == "F" ? true : false; }
        }

        public bool IsImageLoaded { get; set; }
        /// <summary>
        /// Set to true by the Status setter on every change; nothing in this class resets it.
        /// </summary>
        public bool IsStatusChanged { get; set; }

        public string LastCommaFirst
        {
            // Reads the properties directly, so a null part shows as empty, for example LastName
            // "Lee" with FirstName null gives "Lee, ".
            get { return string.Format("{0}, {1}", LastName, FirstName); }
        }

        [DataMember]
        [FieldMapping("paLastName", SqlDbType.NVarChar)]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (value != _lastName)
                {
                    _lastName = value;
                    NotifyPropertyChanged("LastName");
                    NotifyPropertyChanged("FullName");
                    NotifyPropertyChanged("Header");
                }
            }
        }

        [DataMember]
        [FieldMapping("paMiddleInitial", SqlDbType.NVarChar)]
        public string MiddleInitial
        {
            get { return _middleInitial; }
            set
            {
                if (value != _middleInitial)
                {
                    _middleInitial = value;
                    NotifyPropertyChanged("MiddleInitial");
                    NotifyPropertyChanged("FullName");
                    NotifyPropertyChanged("Header");
                }
            }
        }

        [DataMember]
        [FieldMapping("paNickName", SqlDbType.NVarChar)]
        public string NickName
        {
            get
            {
                // A null, empty or whitespace-only nickname reads back as the first name, so
                // callers never see a blank nickname while a first name exists.
                return _nickName == null || _nickName.Trim() == "" ? _firstName : _nickName;
            }
            set
            {
                if (value != _nickName)
                {
                    _nickName = value;
                    NotifyPropertyChanged("NickName");
                }
            }
        }


        [DataMember]
        [FieldMapping("paOFAbbr", SqlDbType.NVarChar, IsReadOnly = true)]
        public string OfficeAbbreviation
        {
            get { return _officeAbbreviation; }
            set
            {
                if ( ! (_officeAbbreviation).EqualityCheckWithNull(value))
                {
                    _officeAbbreviation = value;
                    NotifyPropertyChanged("OfficeAbbreviation");
                }
            }
        }


        [DataMember]
        [FieldMapping("paOFid", SqlDbType.Int)]
        public int OfficeId
        {
            get
            {
                return _officeId;
            }
            set
            {
                if (value != _officeId)
                {
                    _officeId = value;
                    NotifyPropertyChanged("OfficeId");
                }
            }
        }


        /// <summary>
        /// The operator audit properties are plain auto-properties and raise no change
        /// notification.
        /// </summary>
        [DataMember]
        [FieldMapping("paOpChangeDate", SqlDbType.DateTime)]
        public DateTime OperatorChangeDate { get; set; }


        [FieldMapping("paOpEntryDate", SqlDbType.DateTime)]
        [DataMember]
        public DateTime OperatorEntryDate { get; set; }


        [FieldMapping("paOPidChange", SqlDbType.Int)]
        [DataMember]
        public int OperatorIdChange { get; set; }


        [DataMember]
        [FieldMapping("paOPidEntry", SqlDbType.Int)]
        public int OperatorIdEntry { get; set; }


        [DataMember]
        [FieldMapping("paORAbbr", SqlDbType.NVarChar, IsReadOnly = true)]
        public string OrthodontistAbbreviation
        {
            get { return _orthodontistAbbreviation; }
            set
            {
                if ( ! (_orthodontistAbbreviation).EqualityCheckWithNull(value))
                {
                    _orthodontistAbbreviation = value;
                    NotifyPropertyChanged("OrthodontistAbbreviation");
                }
            }
        }


        [FieldMapping("paORid", SqlDbType.Int)]
        [DataMember]
        public int OrthodontistId
        {
            get
            {
                return _orthodontistId;
            }
            set
            {
                if (value != _orthodontistId)
                {
                    _orthodontistId = value;
                    NotifyPropertyChanged("OrthodontistId");
                }
            }
        }


        [DataMember]
        [FieldMapping("paORName", SqlDbType.NVarChar, IsReadOnly = true)]
        public string OrthodontistName
        {
            get { return _orthodontistName; }
            set
            {
                if ( ! (_orthodontistName).EqualityCheckWithNull(value))
                {
                    _orthodontistName = value;
                    NotifyPropertyChanged("OrthodontistName");
                }
            }
        }


        [DataMember]
        [ForeignKey("paPAUD1id")]
        public PatientUserDef1 PatientUserDef1
        {
            get { return _patientUserDef1; }
            set
            {
                // The casts force a reference comparison, so assigning a different instance with
                // equal contents still counts as a change and raises the event.
                if ((object)value != (object)_patientUserDef1)
                {
                    _patientUserDef1 = value;
                    NotifyPropertyChanged("PatientUserDef1");
                }
            }
        }


        [DataMember]
        [ForeignKey("paPHid")]
        public Phase Phase
        {
            get { return _phase; }
            set
            {
                if ((object)value != (object)_phase)
                {
                    _phase = value;
                    NotifyPropertyChanged("Phase");
                }
            }
        }


        [DataMember]
        [FieldMapping("paPhonetic", SqlDbType.NVarChar)]
        public string Phonetic
        {
            get { return _phonetic; }
            set
            {
                if (value != _phonetic)
                {
                    _phonetic = value;
                    NotifyPropertyChanged("Phonetic");
                }
            }
        }


        [DataMember]
        [FieldMapping("paPrimaryCode", SqlDbType.NVarChar)]
        public string PrimaryCode
        {
            get { return _primaryCode; }
            set
            {
                if (value != _primaryCode)
                {
                    _primaryCode = value;
                    NotifyPropertyChanged("PrimaryCode");
                    // Header includes the primary code, so it is raised as well.
                    NotifyPropertyChanged("Header");
                }
            }
        }


        [DataMember]
        [FieldMapping("paRewardPointBalance", SqlDbType.Int)]
        public int RewardPointBalance { get; set; }


        [DataMember]
        [FieldMapping("paSecondaryCode", SqlDbType.NVarChar)]
        public string SecondaryCode
        {
            get { return _secondaryCode; }
            set
            {
                if (value != _secondaryCode)
                {
                    _secondaryCode = value;
                    NotifyPropertyChanged("SecondaryCode");
                }
            }
        }


        [DataMember]
        [FieldMapping("paSocialSecurity", SqlDbType.NVarChar)]
        public string SSN
        {
            get { return _SSN; }
            set
            {
                if (value != _SSN)
                {
                    _SSN = value;
                    NotifyPropertyChanged("SSN");
                    // SSNMasked is computed from _SSN, so it is re-announced whenever the number
                    // changes.
                    NotifyPropertyChanged("SSNMasked");
                }
            }
        }

        public string SSNMasked
        {
            // Keeps only the last four characters, for example "987654321" becomes "XXX-XX-4321";
            // values shorter than four characters, empty or null give an empty string rather than
            // throwing from Substring.
            get { return string.IsNullOrEmpty(_SSN) || _SSN.Length < 4 ? string.Empty : "XXX-XX-" + _SSN.Substring(_SSN.Length - 4, 4); }
        }


        [DataMember]
        [ForeignKey("paSTid")]
        public Status Status
        {
            get { return _status; }
            set
            {
                if ((object)value != (object)_status)
                {
                    _status = value;
                    // Set before the notifications so handlers of the Status event already see the
                    // flag as true.
                    IsStatusChanged = true;
                    NotifyPropertyChanged("Status");
                    // Header ends with the status abbreviation, so it depends on this property.
                    NotifyPropertyChanged("Header");
                }
            }
        }


        [FieldMapping("paTag", SqlDbType.NVarChar)]
        [DataMember]
        public string Tag
        {
            get { return _tag; }
            set
            {
                if (value != _tag)
                {
                    _tag = value;
                    NotifyPropertyChanged("Tag");
                }
            }
        }

        [FieldMapping("paTitle", SqlDbType.NVarChar)]
        [DataMember()]
        public string Title
        {
            get { return _title; }
            set
            {
                if (value != _title)
                {
                    _title = value;
                    NotifyPropertyChanged("Title");
                    NotifyPropertyChanged("FullName");
                    NotifyPropertyChanged("Header");
                }
            }
        }


        [DataMember]
        [FieldMapping("paUserDefText1", SqlDbType.NVarChar)]
        public string UserDefTextValue
        {
            get
            {
                return _userDefTextValue;
            }
            set
            {
                if (value != _userDefTextValue)
                {
                    _userDefTextValue = value;
                    NotifyPropertyChanged("UserDefTextValue");
                }
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies a chosen set of properties through their setters, so the new instance raises no
        /// events until someone subscribes; Phase and Status are shared references, not copies, and
        /// members such as SSN, ImageBytes, Phonetic and the operator fields stay at their
        /// defaults. NickName is copied through its getter, so a blank nickname arrives as the
        /// first name.
        /// </summary>
        public Patient Clone()
        {
            var patient = new Patient();
            patient.Phase = Phase;
            patient.Gender = Gender;
            patient.Title = Title;
            patient.Gender = Gender;
            patient.FirstName = FirstName;
            patient.MiddleInitial = MiddleInitial;
            patient.LastName = LastName;
            patient.NickName = NickName;
            patient.PrimaryCode = PrimaryCode;
            patient.SecondaryCode = SecondaryCode;
            patient.Tag = Tag;
            patient.Status = Status;
            patient.Id = Id;
            patient.BirthDate = BirthDate;
            patient.OrthodontistId = OrthodontistId;
            patient.OrthodontistAbbreviation = OrthodontistAbbreviation;
            patient.OrthodontistName = OrthodontistName;
            patient.OfficeId = OfficeId;
            patient.OfficeAbbreviation = OfficeAbbreviation;
            patient.AssistantId = AssistantId;
            patient.AssistantAbbreviation = AssistantAbbreviation;
            return patient;
        }

        /// <summary>
        /// Two patients are equal when the listed fields match: Phase by reference, Status through
        /// its own Equals with null matching only null, the rest by value. Abbreviations,
        /// OrthodontistName, SSN, ImageBytes and the operator fields are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            var patient = obj as Patient;

            if (patient == null) return false;

            if ((object)Phase == (object)patient.Phase &&
                Gender == patient.Gender &&
                Title == patient.Title &&
                Gender == patient.Gender &&
                FirstName == patient.FirstName &&
                MiddleInitial == patient.MiddleInitial &&
                LastName == patient.LastName &&
                NickName == patient.NickName &&
                PrimaryCode == patient.PrimaryCode &&
                SecondaryCode == patient.SecondaryCode &&
                Tag == patient.Tag &&
                (Status == null ? patient.Status == null : Status.Equals(patient.Status)) &&
                Id == patient.Id &&
                BirthDate == patient.BirthDate &&
                AssistantId == patient.AssistantId &&
                OfficeId == patient.OfficeId &&
                OrthodontistId == patient.OrthodontistId)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Passing DateTime.MinValue means no date, and the caption is the full name alone;
        /// otherwise an age string and the short date are appended, for example "Ann Lee, &lt;age
        /// text&gt;, &lt;short date&gt;", and the age part is dropped when DateHelper returns an
        /// empty string.
        /// </summary>
        public string GetCaptionText(DateTime date) 
        {
            string ageString = "";
            string dateString = "";
            if (date != DateTime.MinValue)
            {
                ageString = DateHelper.GetAgeStringLong(BirthDate, date);
                if (ageString != "") ageString = ", " + ageString;
                dateString = ", " + date.ToShortDateString();
            }

            string nameAgeAndDate = FullName + ageString + dateString;
            return nameAgeAndDate;
        }

        /// <summary>
        /// Copying the handler is not done, so the null check and invocation read the event field
        /// twice.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Uses reflection over every public property of Patient and copies each writable one from
        /// the source through its setter, so change notifications fire for each value that differs;
        /// read-only computed properties such as FullName are skipped by the CanWrite check. A null
        /// source leaves this instance untouched.
        /// </summary>
        public void SetProperties(Patient patient)
        {
            if (patient == null) return;

            PropertyInfo[] properties = typeof (Patient).GetProperties();
            
            foreach (PropertyInfo property in properties)
            {
                if ( ! property.CanWrite) continue;

                // Values come from the getters, so derived getter results such as the NickName
                // fallback are what get written.
                object propertyValue = property.GetValue(patient, null);
                property.SetValue(this, propertyValue, null);
            }
        }

        public override string ToString()
        {
            return FullName;
        }

        #region IDataErrorInfo_

        /// <summary>
        /// Created lazily on first access, so it is never null once read.
        /// </summary>
        Dictionary<string, string> ErrorMessages
        {
            get
            {
                if (_errorMessages == null)
                {
                    _errorMessages = new Dictionary<string, string>();
                }
                return _errorMessages;
            }
        }

        /// <summary>
        /// Reports only one message, the first entry the dictionary enumerates, and an empty string
        /// when no column has failed.
        /// </summary>
        public string Error
        {
            get
            {

                if (ErrorMessages == null || ErrorMessages.Count == 0)
                    return string.Empty;
                return ErrorMessages.First().Value;
            }
        }

        /// <summary>
        /// Checks only the six named columns; any other name leaves the result null. Status and
        /// Phase count as blank when missing or when their Id is 0, and OfficeId and OrthodontistId
        /// when they are 0; the Phase message says "Treatment".
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;

                if (columnName == "FirstName")
                {
                    result = !FirstName.HasContent() ? "First Name cannot be blank" : string.Empty;
                }

                else if (columnName == "LastName")
                {
                    result = !LastName.HasContent() ? "Last Name cannot be blank" : string.Empty;
                }

                else if (columnName == "Status")
                {
                    result = Status == null || Status.Id == 0 ? "Status cannot be blank" : string.Empty;
                }

                else if (columnName == "Phase")
                {
                    result = Phase == null || Phase.Id == 0 ? "Treatment cannot be blank" : string.Empty;
                }

                else if (columnName == "OfficeId")
                {
                    result = OfficeId == 0 ? "Office cannot be blank" : string.Empty;
                }

                else if (columnName == "OrthodontistId")
                {
                    result = OrthodontistId == 0 ? "Orthodontist cannot be blank" : string.Empty;
                }

                // A failure stores or overwrites the message for that column, and a pass removes
                // any earlier message, so ErrorMessages reflects the latest check of each column.
                if (result.HasContent())
                {
                    ErrorMessages[columnName] = result;
                }
                else if (ErrorMessages.ContainsKey(columnName))
                {
                    ErrorMessages.Remove(columnName);
                }
                // Raised on every lookup, pass or fail, so anything bound to Error re-reads the
                // first stored message.
                NotifyPropertyChanged("Error");
                return result;
            }
        }

        #endregion
    }
}
