/*
 * Pairs a patient id with a list of payment accounts in a data contract, so that both are
 * serialized together as one result.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    // ReSharper disable once UnusedMember.Global
    public class PaymentAccountReturnWrapper
    {
        [DataMember]
        public int PatientId { get; set; }

        [DataMember]
        public List<RpPaymentAccount> Accounts { get; set; }

    }
}
