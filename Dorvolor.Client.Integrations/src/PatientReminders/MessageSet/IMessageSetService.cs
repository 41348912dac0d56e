namespace Dorvolor.Client.Integrations.PatientReminders.MessageSet {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LanguageEnum", Namespace="")]
    public enum LanguageEnum : int {
        
        // The service's other languages are not named anywhere in the tree; this one is the
        // default value that a new MessageSetDetail sends.
        [System.Runtime.Serialization.EnumMemberAttribute()]
        English = 0,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MessageSet.IMessageSetService")]
    public interface IMessageSetService {
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetMessages(Credentials credentials);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetMediaUrl(Credentials credentials);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetComputerVoice(Credentials credentials);
        
        [System.ServiceModel.OperationContractAttribute()]
        string[] GetMediaUrls(Credentials credentials);
        
        [System.ServiceModel.OperationContractAttribute()]
        string[] GetComputerVoices(Credentials credentials);
        
        [System.ServiceModel.OperationContractAttribute()]
        void TestMessage(Credentials credentials, string phonenumber, string message, Dorvolor.Client.Integrations.PatientReminders.MessageSet.LanguageEnum language);
        
        [System.ServiceModel.OperationContractAttribute()]
        void RecordSms(Credentials credentials, int[] slids);
        
        [System.ServiceModel.OperationContractAttribute()]
        void Record(Credentials credentials, int[] mdids);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetMessageXMLPhone(Credentials credentials, int mgid);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetMessageXMLPhoneMachine(Credentials credentials, int mgid);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetMessageXMLSms(Credentials credentials, int mgid);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetMessageXMLEmail(Credentials credentials, int mgid);
        
        [System.ServiceModel.OperationContractAttribute()]
        int SendSms(Credentials credentials, string to, string from, string message);
        
        [System.ServiceModel.OperationContractAttribute()]
        CallerIdInfo[] GetOfficeSmsPhoneNumbers(Credentials credentials);
        
        [System.ServiceModel.OperationContractAttribute()]
        int NewMessageSet(Credentials credentials, int mgid, MessageSetDetail[] messages, System.DateTimeOffset startDate, System.DateTimeOffset endDate, int maxRetries, int minutesBetweenRetries);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetMessageSetDetail(Credentials credentials, int msid);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetMessageSetList(Credentials credentials, int startRecord, int endRecord);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetSmsNotRecorded(Credentials credentials);
        
        [System.ServiceModel.OperationContractAttribute()]
        string GetMessageSetListNotRecorded(Credentials credentials);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool CheckAuthentication(Credentials credentials);
        
        [System.ServiceModel.OperationContractAttribute()]
        void SetMediaUrl(Credentials credentials, string mediaurl);
        
        [System.ServiceModel.OperationContractAttribute()]
        void SetComputerVoice(Credentials credentials, string computerVoice);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool DeleteMessageSet(Credentials credentials, int msid);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool ConfirmMediaFile(Credentials credentials, string file);
        
        [System.ServiceModel.OperationContractAttribute()]
        int[] GetConfiguredOfficeIds(Credentials credentials);
    }
}
