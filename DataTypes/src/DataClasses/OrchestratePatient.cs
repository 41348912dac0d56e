/*
 * An obsolete patient data contract that holds dentist and orthodontist details as flat name and
 * email strings. IntegrationPatient carries this kind of data with nested professional, insurance
 * and responsible party objects instead. Address is this type's only nested object, hence its
 * known-type registration.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  [KnownType(typeof(Address))]
  [Obsolete("This object is obsolete.  Replaced by IntegrationPatient.  Remove After 10/01/13")]
  public class OrchestratePatient
  {
    [DataMember]
    public Address Address { get; set; }

    /// <summary>
    /// Null when no birth date is given.
    /// </summary>
    [DataMember]
    public DateTime? BirthDate { get; set; }

    [DataMember]
    public String DentistEmail { get; set; }

    [DataMember]
    public String DentistFirstName { get; set; }

    [DataMember]
    public String DentistLastName { get; set; }

    [DataMember]
    public String Email { get; set; }

    [DataMember]
    public String Fax { get; set; }

    [DataMember]
    public String FirstName { get; set; }

    [DataMember]
    public String LastName { get; set; }

    [DataMember]
    public String OrthodontistFirstName { get; set; }

    [DataMember]
    public String OrthodontistLastName { get; set; }

    [DataMember]
    public String Phone { get; set; }

    [DataMember]
    public String Phone2 { get; set; }

    [DataMember]
    public String PrimaryCode { get; set; }

    [DataMember]
    public String Status { get; set; }
  }
}
