/*
 * Customer data holder with all fields as strings; it has no DataContract attributes, so data
 * contract serialization won't use member opt-in for it.
 */
namespace Dorvolor.DataTypes.DataClasses
{
    public class VancoCustomer
    {
        public string CustomerRef { get; set; }
        public string CustomerId { get; set; }
        public string Name { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        /// <summary>
        /// Zip is a string, so leading zeros and ZIP+4 hyphens are kept as given.
        /// </summary>
        public string Zip { get; set; }
        public string Phone { get; set; }
    }
}
