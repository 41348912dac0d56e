/*
 * A data contract for one insurance record: company name, group number, employer and integer id,
 * all serialized as data members.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class IntegrationInsurance
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string GroupNumber { get; set; }
        [DataMember]
        public string Employer { get; set; }
        [DataMember]
        public Int32 Id { get; set; }
    }
}
