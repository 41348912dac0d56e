using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// The filter for a search of bulk payments.
    /// </summary>
    [DataContract]
    public class BulkPaymentSearchCriteria
    {
    }
}
