/*
 * Describes a professional type record whose properties map to columns of the ProfessionalType
 * table through the TableMapping, PrimaryKey and FieldMapping attributes, and travel through
 * data-contract serialization. The string properties raise PropertyChanged through
 * NotifyPropertyChanged, but only when the assigned value differs from the stored one. Id,
 * IsInactive and IsDentist are auto-properties and raise no notification. Equals compares by value
 * across the key, the name, the user-defined fields and the inactive flag, so two separate
 * instances holding the same values compare equal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [TableMapping("ProfessionalType")]
    public class ProfessionalType:INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the notifying string properties; each starts null, so an unassigned
        /// property reads as null and matches another unassigned one in Equals.
        /// </summary>
        private string _name;
        private string _userDefText1;
        private string _userDefText2;
        private string _userDefText3;
        private string _userDefText4;
        private string _userDefText5;
        private string _userDefText6;
        private string _userDefText7;
        private string _userDefText8;
        private string _userDefDate1;
        private string _userDefDate2;
        private Address _address;
        private List<ContactDetail> _contactDetails;

        #region DBFields (these fields map to fields in the database - see attributes)

        /// <summary>
        /// Maps to the ptid primary-key column; assigning it raises no change notification because
        /// it is an auto-property.
        /// </summary>
        [PrimaryKey("ptid")]
        [DataMember]        
        public int Id { get; set; }

        /// <summary>
        /// Declared as TinyInt in its mapping, unlike IsDentist which maps to Bit; it also raises
        /// no notification when changed.
        /// </summary>
        [FieldMapping("ptInactive", SqlDbType.TinyInt)]
        [DataMember]        
        public bool IsInactive { get; set; }

        /// <summary>
        /// IsDentist is left out of Equals, so two instances that differ only in this flag compare
        /// equal.
        /// </summary>
        [FieldMapping("ptIsDentist", SqlDbType.Bit)]
        [DataMember]        
        public bool IsDentist { get; set; }

        [FieldMapping("ptName", SqlDbType.NVarChar)]
        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // The early return skips both the store and the event when the value is unchanged;
                // string == compares contents, so assigning an equal but distinct string raises
                // nothing, and assigning null over null is also skipped.
                if (value == _name) return;
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// The eight UserDefText properties share this pattern, each mapped to the matching
        /// ptUserDefTextN column and notifying only on a real change.
        /// </summary>
        [FieldMapping("ptUserDefText1", SqlDbType.NVarChar)]
        [DataMember]
        public string UserDefText1
        {
            get
            {
                return _userDefText1;
            }
            set
            {
                if (value == _userDefText1) return;
                _userDefText1 = value;
                NotifyPropertyChanged("UserDefText1");
            }
        }

        [FieldMapping("ptUserDefText2", SqlDbType.NVarChar)]
        [DataMember]
        public string UserDefText2
        {
            get
            {
                return _userDefText2;
            }
            set
            {
                if (value == _userDefText2) return;
                _userDefText2 = value;
                NotifyPropertyChanged("UserDefText2");
            }
        }

        [FieldMapping("ptUserDefText3", SqlDbType.NVarChar)]
        [DataMember]
        public string UserDefText3
        {
            get
            {
                return _userDefText3;
            }
            set
            {
                if (value == _userDefText3) return;
                _userDefText3 = value;
                NotifyPropertyChanged("UserDefText3");
            }
        }

        [FieldMapping("ptUserDefText4", SqlDbType.NVarChar)]
        [DataMember]
        public string UserDefText4
        {
            get
            {
                return _userDefText4;
            }
            set
            {
                if (value == _userDefText4) return;
                _userDefText4 = value;
                NotifyPropertyChanged("UserDefText4");
            }
        }

        [FieldMapping("ptUserDefText5", SqlDbType.NVarChar)]
        [DataMember]
        public string UserDefText5
        {
            get
            {
                return _userDefText5;
            }
            set
            {
                if (value == _userDefText5) return;
                _userDefText5 = value;
                NotifyPropertyChanged("UserDefText5");
            }
        }

        [FieldMapping("ptUserDefText6", SqlDbType.NVarChar)]
        [DataMember]
        public string UserDefText6
        {
            get
            {
                return _userDefText6;
            }
            set
            {
                if (value == _userDefText6) return;
                _userDefText6 = value;
                NotifyPropertyChanged("UserDefText6");
            }
        }

        [FieldMapping("ptUserDefText7", SqlDbType.NVarChar)]
        [DataMember]
        public string UserDefText7
        {
            get
            {
                return _userDefText7;
            }
            set
            {
                if (value == _userDefText7) return;
                _userDefText7 = value;
                NotifyPropertyChanged("UserDefText7");
            }
        }

        [FieldMapping("ptUserDefText8", SqlDbType.NVarChar)]
        [DataMember]
        public string UserDefText8
        {
            get
            {
                return _userDefText8;
            }
            set
            {
                if (value == _userDefText8) return;
                _userDefText8 = value;
                NotifyPropertyChanged("UserDefText8");
            }
        }

        /// <summary>
        /// Despite the name, UserDefDate1 and UserDefDate2 hold strings mapped as NVarChar; this
        /// class does no date parsing or formatting and keeps the text as assigned.
        /// </summary>
        [FieldMapping("ptUserDefDate1", SqlDbType.NVarChar)]
        [DataMember]
        public string UserDefDate1
        {
            get
            {
                return _userDefDate1;
            }
            set
            {
                if (value == _userDefDate1) return;
                _userDefDate1 = value;
                NotifyPropertyChanged("UserDefDate1");
            }
        }

        [FieldMapping("ptUserDefDate2", SqlDbType.NVarChar)]
        [DataMember]
        public string UserDefDate2
        {
            get
            {
                return _userDefDate2;
            }
            set
            {
                if (value == _userDefDate2) return;
                _userDefDate2 = value;
                NotifyPropertyChanged("UserDefDate2");
            }
        }
        #endregion DBFields

        #region Serialisation

        /// <summary>
        /// Returns false for null or any object that is not a ProfessionalType; otherwise true only
        /// when Id, Name, both date strings, all eight text fields and IsInactive all match, with
        /// strings compared by content and two nulls counting as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            // The as cast yields null rather than throwing when obj is another type, and the
            // following check turns that into false.
            ProfessionalType comparison = obj as ProfessionalType;

            if (comparison == null)
                return false;
            
            // For example, two instances with Id 3 and identical strings but opposite IsInactive
            // values compare unequal, while opposite IsDentist values leave them equal.
            return Id == comparison.Id &&
                Name == comparison.Name &&
                UserDefDate1 == comparison.UserDefDate1 &&
                UserDefDate2 == comparison.UserDefDate2 &&
                UserDefText1 == comparison.UserDefText1 &&
                UserDefText2 == comparison.UserDefText2 &&
                UserDefText3 == comparison.UserDefText3 &&
                UserDefText4 == comparison.UserDefText4 &&
                UserDefText5 == comparison.UserDefText5 &&
                UserDefText6 == comparison.UserDefText6 &&
                UserDefText7 == comparison.UserDefText7 &&
                UserDefText8 == comparison.UserDefText8 &&
                IsInactive == comparison.IsInactive;
        }

        #endregion Serialisation

        #region Events

        /// <summary>
        /// events member to meet the requirement of INotifyPropertyChanged (implements that interface).
        /// Is fired whenever a public property has been changed and calls NotifyPropertyChanged() method.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Making event firing a bit more streamlined;
        /// calling NotifyPropertyChanged("XXX") method
        /// instead of constructing a PropertyChangedEventArgs object and calling the event.
        /// </summary>
        /// <param name="info">name of a property that has been changed</param>
        public void NotifyPropertyChanged(String info)
        {
            // Raises nothing when no handler is attached; otherwise handlers get only the property
            // name and read the new value from this instance.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion Events

    }
}
