/*
 * Lets an entity expose its own EntityState together with a settable list of changed-reference
 * records.
 */
using System.Collections.Generic;
using System.Data;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.DataTypes.Entities
{
    public interface IEntityStateTracking
    {
        EntityState EntityStateTracker { get; set; }
        List<ChangedEntityReferenceHelper> ChangedReferences { get; set; }
    }
}
