/*
 * Holds one row of the ReferralOther table as an object that raises change events and can be
 * serialized as a data contract, with each property tied to a column by its attribute. Every
 * property except Id keeps its value in a private field. Its setter calls NotifyPropertyChanged
 * only when the new value differs, so bound listeners get one PropertyChanged event per real
 * change. Equals compares the id, the inactive flag, the name, the address and the user-defined
 * texts, and leaves the four entry and change audit values out.
 */
#region Using Directives

using System.Data;
using Dorvolor.DataTypes.Attributes;
using System.Runtime.Serialization;
using System.ComponentModel;
using System;

#endregion

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The table name here and the column names on each property are plain strings. Renaming a
    /// property leaves its mapping unchanged, but a renamed column must be edited in the matching
    /// attribute.
    /// </summary>
    [DataContract]
    [TableMapping("ReferralOther")]
    public class OtherReferrer : INotifyPropertyChanged
    {
        #region Private Fields
        /// <summary>
        /// Backing fields for the properties below; writing a field directly skips the change check
        /// and raises no PropertyChanged event.
        /// </summary>
        private bool _isInactive;
        private string _name;
        private string _address1;
        private string _address2;
        private string _city;
        private string _state;
        private string _zip;
        private string _userDefinedText1;
        private string _userDefinedText2;
        private string _userDefinedText3;
        private string _userDefinedText4;
        private string _userDefinedText5;
        private string _userDefinedText6;
        private string _userDefinedText7;
        private string _userDefinedText8;
        private DateTime _entryDate;
        private int _entryOperatorId;
        private DateTime _changeDate;
        private int _changeOperatorId; 

        #endregion

        #region Public Properties
        /// <summary>
        /// Id is an auto-property, so assigning it raises no PropertyChanged event; it is marked as
        /// the rhid key through PrimaryKey rather than a FieldMapping.
        /// </summary>
        [DataMember]
        [PrimaryKey("rhid")]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("rhInactive", SqlDbType.Bit)]
        public bool IsInactive
        {
            get { return _isInactive; }
            set
            {
                // The guard keeps a repeated assignment silent: setting true twice in a row raises
                // PropertyChanged once.
                if (value != _isInactive)
                {
                    _isInactive = value;
                    NotifyPropertyChanged("IsInactive");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhFullName", SqlDbType.NVarChar)]
        public string Name
        {
            get { return _name; }
            set
            {
                // String inequality compares contents, not references, so assigning an equal
                // string built elsewhere raises nothing. Changing null to an empty string does
                // raise the event.
                if (value != _name)
                {
                    _name = value;
                    // The text passed must match the property name exactly, because listeners
                    // match on it; a renamed property whose string is left unchanged leaves bound
                    // listeners unaware of changes.
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhAddr1", SqlDbType.NVarChar)]
        public string Address1
        {
            get { return _address1; }
            set
            {
                if (value != _address1)
                {
                    _address1 = value;
                    NotifyPropertyChanged("Address1");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhAddr2", SqlDbType.NVarChar)]
        public string Address2
        {
            get { return _address2; }
            set
            {
                if (value != _address2)
                {
                    _address2 = value;
                    NotifyPropertyChanged("Address2");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhCity", SqlDbType.NVarChar)]
        public string City
        {
            get { return _city; }
            set
            {
                if (value != _city)
                {
                    _city = value;
                    NotifyPropertyChanged("City");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhState", SqlDbType.NVarChar)]
        public string State
        {
            get { return _state; }
            set
            {
                if (value != _state)
                {
                    _state = value;
                    NotifyPropertyChanged("State");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhZip", SqlDbType.NVarChar)]
        public string Zip
        {
            get { return _zip; }
            set
            {
                if (value != _zip)
                {
                    _zip = value;
                    NotifyPropertyChanged("Zip");
                }
            }
        }

        /// <summary>
        /// The eight user-defined text properties all follow this pattern, each mapped to its own
        /// numbered rhUserDefText column and each raising PropertyChanged with its own name.
        /// </summary>
        [DataMember]
        [FieldMapping("rhUserDefText1", SqlDbType.NVarChar)]
        public string UserDefinedText1
        {
            get { return _userDefinedText1; }
            set
            {
                if (value != _userDefinedText1)
                {
                    _userDefinedText1 = value;
                    NotifyPropertyChanged("UserDefinedText1");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhUserDefText2", SqlDbType.NVarChar)]
        public string UserDefinedText2
        {
            get { return _userDefinedText2; }
            set
            {
                if (value != _userDefinedText2)
                {
                    _userDefinedText2 = value;
                    NotifyPropertyChanged("UserDefinedText2");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhUserDefText3", SqlDbType.NVarChar)]
        public string UserDefinedText3
        {
            get { return _userDefinedText3; }
            set
            {
                if (value != _userDefinedText3)
                {
                    _userDefinedText3 = value;
                    NotifyPropertyChanged("UserDefinedText3");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhUserDefText4", SqlDbType.NVarChar)]
        public string UserDefinedText4
        {
            get { return _userDefinedText4; }
            set
            {
                if (value != _userDefinedText4)
                {
                    _userDefinedText4 = value;
                    NotifyPropertyChanged("UserDefinedText4");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhUserDefText5", SqlDbType.NVarChar)]
        public string UserDefinedText5
        {
            get { return _userDefinedText5; }
            set
            {
                if (value != _userDefinedText5)
                {
                    _userDefinedText5 = value;
                    NotifyPropertyChanged("UserDefinedText5");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhUserDefText6", SqlDbType.NVarChar)]
        public string UserDefinedText6
        {
            get { return _userDefinedText6; }
            set
            {
                if (value != _userDefinedText6)
                {
                    _userDefinedText6 = value;
                    NotifyPropertyChanged("UserDefinedText6");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhUserDefText7", SqlDbType.NVarChar)]
        public string UserDefinedText7
        {
            get { return _userDefinedText7; }
            set
            {
                if (value != _userDefinedText7)
                {
                    _userDefinedText7 = value;
                    NotifyPropertyChanged("UserDefinedText7");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhUserDefText8", SqlDbType.NVarChar)]
        public string UserDefinedText8
        {
            get { return _userDefinedText8; }
            set
            {
                if (value != _userDefinedText8)
                {
                    _userDefinedText8 = value;
                    NotifyPropertyChanged("UserDefinedText8");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhOpEntryDate", SqlDbType.DateTime)]
        public DateTime EntryDate
        {
            get { return _entryDate; }
            set
            {
                // DateTime inequality compares ticks only. A value that differs from the stored
                // one only in its Kind counts as unchanged, so the old Kind is kept and no event
                // is raised.
                if (value != _entryDate)
                {
                    _entryDate = value;
                    NotifyPropertyChanged("EntryDate");
                }
            }
        }

        /// <summary>
        /// Plain int comparison; the value stays at zero until one is assigned.
        /// </summary>
        [DataMember]
        [FieldMapping("rhOPidEntry", SqlDbType.Int)]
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

        [DataMember]
        [FieldMapping("rhOpChangeDate", SqlDbType.DateTime)]
        public DateTime ChangeDate
        {
            get { return _changeDate; }
            set
            {
                if (value != _changeDate)
                {
                    _changeDate = value;
                    NotifyPropertyChanged("ChangeDate");
                }
            }
        }

        [DataMember]
        [FieldMapping("rhOPidChange", SqlDbType.Int)]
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

        /// <summary>
        /// Two copies of a row that differ only in EntryDate, ChangeDate or either operator id
        /// compare equal, because those four values are not checked.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // A cast with as yields null for objects of any other type, so those return false
            // instead of throwing; instances of a derived class still pass.
            var objAsReferrer = obj as OtherReferrer;

            if (objAsReferrer == null)
            {
                return false;
            }

            // Strings compare with ==, which is ordinal and case-sensitive, and two nulls are
            // equal: a null Name matches only another null, not an empty string.
            return Id == objAsReferrer.Id &&
                IsInactive == objAsReferrer.IsInactive &&
                Name == objAsReferrer.Name &&
                Address1 == objAsReferrer.Address1 &&
                Address2 == objAsReferrer.Address2 &&
                City == objAsReferrer.City &&
                State == objAsReferrer.State &&
                Zip == objAsReferrer.Zip &&
                UserDefinedText1 == objAsReferrer.UserDefinedText1 &&
                UserDefinedText2 == objAsReferrer.UserDefinedText2 &&
                UserDefinedText3 == objAsReferrer.UserDefinedText3 &&
                UserDefinedText4 == objAsReferrer.UserDefinedText4 &&
                UserDefinedText5 == objAsReferrer.UserDefinedText5 &&
                UserDefinedText6 == objAsReferrer.UserDefinedText6 &&
                UserDefinedText7 == objAsReferrer.UserDefinedText7 &&
                UserDefinedText8 == objAsReferrer.UserDefinedText8;
        }

        #region Implementation of INotifyPropertyChanged

        /// <summary>
        /// Copying the event to a local before the null check means a listener removed between the
        /// check and the call cannot cause a NullReferenceException. With no listeners the call
        /// does nothing. The method is public, so other code can also raise the event for any name.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Subscribers receive this instance as the sender and the property name in the event
        /// arguments.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
