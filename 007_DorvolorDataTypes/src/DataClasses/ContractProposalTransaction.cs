using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// One charge of a contract proposal, dated like a ledger transaction.
    /// </summary>
    [DataContract]
    public class ContractProposalTransaction
    {
        [DataMember]
        public DateTime Date { get; set; }
    }
}
