using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// One fee or adjustment line of a contract template, as the template editors create it.
    /// </summary>
    [DataContract]
    public class ContractTemplateDetail
    {
    }
}
