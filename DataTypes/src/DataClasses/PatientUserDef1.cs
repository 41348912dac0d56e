using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Maps one row of PatientUserDef1, the first user-defined patient list.
    /// </summary>
    [DataContract]
    [TableMapping("PatientUserDef1")]
    public class PatientUserDef1
    {
        [DataMember]
        [PrimaryKey("paud1id")]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("paud1Descr", SqlDbType.NVarChar)]
        public string Name { get; set; }
    }
}
