/*
 * A link between a patient and another patient who is a family member, carried as a DataContract
 * and exposed through IFamilyMember. The second compound key, PatientMemberPAid, is derived from
 * the attached Detail rather than stored. Relationship is the only property that raises
 * PropertyChanged. Equality and hashing both use Relationship, PatientId and Detail, so two links
 * match when those three agree.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes
{
 [TableMapping("Patient2Patient")]
 [DataContract]
 public class PatientMember : IFamilyMember, INotifyPropertyChanged
 {
     private FamilyRelationship _relationship;

     #region IFamilyMember Members
     [DataMember]
     [CompoundKey("ppPAid1")]
     public int PatientId { get; set; }

     [DataMember]
     [CompoundKey("ppPAid2")]
     public int PatientMemberPAid
     {
         get
         {
             // Yields 0 while no Detail is attached, so assigning Detail is the only way to change
             // this key value.
             return Detail != null ? Detail.Id : 0;
         }
         set { } // This has not implementation but must be here for the CompoundKey logic to work at this time
     }

     [DataMember]
     [ForeignKey("ppPAid2")]
     public PatientMemberDetail Detail { get; set; }

     [DataMember]
     [ForeignKey("ppFRid")]
     public FamilyRelationship Relationship 
     {
         get { return _relationship; }
         set
         {
             // With two arguments this binds to the static object.Equals, which handles null on
             // either side, so assigning an equal relationship, including null over null, raises
             // no event.
             if (!Equals(value, _relationship))
             {
                 _relationship = value;
                 NotifyPropertyChanged("Relationship");
             }
         }
     }

     public string MemberType
     {
         get { return "Patient"; }
     }

     public int Order
     {
         get { return -2; } 
     }
     #endregion

     [DataMember]
     public List<ContactDetail> ContactDetails { get; set; }

     [DataMember]
     public DataClasses.Address Address { get; set; }

     [DataMember]
     public List<ResponsiblePartyMember> ResPartyLinks { get; set; }

     [DataMember]
     public DataClasses.ReferrerSmall Referrer { get; set; }

     [DataMember]
     public List<DataClasses.ProfessionalSmall> Professionals { get; set; }

     #region Property Changed Logic
     public event PropertyChangedEventHandler PropertyChanged;

     public override bool Equals(object obj)
     {
         if (ReferenceEquals(null, obj)) return false;
         if (ReferenceEquals(this, obj)) return true;
         // Requires the exact same runtime type, so a subclass instance never equals a plain
         // PatientMember.
         return obj.GetType() == GetType() && Equals((PatientMember)obj);
     }

     public override int GetHashCode()
     {
         // Hashes the same three values Equals compares; each step multiplies the running value by
         // 397 before XOR-ing in the next one.
         int result = Relationship != null ? Relationship.GetHashCode() : 0;
         result = (result * 397) ^ PatientId;
         result = (result * 397) ^ (Detail != null ? Detail.GetHashCode() : 0);
         return result;
     }

     public void NotifyPropertyChanged(string info)
     {
         // Copies the delegate to a local first, so a handler removed between the check and the
         // call cannot cause a null invocation.
         PropertyChangedEventHandler handler = PropertyChanged;
         if (handler != null) handler(this, new PropertyChangedEventArgs(info));
     }

     protected bool Equals(PatientMember other)
     {
         // Expects a non-null other, which the object overload ensures. Detail is compared by
         // PatientMemberDetail.Equals, that is by Id and FamilyId only.
         return Equals(Relationship, other.Relationship) && PatientId == other.PatientId && Equals(Detail, other.Detail);
     }
     #endregion
 }
}
