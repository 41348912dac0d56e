/*
 * Abstract base for payment account settings. It holds the three credentials every derived account
 * shares and leaves the industry, receipt type, version strings and most capability flags to
 * subclasses. Each credential setter raises PropertyChanged. IsValid checks the credentials in a
 * fixed order and stores a message about the first missing one in Message. KnownType lists the
 * derived types the data contract serializer may meet when an XWebAccount is serialized.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.Financial
{
    [DataContract]
    [KnownType(typeof(XWeb))]
    [KnownType(typeof(XWebCheckingAccount))]
    [KnownType(typeof(XWebIndustry))]

    public abstract class XWebAccount : IPaymentAccountTypeDetail, INotifyPropertyChanged
    {
        protected XWebAccount()
        {
            
        }

        protected void RaisePropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
        
        [DataMember]
        [GenericDataInput(LabelText = "X-Web ID")]
        public string XWebId
        {
            get { return _xWebId; }
            // Unlike the patient record's setters, this raises the notice on every assignment,
            // even when the value is unchanged; TerminalId and AuthenticationKey behave the same
            // way.
            set
            {
                _xWebId = value;
                RaisePropertyChanged("XWebId");
            }
        }
        [DataMember]
        [GenericDataInput(LabelText = "Terminal ID")]
        public string TerminalId{
            get { return _terminalId; }
            set
            {
                _terminalId = value;
                RaisePropertyChanged("TerminalId");
            }
        }
        [DataMember]
        [GenericDataInput(LabelText = "Authentication Key")]
        public string AuthenticationKey{
            get { return _authenticationKey; }
            set
            {
                _authenticationKey = value;
                RaisePropertyChanged("AuthenticationKey");
            }
        }
        [DataMember]
        public abstract XWebIndustry Industry { get; set; }
        public abstract Enumerations.TranzactionReceiptType ReceiptType { get; }

        public string Message { get; set; }

        /// <summary>
        /// Runs IsValid on each read, so reading this property also rewrites Message.
        /// </summary>
        public bool IsInstanceValid
        {
            get { return IsValid(); }
        }

        /// <summary>
        /// Only the first gap in the order XWebId, TerminalId, AuthenticationKey is reported. If
        /// both XWebId and TerminalId are blank, Message names only the XWebId. When all three are
        /// present, Message is reset to empty.
        /// </summary>
        protected virtual bool IsValid()
        {
            string message = string.Empty;
            if (string.IsNullOrWhiteSpace(XWebId))
                message += "X-Web account missing X-Web ID";
            else if (string.IsNullOrWhiteSpace(TerminalId))
                message += "X-Web account missing Terminal ID";
            else if (string.IsNullOrWhiteSpace(AuthenticationKey))
                message += "X-Web account missing Authentication Key";

            Message = message;
            // The result comes from HasContent on each credential, not from Message. The method is
            // virtual, so subclasses can override it to add their own checks.
            return XWebId.HasContent() && TerminalId.HasContent() && AuthenticationKey.HasContent();
        }

        public bool CanDeletePaymentOnFile
        {
            // Fixed to true for every subclass, unlike the abstract capability flags declared
            // below.
            get { return true; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private string _authenticationKey;
        private string _terminalId;
        private string _xWebId;
        
        public abstract string AccountType { get; }

        public abstract string SpecificationVersion { get; }

        public abstract string SecureSpecificationVersion  { get; }

        public abstract bool CanEditPaymentOnFile  { get; }

        public abstract bool CanCapturePaymentOnFile  { get; }

        public abstract bool CanIssueOneTimeRefunds  { get; }

        public abstract bool CanIssueAliasRefunds  { get; }

        public abstract bool CanProcessOneTimePayment  { get; }

        public abstract bool IsInactive { get; }

    }    
}
