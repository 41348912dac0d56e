using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// A payment account on file with the recurring-payment gateway.
    /// </summary>
    [DataContract]
    public class RpPaymentAccount
    {
    }
}
