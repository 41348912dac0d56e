#region Using Directives

using System.Data;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Reflection;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using Dorvolor.DataTypes.Entities;
using Dorvolor.DataTypes.Helpers;

#endregion

namespace Dorvolor.Server
{
    /// <summary>
    /// This class is used to audit entity states and check for modified entities
    /// </summary>
    public static class EntityStateChecker
    {
        #region Methods

        #region Public Methods

        /// <summary>
        /// Checks the entities for modification.
        /// This does not save or modify any data, it simply keeps the entity in a modified state after a save.
        /// </summary>
        /// <typeparam name="T">This is the entity to check</typeparam>
        /// <param name="entityToCheck">This is the entity to check</param>
        /// <param name="orignalEntityStates">This is the original entity state (get this from the SaveEntityPropertyStates method)</param>
        public static void CheckEntitiesForModification<T>(T entityToCheck, List<EntityStateHelper> orignalEntityStates)
            where T : EntityObject
        {
            // The single entity is wrapped in a list so it goes through the same path as the list
            // overload.
            CheckEntitiesForModification(new List<T>() { entityToCheck }, orignalEntityStates);
        }//CheckEntitiesForModification method

        /// <summary>
        /// Checks the entities for modification.
        /// This does not save or modify any data, it simply keeps the entity in a modified state after a save.
        /// </summary>
        /// <typeparam name="T">This is the entity to check</typeparam>
        /// <param name="entitiesToCheck">This is the entity to check</param>
        /// <param name="orignalEntityStates">This is the original entity state (get this from the SaveEntityPropertyStates method)</param>
        public static void CheckEntitiesForModification<T>(List<T> entitiesToCheck, List<EntityStateHelper> orignalEntityStates)
            where T : EntityObject
        {
            // Missing input on either side means there is nothing to compare, so the call does
            // nothing.
            if (entitiesToCheck == null || orignalEntityStates == null) { return; }
         
            //get the current values of each entity - if they're diffrent from the original values then mark them as modified
            List<EntityStateHelper> newEntityStates = RecurseAndSavePropertyStates(entitiesToCheck, false);
            
            newEntityStates.ForEach(currentValues =>
            {
                //Get it's original values
                EntityStateHelper originalValues = orignalEntityStates.Find(helper => helper.OriginalEntity == currentValues.OriginalEntity);
                // Entities that are reachable now but were not reachable when the snapshot was
                // taken have no original values and are skipped untouched.
                if (originalValues == null) { return; } //this shouldn't happen

                // The matched snapshot is removed from the caller's list, so the list is consumed
                // by this call. An entity captured twice (reachable from two roots) is paired with
                // its second snapshot on the next pass. Passing the same list again finds nothing
                // left to compare.
                orignalEntityStates.Remove(originalValues);

                //compare the two states - if they're diffrent then mark this entity as modified
                if (!ArePropertyValuesTheSame(currentValues, originalValues) 
                    && ((IEntityStateTracking)currentValues.OriginalEntity).EntityStateTracker == EntityState.Unchanged)
                {
                    //Check the entity reference and set properties names - this is used for TCP entities because they are not attached to the object state manager
                    SetEntityReferenceChanges(currentValues, originalValues);

                    // An entity without a key is never marked Modified here, but its changed
                    // references are still recorded above.
                    if (currentValues.OriginalEntity.EntityKey != null)
                    {
                        ((IEntityStateTracking)currentValues.OriginalEntity).EntityStateTracker = EntityState.Modified;
                    }
                }
            });
        }//CheckEntitiesForModification method

        /// <summary>
        /// Saves the entity property states
        /// </summary>
        /// <typeparam name="T">This is the entity to save</typeparam>
        /// <param name="entitiesToSave">This is the entity to save</param>
        /// <returns>This is the saved property states</returns>
        public static List<EntityStateHelper> SaveEntityPropertyStates<T>(List<T> entitiesToSave)
            where T : EntityObject
        {
            // References are not consolidated when taking a snapshot.
            return RecurseAndSavePropertyStates(entitiesToSave, false);
        }//SaveEntityPropertyStates method

