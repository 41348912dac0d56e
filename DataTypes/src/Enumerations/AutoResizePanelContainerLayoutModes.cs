/*
 * Two layout modes, Normal at 0 and Expanded at 1, exposed for data-contract serialization.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.Enumerations
{
    [DataContract]
    public enum AutoResizePanelContainerLayoutModes
    {
        [EnumMember]
        Normal,
        [EnumMember]
        Expanded
    }
}
