namespace Dorvolor.DataTypes.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Dorvolor.DataTypes.DataClasses;
    using Dorvolor.DataTypes.Enumerations;
    using Dorvolor.DataTypes.Interfaces;

    // The patient reward entities as the patient-rewards screens see them (through
    // Dorvolor.Client's EdgePatientRewardDataAdapter). A set value marks the entity Modified, which
    // IsDirty reports.

    public partial class PatientRewardSetting : IPatientRewardSettingItem
    {
        [DataMember]
        public int Id { get { return _id; } set { _id = value; OnPropertyChanged("Id"); } }
        private int _id;

        /// <summary>
        /// Null for a custom point item.
        /// </summary>
        [DataMember]
        public PatientRewardSettingType? SettingType { get { return _settingType; } set { _settingType = value; OnPropertyChanged("SettingType"); } }
        private PatientRewardSettingType? _settingType;

        [DataMember]
        public string SettingValue { get { return _settingValue; } set { _settingValue = value; OnPropertyChanged("SettingValue"); } }
        private string _settingValue;

        public bool IsDirty
        {
            get { return ChangeTracker.State != ObjectState.Unchanged; }
        }
    }

    public partial class PatientRewardPrize : IPatientRewardPrize
    {
        [DataMember]
        public string Name { get { return _name; } set { _name = value; OnPropertyChanged("Name"); } }
        private string _name;

        [DataMember]
        public int? PointCost { get { return _pointCost; } set { _pointCost = value; OnPropertyChanged("PointCost"); } }
        private int? _pointCost;

        [DataMember]
        public int Quantity { get { return _quantity; } set { _quantity = value; OnPropertyChanged("Quantity"); } }
        private int _quantity;

        [DataMember]
        public string UserDefined1 { get { return _userDefined1; } set { _userDefined1 = value; OnPropertyChanged("UserDefined1"); } }
        private string _userDefined1;

        [DataMember]
        public string UserDefined2 { get { return _userDefined2; } set { _userDefined2 = value; OnPropertyChanged("UserDefined2"); } }
        private string _userDefined2;

        [DataMember]
        public byte[] Image { get { return _image; } set { _image = value; OnPropertyChanged("Image"); } }
        private byte[] _image;

        [DataMember]
        public bool IsInactive { get { return _isInactive; } set { _isInactive = value; OnPropertyChanged("IsInactive"); OnNavigationPropertyChanged("InactiveState"); } }
        private bool _isInactive;

        [DataMember]
        public bool IsInventoryTrackingEnabled { get { return _isInventoryTrackingEnabled; } set { _isInventoryTrackingEnabled = value; OnPropertyChanged("IsInventoryTrackingEnabled"); } }
        private bool _isInventoryTrackingEnabled;

        [DataMember]
        public int PendingRequestCount { get { return _pendingRequestCount; } set { _pendingRequestCount = value; OnPropertyChanged("PendingRequestCount"); } }
        private int _pendingRequestCount;

        [DataMember]
        public List<PatientRewardPrizeHistory> History { get; set; }

        public bool IsDirty
        {
            get { return ChangeTracker.State != ObjectState.Unchanged; }
        }

        public string InactiveState
        {
            get { return IsInactive ? Messages.Inactive : Messages.Active; }
        }
    }

    public partial class PatientRewardCard : IPatientRewardCard
    {
        [DataMember]
        public int Id { get { return _id; } set { _id = value; OnPropertyChanged("Id"); } }
        private int _id;

        [DataMember]
        public string CardNumber { get { return _cardNumber; } set { _cardNumber = value; OnPropertyChanged("CardNumber"); } }
        private string _cardNumber;

        [DataMember]
        public DateTimeOffset EntryDate { get { return _entryDate; } set { _entryDate = value; OnPropertyChanged("EntryDate"); } }
        private DateTimeOffset _entryDate;

        [DataMember]
        public int EntryOperatorId { get { return _entryOperatorId; } set { _entryOperatorId = value; OnPropertyChanged("EntryOperatorId"); } }
        private int _entryOperatorId;

        [DataMember]
        public bool IsDeleted { get { return _isDeleted; } set { _isDeleted = value; OnPropertyChanged("IsDeleted"); } }
        private bool _isDeleted;

        [DataMember]
        public bool IsInactive { get { return _isInactive; } set { _isInactive = value; OnPropertyChanged("IsInactive"); } }
        private bool _isInactive;

        [DataMember]
        public DateTime? LastUse { get { return _lastUse; } set { _lastUse = value; OnPropertyChanged("LastUse"); } }
        private DateTime? _lastUse;

        [DataMember]
        public int PatientId { get { return _patientId; } set { _patientId = value; OnPropertyChanged("PatientId"); } }
        private int _patientId;

        [DataMember]
        public string PatientName { get; set; }

        [DataMember]
        public string PrimaryCode { get; set; }

        [DataMember]
        public string OperatorAbbr { get; set; }

        public bool IsDirty
        {
            get { return ChangeTracker.State != ObjectState.Unchanged; }
        }
    }

    public partial class PatientRewardPrizeRequest : IPatientRewardPrizeRequest
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string PatientName { get; set; }

        [DataMember]
        public string PrizeName { get; set; }

        [DataMember]
        public int PrizeCost { get; set; }

        [DataMember]
        public int CurrentPointBalance { get; set; }

        [DataMember]
        public DateTime RequestDate { get; set; }
    }
}
