/*
 * Links a patient to one family member detail and a relationship, mapped as a row keyed by patient
 * and sibling ids. Property changes on the attached detail are re-raised from this object under
 * the same property name, so a binding to the member sees edits made to its detail. SiblingId is
 * read from the detail rather than stored. Order and MemberType return fixed values for the
 * IFamilyMember interface.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes
{
    [TableMapping("Patient2FamilyMember")]
    [DataContract]
    public class FamilyMember : IFamilyMember, INotifyPropertyChanged
    {
        protected FamilyMemberDetail _detail;
        protected FamilyRelationship _relationship;

        [DataMember]
        [CompoundKey("pfmPAid")]
        public int PatientId { get; set; }

        /// <summary>
        /// Returns the detail's Id, or 0 when there is no detail. The setter discards any assigned
        /// value.
        /// </summary>
        [DataMember]
        [CompoundKey("pfmSIid")]
        public int SiblingId 
        {
            get { if (_detail == null) return 0; else return _detail.Id; }
            set { }
        }

        [DataMember]
        [ForeignKey("pfmSIid")]
        public FamilyMemberDetail Detail
        {
            get { return _detail; }
            // FamilyMemberDetail defines no != operator, so this is a reference comparison, and an
            // equal but distinct detail still swaps the subscription. The old handler is removed
            // before the new one is added so the previous detail no longer raises events here.
            set
            {
                if (value != _detail)
                {
                    if (_detail != null)
                    {
                        _detail.PropertyChanged -= Detail_PropertyChanged;
                    }
                    _detail = value;
                    if (_detail != null)
                    {
                        _detail.PropertyChanged += Detail_PropertyChanged;
                    }
                    NotifyPropertyChanged("Detail");
                }
            }
        }

        /// <summary>
        /// Passes the inner name through unchanged, so "FullName" on the detail arrives as
        /// "FullName" here.
        /// </summary>
        private void Detail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(e.PropertyName);
        }

        [DataMember]
        [ForeignKey("pfmFRid")]
        public FamilyRelationship Relationship
        {
            get { return _relationship; }
            set { if (value != _relationship) { _relationship = value; NotifyPropertyChanged("Relationship"); } }
        }
        /// <summary>
        /// Only Thumbnail is a DataMember. ThumbnailChanged and DeleteThumbnail are not serialized
        /// with the contract.
        /// </summary>
        [DataMember]
        public byte[] Thumbnail { get; set; }
        public bool ThumbnailChanged { get; set; }
        public bool DeleteThumbnail { get; set; }

        public int Order
        {
            get
            {
                return -1;
            }
        }

        public string MemberType
        {
            get
            {
                return "Family Member";
            }
        }

        /// <summary>
        /// Compares PatientId, then Detail and Relationship through their own Equals, treating two
        /// nulls as equal. SiblingId is left out because it follows from Detail.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            FamilyMember other = obj as FamilyMember;
            if (other == null)
            {
                return false;
            }

            return (PatientId == other.PatientId &&
                (Detail == null ? other.Detail == null : Detail.Equals(other.Detail)) &&
                (Relationship == null ? other.Relationship == null : Relationship.Equals(other.Relationship)));
        }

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
    }
}
