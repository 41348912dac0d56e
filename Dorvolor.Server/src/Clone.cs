/*
 * Offers several ways to copy objects: round trips through BinaryFormatter, XmlSerializer or
 * DataContractSerializer, reflection-based property copying, and graph-aware cloning of Entity
 * Framework EntityObject instances and of the grid template data model. The entity deep clone runs
 * in three passes. FindRelatedEntities walks relationship ends to collect the graph.
 * SyncEntityProperties then creates one new entity per node and fills a shared original-to-clone
 * dictionary and a list of deferred single references, and RestoreRelationship points each
 * deferred reference at the clone of its target. The serializer-based methods report failure
 * through a false return rather than an exception, and the data model overloads rebuild columns
 * and rows from the cells that reference them.
 */
namespace Dorvolor.Server
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Xml;
    using System.Xml.Serialization;
    using Dorvolor.DataTypes.DataModel;
    using Dorvolor.DataTypes.GridInterfaces;
    using System.IO;
    using System.Text;
    using System.Collections;

    public static class Clone
    {
        /// <summary>
        /// Uses BinaryFormatter to clone an object.
        /// The whole graph of any object that is binary serializable is cloned.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="clone"></param>
        /// <returns>False if an exception is thrown during serialization or deserialization.</returns>
        public static bool BinaryClone<T>(T source, out T clone)
        {
            // Assigned before the try so the out parameter holds default(T) on every return path,
            // including failure.
            clone = default(T);
            try
            {
                var bf = new BinaryFormatter();
                var ms = new MemoryStream();
                // The whole graph reachable from source is written, so every type in it must be
                // serializable for BinaryFormatter; otherwise Serialize throws and the method
                // returns false.
                bf.Serialize(ms, source);
                // Rewinds after writing; without this Deserialize would start reading at the end
                // of the stream and fail.
                ms.Position = 0;
                clone = (T)bf.Deserialize(ms);
            }
            catch (Exception)
            {
                // The exception itself is discarded; the caller only sees false, and clone stays
                // default(T).
                return false;
            }
            return true;
        }

        /// <summary>
        /// This should be the entity deep clone. It clones an entity and only those entities,
        /// specified in the relationshipsToPreserve dictionary, related to this entity.
        ///
        /// use:
        /// 
        ///  var relationshipsToPreserve = new Dictionary<Type, List<Type>>();
        ///  relationshipsToPreserve[typeof(GridColumn)] = new List<Type> {
        ///     typeof (Office),
        ///     typeof (Orthodontist),
        ///     typeof (Orthodontist),
        ///     typeof (Orthodontist)
        ///  };
        ///         
        /// var clonedColumn = Clone.CloneEntityDeep(column, relationshipsToPreserve);
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entityToCopy"></param>
        /// <param name="relationshipsToPreserve"></param>
        /// <returns></returns>
        public static T CloneEntityDeep<T>(T entityToCopy, Dictionary<Type, List<Type>> relationshipsToPreserve) where T : EntityObject
        {
            // A null root gives null at once, before any graph walk.
            if (entityToCopy == null)
            {
                return null;
            }
            // Receives every entity reachable from the root, except through skipped ends; the root
            // itself is added first.
            List<IEntityWithRelationships> graphNodes = new List<IEntityWithRelationships>();
            FindRelatedEntities(graphNodes, entityToCopy, relationshipsToPreserve);
            // initialize a list of clones and another "helper list" of the clones, helping to reassign values.
            var clonedEntityHelperList = new List<EntityRelationshipHelper>();
            // Maps each original entity to its new copy; filled by SyncEntityProperties, then read
            // by RestoreRelationship and by the final return.
            Dictionary<EntityObject, EntityObject> clones = new Dictionary<EntityObject, EntityObject>();
            // First pass clones every node, so that the second pass can find a clone for any
            // reference target inside the graph; each node uses the preserve list registered for
            // its own runtime type, or an empty list.
            graphNodes.ForEach(delegate(IEntityWithRelationships entity)
            {
                List<Type> typeList;
                if (relationshipsToPreserve != null && relationshipsToPreserve.Keys.Contains(entity.GetType()))
                {
                    typeList = relationshipsToPreserve[entity.GetType()];
                }
                else
                {
                    typeList = new List<Type>();

                }
                SyncEntityProperties<EntityObject>(entity as EntityObject, typeList, clonedEntityHelperList, clones);
            });

            // Second pass, possible only once all clones exist. Example: original A references B,
            // and B's type is not in A's preserve list; B was collected and cloned to B', and this
            // pass sets the clone of A to reference B'.
            clonedEntityHelperList.ForEach(delegate(EntityRelationshipHelper helper)
            {
                RestoreRelationship(helper, clones);
            });

            // The root was the first node cloned, so its entry is present here.
            return (T)clones[entityToCopy];
        }

        /// <summary>
        /// This is the shallow clone, it simply copies all values besides the keys.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entityToCopy"></param>
        /// <returns></returns>
        public static T CloneEntityShallow<T>(T entityToCopy) where T : EntityObject
        {
            // Uses the runtime type, so a derived entity is cloned as the derived type even when T
            // names a base class.
            Type entityType = entityToCopy.GetType();

            T clonedEntity = (T)CreateNewEntity(entityType);

            // get a list of all the properties in the object
            PropertyInfo[] properties = entityType.GetProperties();

            // The BaseType checks exclude only properties whose type derives directly from
            // EntityObject, RelatedEnd or EntityReference, plus EntityKey. Every other readable
            // and writable property is assigned as is, so reference-type values end up shared with
            // the original.
            foreach (PropertyInfo p in properties)
            {
                // only clone the value properties, not the navigation properties or the "primary key"

                if (p.CanRead && p.CanWrite &&
                    p.PropertyType.BaseType != typeof(EntityObject) &&
                    p.PropertyType.BaseType != typeof(RelatedEnd) &&
                    p.PropertyType.BaseType != typeof(EntityReference) &&
                    p.PropertyType != typeof(EntityKey))
                {
                    p.SetValue(clonedEntity, p.GetValue(entityToCopy, null), null);
                }
            }

            // The returned entity has no EntityKey and no related entities; adding or attaching it
            // is left to the caller.
            return clonedEntity;
        }

        /// <summary>
        /// Copies public properties of the compile-time type T, not the runtime type, from source
        /// into the existing clone and returns that same instance. Indexed properties are skipped.
        /// Without cloneCollections every writable property, lists included, is assigned by
        /// reference, so both objects then share the same list.
        /// </summary>
        public static T PropertyClone<T>(this T source, T clone, bool cloneCollections = false) {
            if (clone == null) {
                return clone;
            }
            Type IListType = typeof(IList);
            // Any exception stops the copy where it happened; properties handled earlier stay
            // copied, the exception is discarded and the partly filled clone is returned.
            try {
                
                PropertyInfo[] properties = typeof(T).GetProperties();
                foreach (PropertyInfo p in properties) {
                    if (p.GetIndexParameters().Any() ) { continue; }
                    var value = p.GetValue(source, null);
                    if (p.CanWrite)
                    {
                        // A new list of the property's declared type is built with its
                        // parameterless constructor and filled with the same items, so the list is
                        // new but the items are shared.
                        if (cloneCollections && IListType.IsAssignableFrom(p.PropertyType) && value != null)
                        {
                            IList tmpList = Activator.CreateInstance(p.PropertyType) as IList;
                            IList oldList = value as IList;
                            foreach (object item in oldList)
                            {
                                tmpList.Add(item);
                            }
                            value = tmpList;
                        }
                        p.SetValue(clone, value, null);   
                    }
                    else if (cloneCollections && IListType.IsAssignableFrom(p.PropertyType) && value != null)
                    {
                        // For a list property without a setter, the clone's existing list is
                        // emptied and refilled with the source's items; if the clone's list is
                        // null, nothing is done.
                        var readOnlyValue = p.GetValue(clone, null);
                        if (readOnlyValue != null)
                        {
                            IList readOnlylist = readOnlyValue as IList;
                            IList sourceList = value as IList;
                            readOnlylist.Clear();
                            foreach (object item in sourceList)
                            {
                                readOnlylist.Add(item);
                            }
                        }
                    }
                    
                }
            } catch (Exception ex) {
                
            }
            return clone;
        }

        /// <summary>
        /// Copies the properties of the source, including those of its interfaces, to the clone
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="clone"></param>
        /// <returns></returns>
        public static T PropertyCloneDeep<T>(T source, T clone) {
            if (clone == null) {
                return clone;
            }
            // As in PropertyClone, an exception ends the copy and is discarded, leaving earlier
            // properties copied.
            try {
                // Unlike PropertyClone, the runtime types of both objects are read, so properties
                // found only on a derived class or on explicitly implemented interfaces are
                // included.
                Type sourceType = source.GetType();
                Type cloneType = clone.GetType();

                // Each descriptor name is looked up on both types, public and non-public. An
                // explicit interface property such as Ns.IShape.Area is the name C# gives the
                // private property behind an explicit implementation, so GetProperty finds it.
                foreach (PropertyDescriptor p in GetPropertiesDeep(sourceType, true)) {
                    var sourceProperty = sourceType.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    var cloneTypeProperty = cloneType.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    // A value is copied only if both types have the property and the clone's has a
                    // setter; values are assigned by reference.
                    if (cloneTypeProperty != null && sourceProperty != null && cloneTypeProperty.CanWrite) {
                        cloneTypeProperty.SetValue(clone, sourceProperty.GetValue(source, null), null);
                    }
                }
            } catch (Exception ex) {

            }
            return clone;
        }

        /// <summary>
        /// Clone object using XmlSerializer.
        /// 
        /// Cons: this cloning technique requires all properties of the object to be XML serializeable otherwise serialization fails.
        /// Pros: This is fast, easy and very much convenient.
        /// </summary>
        /// <typeparam name="T">The object to clone</typeparam>
        /// <param name="source">The original/source object/collection</param>
        /// <param name="clone">Out variable returning the cloned object</param>
        /// <returns>Returns false if serialization or deserialization fails, else true</returns>
        public static bool XmlClone<T>(T source, out T clone)
        {
            string sourceXml = string.Empty;
            clone = default(T);
            // Runs through an intermediate XML string; a failure in either step returns false with
            // clone still default(T).
            if (!XmlSerialize(source, out sourceXml)) { return false; }
            if (!XmlDeserialize(sourceXml, out clone)) { return false; }
            return true;
        }

        /// <summary>
        /// Clones using the dataContract Serializer.
        /// Should be a much better for WCF object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="clone"></param>
        /// <returns></returns>
        public static bool DataContractClone<T>(T source, out T clone) {
            string sourceXml = string.Empty;
            clone = default(T);
            // Same two-step round trip as XmlClone, but shared references and cycles survive,
            // because both helpers enable reference preservation.
            if (!DataContractSerialize(source, out sourceXml)) { return false; }
            if (!DataContractDeserialize(sourceXml, out clone)) { return false; }
            return true;
        }

        /// <summary>
        /// Data Contract deserialization/serialization
        /// Should be friendlier with WCF objects
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceXml"></param>
        /// <param name="clone"></param>
        /// <returns></returns>
        private static bool DataContractDeserialize<T>(string sourceXml, out T clone) {
            clone = default(T);
            try {
                // Constructor arguments in order: no known types, at most 0x10000 (65536) objects
                // in the graph, extension data kept, object references preserved, no surrogate. A
                // larger graph makes ReadObject throw, and the method returns false.
                var serializer = new DataContractSerializer(typeof(T), null, 0x10000, false, true, null);
                // Turns the string back into UTF-8 bytes, matching the encoding used by
                // DataContractSerialize.
                using (MemoryStream ms = new MemoryStream(UTF8Encoding.UTF8.GetBytes(sourceXml))) {
                    clone = (T)serializer.ReadObject(ms);
                }
            } catch (Exception) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Data Contract deserialization/serialization
        /// Should be friendlier with WCF objects
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="sourceXml"></param>
        /// <returns></returns>
        private static bool DataContractSerialize<T>(T source, out string sourceXml) {
            try {
                // Writing allows any graph size; with preserveObjectReferences each object is
                // written once and then referred to by id, so cyclic entity graphs can be written.
                var serializer = new DataContractSerializer(typeof(T), null, int.MaxValue, false, true, null);
                using (MemoryStream ms = new MemoryStream()) {
                    serializer.WriteObject(ms, source);
                    // GetBuffer returns the whole internal buffer, which is usually longer than
                    // the data, so only the first Position bytes are decoded. Example: 300 bytes
                    // written into a 512-byte buffer leaves Position at 300, and 300 bytes are
                    // decoded.
                    sourceXml = UTF8Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Position);
                }
            } catch (Exception) {
                // Set to an empty string on failure so the out parameter is always assigned.
                sourceXml = string.Empty;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Collects the properties of a type and of the interfaces it implements,
        /// optionally including explicitly implemented interface properties.
        /// </summary>
        /// <param name="typeToReflect"></param>
        /// <param name="includeExplicity"></param>
        /// <returns></returns>
        private static PropertyDescriptorCollection GetPropertiesDeep(Type typeToReflect, bool includeExplicity)
        {
            // Shared by every level of the recursion; duplicates are detected by descriptor name
            // through exists.
            ArrayList properties = new ArrayList();
            // Declared as null first so the anonymous method can call itself through this
            // variable.
            Action<Type> reflector = null;
            reflector = delegate(Type type)
            {
                // Linear search by Name over everything collected so far, including the
                // interface-qualified names of explicit properties.
                Predicate<string> exists = delegate(string propName)
                {
                    foreach (PropertyDescriptor existing in properties)
                    {
                        if (existing.Name == propName)
                        {
                            return true;
                        }
                    }
                    return false;
                };

                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(type))
                {
                    // For a class, adds a property unless one of the same name, or one named after
                    // this type plus the property, is already collected. Properties of an
                    // interface type are never added by this loop; the loop below handles them.
                    if (!exists(property.Name) && !type.IsInterface && !exists(type.FullName.Replace('+', '.') + "." + property.Name))
                    {
                        properties.Add(property);
                    }
                }

                // Visits each interface of the current type, then recurses into it.
                foreach (Type interfaceType in type.GetInterfaces())
                {
                    foreach (PropertyDescriptor interfaceProperty in TypeDescriptor.GetProperties(interfaceType))
                    {
                        // Explicit implementations are searched for only when the root type is not
                        // an interface and includeExplicity is set.
                        if (!typeToReflect.IsInterface && includeExplicity)
                        {
                            // FullName writes a nested type as Outer+IFoo, but C# names explicit
                            // members with dots, so Outer.IFoo is used for the lookup.
                            string interfaceName = interfaceType.FullName.Replace('+', '.');
                            // An explicit implementation compiles to non-public accessors named
                            // after the interface, such as Ns.IShape.get_Area; finding either
                            // accessor shows the property exists on this type.
                            if (type.GetMember(interfaceName + ".get_" + interfaceProperty.Name, BindingFlags.Instance | BindingFlags.NonPublic).Length > 0
                                || type.GetMember(interfaceName + ".set_" + interfaceProperty.Name, BindingFlags.Instance | BindingFlags.NonPublic).Length > 0)
                            {
                                ArrayList attributes = new ArrayList();
                                // Carries the interface property's own attributes over to the new
                                // descriptor.
                                attributes.AddRange(interfaceType.GetProperty(interfaceProperty.Name).GetCustomAttributes(false));
                                // Created on the implementing type under the qualified name, for
                                // example Ns.IShape.Area, which PropertyCloneDeep then resolves
                                // with GetProperty.
                                PropertyDescriptor explicitProperty = TypeDescriptor.CreateProperty(type,
                                    interfaceName + "." + interfaceProperty.Name,
                                    interfaceProperty.PropertyType,
                                    (Attribute[])attributes.ToArray(typeof(Attribute)));
                                properties.Add(explicitProperty);
                            }
                        }
                        // An interface property is also added under its plain name when the root
                        // type has a public property of that name and none of that name is
                        // collected yet.
                        if (!exists(interfaceProperty.Name) && typeToReflect.GetProperty(interfaceProperty.Name) != null)
                        {
                            properties.Add(interfaceProperty);
                        }
                    }
                    reflector(interfaceType);
                }
            };
            reflector(typeToReflect);
            // Order follows discovery: the type's own properties first, then those found through
            // interfaces.
            return new PropertyDescriptorCollection((PropertyDescriptor[])properties.ToArray(typeof(PropertyDescriptor)), false);
        }

        /// <summary>
        /// Clone object using the XmlDeserializer
        /// This function accepts the string (xml) representation and converts it to 
        /// c# object (output: clone) of desired type 
        /// </summary>
        /// <typeparam name="T">The object/object collection type</typeparam>
        /// <param name="sourceXml">XML dump</param>
        /// <param name="clone">Deserialized object</param>
        /// <returns>Returns false if deserialization fails</returns>
        private static bool XmlDeserialize<T>(string sourceXml, out T clone)
        {
            clone = default(T);
            try
            {
                UTF8Encoding encoding = new UTF8Encoding();
                // The XML text is turned back into UTF-8 bytes for the serializer to read.
                MemoryStream ms = new MemoryStream(encoding.GetBytes(sourceXml));
                // Reads back as the declared type T.
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                clone = (T)serializer.Deserialize(ms);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clone object using the XmlSerializer
        /// This function converts the object to XML string representation and stores to sourceXml
        /// </summary>
        /// <typeparam name="T">The object/object collection type</typeparam>
        /// <param name="source">The original/source object</param>
        /// <param name="sourceXml">An out parameter getting the serialized Xml dump</param>
        /// <returns>Returns false if serialization fails</returns>
        private static bool XmlSerialize<T>(T source, out string sourceXml)
        {
            sourceXml = string.Empty;
            try
            {
                MemoryStream ms = new MemoryStream();
                // Serializes as the runtime type of source; a null source throws here and the
                // method returns false.
                XmlSerializer serializer = new XmlSerializer(source.GetType());
                serializer.Serialize(ms, source);
                UTF8Encoding encoding = new UTF8Encoding();
                // ToArray copies only the written bytes, so no unused buffer space reaches the
                // string.
                sourceXml = encoding.GetString(ms.ToArray());
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Entity Framework overload: clones a GridTemplate and its reachable graph. For every
        /// GridColumn, ends whose role name or property type matches Office or Orthodontist are
        /// preserved: they are not walked, and each cloned column keeps referring to the original
        /// related object.
        /// </summary>
        public static Dorvolor.DataTypes.Entities.GridTemplate CloneGridTemplate(Dorvolor.DataTypes.Entities.GridTemplate templateToClone)
        {
            var relationshipsToPreserve = new Dictionary<Type, List<Type>>();
            relationshipsToPreserve[typeof(Dorvolor.DataTypes.Entities.GridColumn)] = new List<Type> {
                typeof (Dorvolor.DataTypes.Entities.Office),
                typeof (Dorvolor.DataTypes.Entities.Orthodontist),
                typeof (Dorvolor.DataTypes.Entities.Orthodontist),
                typeof (Dorvolor.DataTypes.Entities.Orthodontist)
            };

            return CloneEntityDeep<Dorvolor.DataTypes.Entities.GridTemplate>(templateToClone, relationshipsToPreserve);
        }

        /// <summary>
        /// Handles single-valued references only. It reads the related entity from the original
        /// through the recorded property name and assigns that entity's clone to the cloned entity.
        /// If the target has no clone, the cloned property keeps its constructed value; helpers
        /// marked as collections change nothing.
        /// </summary>
        private static void RestoreRelationship(EntityRelationshipHelper helper,
            Dictionary<EntityObject, EntityObject> clones)
        {
            PropertyInfo property = helper.OriginalEntity.GetType().GetProperty(helper.RelationshipName);

            if (!helper.IsEntityCollection)
            {
                var val = property.GetValue(helper.OriginalEntity, null) as EntityObject;

                if (val == null || !clones.Keys.Contains(val))
                {
                    return;
                }
                var clonedValue = clones[val];
                property.SetValue(helper.ClonedEntity, clonedValue, null);
            }

        }

        /// <summary>
        /// Creates the clone of one graph node and registers it, then sorts each readable and
        /// writable property into one of four cases: direct entity references, collection ends,
        /// other EntityReference or EntityKey properties (skipped), and everything else (copied as
        /// is).
        /// </summary>
        private static void SyncEntityProperties<T>(T entityToCopy,
            List<Type> endsToPreserve,
            List<EntityRelationshipHelper> clonedEntityHelperList,
            Dictionary<EntityObject, EntityObject> clones)
            where T : EntityObject
        {
            Type entityType = entityToCopy.GetType();
            T clonedEntity = (T)CreateNewEntity(entityType);
            // get a list of all the properties in the object
            PropertyInfo[] properties = entityType.GetProperties();

            // Registering before the loop lets the later RestoreRelationship pass find this clone
            // from any entity that refers to it.
            clones[entityToCopy] = clonedEntity;
            foreach (PropertyInfo property in properties)
            {
                // only clone the value and navigation properties, not the "primary key"
                if (property.CanRead && property.CanWrite)
                {
                    // Only properties whose type derives directly from EntityObject count as
                    // single references here.
                    if (property.PropertyType.BaseType == typeof(EntityObject))
                    {
                        object val = property.GetValue(entityToCopy, null);

                        // Preserved reference: the clone points at the same related object as the
                        // original.
                        if (endsToPreserve.Contains(property.PropertyType))
                        {
                            // This happens when we explicitly want to keep the same
                            // values when cloning.
                            property.SetValue(clonedEntity, val, null);
                        }
                        else if (val != null)
                        {
                            // store that we need to clone this relationship
                            var restoreMe = new EntityRelationshipHelper();
                            // Deferred, because the target may not be cloned yet; only the
                            // property name and both entities are recorded. A null reference needs
                            // no work.
                            restoreMe.ClonedEntity = clonedEntity;
                            restoreMe.OriginalEntity = entityToCopy;
                            restoreMe.IsEntityCollection = false;
                            restoreMe.RelationshipName = property.Name;

                            clonedEntityHelperList.Add(restoreMe);
                        }
                    }
                    else if (property.PropertyType.BaseType == typeof(RelatedEnd))
                    {
                        // EntityCollection ends: the role name at the other end is matched against
                        // the Name of each preserved type.
                        var val = property.GetValue(entityToCopy, null);
                        var end = val as RelatedEnd;
                        string targetName = end.TargetRoleName;

                        // Example: with the list {Office, Orthodontist}, an end whose
                        // TargetRoleName is Office matches and its members are added to the clone;
                        // a collection with no match stays empty on the clone.
                        Type matchingType = endsToPreserve.Find(entityType1 => entityType1.Name == targetName);

                        if (matchingType != null)
                        {
                            // add the related entities of the original to the clone
                            object original = property.GetValue(entityToCopy, null);
                            object clone = property.GetValue(clonedEntity, null);
                            // The collection type's own Add is invoked by reflection because the
                            // element type is known only at run time.
                            MethodInfo method = property.PropertyType.GetMethod("Add");
                            // Snapshots the original's members before any Add runs, so the loop
                            // works over a fixed list.
                            List<IEntityWithRelationships> entityObjects =
                                new List<IEntityWithRelationships>((original as IEnumerable).Cast<IEntityWithRelationships>());
                            for (int i = 0; i < entityObjects.Count; i++)
                            {
                                IEntityWithRelationships item = entityObjects[i];
                                 method.Invoke(clone, new object[] {item});
                            }
                        }
                    }
                    else if (property.PropertyType.BaseType != typeof(EntityReference)
                             && property.PropertyType != typeof(EntityKey))
                    {
                        // Remaining properties are assigned directly; reference-type values are
                        // shared with the original.
                        property.SetValue(clonedEntity,
                                          property.GetValue(entityToCopy, null),
                                          null);
                    }
                }
            }
        }

        /// <summary>
        /// Responsible for getting the graph of related entities
        /// </summary>
        /// <param name="searchedEntities"></param>
        /// <param name="entity"></param>
        /// <param name="relationshipsToSkip"></param>
        private static void FindRelatedEntities(List<IEntityWithRelationships> searchedEntities,
            IEntityWithRelationships entity,
            Dictionary<Type, List<Type>> relationshipsToSkip)
        {
            // Added before its ends are examined, so a cycle back to this entity stops at the
            // Contains checks below.
            searchedEntities.Add(entity);
            List<Type> endsToSkip;

            // Ends are skipped according to the list registered for this entity's own runtime
            // type.
            if (relationshipsToSkip != null && relationshipsToSkip.Keys.Contains(entity.GetType()))
            {
                endsToSkip = relationshipsToSkip[entity.GetType()];
            }
            else
            {
                endsToSkip = new List<Type>();
            }
            IEnumerable<IRelatedEnd> ends = entity.RelationshipManager.GetAllRelatedEnds();

            foreach (IRelatedEnd end in ends)
            {
                // An end is skipped when a listed type's Name equals its TargetRoleName.
                if (endsToSkip.Find(entityType => entityType.Name == end.TargetRoleName) != null)
                {
                    continue;
                }
                // Collection ends are enumerated, and each member not yet seen is walked
                // depth-first.
                if (end is IEnumerable)
                {
                    foreach (object subEntity in end)
                    {
                        if (!searchedEntities.Contains(subEntity as IEntityWithRelationships))
                        {
                            FindRelatedEntities(searchedEntities,
                                                subEntity as IEntityWithRelationships,
                                                relationshipsToSkip);
                        }
                    }
                    continue;
                }
                if (end is EntityReference)
                {
                    // EntityReference<T> exposes its target through the generic Value property,
                    // read by reflection because T is unknown here.
                    PropertyInfo property = end.GetType().GetProperty("Value");
                    var relatedEntityObject = (IEntityWithRelationships)property.GetValue(end, null);
                    if (relatedEntityObject == null || !(relatedEntityObject is EntityObject))
                    {
                        // An empty or non-EntityObject reference is skipped, and the remaining
                        // ends of this entity are still searched.
                        continue;
                    }

                    if (!searchedEntities.Contains(relatedEntityObject))
                    {
                        FindRelatedEntities(searchedEntities, relatedEntityObject, relationshipsToSkip);
                    }
                }
            }
        }

        /// <summary>
        /// Requires a public parameterless constructor on the entity type; otherwise Activator
        /// throws.
        /// </summary>
        private static object CreateNewEntity(Type entityType)
        {
            return Activator.CreateInstance(entityType);
        }

        /// <summary>
        /// Clones the grid template together with the columns, rows and empty cells
        /// referenced by its empty cells.
        /// </summary>
        /// <param name="gridTemplate">Grid Template to Clone</param>
        /// <returns></returns>
        public static Dorvolor.DataTypes.DataModel.GridTemplate CloneGridTemplate(Dorvolor.DataTypes.DataModel.GridTemplate gridTemplate) {
            if (gridTemplate == null) { return null; }
            // Only the template's own properties are copied here; its navigation collections are
            // filled below.
            var gridTemplateClone = new GridTemplate();
            CloneDataModelProperties(gridTemplate, gridTemplateClone);
            // Keyed by the original column and row, so each is cloned once however many empty
            // cells refer to it. Example: cells at (c1,r1), (c1,r2) and (c2,r1) produce two column
            // clones, two row clones and three cell clones.
            var columnCloneCache = new Dictionary<GridColumn, GridColumn>();
            var rowCloneCache = new Dictionary<GridRow, GridRow>();
            // Only columns and rows referenced by at least one empty cell appear in the clone.
            foreach (var gridEmptyCell in gridTemplate.GridEmptyCells) {
                GridColumn cloneColumn = null;
                GridRow cloneRow = null;
                if (columnCloneCache.ContainsKey(gridEmptyCell.GridColumn)) {
                    cloneColumn = columnCloneCache[gridEmptyCell.GridColumn];
                } else {
                    cloneColumn = new GridColumn();
                    columnCloneCache[gridEmptyCell.GridColumn] = cloneColumn;
                    CloneDataModelProperties(gridEmptyCell.GridColumn, cloneColumn);
                    gridTemplateClone.GridColumns.Add(cloneColumn);
                }
                if (rowCloneCache.ContainsKey(gridEmptyCell.GridRow)) {
                    cloneRow = rowCloneCache[gridEmptyCell.GridRow];
                } else {
                    cloneRow = new GridRow();
                    rowCloneCache[gridEmptyCell.GridRow] = cloneRow;
                    CloneDataModelProperties(gridEmptyCell.GridRow, cloneRow);
                    gridTemplateClone.GridRows.Add(cloneRow);
                }

                // Each cloned cell is linked to the cloned row, column and template by assigning
                // its references; it is not added to a collection directly here.
                GridEmptyCell emptyCellClone = new GridEmptyCell();
                CloneDataModelProperties(gridEmptyCell, emptyCellClone);
                emptyCellClone.GridRow = cloneRow;
                emptyCellClone.GridColumn = cloneColumn;
                emptyCellClone.GridTemplate = gridTemplateClone;
            }
            return gridTemplateClone;
        }

        /// <summary>
        /// Same procedure for an applied template, driven by GridCells and filling
        /// AppliedGridColumns and AppliedGridRows.
        /// </summary>
        public static Dorvolor.DataTypes.DataModel.GridTemplateApplied CloneGridTemplate(Dorvolor.DataTypes.DataModel.GridTemplateApplied gridTemplate) {
            if (gridTemplate == null) { return null; }
            var appliedGridTemplateClone = new GridTemplateApplied();
            CloneDataModelProperties(gridTemplate, appliedGridTemplateClone);
            var columnCloneCache = new Dictionary<GridColumnApplied, GridColumnApplied>();
            var rowCloneCache = new Dictionary<GridRowApplied, GridRowApplied>();
            foreach (var gridCell in gridTemplate.GridCells) {
                GridColumnApplied cloneColumn = null;
                GridRowApplied cloneRow = null;
                if (columnCloneCache.ContainsKey(gridCell.GridColumnApplied)) {
                    cloneColumn = columnCloneCache[gridCell.GridColumnApplied];
                } else {
                    cloneColumn = new GridColumnApplied();
                    columnCloneCache[gridCell.GridColumnApplied] = cloneColumn;
                    CloneDataModelProperties(gridCell.GridColumnApplied, cloneColumn);
                    appliedGridTemplateClone.AppliedGridColumns.Add(cloneColumn);
                }
                if (rowCloneCache.ContainsKey(gridCell.GridRowApplied)) {
                    cloneRow = rowCloneCache[gridCell.GridRowApplied];
                } else {
                    cloneRow = new GridRowApplied();
                    rowCloneCache[gridCell.GridRowApplied] = cloneRow;
                    CloneDataModelProperties(gridCell.GridRowApplied, cloneRow);
                    appliedGridTemplateClone.AppliedGridRows.Add(cloneRow);
                }

                GridCell emptyCellClone = new GridCell();
                CloneDataModelProperties(gridCell, emptyCellClone);
                emptyCellClone.GridRowApplied = cloneRow;
                emptyCellClone.GridColumnApplied = cloneColumn;
                emptyCellClone.GridTemplateApplied = appliedGridTemplateClone;
            }
            return appliedGridTemplateClone;
        }

        /// <summary>
        /// Handles just the DataModel-specific object model properties.  Skips over ID only.
        /// </summary>
        /// <typeparam name="T">DataModel Specific Entity</typeparam>
        /// <param name="source">Original Object, property values are read from this.</param>
        /// <param name="clone">Cloned Object, property values are copied to this.</param>
        private static void CloneDataModelProperties<T>(T source, T clone)
            where T : IObjectWithChangeTracker {
            // Uses the compile-time type T; Id and ChangeTracker are skipped, so the clone keeps
            // its own identity and tracker.
            PropertyInfo[] properties = typeof(T).GetProperties();
            foreach (var p in properties) {
                if (p.Name == "Id" || p.Name == "ChangeTracker") { continue; }
                // Skips navigation properties: references to other tracked objects, and any
                // property whose type name contains TrackableCollection. Every other readable and
                // writable property is assigned as is.
                if (p.CanWrite && p.CanRead && !typeof(IObjectWithChangeTracker).IsAssignableFrom(p.PropertyType) && !p.PropertyType.Name.Contains("TrackableCollection")) {
                    p.SetValue(clone, p.GetValue(source, null), null);
                }
            }
        }

        /// <summary>
        /// Dispatches on the runtime type to the matching CloneGridTemplate overload; any other
        /// type, or null, gives null.
        /// </summary>
        public static IGridTemplateBase CloneGridTemplateBase(IGridTemplateBase GridTemplate) {
            if (GridTemplate is Dorvolor.DataTypes.DataModel.GridTemplate) {
                return CloneGridTemplate(GridTemplate as Dorvolor.DataTypes.DataModel.GridTemplate);
            } else if (GridTemplate is GridTemplateApplied) {
                return CloneGridTemplate(GridTemplate as GridTemplateApplied);
            }
            return null;
        }
    }

    #region "Helper Classes"

    /// <summary>
    /// exclusively for use by the above Clone object
    /// </summary>
    class EntityRelationshipHelper
    {
        /// <summary>
        /// Name of the navigation property on OriginalEntity whose value RestoreRelationship
        /// redirects to a clone.
        /// </summary>
        public string RelationshipName { get; set; }
        /// <summary>
        /// SyncEntityProperties sets this to false; RestoreRelationship acts only when it is false.
        /// </summary>
        public bool IsEntityCollection { get; set; }

        /// <summary>
        /// The entity whose property value is read, and the clone that receives that value's
        /// counterpart.
        /// </summary>
        public EntityObject OriginalEntity { get; set; }
        public EntityObject ClonedEntity { get; set; }
    }

    #endregion
}
