/*
 * Pairs an entity object with a dictionary of its original property values keyed by name; the
 * constructor creates the dictionary empty, so a new instance never holds a null dictionary.
 */
using System.Collections.Generic;
using System.Data.Objects.DataClasses;

namespace Dorvolor.DataTypes.Helpers
{
    public class EntityStateHelper
    {
        public EntityObject OriginalEntity { get; set; }
        public Dictionary<string, object> OriginalPropertyValues { get; set; }

        public EntityStateHelper()
        {
            this.OriginalPropertyValues = new Dictionary<string, object>();
        }
    }
}
