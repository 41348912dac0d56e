using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The choices for a batch of electronic insurance claims.
    /// </summary>
    [DataContract]
    public class ElectronicInsuranceSettings
    {
    }
}
