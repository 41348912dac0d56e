namespace Dorvolor.Client.Integrations.OrthoBanc.Accounts {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/")]
    public class CreditCardPaymentAccount : APaymentAccount {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/")]
    public class BankAccountPaymentAccount : APaymentAccount {
    }
    
    // The request and response messages of the four wrapped operations. Nothing in the tree reads
    // or fills their bodies, so they carry only their wrapper elements.
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddAccount", WrapperNamespace="https://gatewayservice.orthobanc.com/OB/", IsWrapped=true)]
    public partial class AddAccountRequest {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddAccountResponse", WrapperNamespace="https://gatewayservice.orthobanc.com/OB/", IsWrapped=true)]
    public partial class AddAccountResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddAccount_PaymentAccountChoice", WrapperNamespace="https://gatewayservice.orthobanc.com/OB/", IsWrapped=true)]
    public partial class AddAccount_PaymentAccountChoiceRequest {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddAccount_PaymentAccountChoiceResponse", WrapperNamespace="https://gatewayservice.orthobanc.com/OB/", IsWrapped=true)]
    public partial class AddAccount_PaymentAccountChoiceResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateAccount", WrapperNamespace="https://gatewayservice.orthobanc.com/OB/", IsWrapped=true)]
    public partial class UpdateAccountRequest {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateAccountResponse", WrapperNamespace="https://gatewayservice.orthobanc.com/OB/", IsWrapped=true)]
    public partial class UpdateAccountResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateAccount_PaymentAccountChoice", WrapperNamespace="https://gatewayservice.orthobanc.com/OB/", IsWrapped=true)]
    public partial class UpdateAccount_PaymentAccountChoiceRequest {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateAccount_PaymentAccountChoiceResponse", WrapperNamespace="https://gatewayservice.orthobanc.com/OB/", IsWrapped=true)]
    public partial class UpdateAccount_PaymentAccountChoiceResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AccountsServiceClient : System.ServiceModel.ClientBase<Dorvolor.Client.Integrations.OrthoBanc.Accounts.IAccountsService>, Dorvolor.Client.Integrations.OrthoBanc.Accounts.IAccountsService {
        
        public AccountsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Dorvolor.Client.Integrations.OrthoBanc.Accounts.AddAccountResponse AddAccount(Dorvolor.Client.Integrations.OrthoBanc.Accounts.AddAccountRequest request) {
            return base.Channel.AddAccount(request);
        }
        
        public Dorvolor.Client.Integrations.OrthoBanc.Accounts.AddAccount_PaymentAccountChoiceResponse AddAccount_PaymentAccountChoice(Dorvolor.Client.Integrations.OrthoBanc.Accounts.AddAccount_PaymentAccountChoiceRequest request) {
            return base.Channel.AddAccount_PaymentAccountChoice(request);
        }
        
        public Dorvolor.Client.Integrations.OrthoBanc.Accounts.UpdateAccountResponse UpdateAccount(Dorvolor.Client.Integrations.OrthoBanc.Accounts.UpdateAccountRequest request) {
            return base.Channel.UpdateAccount(request);
        }
        
        public Dorvolor.Client.Integrations.OrthoBanc.Accounts.UpdateAccount_PaymentAccountChoiceResponse UpdateAccount_PaymentAccountChoice(Dorvolor.Client.Integrations.OrthoBanc.Accounts.UpdateAccount_PaymentAccountChoiceRequest request) {
            return base.Channel.UpdateAccount_PaymentAccountChoice(request);
        }
        
        public Dorvolor.Client.Integrations.OrthoBanc.Accounts.ServiceCallResultOfAccountResult GetAccountByAccountNumber(string LoginID, string Password, string ProviderID, string AccountNumber) {
            return base.Channel.GetAccountByAccountNumber(LoginID, Password, ProviderID, AccountNumber);
        }
        
        public Dorvolor.Client.Integrations.OrthoBanc.Accounts.ServiceCallResultOfAccountResult GetAccountByResponsibleID(string LoginID, string Password, string ProviderID, int ResponsibleID) {
            return base.Channel.GetAccountByResponsibleID(LoginID, Password, ProviderID, ResponsibleID);
        }
        
        public Dorvolor.Client.Integrations.OrthoBanc.Accounts.ServiceCallResultOfListOfPaymentAccountType GetAccountTypes(string LoginID, string Password, string ProviderID) {
            return base.Channel.GetAccountTypes(LoginID, Password, ProviderID);
        }
    }
}
