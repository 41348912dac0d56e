using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    // Scalar properties of EdgeModel entities that the contract screens (ClientControls'
    // ContractControls, ResponsiblePartyControls, InsuranceControls) and the employer editor read:
    // the other half of the partial classes in EdgeModel.Entities.cs.

    public partial class ContractClass
    {
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _id;

        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _description;

        [DataMember]
        public bool IsInactive
        {
            get { return _isInactive; }
            set
            {
                if (_isInactive != value)
                {
                    _isInactive = value;
                    OnPropertyChanged("IsInactive");
                }
            }
        }
        private bool _isInactive;
    }

    public partial class LateFee
    {
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _description;
    }

    public partial class PhaseDate
    {
        [DataMember]
        public DateTime? StartDate
        {
            get { return _startDate; }
            set
            {
                if (_startDate != value)
                {
                    _startDate = value;
                    OnPropertyChanged("StartDate");
                }
            }
        }
        private DateTime? _startDate;

        [DataMember]
        public DateTime? ExpectedApplianceRemovalDate
        {
            get { return _expectedApplianceRemovalDate; }
            set
            {
                if (_expectedApplianceRemovalDate != value)
                {
                    _expectedApplianceRemovalDate = value;
                    OnPropertyChanged("ExpectedApplianceRemovalDate");
                }
            }
        }
        private DateTime? _expectedApplianceRemovalDate;
    }

    public partial class TreatmentFeeTotalAdjustment
    {
        [DataMember]
        public bool IsInactive
        {
            get { return _isInactive; }
            set
            {
                if (_isInactive != value)
                {
                    _isInactive = value;
                    OnPropertyChanged("IsInactive");
                }
            }
        }
        private bool _isInactive;

        /// <summary>
        /// The amount an adjustment of this kind starts with when it is picked.
        /// </summary>
        [DataMember]
        public decimal DefaultAmount
        {
            get { return _defaultAmount; }
            set
            {
                if (_defaultAmount != value)
                {
                    _defaultAmount = value;
                    OnPropertyChanged("DefaultAmount");
                }
            }
        }
        private decimal _defaultAmount;
    }
    public partial class Employer
    {
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;

        [DataMember]
        public string Address
        {
            get { return _address; }
            set
            {
                if (_address != value)
                {
                    _address = value;
                    OnPropertyChanged("Address");
                }
            }
        }
        private string _address;

        [DataMember]
        public string AddressLine2
        {
            get { return _addressLine2; }
            set
            {
                if (_addressLine2 != value)
                {
                    _addressLine2 = value;
                    OnPropertyChanged("AddressLine2");
                }
            }
        }
        private string _addressLine2;

        [DataMember]
        public string City
        {
            get { return _city; }
            set
            {
                if (_city != value)
                {
                    _city = value;
                    OnPropertyChanged("City");
                }
            }
        }
        private string _city;

        [DataMember]
        public string State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    OnPropertyChanged("State");
                }
            }
        }
        private string _state;

        [DataMember]
        public string Zip
        {
            get { return _zip; }
            set
            {
                if (_zip != value)
                {
                    _zip = value;
                    OnPropertyChanged("Zip");
                }
            }
        }
        private string _zip;

        [DataMember]
        public bool IsInactive
        {
            get { return _isInactive; }
            set
            {
                if (_isInactive != value)
                {
                    _isInactive = value;
                    OnPropertyChanged("IsInactive");
                }
            }
        }
        private bool _isInactive;
    }
}
