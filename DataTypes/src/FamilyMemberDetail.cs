/*
 * Holds one family member's personal data, mapped to a table by primary key and family id. Each
 * property setter raises PropertyChanged for its own name only when the value differs. The four
 * name setters also raise "FullName", because FullName is composed on each read by
 * NameHelper.UpdateName from the title, first name, middle initial and last name. FamilyMember
 * relays these events under the same names.
 */
using System;
using System.ComponentModel;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Helpers;
using System.Data;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    [TableMapping("FamilyMember")]
    [DataContract]
    public class FamilyMemberDetail : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        /// <summary>
        /// Id and FamilyId are auto-properties and raise no change events.
        /// </summary>
        [DataMember]
        [PrimaryKey("siid")]
        public int Id { get; set; }
        [DataMember]
        [FieldMapping("siFAid", SqlDbType.Int)]
        public int FamilyId { get; set; }
        protected string _title;
        [DataMember]
        [FieldMapping("siTitle", SqlDbType.NVarChar)]
        public string Title
        {
            get { return _title; }
            // Both events go out after the field is set, so a listener reading FullName already
            // gets the new title.
            set { if (value != _title) { _title = value; NotifyPropertyChanged("Title"); NotifyPropertyChanged("FullName"); } }
        }
        protected string _firstName;
        [DataMember]
        [FieldMapping("siFirstName", SqlDbType.NVarChar)]
        public string FirstName
        {
            get { return _firstName; }
            set { if (value != _firstName) { _firstName = value; NotifyPropertyChanged("FirstName"); NotifyPropertyChanged("FullName"); } }
        }
        protected string _middleInitial;
        [FieldMapping("siMiddleInitial", SqlDbType.NVarChar)]
        [DataMember]
        public string MiddleInitial
        {
            get { return _middleInitial; }
            set { if (value != _middleInitial) { _middleInitial = value; NotifyPropertyChanged("MiddleInitial"); NotifyPropertyChanged("FullName"); } }
        }
        protected string _lastName;
        [FieldMapping("siLastName", SqlDbType.NVarChar)]
        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set { if (value != _lastName) { _lastName = value; NotifyPropertyChanged("LastName"); NotifyPropertyChanged("FullName"); } }
        }
        /// <summary>
        /// Has no field and no DataMember, so it is not serialized. Each read recomposes it, which
        /// is why the name setters raise its change event.
        /// </summary>
        public string FullName
        {
            get
            {
                return NameHelper.UpdateName(_title, _firstName, _middleInitial, _lastName);
            }
        }
        protected string _gender;
        [FieldMapping("siGender", SqlDbType.NVarChar)]
        [DataMember]
        public string Gender
        {
            get { return _gender; }
            set { if (value != _gender) { _gender = value; NotifyPropertyChanged("Gender"); } }
        }
        /// <summary>
        /// Lifted != on DateTime? treats two nulls as equal and a null against a date as different,
        /// so clearing an already empty birthdate raises nothing.
        /// </summary>
        protected DateTime? _birthdate;
        [DataMember]
        [FieldMapping("siBirthdate", SqlDbType.DateTime)]
        public DateTime? Birthdate
        {
            get { return _birthdate; }
            set { if (value != _birthdate) { _birthdate = value; NotifyPropertyChanged("Birthdate"); } }
        }
        protected string _comments;
        [FieldMapping("siComment", SqlDbType.NVarChar)]
        [DataMember]
        public string Comments
        {
            get { return _comments; }
            set { if (value != _comments) { _comments = value; NotifyPropertyChanged("Comments"); } }
        }

        /// <summary>
        /// Name parts are compared only through FullName, so equality rests on what
        /// NameHelper.UpdateName returns. Id, FamilyId, Gender, Birthdate and Comments must also
        /// match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            FamilyMemberDetail other = obj as FamilyMemberDetail;
            if (other == null)
            {
                return false;
            }

            return (Id == other.Id && FamilyId == other.FamilyId &&
                FullName == other.FullName && Gender == other.Gender &&
                Birthdate == other.Birthdate && Comments == other.Comments);
        }
    }
}
