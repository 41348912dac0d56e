namespace Dorvolor.Client.Integrations.PatientReminders.MessageSet {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Credentials", Namespace="http://schemas.datacontract.org/2004/07/PatientReminder.GlobalLibrary")]
    [System.SerializableAttribute()]
    public class Credentials : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
         [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerIdentifierField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerTokenField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DatabaseIdentifierField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerIdentifier {
            get {
                return this.CustomerIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerIdentifierField, value) != true)) {
                    this.CustomerIdentifierField = value;
                    this.RaisePropertyChanged("CustomerIdentifier");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerToken {
            get {
                return this.CustomerTokenField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerTokenField, value) != true)) {
                    this.CustomerTokenField = value;
                    this.RaisePropertyChanged("CustomerToken");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DatabaseIdentifier {
            get {
                return this.DatabaseIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.DatabaseIdentifierField, value) != true)) {
                    this.DatabaseIdentifierField = value;
                    this.RaisePropertyChanged("DatabaseIdentifier");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CallerIdInfo", Namespace="")]
    [System.SerializableAttribute()]
    public class CallerIdInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
		    [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhoneNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int UniquePrimaryKeyField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhoneNumber {
            get {
                return this.PhoneNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.PhoneNumberField, value) != true)) {
                    this.PhoneNumberField = value;
                    this.RaisePropertyChanged("PhoneNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UniquePrimaryKey {
            get {
                return this.UniquePrimaryKeyField;
            }
            set {
                if ((this.UniquePrimaryKeyField.Equals(value) != true)) {
                    this.UniquePrimaryKeyField = value;
                    this.RaisePropertyChanged("UniquePrimaryKey");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MessageSetDetail", Namespace="")]
    [System.SerializableAttribute()]
    public class MessageSetDetail : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
		    [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AllOfficesHtmlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double AmountDueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AnsweringMachineXMLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime AppointmentDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AppointmentIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double BalanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime BirthDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CustomDate1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dorvolor.Client.Integrations.PatientReminders.MessageSet.LanguageEnum LanguageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageXMLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OfficeAbbrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OfficeAddress1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OfficeAddress2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OfficeCityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OfficeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OfficeNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OfficePhoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OfficeStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OfficeZipcodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrthodontistFirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrthodontistFullNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OrthodontistIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrthodontistLastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrthodontistMiddleInitialField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrthodontistTitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PatientIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhoneticNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dorvolor.DataTypes.Enumerations.MessageTypeEnum TypeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AllOfficesHtml {
            get {
                return this.AllOfficesHtmlField;
            }
            set {
                if ((object.ReferenceEquals(this.AllOfficesHtmlField, value) != true)) {
                    this.AllOfficesHtmlField = value;
                    this.RaisePropertyChanged("AllOfficesHtml");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double AmountDue {
            get {
                return this.AmountDueField;
            }
            set {
                if ((this.AmountDueField.Equals(value) != true)) {
                    this.AmountDueField = value;
                    this.RaisePropertyChanged("AmountDue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AnsweringMachineXML {
            get {
                return this.AnsweringMachineXMLField;
            }
            set {
                if ((object.ReferenceEquals(this.AnsweringMachineXMLField, value) != true)) {
                    this.AnsweringMachineXMLField = value;
                    this.RaisePropertyChanged("AnsweringMachineXML");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime AppointmentDate {
            get {
                return this.AppointmentDateField;
            }
            set {
                if ((this.AppointmentDateField.Equals(value) != true)) {
                    this.AppointmentDateField = value;
                    this.RaisePropertyChanged("AppointmentDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AppointmentId {
            get {
                return this.AppointmentIdField;
            }
            set {
                if ((this.AppointmentIdField.Equals(value) != true)) {
                    this.AppointmentIdField = value;
                    this.RaisePropertyChanged("AppointmentId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Balance {
            get {
                return this.BalanceField;
            }
            set {
                if ((this.BalanceField.Equals(value) != true)) {
                    this.BalanceField = value;
                    this.RaisePropertyChanged("Balance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime BirthDate {
            get {
                return this.BirthDateField;
            }
            set {
                if ((this.BirthDateField.Equals(value) != true)) {
                    this.BirthDateField = value;
                    this.RaisePropertyChanged("BirthDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactInfo {
            get {
                return this.ContactInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactInfoField, value) != true)) {
                    this.ContactInfoField = value;
                    this.RaisePropertyChanged("ContactInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CustomDate1 {
            get {
                return this.CustomDate1Field;
            }
            set {
                if ((this.CustomDate1Field.Equals(value) != true)) {
                    this.CustomDate1Field = value;
                    this.RaisePropertyChanged("CustomDate1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get {
                return this.FirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FirstNameField, value) != true)) {
                    this.FirstNameField = value;
                    this.RaisePropertyChanged("FirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dorvolor.Client.Integrations.PatientReminders.MessageSet.LanguageEnum Language {
            get {
                return this.LanguageField;
            }
            set {
                if ((this.LanguageField.Equals(value) != true)) {
                    this.LanguageField = value;
                    this.RaisePropertyChanged("Language");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get {
                return this.LastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LastNameField, value) != true)) {
                    this.LastNameField = value;
                    this.RaisePropertyChanged("LastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MessageXML {
            get {
                return this.MessageXMLField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageXMLField, value) != true)) {
                    this.MessageXMLField = value;
                    this.RaisePropertyChanged("MessageXML");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficeAbbr {
            get {
                return this.OfficeAbbrField;
            }
            set {
                if ((object.ReferenceEquals(this.OfficeAbbrField, value) != true)) {
                    this.OfficeAbbrField = value;
                    this.RaisePropertyChanged("OfficeAbbr");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficeAddress1 {
            get {
                return this.OfficeAddress1Field;
            }
            set {
                if ((object.ReferenceEquals(this.OfficeAddress1Field, value) != true)) {
                    this.OfficeAddress1Field = value;
                    this.RaisePropertyChanged("OfficeAddress1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficeAddress2 {
            get {
                return this.OfficeAddress2Field;
            }
            set {
                if ((object.ReferenceEquals(this.OfficeAddress2Field, value) != true)) {
                    this.OfficeAddress2Field = value;
                    this.RaisePropertyChanged("OfficeAddress2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficeCity {
            get {
                return this.OfficeCityField;
            }
            set {
                if ((object.ReferenceEquals(this.OfficeCityField, value) != true)) {
                    this.OfficeCityField = value;
                    this.RaisePropertyChanged("OfficeCity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OfficeId {
            get {
                return this.OfficeIdField;
            }
            set {
                if ((this.OfficeIdField.Equals(value) != true)) {
                    this.OfficeIdField = value;
                    this.RaisePropertyChanged("OfficeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficeName {
            get {
                return this.OfficeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OfficeNameField, value) != true)) {
                    this.OfficeNameField = value;
                    this.RaisePropertyChanged("OfficeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficePhone {
            get {
                return this.OfficePhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.OfficePhoneField, value) != true)) {
                    this.OfficePhoneField = value;
                    this.RaisePropertyChanged("OfficePhone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficeState {
            get {
                return this.OfficeStateField;
            }
            set {
                if ((object.ReferenceEquals(this.OfficeStateField, value) != true)) {
                    this.OfficeStateField = value;
                    this.RaisePropertyChanged("OfficeState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OfficeZipcode {
            get {
                return this.OfficeZipcodeField;
            }
            set {
                if ((object.ReferenceEquals(this.OfficeZipcodeField, value) != true)) {
                    this.OfficeZipcodeField = value;
                    this.RaisePropertyChanged("OfficeZipcode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrthodontistFirstName {
            get {
                return this.OrthodontistFirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OrthodontistFirstNameField, value) != true)) {
                    this.OrthodontistFirstNameField = value;
                    this.RaisePropertyChanged("OrthodontistFirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrthodontistFullName {
            get {
                return this.OrthodontistFullNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OrthodontistFullNameField, value) != true)) {
                    this.OrthodontistFullNameField = value;
                    this.RaisePropertyChanged("OrthodontistFullName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OrthodontistId {
            get {
                return this.OrthodontistIdField;
            }
            set {
                if ((this.OrthodontistIdField.Equals(value) != true)) {
                    this.OrthodontistIdField = value;
                    this.RaisePropertyChanged("OrthodontistId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrthodontistLastName {
            get {
                return this.OrthodontistLastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OrthodontistLastNameField, value) != true)) {
                    this.OrthodontistLastNameField = value;
                    this.RaisePropertyChanged("OrthodontistLastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrthodontistMiddleInitial {
            get {
                return this.OrthodontistMiddleInitialField;
            }
            set {
                if ((object.ReferenceEquals(this.OrthodontistMiddleInitialField, value) != true)) {
                    this.OrthodontistMiddleInitialField = value;
                    this.RaisePropertyChanged("OrthodontistMiddleInitial");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrthodontistTitle {
            get {
                return this.OrthodontistTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.OrthodontistTitleField, value) != true)) {
                    this.OrthodontistTitleField = value;
                    this.RaisePropertyChanged("OrthodontistTitle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PatientId {
            get {
                return this.PatientIdField;
            }
            set {
                if ((this.PatientIdField.Equals(value) != true)) {
                    this.PatientIdField = value;
                    this.RaisePropertyChanged("PatientId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhoneticName {
            get {
                return this.PhoneticNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PhoneticNameField, value) != true)) {
                    this.PhoneticNameField = value;
                    this.RaisePropertyChanged("PhoneticName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Dorvolor.DataTypes.Enumerations.MessageTypeEnum Type {
            get {
                return this.TypeField;
            }
            set {
                if ((this.TypeField.Equals(value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MessageSetServiceClient : System.ServiceModel.ClientBase<Dorvolor.Client.Integrations.PatientReminders.MessageSet.IMessageSetService>, Dorvolor.Client.Integrations.PatientReminders.MessageSet.IMessageSetService {
        
        public MessageSetServiceClient() {
        }
        
        public MessageSetServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MessageSetServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MessageSetServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MessageSetServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetMessages(Credentials credentials) {
            return base.Channel.GetMessages(credentials);
        }
        
        public string GetMediaUrl(Credentials credentials) {
            return base.Channel.GetMediaUrl(credentials);
        }
        
        public string GetComputerVoice(Credentials credentials) {
            return base.Channel.GetComputerVoice(credentials);
        }
        
        public string[] GetMediaUrls(Credentials credentials) {
            return base.Channel.GetMediaUrls(credentials);
        }
        
        public string[] GetComputerVoices(Credentials credentials) {
            return base.Channel.GetComputerVoices(credentials);
        }
        
        public void TestMessage(Credentials credentials, string phonenumber, string message, Dorvolor.Client.Integrations.PatientReminders.MessageSet.LanguageEnum language) {
            base.Channel.TestMessage(credentials, phonenumber, message, language);
        }
        
        public void RecordSms(Credentials credentials, int[] slids) {
            base.Channel.RecordSms(credentials, slids);
        }
        
        public void Record(Credentials credentials, int[] mdids) {
            base.Channel.Record(credentials, mdids);
        }
        
        public string GetMessageXMLPhone(Credentials credentials, int mgid) {
            return base.Channel.GetMessageXMLPhone(credentials, mgid);
        }
        
        public string GetMessageXMLPhoneMachine(Credentials credentials, int mgid) {
            return base.Channel.GetMessageXMLPhoneMachine(credentials, mgid);
        }
        
        public string GetMessageXMLSms(Credentials credentials, int mgid) {
            return base.Channel.GetMessageXMLSms(credentials, mgid);
        }

        public string GetMessageXMLEmail(Credentials credentials, int mgid) {
            return base.Channel.GetMessageXMLEmail(credentials, mgid);
        }

        public int SendSms(Credentials credentials, string to, string from, string message) {
            return base.Channel.SendSms(credentials, to, from, message);
        }
        
        public CallerIdInfo[] GetOfficeSmsPhoneNumbers(Credentials credentials) {
            return base.Channel.GetOfficeSmsPhoneNumbers(credentials);
        }
        
        public int NewMessageSet(Credentials credentials, int mgid, MessageSetDetail[] messages, System.DateTimeOffset startDate, System.DateTimeOffset endDate, int maxRetries, int minutesBetweenRetries) {
            return base.Channel.NewMessageSet(credentials, mgid, messages, startDate, endDate, maxRetries, minutesBetweenRetries);
        }
        
        public string GetMessageSetDetail(Credentials credentials, int msid) {
            return base.Channel.GetMessageSetDetail(credentials, msid);
        }
        
        public string GetMessageSetList(Credentials credentials, int startRecord, int endRecord) {
            return base.Channel.GetMessageSetList(credentials, startRecord, endRecord);
        }
        
        public string GetSmsNotRecorded(Credentials credentials) {
            return base.Channel.GetSmsNotRecorded(credentials);
        }
        
        public string GetMessageSetListNotRecorded(Credentials credentials) {
            return base.Channel.GetMessageSetListNotRecorded(credentials);
        }
        
        public bool CheckAuthentication(Credentials credentials) {
            return base.Channel.CheckAuthentication(credentials);
        }
        
        public void SetMediaUrl(Credentials credentials, string mediaurl) {
            base.Channel.SetMediaUrl(credentials, mediaurl);
        }
        
        public void SetComputerVoice(Credentials credentials, string computerVoice) {
            base.Channel.SetComputerVoice(credentials, computerVoice);
        }
        
        public bool DeleteMessageSet(Credentials credentials, int msid) {
            return base.Channel.DeleteMessageSet(credentials, msid);
        }
        
        public bool ConfirmMediaFile(Credentials credentials, string file) {
            return base.Channel.ConfirmMediaFile(credentials, file);
        }
        
        public int[] GetConfiguredOfficeIds(Credentials credentials) {
            return base.Channel.GetConfiguredOfficeIds(credentials);
        }
    }
}
