/*
 * Describes a responsible party linked to an IntegrationPatient, with integer id, title, name
 * parts, two phones and an Address. All are serialized as data members, and Address is registered
 * as a known type.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  [KnownType(typeof(Address))]
  public class IntegrationResponsibleParty
  {
  	[DataMember]
  	public Int32 Id { get; set; }

  	[DataMember]
  	public string Title { get; set; }

  	[DataMember]
  	public string FirstName { get; set; }

  	[DataMember]
  	public string MiddleInitial { get; set; }

  	[DataMember]
  	public string LastName { get; set; }

  	[DataMember]
  	public string Phone { get; set; }

  	[DataMember]
  	public string Phone2 { get; set; }

  	[DataMember]
  	public Address Address { get; set; }
	}
}
