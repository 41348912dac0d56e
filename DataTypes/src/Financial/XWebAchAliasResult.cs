/*
 * Holds the response code, description, transaction id, alias, and masked account and routing
 * numbers.
 */
namespace Dorvolor.DataTypes.Financial
{
    public class XWebAchAliasResult
    {
        public string ResponseCode { get; set; }
        public string ResponseDescription { get; set; }
        public string TransactionId { get; set; }
        public string Alias { get; set; }
        public string MaskedAccountNumber { get; set; }
        public string MaskedRoutingNumber { get; set; }

        /// <summary>
        /// True only for the exact string "005". Null or any other code gives false.
        /// </summary>
        public bool CreationSuccessful { get { return ResponseCode == "005"; } }
    }
}
