/*
 * Names the four edges a collapsed patient panel can align to: Left 0, Top 1, Right 2 and Bottom
 * 3, each marked for data contract serialization.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.Enumerations {
    [DataContract]
    public enum CollaspedPatientPanelAlignment {
        [EnumMember]Left=0,
        [EnumMember]Top=1,
        [EnumMember]Right=2,
        [EnumMember]Bottom=3
    }
}
