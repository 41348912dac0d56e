/*
 * Builds an observable list of module entries from the EdgeModule enum values at construction.
 * Each entry gets the value's description as its name, its numeric value, its abbreviation and an
 * unselected state.
 */
using System.Collections.ObjectModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.DataClasses
{
    public class ModuleInfo : ObservableCollection<EdgeModuleInfo>
    {
        public ModuleInfo()
        {
            foreach (EdgeModule value in System.Enum.GetValues(typeof(EdgeModule)))
            {
                // Values described as "Not Used" are skipped, so the list holds only the remaining
                // modules.
                if (!value.ToDescriptionString().Equals("Not Used"))
                {
                    Add(new EdgeModuleInfo
                    {
                        Name = value.ToDescriptionString(),
                        ModuleNumber = (int) value,
                        IsSelected = false,
                        Abbreviation = value.ToAbbreviationString()
                    });
                }
            }
        }
    }
}
