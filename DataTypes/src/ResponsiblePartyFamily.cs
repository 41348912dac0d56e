/*
 * Works like PatientFamily, but for a responsible party: it holds a Family plus three member
 * lists, combines them into Members on each read, and raises the same change notifications. It is
 * a plain data contract with no table or key mapping attributes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    [DataContract]
    public class ResponsiblePartyFamily : INotifyPropertyChanged
    {
        protected Family _family;
        protected List<FamilyMember> _familyMembers;
        protected List<PatientMember> _patientMembers;
        protected List<ResponsiblePartyMember> _responsiblePartyMembers;
        
        /// <summary>
        /// Id has no key mapping here and is serialized only as a DataMember.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public Family Family
        {
            get { return _family; }
            set
            {
                // Unsubscribes from the old family before subscribing to the new one, so only the
                // current family relays changes. The comparison is by reference.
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
        /// Any change inside the family, whatever its property name, is reported as "Family".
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
                // Also raises "Members" because Members has no field and is rebuilt from the
                // lists. In-place edits to a list raise nothing.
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
        /// For example, with two family members, a null patient list and one responsible party
        /// member, the result holds three items, with the two family members first. Each read
        /// allocates a fresh list.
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
