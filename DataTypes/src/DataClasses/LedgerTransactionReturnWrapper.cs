/*
 * Pairs a contract id with a list of ledger transactions in a data contract, so that both are
 * serialized together as one result.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    // ReSharper disable once UnusedMember.Global
    public class LedgerTransactionReturnWrapper
    {
        [DataMember]
        public int ContractId { get; set; }

        [DataMember]
        public List<LedgerTransaction> Transactions { get; set; }

    }
}
