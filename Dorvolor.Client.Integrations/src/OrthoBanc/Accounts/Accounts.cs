namespace Dorvolor.Client.Integrations.OrthoBanc.Accounts {
    using Dorvolor.Client.Integrations.OrthoBanc.Responsibles;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(APaymentAccount))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreditCardPaymentAccount))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BankAccountPaymentAccount))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PaymentAccountChoices))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/")]
    public abstract class AServiceParameter : object, System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreditCardPaymentAccount))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BankAccountPaymentAccount))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/")]
    public class APaymentAccount : AServiceParameter {
        
        private string nameOnAccountField;
        
        private string accountNumberField;
        
        private int accountTypeCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string NameOnAccount {
            get {
                return this.nameOnAccountField;
            }
            set {
                this.nameOnAccountField = value;
                this.RaisePropertyChanged("NameOnAccount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
                this.RaisePropertyChanged("AccountNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int AccountTypeCode {
            get {
                return this.accountTypeCodeField;
            }
            set {
                this.accountTypeCodeField = value;
                this.RaisePropertyChanged("AccountTypeCode");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/")]
    public class PaymentAccountType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int accountTypeCodeField;
        
        private string accountTypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int AccountTypeCode {
            get {
                return this.accountTypeCodeField;
            }
            set {
                this.accountTypeCodeField = value;
                this.RaisePropertyChanged("AccountTypeCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string AccountType {
            get {
                return this.accountTypeField;
            }
            set {
                this.accountTypeField = value;
                this.RaisePropertyChanged("AccountType");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCallResultOfListOfPaymentAccountType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCallResultOfAccountResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCallResultOfString))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/")]
    public class ServiceCallResult : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ResultStatus statusCodeField;
        
        private string statusMessageField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ResultStatus StatusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
                this.RaisePropertyChanged("StatusCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string StatusMessage {
            get {
                return this.statusMessageField;
            }
            set {
                this.statusMessageField = value;
                this.RaisePropertyChanged("StatusMessage");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/")]
    public class ServiceCallResultOfListOfPaymentAccountType : ServiceCallResult {
        
        private PaymentAccountType[] returnObjectField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public PaymentAccountType[] ReturnObject {
            get {
                return this.returnObjectField;
            }
            set {
                this.returnObjectField = value;
                this.RaisePropertyChanged("ReturnObject");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/")]
    public class AccountResult : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string accountNumberField;
        
        private int responsibleIDField;
        
        private System.Nullable<decimal> balanceField;
        
        private System.Nullable<decimal> currentBalanceField;
        
        private System.Nullable<decimal> monthlyPaymentField;
        
        private System.Nullable<System.DateTime> dateCreatedField;
        
        private System.Nullable<System.DateTime> startDateField;
        
        private string paymentDateCodeField;
        
        private APaymentAccount primaryPaymentAccountField;
        
        private APaymentAccount alternatePaymentAccountField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
                this.RaisePropertyChanged("AccountNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int ResponsibleID {
            get {
                return this.responsibleIDField;
            }
            set {
                this.responsibleIDField = value;
                this.RaisePropertyChanged("ResponsibleID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public System.Nullable<decimal> Balance {
            get {
                return this.balanceField;
            }
            set {
                this.balanceField = value;
                this.RaisePropertyChanged("Balance");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<decimal> CurrentBalance {
            get {
                return this.currentBalanceField;
            }
            set {
                this.currentBalanceField = value;
                this.RaisePropertyChanged("CurrentBalance");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<decimal> MonthlyPayment {
            get {
                return this.monthlyPaymentField;
            }
            set {
                this.monthlyPaymentField = value;
                this.RaisePropertyChanged("MonthlyPayment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public System.Nullable<System.DateTime> DateCreated {
            get {
                return this.dateCreatedField;
            }
            set {
                this.dateCreatedField = value;
                this.RaisePropertyChanged("DateCreated");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public System.Nullable<System.DateTime> StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
                this.RaisePropertyChanged("StartDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string PaymentDateCode {
            get {
                return this.paymentDateCodeField;
            }
            set {
                this.paymentDateCodeField = value;
                this.RaisePropertyChanged("PaymentDateCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public APaymentAccount PrimaryPaymentAccount {
            get {
                return this.primaryPaymentAccountField;
            }
            set {
                this.primaryPaymentAccountField = value;
                this.RaisePropertyChanged("PrimaryPaymentAccount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public APaymentAccount AlternatePaymentAccount {
            get {
                return this.alternatePaymentAccountField;
            }
            set {
                this.alternatePaymentAccountField = value;
                this.RaisePropertyChanged("AlternatePaymentAccount");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/")]
    public class ServiceCallResultOfAccountResult : ServiceCallResult {
        
        private AccountResult returnObjectField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AccountResult ReturnObject {
            get {
                return this.returnObjectField;
            }
            set {
                this.returnObjectField = value;
                this.RaisePropertyChanged("ReturnObject");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/")]
    public class ServiceCallResultOfString : ServiceCallResult {
        
        private string returnObjectField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ReturnObject {
            get {
                return this.returnObjectField;
            }
            set {
                this.returnObjectField = value;
                this.RaisePropertyChanged("ReturnObject");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/")]
    public class PaymentAccountChoices : AServiceParameter {
        
        private APaymentAccount itemField;
        
        private APaymentAccount item1Field;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BankAccountPrimaryAccount", typeof(BankAccountPaymentAccount), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CreditCardPrimaryAccount", typeof(CreditCardPaymentAccount), Order=0)]
        public APaymentAccount Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BankAccountSecondaryAccount", typeof(BankAccountPaymentAccount), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("CreditCardSecondaryAccount", typeof(CreditCardPaymentAccount), Order=1)]
        public APaymentAccount Item1 {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
                this.RaisePropertyChanged("Item1");
            }
        }
    }
}
