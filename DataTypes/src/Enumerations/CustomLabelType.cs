/*
 * Custom label choices; PetersonPlus shows as "Age & Time Point" through its Description.
 */
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
    public enum CustomLabelType {
        [Description("Default")] Default,
        [Description("Age & Time Point")] PetersonPlus
    }
}
