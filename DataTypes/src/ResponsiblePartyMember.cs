/*
 * Represents a patient's responsible party as one member of a family listing. It links a patient
 * id to a ResponsiblePartyMemberDetail, a FamilyRelationship, contact details and an address. The
 * mapping attributes tie its keys to prc-prefixed column names. Only Relationship raises
 * PropertyChanged when it changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
   
namespace Dorvolor.DataTypes
{
    [TableMapping("Patient2ResParty")]
    [DataContract]
    public class ResponsiblePartyMember : IFamilyMember, INotifyPropertyChanged
    {
        protected FamilyRelationship _relationship;

        [PrimaryKey("prcid")]
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("prcPAid", System.Data.SqlDbType.Int)]
        public int PatientId { get; set; }

        [DataMember]
        public List<DataClasses.ContactDetail> ContactDetails { get; set; }

        /// <summary>
        /// RPid
        /// </summary>
        [DataMember]
        [ForeignKey("prcRPid")]
        public ResponsiblePartyMemberDetail Detail { get; set; }

        /// <summary>
        /// FRid
        /// </summary>
        [ForeignKey("prcFRid")]
        [DataMember]
        public FamilyRelationship Relationship
        {
            get { return _relationship; }
            set
            {
                // Skipping an equal value means bound views get no change event when the same
                // relationship is assigned again.
                if (value != _relationship)
                {
                    _relationship = value;
                    NotifyPropertyChanged("Relationship");
                }
            }
        }


        [DataMember]
        [FieldMapping("prcHasContract", System.Data.SqlDbType.Bit, IsReadOnly=true)]
        public bool HasContract { get; set; }

        public string MemberType
        {
            get { return "Responsible Party"; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            ResponsiblePartyMember member = obj as ResponsiblePartyMember;
            if (member == null)
            {
                return false;
            }
            // Identity rests on Id, PatientId, Detail and Relationship; ContactDetails,
            // HasContract and Address are ignored. Detail.Equals compares the detail Id and
            // FullName, so two members whose details are separate objects with the same Id and
            // name still compare equal.
            return (Id == member.Id && PatientId == member.PatientId &&
                    (Detail == null ? member.Detail == null : Detail.Equals(member.Detail)) &&
                    (Relationship == null ? member.Relationship == null : Relationship.Equals(member.Relationship)));
        }




        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public int Order
        {
            // Returning -1 sorts this member ahead of any family member whose Order is 0 or higher
            // when ordered ascending.
            get { return -1; }// Responsible party are always the first
        }


        [DataMember]
        public Address Address { get; set; }

    }
}
