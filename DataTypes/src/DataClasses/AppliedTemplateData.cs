using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The data of the grid templates applied on one schedule date.
    /// </summary>
    [DataContract]
    public class AppliedTemplateData
    {
    }
}
