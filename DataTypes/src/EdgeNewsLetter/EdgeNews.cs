/*
 * Plain data holders for newsletter use: a customer id with its list of name and email contacts,
 * and a customer's name, number and email for registration.
 */
using System.Collections.Generic;

namespace Dorvolor.DataTypes.EdgeNewsLetter
{
    public class ContactInfo
    {
        public string Name { get; set; }
        public string Email { get; set; }
    }

    public class ContactInfos
    {
        public string CustomerId { get; set; }
        public List<ContactInfo> Contacts { get; set; }
    }

    public class Register
    {
        public string CustomerName { get; set; }
        public string CustomerNumber { get; set; }
        public string CustomerEmail { get; set; }
    }
}
