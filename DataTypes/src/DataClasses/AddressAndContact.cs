using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The practice's postal address together with its contact details.
    /// </summary>
    [DataContract]
    public class AddressAndContact
    {
    }
}
