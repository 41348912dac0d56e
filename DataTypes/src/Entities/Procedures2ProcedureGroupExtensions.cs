/*
 * Tracks change state through IEntityStateTracking: EntityStateTracker starts as Unchanged and
 * callers may reassign it, while ChangedReferences holds changed-reference helpers and stays null
 * until assigned.
 */
namespace Dorvolor.DataTypes.Entities
{
    using System.Collections.Generic;
    using System.Data;
    using Dorvolor.DataTypes.ExtensionMethods;
    using System.Runtime.Serialization;
    using Helpers;
    
    public class Procedures2ProcedureGroupExtensions : IEntityStateTracking
    {
        private EntityState _entityState = EntityState.Unchanged;

        [DataMember]
        public EntityState EntityStateTracker { 
            get { return _entityState; } 
            set { _entityState = value; } 
        }

        [DataMember]
        public List<ChangedEntityReferenceHelper> ChangedReferences { get; set; }

    }
}
