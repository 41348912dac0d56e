/*
 * Holds one assistant record as bindable, serializable properties, each tagged with the column it
 * maps to and marked for data-contract serialization. Every setter compares the new value with its
 * backing field and stores it and raises NotifyPropertyChanged only when they differ, so repeated
 * assignments of the same value stay silent. The Title, FirstName, MiddleInitial and LastName
 * setters also call UpdateName, which rebuilds the inherited Name from those four backing fields
 * through NameHelper. Equals builds on the base comparison and then compares the descriptive
 * fields one by one, leaving out the entry and change audit values.
 */
namespace Dorvolor.DataTypes
{
    using System;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.Attributes;
    using Dorvolor.DataTypes.Interfaces;
    using Dorvolor.DataTypes.Helpers;
    using Dorvolor.DataTypes.Converters;

    /// <summary>
    /// v_Assistant
    /// </summary>
    [TableMapping("Assistant"), DataContract()]
    public class AssistantInfo : Assistant
    {
        #region Declarations

        private string _greeting;
        private string _title;
        /// <summary>
        /// UpdateName reads these four name fields directly rather than through the properties, so
        /// each name setter must assign its field before calling UpdateName, or Name would be built
        /// from the old value.
        /// </summary>
        private string _firstName;
        private string _middleInitial;
        private string _lastName;
        private string _taxIdNumber;
        /// <summary>
        /// Held as a byte to match the TinyInt column mapping declared on TaxIdType.
        /// </summary>
        private byte _taxIdType;
        private string _licenseNumber;
        private byte _specialtyType;
        private string _userDefText1Value;
        private string _userDefText2Value;
        private string _userDefText3Value;
        private string _userDefText4Value;
        private string _userDefText5Value;
        private string _userDefText6Value;
        private string _userDefText7Value;
        private string _userDefText8Value;
        private string _emailAddress;
        /// <summary>
        /// Kept as a bool although the IsInactive mapping declares the column as TinyInt.
        /// </summary>
        private bool _isInactive;
        private string _npi;

        /// <summary>
        /// The entry and change audit fields are set through their properties like the others but
        /// take no part in Equals.
        /// </summary>
        private DateTime _entryDate;
        private int _entryOperatorId;
        private DateTime _changeDate;
        private int _changeOperatorId;
        #endregion

        #region Constructor
        #endregion

