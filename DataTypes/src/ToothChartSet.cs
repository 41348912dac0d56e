using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// One saved tooth chart of a patient.
    /// </summary>
    [DataContract]
    public class ToothChartSet
    {
    }
}
