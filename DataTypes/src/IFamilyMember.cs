/*
 * Describes a family-list entry: a patient id, its relationship, a read-only type label and order,
 * plus change notification.
 */
using System.ComponentModel;

namespace Dorvolor.DataTypes
{
    public interface IFamilyMember : INotifyPropertyChanged
    {
        int PatientId { get; set; }
        FamilyRelationship Relationship { get; set; }

        string MemberType { get; }
        int Order { get; }

        new event PropertyChangedEventHandler PropertyChanged;
    }
}
