namespace Dorvolor.DataTypes.DataClasses
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Helper class for passing optional arguments for getting contracts.
    /// </summary>
    [DataContract]
    public class ContractFilter
    {
        /// <summary>
        /// Gets or sets the patient id.
        /// </summary>
        [DataMember]
        public int? PatientId { get; set; }

        /// <summary>
        /// Gets or sets the responsible party id.
        /// </summary>
        [DataMember]
        public int? ResPartyId { get; set; }

        /// <summary>
        /// Gets or sets the contract id.
        /// </summary>
        [DataMember]
        public int? ContractId { get; set; }
    }
}
