/*
 * Lists code generator styles with implicit values None 0, Onetouch 1 and AlphaNumeric 2, each
 * with a Description holding its display text.
 */
using System.ComponentModel;

namespace Dorvolor.DataTypes.Enumerations {
    public enum CodeGeneratorStyle {
        [Description("None")] None,
        [Description("OneTouch")] Onetouch,
        [Description("Alphanumeric Counter")] AlphaNumeric
    }
}
