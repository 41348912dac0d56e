/*
 * Base for update rows tied to a patient and responsible party, whose selection, name and
 * relationship properties announce each assignment through PropertyChanged. Derived wrappers call
 * RaisePropertyChanged from their own setters.
 */
using Dorvolor.DataTypes.DataClasses;
using System;
using System.ComponentModel;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class UpdateLinkedDetailBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Unlike the properties below, the two ids raise no change event when assigned.
        /// </summary>
        public int PatientId { set; get; }

        public int ResponsiblePartyId { set; get; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is subscribed; the name passed must match the property name
        /// exactly for listeners keyed on it to react.
        /// </summary>
        protected void RaisePropertyChanged(String name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }



        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        private String _fullName;

        public String FullName
        {
            get { return _fullName; }
            set { _fullName = value; RaisePropertyChanged("FullName"); }
        }

        private String _relationship;

        public String Relationship
        {
            get { return _relationship; }
            set { _relationship = value; RaisePropertyChanged("Relationship"); }
        }



    }


}
