using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// What a printed bar code stands for.
    /// </summary>
    [DataContract]
    public class BarCodeInfo
    {
    }
}
