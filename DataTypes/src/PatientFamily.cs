/*
 * Groups a patient's Family record with three lists of members and presents them as one combined
 * Members list. The Family setter moves a PropertyChanged subscription from the old family to the
 * new one, and any change inside the family is re-raised here as "Family". Each list setter raises
 * its own name plus "Members", since Members is rebuilt from the three lists on every read.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Dorvolor.DataTypes.Attributes;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes
{
    [TableMapping("Patient")]
    [DataContract]
    public class PatientFamily : INotifyPropertyChanged
    {
        protected Family _family;
        protected List<FamilyMember> _familyMembers;
        protected List<PatientMember> _patientMembers;
        protected List<ResponsiblePartyMember> _responsiblePartyMembers;

        [DataMember]
        [PrimaryKey("paid")]
        public int Id { get; set; }

        [DataMember]
        [ForeignKey("paFAid")]
        public Family Family
        {
            get { return _family; }
            set
            {
                // Family defines no != operator, so this is a reference comparison. An
                // Equals-equal but distinct Family still swaps the subscription and raises
                // "Family".
                if (value != _family)
                {
                    if (_family != null)
                    {
                        _family.PropertyChanged -= family_PropertyChanged;
                    }
                    _family = value;
                    if (_family != null)
                    {
                        _family.PropertyChanged += family_PropertyChanged;
                    }
                    NotifyPropertyChanged("Family");
                }
            }
        }

        /// <summary>
        /// The inner property name is dropped, so listeners learn only that something in Family
        /// changed.
        /// </summary>
        private void family_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("Family");
        }

        [DataMember]
        public List<FamilyMember> FamilyMembers
        {
            get { return _familyMembers; }
            set
            {
                // Only replacing the list raises events. Adding to or removing from the existing
                // list raises nothing, so bindings recompute Members only after a new list is
                // assigned.
                if (value != _familyMembers)
                {
                    _familyMembers = value;
                    NotifyPropertyChanged("FamilyMembers");
                    NotifyPropertyChanged("Members");
                }
            }
        }

        [DataMember]
        public List<PatientMember> PatientMembers
        {
            get { return _patientMembers; }
            set
            {
                if (value != _patientMembers)
                {
                    _patientMembers = value;
                    NotifyPropertyChanged("PatientMembers");
                    NotifyPropertyChanged("Members");
                }
            }
        }

        [DataMember]
        public List<ResponsiblePartyMember> ResponsiblePartyMembers
        {
            get { return _responsiblePartyMembers; }
            set
            {
                if (value != _responsiblePartyMembers)
                {
                    _responsiblePartyMembers = value;
                    NotifyPropertyChanged("ResponsiblePartyMembers");
                    NotifyPropertyChanged("Members");
                }
            }
        }

        /// <summary>
        /// Returns a new list on each read, ordered as family members, then patient members, then
        /// responsible party members, and skips any null list. Changes to the returned list do not
        /// reach the source lists. AddRange into List&lt;IFamilyMember&gt; requires PatientMember
        /// and ResponsiblePartyMember to implement IFamilyMember.
        /// </summary>
        public List<IFamilyMember> Members
        {
            get
            {
                List<IFamilyMember> members = new List<IFamilyMember>();
                if (FamilyMembers != null)
                {
                    members.AddRange((FamilyMembers));
                }
                if (PatientMembers != null)
                {
                    members.AddRange((PatientMembers));
                }
                if (ResponsiblePartyMembers != null)
                {
                    members.AddRange((ResponsiblePartyMembers));
                }
                return members;
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers the call does nothing.
        /// </summary>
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