        #region Properties
        /// <summary>
        /// asGreeting : The greeting for the assistant.
        /// </summary>
        [DataMember, FieldMapping("asGreeting", SqlDbType.NVarChar)]
        public string Greeting
        {
            get { return _greeting; }
            set
            {
                // String != compares by value and case-sensitively, so assigning equal text raises
                // no notification, while null and the empty string count as different values.
                if (value != _greeting)
                {
                    _greeting = value;
                    NotifyPropertyChanged("Greeting");
                }
            }
        }
        /// <summary>
        /// asTitle : The title for the assistant.
        /// </summary>
        [DataMember, FieldMapping("asTitle", SqlDbType.NVarChar)]
        public string Title
        {
            get { return _title; }
            set
            {
                // Title is part of the composed name, so after notifying for Title the setter
                // recomputes Name; the Greeting setter above does not.
                if (value != _title)
                {
                    _title = value;
                    NotifyPropertyChanged("Title");
                    UpdateName();
                }
            }
        }
        /// <summary>
        /// asFirstName : The assistant's first name.
        /// </summary>
        [DataMember, FieldMapping("asFirstName", SqlDbType.NVarChar)]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (value != _firstName)
                {
                    _firstName = value;
                    NotifyPropertyChanged("FirstName");
                    // For example, with Title "Dr", FirstName "Ann" and LastName "Lee" already
                    // set, changing FirstName to "Jo" reruns NameHelper.UpdateName with "Dr",
                    // "Jo", the current middle initial and "Lee".
                    UpdateName();
                }
            }
        }

        /// <summary>
        /// asMiddleInitial : The assistant's middle initial.
        /// </summary>
        [DataMember, FieldMapping("asMiddleInitial", SqlDbType.NVarChar)]
        public string MiddleInitial
        {
            get { return _middleInitial; }
            set
            {
                // Stored as a string, so nothing here limits the middle initial to one character.
                if (value != _middleInitial)
                {
                    _middleInitial = value;
                    NotifyPropertyChanged("MiddleInitial");
                    UpdateName();
                }
            }
        }
        /// <summary>
        /// asLastName : The assistant's last name.
        /// </summary>
        [DataMember, FieldMapping("asLastName", SqlDbType.NVarChar)]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (value != _lastName)
                {
                    _lastName = value;
                    NotifyPropertyChanged("LastName");
                    // Because the comparison is case-sensitive, changing only the letter case of
                    // the last name still counts as a change and rebuilds Name.
                    UpdateName();
                }
            }
        }
        /// <summary>
        /// asSocialTin : The assistant's social number.
        /// </summary>
        [DataMember, FieldMapping("asSocialTin", SqlDbType.NVarChar)]
        public string TaxIdNumber
        {
            get { return _taxIdNumber; }
            set
            {
                // The tax id is stored exactly as given; no format check or trimming happens here,
                // and it does not feed into Name.
                if (value != _taxIdNumber)
                {
                    _taxIdNumber = value;
                    NotifyPropertyChanged("TaxIdNumber");
                }
            }
        }
        /// <summary>
        /// asSocialTinType : The SocialTin Type.
        /// </summary>
        [DataMember, FieldMapping("asSocialTinType", SqlDbType.TinyInt)]
        public byte TaxIdType
        {
            get { return _taxIdType; }
            set
            {
                // Any byte value is accepted as the tax id type; no range check is made.
                if (value != _taxIdType)
                {
                    _taxIdType = value;
                    NotifyPropertyChanged("TaxIdType");
                }
            }
        }
        /// <summary>
        /// asLicense : The assistant's license number.
        /// </summary>
        [DataMember, FieldMapping("asLicense", SqlDbType.NVarChar)]
        public string LicenseNumber
        {
            get { return _licenseNumber; }
            set
            {
                if (value != _licenseNumber)
                {
                    _licenseNumber = value;
                    NotifyPropertyChanged("LicenseNumber");
                }
            }
        }

        /// <summary>
        /// asSpecialty: The assistants Specialty.
        /// </summary>
        [DataMember, FieldMapping("asSpecialty", SqlDbType.TinyInt)]
        public byte SpecialtyType
        {
            get { return _specialtyType; }
            set
            {
                if (value != _specialtyType)
                {
                    // Any byte value is accepted as the specialty; no check against a set of known
                    // specialties is made here.
                    _specialtyType = value;
                    NotifyPropertyChanged("SpecialtyType");
                }
            }
        }

        /// <summary>
        /// asUserDefText1
        /// </summary>
        [DataMember, FieldMapping("asUserDefText1", SqlDbType.NVarChar)]
        public string UserDefText1Value
        {
            get { return _userDefText1Value; }
            set
            {
                // The eight user-defined text values, mapped to asUserDefText1 through
                // asUserDefText8, all behave alike: stored as given, notified on change, and with
                // no effect on Name.
                if (value != _userDefText1Value)
                {
                    _userDefText1Value = value;
                    NotifyPropertyChanged("UserDefText1Value");
                }
            }
        }
        /// <summary>
        /// asUserDefText2
        /// </summary>
        [DataMember, FieldMapping("asUserDefText2", SqlDbType.NVarChar)]
        public string UserDefText2Value
        {
            get { return _userDefText2Value; }
            set
            {
                if (value != _userDefText2Value)
                {
                    _userDefText2Value = value;
                    NotifyPropertyChanged("UserDefText2Value");
                }
            }
        }

        /// <summary>
        /// asUserDefText3
        /// </summary>
        [DataMember, FieldMapping("asUserDefText3", SqlDbType.NVarChar)]
        public string UserDefText3Value
        {
            get { return _userDefText3Value; }
            set
            {
                if (value != _userDefText3Value)
                {
                    _userDefText3Value = value;
                    NotifyPropertyChanged("UserDefText3Value");
                }
            }
        }
        /// <summary>
        /// asUserDefText4
        /// </summary>
        [DataMember, FieldMapping("asUserDefText4", SqlDbType.NVarChar)]
        public string UserDefText4Value
        {
            get { return _userDefText4Value; }
            set
            {
                if (value != _userDefText4Value)
                {
                    _userDefText4Value = value;
                    NotifyPropertyChanged("UserDefText4Value");
                }
            }
        }
        /// <summary>
        /// asUserDefText5
        /// </summary>
        [DataMember, FieldMapping("asUserDefText5", SqlDbType.NVarChar)]
        public string UserDefText5Value
        {
            get { return _userDefText5Value; }
            set
            {
                if (value != _userDefText5Value)
                {
                    _userDefText5Value = value;
                    NotifyPropertyChanged("UserDefText5Value");
                }
            }
        }
        /// <summary>
        /// asUserDefText6
        /// </summary>
        [DataMember, FieldMapping("asUserDefText6", SqlDbType.NVarChar)]
        public string UserDefText6Value
        {
            get { return _userDefText6Value; }
            set
            {
                if (value != _userDefText6Value)
                {
                    _userDefText6Value = value;
                    NotifyPropertyChanged("UserDefText6Value");
                }
            }
        }
        /// <summary>
        /// asUserDefText7
        /// </summary>
        [DataMember, FieldMapping("asUserDefText7", SqlDbType.NVarChar)]
        public string UserDefText7Value
        {
            get { return _userDefText7Value; }
            set
            {
                if (value != _userDefText7Value)
                {
                    _userDefText7Value = value;
                    NotifyPropertyChanged("UserDefText7Value");
                }
            }
        }
        /// <summary>
        /// asUserDefText8
        /// </summary>
        [DataMember, FieldMapping("asUserDefText8", SqlDbType.NVarChar)]
        public string UserDefText8Value
        {
            get { return _userDefText8Value; }
            set
            {
                if (value != _userDefText8Value)
                {
                    _userDefText8Value = value;
                    NotifyPropertyChanged("UserDefText8Value");
                }
            }
        }

        /// <summary>
        /// asEmail
        /// </summary>
        [DataMember, FieldMapping("asEmail", SqlDbType.NVarChar)]
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                // The address is stored as given; it is not validated here.
                if (value != _emailAddress)
                {
                    _emailAddress = value;
                    NotifyPropertyChanged("EmailAddress");
                }
            }
        }

        [DataMember, FieldMapping("asInactive", SqlDbType.TinyInt)]
        public bool IsInactive
        {
            get { return _isInactive; }
            set
            {
                if (value != _isInactive)
                {
                    _isInactive = value;
                    NotifyPropertyChanged("IsInactive");
                }
            }
        }

        [DataMember, FieldMapping("asNPI", SqlDbType.NVarChar)]
        public string Npi
        {
            get { return _npi; }
            set
            {
                if (value != _npi)
                {
                    // Kept as text, so leading zeros or any other characters are preserved exactly
                    // as assigned.
                    _npi = value;
                    NotifyPropertyChanged("Npi");
                }
            }
        }
        /// <summary>
        /// Compared to v_Assistant:
        ///		asOpEntryDate
        /// </summary>
        [DataMember, FieldMapping("asOpEntryDate", SqlDbType.DateTime)]
        public DateTime EntryDate
        {
            get { return _entryDate; }
            set
            {
                // DateTime != compares ticks only, so a value that differs just in its
                // DateTimeKind counts as unchanged and is not stored.
                if (value != _entryDate)
                {
                    _entryDate = value;
                    NotifyPropertyChanged("EntryDate");
                }
            }
        }

        /// <summary>
        /// Compared to v_Assistant:
        ///		asOPidEntry
        /// </summary>
        [DataMember, FieldMapping("asOPidEntry", SqlDbType.Int)]
        public int EntryOperatorId
        {
            get { return _entryOperatorId; }
            set
            {
                if (value != _entryOperatorId)
                {
                    _entryOperatorId = value;
                    NotifyPropertyChanged("EntryOperatorId");
                }
            }
        }
        /// <summary>
        /// asOpChangeDate
        /// </summary>
        [DataMember, FieldMapping("asOpChangeDate", SqlDbType.DateTime)]
        public DateTime ChangeDate
        {
            get { return _changeDate; }
            set
            {
                // The audit values are plain settable properties; nothing in this class stamps
                // ChangeDate or ChangeOperatorId when other fields change.
                if (value != _changeDate)
                {
                    _changeDate = value;
                    NotifyPropertyChanged("ChangeDate");
                }
            }
        }

        /// <summary>
        /// asOPidChange
        /// </summary>
        [DataMember, FieldMapping("asOPidChange", SqlDbType.Int)]
        public int ChangeOperatorId
        {
            get { return _changeOperatorId; }
            set
            {
                if (value != _changeOperatorId)
                {
                    _changeOperatorId = value;
                    NotifyPropertyChanged("ChangeOperatorId");
                }
            }
        }
        #endregion

        #region Events
        #endregion

        #region Methods

        /// <summary>
        /// Updates Name based on title, first, middle and last
        /// </summary>
        private void UpdateName()
        {
            // Passes the backing fields in title, first, middle, last order; Greeting, tax,
            // license and contact data never affect Name. It runs once per changed name part, so
            // setting all four parts rebuilds Name four times.
            Name = NameHelper.UpdateName( _title, _firstName, _middleInitial, _lastName);
        }

        public override bool Equals(object obj)
        {
            // Returns false as soon as the base comparison fails, so only objects the base already
            // considers equal reach the field checks below.
            if (!base.Equals(obj))
                return false;
            // The as-cast gives null for an object that is not an AssistantInfo or a subclass of
            // it, which ends the comparison with false.
            var info = obj as AssistantInfo;

            if (info == null)
                return false;
            // Strings compare ordinally, with two nulls counting as equal, and bytes and bools
            // compare by value. EntryDate, EntryOperatorId, ChangeDate and ChangeOperatorId are
            // left out, so two copies that differ only in when or by whom they were saved still
            // compare equal.
            return this.Greeting == info.Greeting &&
                   this.Title == info.Title &&
                   this.FirstName == info.FirstName &&
                   this.MiddleInitial == info.MiddleInitial &&
                   this.LastName == info.LastName &&
                   this.TaxIdNumber == info.TaxIdNumber &&
                   this.TaxIdType == info.TaxIdType&&
                   this.LicenseNumber == info.LicenseNumber &&
                   this.SpecialtyType == info.SpecialtyType &&
                   this.UserDefText1Value == info.UserDefText1Value &&
                   this.UserDefText2Value == info.UserDefText2Value &&
                   this.UserDefText3Value == info.UserDefText3Value &&
                   this.UserDefText4Value == info.UserDefText4Value &&
                   this.UserDefText5Value == info.UserDefText5Value &&
                   this.UserDefText6Value == info.UserDefText6Value &&
                   this.UserDefText7Value == info.UserDefText7Value &&
                   this.UserDefText8Value == info.UserDefText8Value &&
                   this.IsInactive == info.IsInactive &&
                   this.EmailAddress == info.EmailAddress &&
                   this.Npi == info.Npi;
        }

        #endregion

        #region Enumerations
        #endregion
    }
}
