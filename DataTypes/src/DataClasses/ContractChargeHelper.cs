using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// One fee, adjustment or retention charge that ContractCreationHelper sorts by FeeType.
    /// </summary>
    [DataContract]
    public class ContractChargeHelper
    {
        [DataMember]
        public TreatmentFeeType FeeType { get; set; }
    }
}
