namespace Dorvolor.Client.Integrations.OrthoBanc.Accounts {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/", ConfigurationName="OrthoBanc.Accounts.IAccountsService")]
    public interface IAccountsService {
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AServiceParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceCallResult))]
        [System.ServiceModel.OperationContractAttribute(Action="https://gatewayservice.orthobanc.com/OB/IAccountsService/AddAccount", ReplyAction="https://gatewayservice.orthobanc.com/OB/IAccountsService/AddAccountResponse" +
            "")]
        Dorvolor.Client.Integrations.OrthoBanc.Accounts.AddAccountResponse AddAccount(Dorvolor.Client.Integrations.OrthoBanc.Accounts.AddAccountRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AServiceParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceCallResult))]
        [System.ServiceModel.OperationContractAttribute(Action="https://gatewayservice.orthobanc.com/OB/IAccountsService/AddAccount_PaymentAccountChoic" +
            "e", ReplyAction="https://gatewayservice.orthobanc.com/OB/IAccountsService/AddAccount_PaymentAccountChoic" +
            "eResponse")]
        Dorvolor.Client.Integrations.OrthoBanc.Accounts.AddAccount_PaymentAccountChoiceResponse AddAccount_PaymentAccountChoice(Dorvolor.Client.Integrations.OrthoBanc.Accounts.AddAccount_PaymentAccountChoiceRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AServiceParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceCallResult))]
        [System.ServiceModel.OperationContractAttribute(Action="https://gatewayservice.orthobanc.com/OB/IAccountsService/UpdateAccount", ReplyAction="https://gatewayservice.orthobanc.com/OB/IAccountsService/UpdateAccountResponse" +
            "")]
        Dorvolor.Client.Integrations.OrthoBanc.Accounts.UpdateAccountResponse UpdateAccount(Dorvolor.Client.Integrations.OrthoBanc.Accounts.UpdateAccountRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AServiceParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceCallResult))]
        [System.ServiceModel.OperationContractAttribute(Action="https://gatewayservice.orthobanc.com/OB/IAccountsService/UpdateAccount_PaymentAccountCho" +
            "ice", ReplyAction="https://gatewayservice.orthobanc.com/OB/IAccountsService/UpdateAccount_PaymentAccountCho" +
            "iceResponse")]
        Dorvolor.Client.Integrations.OrthoBanc.Accounts.UpdateAccount_PaymentAccountChoiceResponse UpdateAccount_PaymentAccountChoice(Dorvolor.Client.Integrations.OrthoBanc.Accounts.UpdateAccount_PaymentAccountChoiceRequest request);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AServiceParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceCallResult))]
        [System.ServiceModel.OperationContractAttribute(Action="https://gatewayservice.orthobanc.com/OB/IAccountsService/GetAccountByAccountNumber", ReplyAction="https://gatewayservice.orthobanc.com/OB/IAccountsService/GetAccountByAccountNumber" +
            "Response")]
        Dorvolor.Client.Integrations.OrthoBanc.Accounts.ServiceCallResultOfAccountResult GetAccountByAccountNumber(string LoginID, string Password, string ProviderID, string AccountNumber);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AServiceParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceCallResult))]
        [System.ServiceModel.OperationContractAttribute(Action="https://gatewayservice.orthobanc.com/OB/IAccountsService/GetAccountByResponsibleID", ReplyAction="https://gatewayservice.orthobanc.com/OB/IAccountsService/GetAccountByResponsibleID" +
            "Response")]
        Dorvolor.Client.Integrations.OrthoBanc.Accounts.ServiceCallResultOfAccountResult GetAccountByResponsibleID(string LoginID, string Password, string ProviderID, int ResponsibleID);
        
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AServiceParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceCallResult))]
        [System.ServiceModel.OperationContractAttribute(Action="https://gatewayservice.orthobanc.com/OB/IAccountsService/GetAccountTypes", ReplyAction="https://gatewayservice.orthobanc.com/OB/IAccountsService/GetAccountTypesResponse" +
            "")]
        Dorvolor.Client.Integrations.OrthoBanc.Accounts.ServiceCallResultOfListOfPaymentAccountType GetAccountTypes(string LoginID, string Password, string ProviderID);
    }
}