        /// <summary>
        /// Saves the entity property states.
        /// This creates a copy of the entity properties, not a reference to the entities properties
        /// </summary>
        /// <typeparam name="T">This is the entity to save</typeparam>
        /// <param name="entitiesToSave">This is the entity to save</param>
        /// <returns>This is the saved property states</returns>
        public static List<EntityStateHelper> SaveEntityPropertyStates<T>(ObservableCollection<T> entitiesToSave)
            where T : EntityObject
        {
            // The collection is copied to a list first, so later changes to the observable
            // collection do not affect the walk.
            return SaveEntityPropertyStates(entitiesToSave.ToList());
        }//SaveEntityPropertyStates method

        /// <summary>
        /// Recurses the object graph and saves all the current property states
        /// </summary>
        /// <typeparam name="T">The entity type</typeparam>
        /// <param name="entitiesToSave">The entities to scan</param>
        /// <returns>This is the list of all current values</returns>
        private static List<EntityStateHelper> RecurseAndSavePropertyStates<T>(ICollection<T> entitiesToSave, bool consolidateReferences)
            where T : EntityObject
        {
            List<EntityStateHelper> savedProperties = new List<EntityStateHelper>();
            // A null or empty input gives an empty list, never null.
            if (entitiesToSave == null || entitiesToSave.Count == 0) { return savedProperties; }

            foreach (T entity in entitiesToSave)
            {
                //save the referential tree for this entity
                List<EntityObject> entityTree = new List<EntityObject>();
                // This list stops cycles between parent and child ends from recursing forever. Its
                // Contains check is a linear scan, so large graphs cost roughly the square of
                // their size.
                List<IEntityWithRelationships> searchedEntities = new List<IEntityWithRelationships>();
                SearchRelatedEntities(entityTree, searchedEntities, entity);

                //save the properties for all the entities in the tree
                entityTree.ForEach(ent =>
                {
                    Dictionary<string, object> properties = GetEntityPropertyValues(ent);
                    savedProperties.Add(new EntityStateHelper() { OriginalEntity = ent, OriginalPropertyValues = properties });
                });

                //search through all the entities and consolidate any entities that have the same entity key - this is used
                //when the back end entities are being tracked and will cause null references
                if (consolidateReferences)
                {
                    // A fresh key map per root means duplicates are only merged within one root's
                    // graph. The first instance seen for each permanent key becomes the one kept.
                    Dictionary<EntityKey, EntityObject> uniqueEntities = new Dictionary<EntityKey, EntityObject>();
                    searchedEntities = new List<IEntityWithRelationships>();
                    ConsolidateReferences(uniqueEntities, searchedEntities, entity);
                }
            }

            // The searched list is reset for each root entity, so an entity reachable from two
            // roots appears twice in the result. For example, two orders sharing one customer give
            // two entries for that customer.
            return savedProperties;
        }//RecurseAndSavePropertyStates method

        /// <summary>
        /// Saves the entity property states.
        /// This creates a copy of the entity properties, not a reference to the entities properties
        /// </summary>
        /// <typeparam name="T">This is the entity to save</typeparam>
        /// <param name="entityToSave">This is the entity to save</param>
        /// <returns>This is the saved property states</returns>
        public static List<EntityStateHelper> SaveEntityPropertyStates<T>(T entityToSave)
            where T : EntityObject
        {                     
            // The single entity is wrapped in a one-item list, so its whole graph is snapshotted
            // like any other root.
            List<T> entitiesToSave = new List<T>() { entityToSave };
            return SaveEntityPropertyStates<T>(entitiesToSave);
        }//SaveEntityPropertyStates method

        #endregion//Public Methods

        #region Private Methods

