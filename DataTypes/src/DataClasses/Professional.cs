using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A professional (referring doctor, dentist...) with contact details.
    /// </summary>
    [DataContract]
    public class Professional : INotifyPropertyChanged
    {
        private int _professionalTypeId;

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public Address Address { get; set; }

        [DataMember]
        public List<ContactDetail> ContactDetails { get; set; }

        /// <summary>
        /// The kind of professional; its ProfessionalType names the user-defined fields.
        /// </summary>
        [DataMember]
        public int ProfessionalTypeId
        {
            get { return _professionalTypeId; }
            set
            {
                _professionalTypeId = value;
                RaisePropertyChanged("ProfessionalTypeId");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
