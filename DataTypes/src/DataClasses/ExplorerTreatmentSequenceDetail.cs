using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// One step of a patient's treatment sequence as the explorer shows it.
    /// </summary>
    [DataContract]
    public class ExplorerTreatmentSequenceDetail
    {
    }
}
