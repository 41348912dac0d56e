/*
 * Records which patient a folder page shows and which sub-page tab it should open.
 */
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  public class PatientFolderStateObject
  {
    [DataMember]
    public int PatientId { get; set; }

    [DataMember]
    public PatientFolderSubPageType TabToDisplay { get; set; }
  }
}
