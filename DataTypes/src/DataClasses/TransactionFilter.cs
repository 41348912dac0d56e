using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    // ReSharper disable InconsistentNaming
    /// <summary>
    /// This filter is not a standard conditional set;  it is simply applicable to transactions, also allowing ranges of dates.
    /// </summary>
    [DataContract]
    public class TransactionFilter
    {
        /// <summary>
        /// A null field is not filtered on; every set field narrows the match.
        /// </summary>
        [DataMember] public int? PatientId { get; set; }
        [DataMember] public int? ResPartyId { get; set; }
        [DataMember] public int? ContractId { get; set; }
        [DataMember] public int? OfficeId { get; set; }
        [DataMember] public int? OrthodontistId { get; set; }
        /// <summary>
        /// Bounds on the transaction date; set both for a range, or one for an open-ended range.
        /// </summary>
        [DataMember] public DateTime? TransactionBeforeDate { get; set; }
        [DataMember] public DateTime? TransactionAfterDate { get; set; }
        [DataMember] public TransactionType? Type { get; set; }
    }
    // ReSharper restore InconsistentNaming
}
