/*
 * Describes a professional by id, name parts, email, phone and a nested Address, which is
 * registered as a known type.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  [KnownType(typeof(Address))]
  public class IntegrationProfessional
  {
    [DataMember]
    public Address Address { get; set; }

    [DataMember]
    public string Email { get; set; }

    [DataMember]
    public string FirstName { get; set; }

    /// <summary>
    /// FullName is stored on its own, not built from the name parts, so it can differ from them.
    /// </summary>
    [DataMember]
    public string FullName { get; set; }

    [DataMember]
    public Int32 Id { get; set; }

    [DataMember]
    public string LastName { get; set; }

    [DataMember]
    public string MiddleInitial { get; set; }

    [DataMember]
    public string Phone { get; set; }
  }
}
