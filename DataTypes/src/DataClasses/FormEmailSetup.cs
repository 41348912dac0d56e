/*
 * Identifies the customer, database and practice behind form emails: a numeric customer number,
 * two identifier strings, practice name and website, and a database name.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class FormEmailSetup
    {
        [DataMember]
        public int CustomerNumber { get; set; }
        [DataMember]
        public string CustomerIdentifier { get; set; }
        [DataMember]
        public string DatabaseIdentifier { get; set; }
        [DataMember]
        public string PracticeName { get; set; }
        [DataMember]
        public string PracticeWebsite { get; set; }
        [DataMember]
        public string DatabaseName { get; set; }
    }
}
