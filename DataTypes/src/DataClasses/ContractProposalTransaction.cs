using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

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

        [DataMember]
        public Money Amount { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public TreatmentFeeType FeeType { get; set; }
    }
}
