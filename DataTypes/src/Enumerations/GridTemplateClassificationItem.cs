/*
 * Flags for template classification. All (0x000F) is the OR of the four single bits, Doctor
 * through ChairGroup.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations
{
    [Serializable]
    [Flags]
    public enum GridTemplateClassificationItem
    {
        Doctor = 0x0001,
        Office = 0x0002,
        Assistant = 0x0004,
        ChairGroup = 0x0008,
        All = 0x000F
    }
}