        /// <summary>
        /// This function will set all the diffrences between an entity's current and original properties.
        /// This will help WCF figure out what entity references have changed when 2 entities have the same model name.
        /// </summary>
        /// <param name="currentValues">This is the current entity state</param>
        /// <param name="originalValues">This is the original entity state</param>
        private static void SetEntityReferenceChanges(EntityStateHelper currentValues, EntityStateHelper originalValues)
        {
            // Entities that do not implement the tracking interface carry no ChangedReferences
            // list, so nothing is recorded for them.
            IEntityStateTracking entity = currentValues.OriginalEntity as IEntityStateTracking;
            if (entity == null) { return; }

            //get all the references of this object
            IEnumerable<IRelatedEnd> relatedEnds = (entity as IEntityWithRelationships).RelationshipManager.GetAllRelatedEnds();
            foreach (IRelatedEnd end in relatedEnds)
            {
                // The lookup is keyed by property name, so only reference ends whose navigation
                // property is named like the target role are examined.
                if (end is EntityReference && currentValues.OriginalPropertyValues.Keys.Contains(end.TargetRoleName))
                {
                    //make sure they are diffrent
                    if (currentValues.OriginalPropertyValues[end.TargetRoleName] != null || originalValues.OriginalPropertyValues[end.TargetRoleName] != null)
                    {
                        //see if they're unequal
                        if (currentValues.OriginalPropertyValues[end.TargetRoleName] == null
                            || originalValues.OriginalPropertyValues[end.TargetRoleName] == null
                            || !currentValues.OriginalPropertyValues[end.TargetRoleName].Equals(originalValues.OriginalPropertyValues[end.TargetRoleName]))
                        {
                            //get the value
                            PropertyInfo valueProperty = end.GetType().GetProperty("Value");
                            IEntityWithRelationships value = valueProperty.GetValue(end, null) as IEntityWithRelationships;

                            //set the property to have changed
                            if (!(value is IEntityWithKey) || (value as IEntityWithKey).EntityKey != null)
                            {
                                // The list is created lazily, so ChangedReferences stays null on
                                // entities whose references never changed.
                                if (entity.ChangedReferences == null) { entity.ChangedReferences = new List<ChangedEntityReferenceHelper>(); }

                                // Entries are appended without checking for duplicates. Repeated
                                // checks on the same entity can add the same relationship and role
                                // more than once.
                                entity.ChangedReferences.Add(new ChangedEntityReferenceHelper() 
                                { 
                                    RelationshipName = end.RelationshipName, 
                                    TargetRoleName = end.TargetRoleName 
                                });
                            }
                        }
                    }
                }
            }
        }//SetEntityReferenceChanges

        /// <summary>
        /// Checks if the two property values are the same
        /// </summary>
        /// <param name="currentValues">This is the current property values</param>
        /// <param name="originalValues">This is the original property values</param>
        /// <returns>This will indicate that the two property values are the same</returns>
        private static bool ArePropertyValuesTheSame(EntityStateHelper currentValues, EntityStateHelper originalValues)
        {
            // A missing snapshot on either side counts as changed.
            if (currentValues == null || originalValues == null) { return false; }

            Dictionary<string, object> originalPropertyValues = currentValues.OriginalPropertyValues;
            Dictionary<string, object> reloadedPropertyValues = originalValues.OriginalPropertyValues;

            // Only keys from the current snapshot are checked, so a key present only in the
            // original is ignored. A key missing from the original counts as a difference.
            foreach (string key in originalPropertyValues.Keys)
            {
                //make sure the original property keys contain the reloaded keys
                if (!reloadedPropertyValues.Keys.Contains(key)) { return false; }

                //make sure they're both not null
                if (originalPropertyValues[key] != null || reloadedPropertyValues[key] != null)
                {
                    //make sure neither are null
                    if (originalPropertyValues[key] == null || reloadedPropertyValues[key] == null) { return false; }

                    //make sure they're equal
                    if (!originalPropertyValues[key].Equals(reloadedPropertyValues[key])) { return false; }
                }
            }

            return true;
        }//ArePropertyValuesTheSame

