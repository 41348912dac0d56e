/*
 * Pairs a page type name with that page's state. Because the state is typed Object, both state
 * classes are registered as known types.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  [KnownType(typeof(PatientFolderStateObject))]
  [KnownType(typeof(GridStateObject))]
  public class OurBasePageStateHelper
  {
    [DataMember]
    public String OurBasePageTypeString { get; set; }

    [DataMember]
    public Object StateObject { get; set; }
  }
}
