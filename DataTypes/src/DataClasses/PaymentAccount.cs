using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Dorvolor.DataTypes.Financial;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// An account that payments are deposited into.
    /// </summary>
    [DataContract]
    public class PaymentAccount
    {
        /// <summary>
        /// The settings of the account's type (an IPaymentAccountTypeDetail) as DataContract XML.
        /// </summary>
        [DataMember]
        public string AccountTypeDetailXml { get; set; }

        /// <summary>
        /// Stores the detail's current settings in AccountTypeDetailXml.
        /// </summary>
        public void SerializeDetailType(IPaymentAccountTypeDetail detail)
        {
            var serializer = new DataContractSerializer(detail.GetType());
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, detail);
                AccountTypeDetailXml = Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
