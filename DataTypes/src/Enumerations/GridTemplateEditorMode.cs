/*
 * Template editor modes. EditingTemplate is 1, so EditingExistingGrid is implicitly 2.
 */
using System;

namespace Dorvolor.DataTypes.Enumerations
{
    [Serializable]
    public enum GridTemplateEditorMode
    {
        EditingTemplate = 1,
        EditingExistingGrid
    }
}
