/*
 * Carries a practice's name, customer number, database identifier and name, and contact details as
 * a data contract. All eleven auto-properties are data members, and the address is kept as flat
 * strings rather than an Address object.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  public class IntegrationCustomer
  {
    [DataMember]
    public string PracticeName { get; set; }

    [DataMember]
    public Int32 CustomerNumber { get; set; }

    [DataMember]
    public string DatabaseIdentifier { get; set; }

    [DataMember]
    public string DatabaseName { get; set; }

    [DataMember]
    public string AddressLine1 { get; set; }

    [DataMember]
    public string AddressLine2 { get; set; }

    [DataMember]
    public string City { get; set; }

    [DataMember]
    public string State { get; set; }

    [DataMember]
    public string Zip { get; set; }

    [DataMember]
    public string Phone { get; set; }

    [DataMember]
    public string Website { get; set; }
  }
}