        /// <summary>
        /// Gets the entity property values and returns them
        /// </summary>
        /// <typeparam name="T">This is the entity type</typeparam>
        /// <param name="entity">This is the entity to read the properties of</param>
        /// <returns>This will hold the key and value of the entity</returns>
        private static Dictionary<string, object> GetEntityPropertyValues<T>(T entity) where T : EntityObject
        {
            Dictionary<string, object> propertyValues = new Dictionary<string, object>();
            if (entity == null) { return propertyValues; }

            try
            {
                Type entityType = entity.GetType();
                PropertyInfo[] properties = entityType.GetProperties();
                foreach (PropertyInfo property in properties)
                {
                    // Only public properties with both a getter and a setter are captured. This
                    // includes reference navigation properties, but not collection properties,
                    // which have no setter.
                    if (property.CanRead && property.CanWrite)
                    {
                        // Values are copied into the dictionary, but reference-type values are the
                        // same object instances. Changes inside such an object do not show up as a
                        // difference later.
                        propertyValues[property.Name] = property.GetValue(entity, null);
                    }
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }

            return propertyValues;
        }//GetEntityPropertyValues

        /// <summary>
        /// This method will collect all the tracked, unchanged entities in the entity's relationship tree
        /// </summary>
        /// <param name="entitiesToChangeTrack">This is a list of entities to mark as changed</param>
        /// <param name="searchedEntities">This is a list of entities already searched</param>
        /// <param name="entity">This is the entity to look for child relationships on</param>
        private static void SearchRelatedEntities(List<EntityObject> entitiesToChangeTrack, List<IEntityWithRelationships> searchedEntities, IEntityWithRelationships entity)
        {
            // The entity is recorded as searched before its ends are walked, so a back-reference
            // to it from a child is not followed again.
            searchedEntities.Add(entity);

            //make sure if the entity is tracked then it's added - if it's not tracked it's probably due to it being referenced by a parent that's untracked
            //when backend entities are serialized for exampled - or because it's already been added (shouldn't happen)
            if (entity is IEntityStateTracking && ((IEntityStateTracking)entity).EntityStateTracker == EntityState.Unchanged
                && !entitiesToChangeTrack.Contains(entity as EntityObject))
            {
                entitiesToChangeTrack.Add(entity as EntityObject);
            }

            IEnumerable<IRelatedEnd> relatedEnds = entity.RelationshipManager.GetAllRelatedEnds();
            foreach (IRelatedEnd end in relatedEnds)
            {
                //make sure it's enumerable - we only need to do this on the enumerable values
                if (end is System.Collections.IEnumerable)
                {
                    // Collection ends are walked whether or not they are loaded. Only the targets
                    // currently in memory are visited.
                    foreach (Object target in (System.Collections.IEnumerable)end)
                    {
                        //search to make sure it hasn't been searched before
                        if (!searchedEntities.Contains(target as IEntityWithRelationships))
                        {
                            SearchRelatedEntities(entitiesToChangeTrack, searchedEntities, target as IEntityWithRelationships);
                        }
                    }
                }
                //check if this is an entity reference and try to search into it's value
                else if (end is EntityReference)
                {
                    //get the value
                    PropertyInfo valueProperty = end.GetType().GetProperty("Value");
                    IEntityWithRelationships value = (IEntityWithRelationships)valueProperty.GetValue(end, null);

                    // Only entity objects are followed, and a null reference ends the walk on that
                    // branch.
                    if (value != null && value is EntityObject && !searchedEntities.Contains(value))
                    {
                        SearchRelatedEntities(entitiesToChangeTrack, searchedEntities, value);
                    }
                }
            }
        }//SearchRelatedEntities method

        /// <summary>
        /// This method will make sure all references are the same across all the entities in the tree
        /// </summary>
        /// <param name="uniqueEntities">This is a list of entities and their keys to make sure have the same reference</param>
        /// <param name="searchedEntities">This is a list of entities already searched</param>
        /// <param name="entity">This is the entity to make sure all the referenced entities on this entity are unique</param>
        private static void ConsolidateReferences(Dictionary<EntityKey, EntityObject> uniqueEntities, List<IEntityWithRelationships> searchedEntities, IEntityWithRelationships entity)
        {
            searchedEntities.Add(entity);

            //get the entity's key
            EntityObject entityObject = entity as EntityObject;
            // Temporary keys are excluded because they do not identify a stored row and cannot be
            // used to match duplicates.
            if (entityObject.EntityKey != null && !entityObject.EntityKey.IsTemporary && !uniqueEntities.ContainsKey(entityObject.EntityKey))
            {
                uniqueEntities[entityObject.EntityKey] = entityObject;
            }

            IEnumerable<IRelatedEnd> relatedEnds = entity.RelationshipManager.GetAllRelatedEnds();
            foreach (IRelatedEnd end in relatedEnds)
            {
                //make sure it's enumerable - we only need to do this on the enumerable values
                if (end is System.Collections.IEnumerable)
                {
                    foreach (Object target in (System.Collections.IEnumerable)end)
                    {
                        if ((entityObject = target as EntityObject).EntityKey != null && !entityObject.EntityKey.IsTemporary)
                        {
                            //make sure the same entity isn't in there more then once - assign the one that's in the collection to the one that's not unique
                            if (!uniqueEntities.ContainsKey(entityObject.EntityKey))
                            {
                                uniqueEntities[entityObject.EntityKey] = entityObject;
                            }
                            else
                            {
                                EntityObject value = uniqueEntities[entityObject.EntityKey];

                                // Replacement happens only when a different instance carries an
                                // already-seen key. The same instance seen twice is left alone.
                                if (value != entityObject)
                                {
                                    //replace the duplicate with the unique entity
                                    RemoveEnumerableEndEntity(entity, entityObject, end);
                                    AddEnumerableEndEntity(entity, value, end);
                                }
                            }
                        }

                        //search to make sure it hasn't been searched before
                        if (!searchedEntities.Contains(target as IEntityWithRelationships))
                        {
                            ConsolidateReferences(uniqueEntities, searchedEntities, target as IEntityWithRelationships);
                        }
                    }
                }
                //check if this is an entity reference and try to search into it's value
                else if (end is EntityReference)
                {
                    //get the value
                    PropertyInfo valueProperty = end.GetType().GetProperty("Value");
                    IEntityWithRelationships value = (IEntityWithRelationships)valueProperty.GetValue(end, null);

                    if (value != null && value is EntityObject)
                    {
                        if ((entityObject = value as EntityObject).EntityKey != null && !entityObject.EntityKey.IsTemporary)
                        {
                            //make sure the same entity isn't in there more then once - assign the one that's in the collection to the one that's not unique
                            if (!uniqueEntities.ContainsKey(entityObject.EntityKey))
                            {
                                uniqueEntities[entityObject.EntityKey] = entityObject;
                            }
                            else
                            {
                                EntityObject storedValue = uniqueEntities[entityObject.EntityKey];

                                if (storedValue != entityObject)
                                {
                                    //remove and add the entities so the reference is updated
                                    RemoveRelatedEndEntity(entity, entityObject, end);
                                    AddRelatedEndEntity(entity, storedValue, end);
                                }
                            }
                        }

                        //search to make sure it hasn't been searched before
                        if (!searchedEntities.Contains(value))
                        {
                            ConsolidateReferences(uniqueEntities, searchedEntities, value);
                        }
                    }
                }
            }
        }//ConsolidateReferences method

        /// <summary>
        /// This will add an entity to it's relationship with another entity type
        /// </summary>
        /// <param name="sourceEntity">This is the entity that will contain the end relationship</param>
        /// <param name="targetEntity">This is the entity to add to the end relationship</param>
        /// <param name="end">This is the end relationship</param>
        private static void AddRelatedEndEntity(IEntityWithRelationships sourceEntity, EntityObject targetEntity, IRelatedEnd end)
        {
            //get the value
            PropertyInfo valueProperty = end.GetType().GetProperty("Value");
            // Setting Value on the typed reference replaces the current target.
            valueProperty.SetValue(end, targetEntity, null);
        }//AddRelatedEndEntity method

        /// <summary>
        /// This will remove an entity to it's relationship with another entity type
        /// </summary>
        /// <param name="sourceEntity">This is the entity that will contain the end relationship</param>
        /// <param name="targetEntity">This is the entity to remove from the end relationship</param>
        /// <param name="end">This is the end relationship</param>
        private static void RemoveRelatedEndEntity(IEntityWithRelationships sourceEntity, EntityObject targetEntity, IRelatedEnd end)
        {
            //get the value
            PropertyInfo valueProperty = end.GetType().GetProperty("Value");
            // Assigning null detaches the current target from this reference end.
            valueProperty.SetValue(end, null, null);
        }//RemoveRelatedEndEntity method

        /// <summary>
        /// This will remove an entity to it's relationship with another entity type
        /// </summary>
        /// <param name="sourceEntity">This is the entity that will contain the end relationship</param>
        /// <param name="targetEntity">This is the entity to remove from the end relationship</param>
        /// <param name="end">This is the end relationship</param>
        private static void RemoveEnumerableEndEntity(IEntityWithRelationships sourceEntity, IEntityWithRelationships targetEntity, IRelatedEnd end)
        {
            try
            {
                //make sure its enumerable
                if (!(end is System.Collections.IEnumerable)) { return; }

                //get the value
                Type mgr = typeof(RelationshipManager);
                // GetRelatedCollection is generic, so it is closed over the target's runtime type
                // to reach the collection for this relationship and role.
                MethodInfo method = mgr.GetMethod("GetRelatedCollection").MakeGenericMethod(targetEntity.GetType());
                var result = method.Invoke(sourceEntity.RelationshipManager, new object[] { end.RelationshipName, end.TargetRoleName });

                // Remove is found on the closed collection type, so it receives the target with
                // its exact entity type.
                result.GetType().GetMethod("Remove").Invoke(result, new object[] { targetEntity });
            }
            catch (Exception)
            {
                throw;
            }
        }//RemoveEnumerableEndEntity method

        /// <summary>
        /// This will add an entity to it's relationship with another entity type
        /// </summary>
        /// <param name="sourceEntity">This is the entity that will contain the end relationship</param>
        /// <param name="targetEntity">This is the entity to add to the end relationship</param>
        /// <param name="end">This is the end relationship</param>
        private static void AddEnumerableEndEntity(IEntityWithRelationships sourceEntity, IEntityWithRelationships targetEntity, IRelatedEnd end)
        {
            try
            {
                //make sure its enumerable
                if (!(end is System.Collections.IEnumerable)) { return; }

                //get the value
                Type mgr = typeof(RelationshipManager);
                MethodInfo method = mgr.GetMethod("GetRelatedCollection").MakeGenericMethod(targetEntity.GetType());
                var result = method.Invoke(sourceEntity.RelationshipManager, new object[] { end.RelationshipName, end.TargetRoleName });

                result.GetType().GetMethod("Add").Invoke(result, new object[] { targetEntity });
            }
            catch (Exception)
            {
                throw;
            }
        }//AddEnumerableEndEntity method

        #endregion//Private Methods

        #endregion//Methods
    }//EntityStateChecker class
}//Dorvolor.Server namespace
