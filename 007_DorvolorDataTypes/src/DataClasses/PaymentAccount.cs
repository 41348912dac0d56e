using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// An account that payments are deposited into.
    /// </summary>
    [DataContract]
    public class PaymentAccount
    {
    }
}
