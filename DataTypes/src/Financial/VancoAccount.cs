/*
 * Abstract base for a payment account that stores client, iFrame, user and password credentials,
 * serialized as a data contract and shown in an editor whose field order comes from each
 * attribute's Order. Setters, including Message, raise PropertyChanged so bound views update.
 * Reading IsInstanceValid calls the virtual IsValid, which sets Message to the first missing
 * credential and returns whether all four credentials have content. AreCredentialsEqual compares
 * two accounts of the same runtime type, and the fixed flags describe which operations are allowed
 * on stored payments.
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
    public abstract class VancoAccount : IPaymentAccountTypeDetail, INotifyPropertyChanged
    {
        private string _clientId;
        private string _iFrameId;
        private string _password;
        private string _userId;
        private string _message;

        /// <summary>
        /// Subclasses define the account kind, whether one-time payments can be processed, and the
        /// receipt type.
        /// </summary>
        public abstract string AccountType { get; }
        public abstract bool CanProcessOneTimePayment { get; }
        public abstract TranzactionReceiptType ReceiptType { get; }

        [GenericDataInput(LabelText = "Client ID", Order = 2)]
        [DataMember]
        public string ClientId
        {
            get { return _clientId; }
            set
            {
                _clientId = value;
                RaisePropertyChanged("ClientId");
            }
        }

        /// <summary>
        /// This property has no DataMember, so it is not serialized. It appears as a button whose
        /// click is routed to the handler named in ClickEvent.
        /// </summary>
        [GenericDataInput(LabelText = "Validate Credentials", Order = 6, InputControlType = GenericDataInputControlType.Button,
            ClickEvent = "ValidateVancoCredentials_Click")]
        public bool AreCredentialsValid { get; set; }

        [DataMember]
        [GenericDataInput(LabelText = "iFrame ID - Recurring Charges", Order = 0)]
        public string IFrameId
        {
            get { return _iFrameId; }
            set
            {
                _iFrameId = value;
                RaisePropertyChanged("IFrameId");
            }
        }

        public bool IsInstanceValid
        {
            get { return IsValid(); }
        }

        [GenericDataInput(LabelText = "Password", Order = 4, InputControlType = GenericDataInputControlType.PasswordBox)]
        [DataMember]
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged("Password");
            }
        }

        [GenericDataInput(LabelText = "User ID", Order = 3)]
        [DataMember]
        public string UserId
        {
            get { return _userId; }
            set
            {
                _userId = value;
                RaisePropertyChanged("UserId");
            }
        }

        /// <summary>
        /// This returns false at once when the runtime types differ. For VancoCreditCardAccount it
        /// also requires an exact match of the one-time iFrame ID and encryption key. Client,
        /// iFrame and user IDs are compared after lowercasing, but the password must match exactly.
        /// For example, ClientId "ABC" and "abc" are equal, while passwords "Pw" and "pw" are not.
        /// </summary>
        public static bool AreCredentialsEqual(VancoAccount vancoAccount, VancoAccount vancoAccount_2)
        {
            if (vancoAccount.GetType() != vancoAccount_2.GetType())
            {
                return false;
            }
            if (vancoAccount is VancoCreditCardAccount)
            {
                if ((vancoAccount as VancoCreditCardAccount).OneTimePaymentIFrameId != (vancoAccount_2 as VancoCreditCardAccount).OneTimePaymentIFrameId)
                {
                    return false;
                }
                if ((vancoAccount as VancoCreditCardAccount).OneTimePaymentEncryptionKey != (vancoAccount_2 as VancoCreditCardAccount).OneTimePaymentEncryptionKey)
                {
                    return false;
                }
            }

            return vancoAccount.ClientId.ToLower() == vancoAccount_2.ClientId.ToLower() &&
                   vancoAccount.IFrameId.ToLower() == vancoAccount_2.IFrameId.ToLower() &&
                   vancoAccount.UserId.ToLower() == vancoAccount_2.UserId.ToLower() &&
                   vancoAccount.Password == vancoAccount_2.Password;
        }

        /// <summary>
        /// The checks run in order: Password, IFrameId, ClientId, UserId. Only the first missing
        /// item goes into Message, which is empty when all are present. The method is virtual so
        /// subclasses can add their own checks. Because the Message setter raises PropertyChanged,
        /// every read of IsInstanceValid notifies listeners.
        /// </summary>
        protected virtual bool IsValid()
        {
            var message = string.Empty;
            if (string.IsNullOrWhiteSpace(Password))
            {
                message = "Missing Password";
            }
            else if (string.IsNullOrWhiteSpace(IFrameId))
            {
                message = "Missing IFrame ID";
            }
            else
                if (string.IsNullOrWhiteSpace(ClientId))
            {
                message = "Missing Client ID";
            }
            else
                    if (string.IsNullOrWhiteSpace(UserId))
            {
                message = "Missing User ID";
            }
            Message = message;

            return Password.HasContent() &&
                   IFrameId.HasContent() &&
                   ClientId.HasContent() &&
                   UserId.HasContent();
        }

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                RaisePropertyChanged("Message");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            // The delegate is read into a local so that a concurrent unsubscribe cannot null it
            // between the check and the call.
            var handlers = Interlocked.CompareExchange(ref PropertyChanged, null, null);

            if (null != handlers)
            {
                handlers(this, new PropertyChangedEventArgs(name));
            }
        }


        public bool CanCapturePaymentOnFile
        {
            get { return true; }
        }

        public bool CanEditPaymentOnFile
        {
            get { return true; }
        }

        public bool CanDeletePaymentOnFile
        {
            get { return true; }
        }

        public bool CanIssueAliasRefunds
        {
            // Unlike ElementAccount, this type does not allow alias refunds, and neither type
            // allows one-time refunds.
            get { return false; }
        }

        public bool CanIssueOneTimeRefunds
        {
            get { return false; }
        }

        public bool IsInactive
        {
            get { return false; }
        }
    }
}
