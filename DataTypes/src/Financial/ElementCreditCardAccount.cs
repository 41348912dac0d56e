/*
 * Gives ElementAccount a credit card variant with a fixed account label, receipt type and one-time
 * payment flag, and adds FromXml to rebuild an instance from data contract XML text.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.Financial
{
    [DataContract]
    public class ElementCreditCardAccount : ElementAccount
    {
        #region Constants and Fields

        /// <summary>
        /// Public constant, so callers can compare an AccountType value against it without holding
        /// an instance.
        /// </summary>
        public const string AccountName = "Element Credit Card";

        #endregion

        #region Instance Properties

        public override string AccountType
        {
            get { return AccountName; }
        }

        public override TranzactionReceiptType ReceiptType
        {
            get { return TranzactionReceiptType.VancoCreditCard; }
        }

        public override bool CanProcessOneTimePayment
        {
            get { return true; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Deserialize an ElementAccount into a ElementCreditCardAccount.
        /// </summary>
        public static ElementCreditCardAccount FromXml(string serializedElementAccount)
        {
            ElementCreditCardAccount elementCreditCardAccount = null;

            // The text is encoded as UTF-8 bytes and read against the ElementCreditCardAccount
            // contract, so the root element must match that type's contract name; a null string
            // makes GetBytes throw.
            using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(serializedElementAccount)))
            {
                var dataContractSerializer = new DataContractSerializer(typeof(ElementCreditCardAccount));
                elementCreditCardAccount = (ElementCreditCardAccount)dataContractSerializer.ReadObject(memoryStream);
            }

            return elementCreditCardAccount;
        }

        #endregion
    }
}
