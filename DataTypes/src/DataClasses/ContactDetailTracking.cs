/*
 * Plain holder for one contact detail change: current and new value, category type and name, and
 * an ObjectState marking its edit state.
 */
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes.DataClasses
{
    public class ContactDetailTracking
    {
        public string CurrentValue { get; set; }

        public string NewValue { get; set; }

        public int ContactCategoryType { get; set; }        

        public ObjectState State { get; set; }

        public string ContactCategoryName { get; set; }
    }
}
