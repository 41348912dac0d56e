/*
 * Abstract base for a payment account that holds acceptor, account, token and terminal
 * identifiers, serialized as a data contract and edited through labelled input fields. Each setter
 * stores its value and raises PropertyChanged so bound editors refresh. Reading IsInstanceValid
 * runs a check that records the first missing field in Message and reports whether the required
 * fields are present. The capability flags here are fixed, and subclasses supply the account type,
 * one-time payment ability and receipt type.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.Financial
{
    [DataContract]
    public abstract class ElementAccount : IPaymentAccountTypeDetail, INotifyPropertyChanged
    {
        private string _acceptorId;
        private int _accountId;
        private string _accountToken;
        private string _terminalId;

        /// <summary>
        /// Subclasses define what kind of account this is and how it processes and reports one-time
        /// payments.
        /// </summary>
        public abstract string AccountType { get; }
        public abstract bool CanProcessOneTimePayment { get; }
        public abstract TranzactionReceiptType ReceiptType { get; }


        [DataMember]
        [GenericDataInput(LabelText = "Acceptor ID")]
        public string AcceptorId
        {
            get { return _acceptorId; }
            set
            {
                _acceptorId = value;
                RaisePropertyChanged("AcceptorId");
            }
        }

        [GenericDataInput(LabelText = "Account ID")]
        [DataMember]
        public int AccountId
        {
            get { return _accountId; }
            set
            {
                _accountId = value;
                RaisePropertyChanged("AccountId");
            }
        }

        [DataMember]
        [GenericDataInput(LabelText = "Account Token")]
        public string AccountToken
        {
            get { return _accountToken; }
            set
            {
                _accountToken = value;
                RaisePropertyChanged("AccountToken");
            }
        }

        public bool CanCapturePaymentOnFile
        {
            // Capture, edit, delete and alias refunds are enabled for every subclass, while
            // one-time refunds are off and the account never reports itself inactive.
            get { return true; }
        }

        public bool CanDeletePaymentOnFile
        {
            get { return true; }
        }

        public bool CanEditPaymentOnFile
        {
            get { return true; }
        }

        public bool CanIssueAliasRefunds
        {
            get { return true; }
        }

        public bool CanIssueOneTimeRefunds
        {
            get { return false; }
        }

        public bool IsInactive
        {
            get { return false; }
        }

        public bool IsInstanceValid
        {
            get { return IsValid(); }
        }

        /// <summary>
        /// This is a plain auto-property, so IsValid changes it without raising PropertyChanged.
        /// </summary>
        public string Message { get; set; }

        [GenericDataInput(LabelText = "Terminal ID")]
        [DataMember]
        public string TerminalId
        {
            get
            {
                // A null, empty or whitespace terminal ID is replaced by "0001" and stored on
                // read. For example, after setting " ", the getter returns "0001" without raising
                // PropertyChanged.
                if (string.IsNullOrWhiteSpace(_terminalId))
                {
                    _terminalId = "0001";
                }
                return _terminalId;
            }

            set
            {
                _terminalId = value;
                RaisePropertyChanged("TerminalId");
            }
        }


        /// <summary>
        /// The checks run in order: token, account ID, acceptor ID. Message keeps only the first
        /// failure, so a token with AccountId 0 and no acceptor gives "Missing Account ID". When
        /// all checks pass, Message is set to an empty string.
        /// </summary>
        private bool IsValid()
        {
            var message = string.Empty;
            if (string.IsNullOrEmpty(AccountToken))
            {
                message = "Missing Account Token";
            }
            else if (AccountId <= 0)
            {
                message = "Missing Account ID";
            }
            else if (string.IsNullOrWhiteSpace(AcceptorId))
            {
                message = "Missing Acceptor ID";
            }

            Message = message;

            return AccountToken.HasContent() &&
                   AccountId > 0 &&
                   !string.IsNullOrWhiteSpace(AcceptorId);
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            // Copying the delegate into a local first means a handler that unsubscribes between
            // the null check and the call cannot cause a null invocation.
            var handlers = Interlocked.CompareExchange(ref PropertyChanged, null, null);

            if (null != handlers)
            {
                handlers(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
