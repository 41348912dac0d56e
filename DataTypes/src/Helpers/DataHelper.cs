/*
 * Maps classes marked with TableMapping, FieldMapping, PrimaryKey, ForeignKey and OneToMany
 * attributes onto SQL Server tables through reflection. It also works out which rows or items were
 * added, changed or removed between an old and a new snapshot by matching primary keys. A read
 * builds one SELECT per type, pulls in the fields of properties whose types carry their own
 * TableMapping through LEFT OUTER JOINs, and turns each reader row into an object, nested objects
 * included; it then runs one more query per OneToMany property to fill the child lists. A save
 * runs the insert, update and delete passes in that order over one SqlCommand, and each pass
 * recurses into OneToMany children by invoking itself generically for the child type. The aliases
 * GatherTablesAndFields gives to repeated field names are read back by CreateObject with the same
 * numbering, so both must walk properties in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Reflection;
using System.Data;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.Helpers
{
    /// <summary>
    /// Holds no fields; each public method that takes a connection string creates its own
    /// SqlCommand and SqlConnection, and the private passes share the one they are handed.
    /// </summary>
    public static class DataHelper
    {
        // uses the table's PrimaryKey to find rows that no longer exist in the new table
        public static List<DataRow> GetDeletedRows(DataTable newTable, DataTable oldTable)
        {
            // Walks every old row, builds its key from the old table's PrimaryKey columns in
            // order, and looks that key up in the new table. Rows with no match are returned as
            // they stand in the old table. For the lookup to line up, the new table needs its own
            // primary key with the same number of columns in the same order.
            List<DataRow> deletedRows = new List<DataRow>();

            // A null old table means nothing existed before, so nothing can have been deleted;
            // because this check comes first, a keyless table is not rejected in that case.
            if (oldTable == null) return deletedRows;

            DataColumn[] pks = oldTable.PrimaryKey;
            object[] keyValues;
            int index;

            if (pks == null || pks.Length == 0) throw new Exception("DataTable requires PrimaryKey.");

            foreach (DataRow oldRow in oldTable.Rows)
            {
                // A fresh array is built per row because Find takes key values by position; e.g.
                // keys (OrderId, LineNo) on a row holding 7 and 2 give Find([7, 2]).
                keyValues = new object[pks.Length];
                index = 0;
                foreach (DataColumn pk in pks)
                {
                    keyValues[index] = oldRow[pk];
                    index++;
                }

                DataRow newRow = newTable.Rows.Find(keyValues);
                if (newRow == null)
                {
                    // not found, so must be deleted
                    deletedRows.Add(oldRow);
                }
            }

            return deletedRows;
        }

        // uses the table's PrimaryKey to find rows, and inequality to determin updates
        public static List<DataRow> GetUpdatedRows(DataTable newTable, DataTable oldTable)
        {
            List<DataRow> updatedRows = new List<DataRow>();
            
            // Without an old table there is nothing to compare, so nothing counts as updated.
            if (oldTable == null) return updatedRows;

            DataColumn[] pks = oldTable.PrimaryKey;
            object[] keyValues;
            int index;

            if (pks == null || pks.Length == 0) throw new Exception("DataTable requires PrimaryKey.");

            foreach (DataRow oldRow in oldTable.Rows)
            {
                keyValues = new object[pks.Length];
                index = 0;
                foreach (DataColumn pk in pks)
                {
                    keyValues[index] = oldRow[pk];
                    index++;
                }

                // Rows missing from the new table are left to GetDeletedRows; only rows present in
                // both tables are compared.
                DataRow newRow = newTable.Rows.Find(keyValues);
                if (newRow != null)
                {
                    // row exists ... compare
                    if (!oldRow.ItemArray.SequenceEqual(newRow.ItemArray))
                    {
                        // SequenceEqual compares the two ItemArrays column by column with
                        // object.Equals, so boxed 5 equals boxed 5, and both tables need the same
                        // column order. E.g. old {1, "a"} and new {1, "b"} differ in the second
                        // column, and the new row, not the old one, is returned.
                        updatedRows.Add(newRow);
                    }
                }
            }

            return updatedRows;
        }

        // uses the table's PrimaryKey to find rows
        public static List<DataRow> GetAddedRows(DataTable newTable, DataTable oldTable)
        {
            List<DataRow> addedRows = new List<DataRow>();

            // With no old table every new row counts as added; if the new table is null too, the
            // result is an empty list.
            if (oldTable == null) return newTable == null ? addedRows : newTable.Rows.Cast<DataRow>().ToList();

            // Unlike the deleted and updated checks, the key columns here come from the new table,
            // and the old table is searched with Find, so the old table needs a matching primary
            // key.
            DataColumn[] pks = newTable.PrimaryKey;
            object[] keyValues;
            int index;

            if (pks == null || pks.Length == 0) throw new Exception("DataTable requires PrimaryKey.");

            foreach (DataRow newRow in newTable.Rows)
            {
                keyValues = new object[pks.Length];
                index = 0;
                foreach (DataColumn pk in pks)
                {
                    keyValues[index] = newRow[pk];
                    index++;
                }

                DataRow oldRow = oldTable.Rows.Find(keyValues);
                if (oldRow == null)
                {
                    // not found, so must be new
                    addedRows.Add(newRow);
                }
            }

            return addedRows;
        }

        /// <summary>
        /// Matches old items to new ones on every property carrying PrimaryKey and returns the old
        /// items that have no match. The key check runs before the null check, so a type without
        /// PrimaryKey throws even when the lists are null. A null new list makes every old item
        /// deleted, because GetMatchingItem finds nothing in it.
        /// </summary>
        public static List<T> GetDeletedItems<T>(List<T> newItems, List<T> oldItems)
        {
            List<T> deletedItems = new List<T>();

            List<PropertyInfo> primaryKeyProperties = GetPropertiesWithAttribute(typeof(T), typeof(PrimaryKey));
            if (primaryKeyProperties.Count == 0) throw new Exception(typeof(T).Name + " requires PrimaryKey attribute on a property.");

            if (oldItems == null) return deletedItems;

            foreach (T oldItem in oldItems)
            {
                // compare primary keys
                T newItem = GetMatchingItem<T>(oldItem, newItems, primaryKeyProperties);
                // GetMatchingItem returns default(T) when nothing matches, which is null for class
                // types.
                if (newItem == null)
                {
                    // if no new item exists, must be deleted
                    deletedItems.Add(oldItem);
                }
            }

            return deletedItems;
        }

        /// <summary>
        /// Pairs items by primary key and treats a pair as updated when oldItem.Equals(newItem) is
        /// false. A type that does not override Equals compares by reference, so every paired item
        /// that is a separate instance is returned. The new item of each pair is returned, and
        /// items present on only one side are ignored.
        /// </summary>
        public static List<T> GetUpdatedItems<T>(List<T> newItems, List<T> oldItems)
        {
            List<T> updatedItems = new List<T>();

            List<PropertyInfo> primaryKeyProperties = GetPropertiesWithAttribute(typeof(T), typeof(PrimaryKey));
            if (primaryKeyProperties.Count == 0) throw new Exception(typeof(T).Name + " requires PrimaryKey attribute on a property.");

            if (oldItems == null) return updatedItems;

            foreach (T oldItem in oldItems)
            {
                // compare primary keys
                T newItem = GetMatchingItem<T>(oldItem, newItems, primaryKeyProperties);
                if (newItem != null)
                {
                    // if exists, compare item
                    if (!oldItem.Equals(newItem))
                    {
                        // item has changed
                        updatedItems.Add(newItem);
                    }
                }
            }

            return updatedItems;
        }

        /// <summary>
        /// Compares just one property by wrapping it in a list for the list overload.
        /// </summary>
        public static List<T> GetUpdatedItems<T>(List<T> newItems, List<T> oldItems, PropertyInfo comparisonProperty)
        {
            List<PropertyInfo> comparisonProperties = new List<PropertyInfo>();
            comparisonProperties.Add(comparisonProperty);
            return GetUpdatedItems(newItems, oldItems, comparisonProperties);
        }

        /// <summary>
        /// Like the Equals-based overload, but a pair counts as changed as soon as any listed
        /// property differs, and all other properties are ignored; an empty property list therefore
        /// returns nothing.
        /// </summary>
        public static List<T> GetUpdatedItems<T>(List<T> newItems, List<T> oldItems, List<PropertyInfo> comparisonProperties)
        {
            List<T> updatedItems = new List<T>();

            List<PropertyInfo> primaryKeyProperties = GetPropertiesWithAttribute(typeof(T), typeof(PrimaryKey));
            if (primaryKeyProperties.Count == 0) throw new Exception(typeof(T).Name + " requires PrimaryKey attribute on a property.");

            if (oldItems == null) return updatedItems;

            foreach (T oldItem in oldItems)
            {
                // compare primary keys
                T newItem = GetMatchingItem<T>(oldItem, newItems, primaryKeyProperties);
                if (newItem != null)
                {
                    // item exists, compare only the supplied properties
                    bool isChanged = false;

                    foreach (PropertyInfo property in comparisonProperties)
                    {
                        object oldValue = property.GetValue(oldItem, null);
                        object newValue = property.GetValue(newItem, null);

                        // Null-safe comparison: null against null is equal, null against a value
                        // is a change, and otherwise the old value's Equals decides. E.g. old
                        // Total 10 and new Total 12 marks the item as changed and stops checking
                        // further properties.
                        if (oldValue == null ? newValue != null : !oldValue.Equals(newValue))
                        {
                            isChanged = true;
                            break;
                        }
                    }

                    if (isChanged)
                    {
                        // item has changed
                        updatedItems.Add(newItem);
                    }
                }
            }

            return updatedItems;
        }

        public static List<T> GetAddedItems<T>(List<T> newItems, List<T> oldItems)
        {
            List<T> addedItems = new List<T>();

            List<PropertyInfo> primaryKeyProperties = GetPropertiesWithAttribute(typeof(T), typeof(PrimaryKey));
            if (primaryKeyProperties.Count == 0) throw new Exception(typeof(T).Name + " requires PrimaryKey attribute on a property.");

            // A null new list adds nothing; a null old list makes every new item added, since
            // GetMatchingItem returns default(T) for a null search list.
            if (newItems == null) return addedItems;

            foreach (T newItem in newItems)
            {
                // compare primary keys
                T oldItem = GetMatchingItem<T>(newItem, oldItems, primaryKeyProperties);
                if (oldItem == null)
                {
                    // if no old item exists, must be new
                    addedItems.Add(newItem);
                }
            }

            return addedItems;
        }

        /// <summary>
        /// Linear search that returns the first item in searchList whose every key property equals
        /// the item's; two nulls count as equal. With composite keys (Id=3, Line=1), an entry
        /// holding Id=3, Line=2 fails on the second property and the loop moves on. Each diff
        /// therefore costs about old count times new count key comparisons.
        /// </summary>
        private static T GetMatchingItem<T>(T item, List<T> searchList, List<PropertyInfo> primaryKeyProperties)
        {
            if (searchList == null) return default(T);

            foreach (T searchObject in searchList)
            {
                bool isMatch = true;

                foreach (PropertyInfo property in primaryKeyProperties)
                {
                    object val1 = property.GetValue(item, null);
                    object val2 = property.GetValue(searchObject, null);
                    if (val1 == null ? val2 != null : !val1.Equals(val2))
                    {
                        isMatch = false;
                        break;
                    }
                }

                if (isMatch)
                {
                    return searchObject;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Single-key form used by SaveChildren, which matches parents only on their first key
        /// property.
        /// </summary>
        private static T GetMatchingItem<T>(T item, List<T> searchList, PropertyInfo primaryKeyProperty)
        {
            List<PropertyInfo> primaryKeyProperties = new List<PropertyInfo>();
            primaryKeyProperties.Add(primaryKeyProperty);
            return GetMatchingItem<T>(item, searchList, primaryKeyProperties);
        }

        /// <summary>
        /// Reads without a filter and returns the first object, or default(T) when the query
        /// returns no rows.
        /// </summary>
        public static T GetDataItem<T>(string sqlConnectionString, int sqlTimeout)
        {
            return GetDataItem<T>(sqlConnectionString, sqlTimeout, null);
        }

        /// <summary>
        /// The query has no row limit, so every matching row, with its children, is loaded before
        /// the first one is taken.
        /// </summary>
        public static T GetDataItem<T>(string sqlConnectionString, int sqlTimeout, string filterExpression)
        {
            List<T> returnItems = GetData<T>(sqlConnectionString, sqlTimeout, filterExpression);
            if (returnItems != null && returnItems.Count > 0)
            {
                return returnItems[0];
            }

            return default(T);
        }

        /// <summary>
        /// Unfiltered read; the child lists are loaded unfiltered as well.
        /// </summary>
        public static List<T> GetData<T>(string sqlConnectionString, int sqlTimeout)
        {
            return GetData<T>(sqlConnectionString, sqlTimeout, null);
        }

        /// <summary>
        /// Builds and runs a SELECT for T, then fills the OneToMany lists. childFilters maps a
        /// OneToMany PropertyInfo to the WHERE text for that child query, and it is passed down so
        /// nested levels can look up their own properties. E.g. Orders with a ForeignKey Customer
        /// yields SELECT Orders.Id, Orders.CustomerId, Customers.Id AS Id2 FROM Orders LEFT OUTER
        /// JOIN Customers ON Customers.Id = Orders.CustomerId.
        /// </summary>
        public static List<T> GetData<T>(string sqlConnectionString, int sqlTimeout, string filterExpression, Dictionary<PropertyInfo, string> childFilters)
        {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandTimeout = sqlTimeout;
            sqlCommand.Connection = new SqlConnection(sqlConnectionString);

            TableMapping tableMapping = GetTableMapping(typeof(T));
            // T must carry TableMapping; its TableName is the FROM table and the prefix of every
            // top-level column.
            if (tableMapping == null) throw new Exception(typeof(T).Name + " requires TableMapping attribute.");

            string commandText = "SELECT ";

            List<string> joins = new List<string>();
            // The FROM clause is the first entry of joins, so the JOIN clauses added later follow
            // it in order.
            joins.Add(" FROM " + tableMapping.TableName);
            List<string> fullFieldNames = new List<string>();
            List<string> fieldNames = new List<string>();

            // One recursive walk fills the column list, the FROM and JOIN clauses, and the alias
            // bookkeeping.
            GatherTablesAndFields(typeof(T), tableMapping, joins, fullFieldNames, fieldNames, null);

            foreach (string fullFieldName in fullFieldNames)
            {
                commandText += fullFieldName + ", ";
            }
            // Drops the trailing comma and space left by the loop.
            commandText = commandText.Substring(0, commandText.Length - 2);

            foreach (string join in joins)
            {
                commandText += join;
            }

            // The filter text is appended verbatim after WHERE, so it must use the table names and
            // aliases of the generated query, e.g. Customers2.Name for a second join to the same
            // table.
            if (filterExpression != null && filterExpression != "")
            {
                commandText += " WHERE " + filterExpression;
            }

            sqlCommand.CommandText = commandText;

            List<T> returnData = new List<T>();
            try
            {
                sqlCommand.Connection.Open();

                SqlDataReader reader = sqlCommand.ExecuteReader();
                while (reader.Read())
                {
                    // Each row is mapped with its own alias list, so the Id2/Id3 numbering
                    // restarts per row.
                    returnData.Add(CreateObject<T>(reader));
                }

                reader.Close();
                sqlCommand.Connection.Close();
            }
            catch (Exception)
            {
                throw;
            }

            // Children are fetched after the reader and connection are closed, using separate
            // queries and connections.
            GatherChildren<T>(returnData, sqlConnectionString, sqlTimeout, childFilters);

            return returnData;
        }

        /// <summary>
        /// Builds the query the same way as the overload with childFilters, except that the
        /// connection is opened outside the try and the child queries run inside it. Child lists
        /// are loaded with no filters.
        /// </summary>
        public static List<T> GetData<T>(string sqlConnectionString, int sqlTimeout, string filterExpression)
        {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandTimeout = sqlTimeout;
            sqlCommand.Connection = new SqlConnection(sqlConnectionString);

            TableMapping tableMapping = GetTableMapping(typeof(T));
            if (tableMapping == null) throw new Exception(typeof(T).Name + " requires TableMapping attribute.");

            string commandText = "SELECT ";

            List<string> joins = new List<string>();
            joins.Add(" FROM " + tableMapping.TableName);
            List<string> fullFieldNames = new List<string>();
            List<string> fieldNames = new List<string>();

            GatherTablesAndFields(typeof(T), tableMapping, joins, fullFieldNames, fieldNames, null);

            foreach (string fullFieldName in fullFieldNames)
            {
                commandText += fullFieldName + ", ";
            }
            commandText = commandText.Substring(0, commandText.Length - 2);

            foreach (string join in joins)
            {
                commandText += join;
            }

            if (filterExpression != null && filterExpression != "")
            {
                commandText += " WHERE " + filterExpression;
            }

            sqlCommand.CommandText = commandText;

            List<T> returnData = new List<T>();
            sqlCommand.Connection.Open();
            try
            {
                SqlDataReader reader = sqlCommand.ExecuteReader();
                while (reader.Read())
                {
                    returnData.Add(CreateObject<T>(reader));
                }

                reader.Close();
                sqlCommand.Connection.Close();

                // Passing null here means no child query at any depth gets a filter.
                GatherChildren<T>(returnData, sqlConnectionString, sqlTimeout, null);
            }
            catch (Exception)
            {
                throw;
            }

            return returnData;
        }

        /// <summary>
        /// For each OneToMany property of T, loads all children of the element type in one query
        /// and hands them to SetChildren. That call goes through reflection because the child type
        /// is only known at run time. Only the first PrimaryKey property of T is used, so parents
        /// are matched to children on a single key.
        /// </summary>
        private static void GatherChildren<T>(List<T> parentItems, string sqlConnectionString, int sqlTimeout, Dictionary<PropertyInfo, string> childFilters)
        {
            PropertyInfo primaryKeyProperty = GetPropertyWithAttribute(typeof(T), typeof(PrimaryKey));
            if (primaryKeyProperty == null) throw new Exception(typeof(T).Name + " requires PrimaryKey attribute on a property.");

            foreach (PropertyInfo childProperty in typeof(T).GetProperties())
            {
                object[] attributes = childProperty.GetCustomAttributes(typeof(OneToMany), true);
                if (attributes.Length > 0)
                {
                    // OneToMany.ChildParentProperty names the property on the child type that
                    // holds its parent object.
                    OneToMany oneToMany = attributes[0] as OneToMany;

                    Type[] genericTypes = childProperty.PropertyType.GetGenericArguments();
                    if (genericTypes != null)
                    {
                        Type propertyType = childProperty.PropertyType;
                        // The element type is the first generic argument, e.g. Line for a
                        // List<Line> property.
                        Type childType = genericTypes[0];

                        PropertyInfo childParentProperty = childType.GetProperty(oneToMany.ChildParentProperty);
                        if (childParentProperty == null) throw new Exception(typeof(T).Name + "." + childProperty.Name + " requires valid ParentPropertyName.");

                        string filterExpression = null;
                        // Filters are looked up by the exact PropertyInfo of the child collection,
                        // so callers must pass the PropertyInfo obtained from T.
                        if (childFilters != null && childFilters.ContainsKey(childProperty))
                        {
                            filterExpression = childFilters[childProperty];
                        }

                        // SetChildren is private and static; MakeGenericMethod closes it over the
                        // child type before Invoke.
                        MethodInfo functionRunner = typeof(DataHelper).GetMethod("SetChildren", BindingFlags.Static | BindingFlags.NonPublic);
                        MethodInfo genericRunner = functionRunner.MakeGenericMethod(new Type[] { childType });
                        object[] parameters = new object[] { 
                            parentItems, childProperty, primaryKeyProperty, childParentProperty, 
                            sqlConnectionString, sqlTimeout, filterExpression, childFilters };
                        genericRunner.Invoke(null, parameters);
                    }
                }
            }
        }

        /// <summary>
        /// Loads every child row matching filterExpression once, which also loads their own
        /// children. It then gives each parent a new list of the children whose parent object's key
        /// equals the parent's key. E.g. parents 1 and 2 with children whose parent keys are 1, 1
        /// and 2 end up with lists of two and one, and a parent with no children still gets an
        /// empty list. The filter applies to the whole child query, not per parent.
        /// </summary>
        private static void SetChildren<T>(IEnumerable<object> parentItems, PropertyInfo childProperty,
            PropertyInfo primaryKeyProperty, PropertyInfo childParentProperty, string sqlConnectionString, int sqlTimeout, string filterExpression,
            Dictionary<PropertyInfo, string> childFilters)
        {
            List<T> childItems = GetData<T>(sqlConnectionString, sqlTimeout, filterExpression, childFilters);

            foreach (object parentItem in parentItems)
            {
                object primaryKeyValue = primaryKeyProperty.GetValue(parentItem, null);
                List<T> items = new List<T>();
                
                foreach (T childItem in childItems)
                {
                    object parentValue = childParentProperty.GetValue(childItem, null);
                    // The child's parent property is read with the parent type's key property, so
                    // it must hold an object of the parent type.
                    object parentValuePrimaryKey = primaryKeyProperty.GetValue(parentValue, null);
                    if (parentValuePrimaryKey.Equals(primaryKeyValue))
                    {
                        items.Add(childItem);
                    }
                }

                // The list is created as a List of the child type, so the collection property must
                // accept that type.
                childProperty.SetValue(parentItem, items, null);
            }
        }

        /// <summary>
        /// Recursive walk that adds one column entry for every FieldMapping attribute on the type's
        /// properties; PrimaryKey and ForeignKey match as FieldMapping. For every property whose
        /// type has its own TableMapping, it also adds a LEFT OUTER JOIN plus that type's columns.
        /// identifier is the alias suffix of the current table: null for the root or for a table's
        /// first join, e.g. "2" when columns must be read as Customers2.Name.
        /// </summary>
        private static void GatherTablesAndFields(Type type, TableMapping tableMapping, List<string> joins, List<string> fullFieldNames, List<string> fieldNames, string identifier)
        {
            foreach (PropertyInfo propInfo in type.GetProperties())
            {
                object[] attributes = propInfo.GetCustomAttributes(typeof(FieldMapping), true);
                if (attributes.Length > 0)
                {
                    bool isParentLink = false;

                    // Each attribute on the property contributes one column, so a property with
                    // two FieldMapping attributes selects two columns.
                    foreach (FieldMapping attrib in attributes)
                    {
                        if (attrib is ForeignKey && ((ForeignKey)attrib).IsParentLink)
                        {
                            isParentLink = true;
                        }

                        string fieldName = attrib.FieldName;
                        int i = 1;

                        // A field name already selected gets an alias with a counter starting at
                        // 2: the first Id stays Id, the next becomes 'Id AS Id2', and a third
                        // becomes 'Id AS Id3'. CreateObject applies the same counting to find
                        // these columns by name.
                        while (fieldNames.Contains(fieldName))
                        {
                            // if not unique, make unique
                            i++;
                            // make sure fieldName is unique
                            fieldName = attrib.FieldName + " AS " + attrib.FieldName + i;
                        }

                        fieldNames.Add(fieldName);

                        // The table prefix includes the alias suffix, so the columns of a second
                        // join to the same table come from that alias.
                        if (identifier == null)
                        {
                            fullFieldNames.Add(tableMapping.TableName + "." + fieldName);
                        }
                        else
                        {
                            fullFieldNames.Add(tableMapping.TableName + identifier + "." + fieldName);
                        }
                    }

                    // if has table mapping, it contains tables and fields to add
                    TableMapping tableMappingLink = GetTableMapping(propInfo.PropertyType);
                    if (tableMappingLink != null)
                    {
                        // The joined type must declare a PrimaryKey, and its field name is the
                        // join target.
                        PrimaryKey primaryKey = GetPrimaryKey(propInfo.PropertyType);
                        if (primaryKey == null) throw new Exception(propInfo.PropertyType.Name + " requires PrimaryKey attribute on a property.");

                        string joinbase = " LEFT OUTER JOIN " + tableMappingLink.TableName + " ON " + tableMappingLink.TableName + "." + primaryKey.FieldName;
                        string val = null;
                        int i = 1;
                        // If a join to this table on its key already exists, the table is joined
                        // again under an alias with the next free number, e.g. Customers AS
                        // Customers2, and val carries that suffix into the recursion.
                        while (joins.Find(delegate(string j)
                        {
                            return j.StartsWith(joinbase);
                        }) != null)
                        {
                            // table already exists...
                            i++;
                            val = i.ToString();
                            joinbase = " LEFT OUTER JOIN " + tableMappingLink.TableName + " AS " + tableMappingLink.TableName + val + " ON " + tableMappingLink.TableName + val + "." + primaryKey.FieldName;
                        }

                        // The join's left side is the current table, with its suffix, and the
                        // first attribute's field, e.g. ' = Orders.CustomerId'.
                        joins.Add(joinbase + " = " + tableMapping.TableName + identifier + "." + ((FieldMapping)attributes[0]).FieldName);

                        // need to make sure this next table doesn't double join the same table
                        if (!isParentLink)
                        {
                            // Recursing adds the linked type's fields and deeper joins under the
                            // linked table or its alias.
                            GatherTablesAndFields(propInfo.PropertyType, tableMappingLink, joins, fullFieldNames, fieldNames, val);
                        }
                        else
                        {
                            // just save the foreign key if it is a parent link since we already have the parent from the other side.
                            fullFieldNames.Add(primaryKey.FieldName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves one object against its previous state. A null new item with an old one deletes it,
        /// and a null old item inserts the new one. When both are present, the item is updated if
        /// Equals reports a difference, and children follow the same passes.
        /// </summary>
        public static void SaveDataItem<T>(T newItem, T oldItem, string sqlConnectionString, int sqlTimeout)
        {
            List<T> newItems = new List<T>();
            if (newItem != null)
            {
                newItems.Add(newItem);
            }

            List<T> oldItems = new List<T>();
            if (oldItem != null)
            {
                oldItems.Add(oldItem);
            }
            SaveData(newItems, oldItems, sqlConnectionString, sqlTimeout);
        }

        /// <summary>
        /// Runs the insert, update and delete passes in that order on one shared SqlCommand, and
        /// each batch of statements opens and closes the connection itself. Inserting first lets
        /// new parents receive their identity keys before their children are inserted, and the
        /// delete pass removes children before their parents.
        /// </summary>
        public static void SaveData<T>(List<T> newItems, List<T> oldItems, string sqlConnectionString, int sqlTimeout)
        {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandTimeout = sqlTimeout;
            sqlCommand.Connection = new SqlConnection(sqlConnectionString);

            AddData<T>(newItems, oldItems, sqlCommand);
            UpdateData<T>(newItems, oldItems, sqlCommand);
            DeleteData<T>(newItems, oldItems, sqlCommand);
        }

        /// <summary>
        /// Same as SaveData without the delete pass, so neither removed items nor children dropped
        /// from a kept parent's list are deleted.
        /// </summary>
        public static void SaveDataNoDelete<T>(List<T> newItems, List<T> oldItems, string sqlConnectionString, int sqlTimeout)
        {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandTimeout = sqlTimeout;
            sqlCommand.Connection = new SqlConnection(sqlConnectionString);

            AddData<T>(newItems, oldItems, sqlCommand);
            UpdateData<T>(newItems, oldItems, sqlCommand);
        }

        /// <summary>
        /// Insert pass: inserts the items of newItems that have no key match in oldItems, then
        /// recurses into every OneToMany collection with this same method for the child type.
        /// Children are saved after their parents' inserts, so the identity written back into the
        /// parent is already there when AddParameters reads a child's ForeignKey to that parent.
        /// </summary>
        private static void AddData<T>(List<T> newItems, List<T> oldItems, SqlCommand sqlCommand)
        {
            TableMapping tableMapping = GetTableMapping(typeof(T));
            if (tableMapping == null) throw new Exception(typeof(T).Name + " requires TableMapping attribute.");

            List<PropertyInfo> primaryKeyProperties = GetPropertiesWithAttribute(typeof(T), typeof(PrimaryKey));
            if (primaryKeyProperties.Count == 0) throw new Exception(typeof(T).Name + " requires PrimaryKey attribute on a property.");

            // SaveChildren's MakeGenericMethod needs the generic method definition, which
            // GetCurrentMethod returns for a generic method.
            MethodInfo saveMethod = (MethodInfo)MethodBase.GetCurrentMethod();

            List<T> addedItems = GetAddedItems(newItems, oldItems);
            AddData<T>(addedItems, sqlCommand, tableMapping, primaryKeyProperties);

            // attempt to save any children
            SaveChildren<T>(saveMethod, newItems, oldItems, sqlCommand, primaryKeyProperties[0]);
        }

        /// <summary>
        /// Inserts one item without diffing and without saving its children.
        /// </summary>
        public static void AddDataItem<T>(T addedItem, string sqlConnectionString, int sqlTimeout)
        {
            AddData<T>(new List<T>() { addedItem }, sqlConnectionString, sqlTimeout);
        }

        /// <summary>
        /// Update pass: writes the items that pair by key but fail Equals, then lets each OneToMany
        /// collection run the same pass, comparing each parent's new and old child lists.
        /// </summary>
        private static void UpdateData<T>(List<T> newItems, List<T> oldItems, SqlCommand sqlCommand)
        {
            TableMapping tableMapping = GetTableMapping(typeof(T));
            if (tableMapping == null) throw new Exception(typeof(T).Name + " requires TableMapping attribute.");

            List<PropertyInfo> primaryKeyProperties = GetPropertiesWithAttribute(typeof(T), typeof(PrimaryKey));
            if (primaryKeyProperties.Count == 0) throw new Exception(typeof(T).Name + " requires PrimaryKey attribute on a property.");

            MethodInfo saveMethod = (MethodInfo)MethodBase.GetCurrentMethod();

            List<T> updatedItems = GetUpdatedItems(newItems, oldItems);
            UpdateData<T>(updatedItems, sqlCommand, tableMapping, primaryKeyProperties);

            // attempt to save any children
            SaveChildren<T>(saveMethod, newItems, oldItems, sqlCommand, primaryKeyProperties[0]);
        }

        /// <summary>
        /// Delete pass: first recurses into children, so children dropped from a kept parent and
        /// all children of deleted parents are deleted, then deletes the parents themselves.
        /// </summary>
        private static void DeleteData<T>(List<T> newItems, List<T> oldItems, SqlCommand sqlCommand)
        {
            TableMapping tableMapping = GetTableMapping(typeof(T));
            if (tableMapping == null) throw new Exception(typeof(T).Name + " requires TableMapping attribute.");


            List<PropertyInfo> primaryKeyProperties = GetPropertiesWithAttribute(typeof(T), typeof(PrimaryKey));
            if (primaryKeyProperties.Count == 0) throw new Exception(typeof(T).Name + " requires PrimaryKey attribute on a property.");

            MethodInfo saveMethod = (MethodInfo)MethodBase.GetCurrentMethod();
            // attempt to save any children
            SaveChildren<T>(saveMethod, newItems, oldItems, sqlCommand, primaryKeyProperties[0]);

            // delete parent after children since there is a foreign key dependancy
            List<T> deletedItems = GetDeletedItems(newItems, oldItems);
            DeleteData<T>(deletedItems, sqlCommand, tableMapping, primaryKeyProperties);
        }

        /// <summary>
        /// Deletes one item by key without diffing and without touching its children.
        /// </summary>
        public static void DeleteDataItem<T>(T deletedItem, string sqlConnectionString, int sqlTimeout)
        {
            DeleteData<T>(new List<T>() { deletedItem }, sqlConnectionString, sqlTimeout);
        }

        /// <summary>
        /// For each OneToMany property, invokes saveMethod, one of the three passes, for the child
        /// type. Each new parent's children are compared with the children of the old parent
        /// matched by first key, or with null when the parent is new. For parents present only in
        /// oldItems, an empty list is passed against their old children, so the delete pass deletes
        /// every such child and the other passes do nothing; e.g. a removed order with three lines
        /// yields three line deletes.
        /// </summary>
        private static void SaveChildren<T>(MethodInfo saveMethod, List<T> newItems, List<T> oldItems, SqlCommand sqlCommand, PropertyInfo primaryKeyProperty)
        {
            foreach (PropertyInfo childProperty in typeof(T).GetProperties())
            {
                object[] attributes = childProperty.GetCustomAttributes(typeof(OneToMany), true);
                if (attributes.Length > 0)
                {
                    OneToMany oneToMany = attributes[0] as OneToMany;
                    Type[] genericTypes = childProperty.PropertyType.GetGenericArguments();
                    if (genericTypes != null)
                    {
                        Type type = genericTypes[0];
                        foreach (T newItem in newItems)
                        {
                            // The collection is read as IEnumerable<object>, and Invoke hands the
                            // same list object to the pass, which takes it as a List of the child
                            // type.
                            IEnumerable<object> newItemChildren = (IEnumerable<object>)childProperty.GetValue(newItem, null);
                            IEnumerable<object> oldItemChildren = null;

                            // find old item
                            T oldItem = GetMatchingItem(newItem, oldItems, primaryKeyProperty);

                            if (oldItem != null)
                            {
                                oldItemChildren = (IEnumerable<object>)childProperty.GetValue(oldItem, null);
                            }

                            MethodInfo genericSaveMethod = saveMethod.MakeGenericMethod(new Type[] { type });
                            object[] parameters = new object[] { newItemChildren, oldItemChildren, sqlCommand };
                            genericSaveMethod.Invoke(null, parameters);
                        }

                        foreach (T deletedItem in GetDeletedItems(newItems, oldItems))
                        {
                            // children of removed items have no new children
                            object emptyChildren = Activator.CreateInstance(typeof(List<>).MakeGenericType(new Type[] { type }));
                            MethodInfo genericSaveMethod = saveMethod.MakeGenericMethod(new Type[] { type });
                            object[] parameters = new object[] { emptyChildren, childProperty.GetValue(deletedItem, null), sqlCommand };
                            genericSaveMethod.Invoke(null, parameters);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates exactly the given items by key, without diffing and without touching children.
        /// </summary>
        public static void UpdateData<T>(List<T> updatedItems, string sqlConnectionString, int sqlTimeout)
        {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandTimeout = sqlTimeout;
            sqlCommand.Connection = new SqlConnection(sqlConnectionString);

            TableMapping tableMapping = GetTableMapping(typeof(T));
            if (tableMapping == null) throw new Exception(typeof(T).Name + " requires TableMapping attribute.");

            List<PropertyInfo> primaryKeyProperties = GetPropertiesWithAttribute(typeof(T), typeof(PrimaryKey));
            if (primaryKeyProperties.Count == 0) throw new Exception(typeof(T).Name + " requires PrimaryKey attribute on a property.");

            UpdateData(updatedItems, sqlCommand, tableMapping, primaryKeyProperties);
        }

        public static void UpdateDataItem<T>(T updatedItem, string sqlConnectionString, int sqlTimeout)
        {
            UpdateData(new List<T>() { updatedItem }, sqlConnectionString, sqlTimeout);
        }

        private static void UpdateData<T>(List<T> itemsToUpdate, SqlCommand sqlCommand, TableMapping tableMapping, List<PropertyInfo> primaryKeyProperties)
        {
            // With nothing to write, no connection is opened.
            if (itemsToUpdate == null || itemsToUpdate.Count == 0) return;

            string commandText = "UPDATE " + tableMapping.TableName + " SET ";
            foreach (PropertyInfo propInfo in typeof(T).GetProperties())
            {
                object[] attributes = propInfo.GetCustomAttributes(typeof(FieldMapping), true);
                if (attributes.Length > 0)
                {
                    if (!(attributes[0] is PrimaryKey) && !((FieldMapping)attributes[0]).IsReadOnly)
                    {
                        FieldMapping fieldMapping = attributes[0] as FieldMapping;
                        commandText += fieldMapping.FieldName + " = @" + propInfo.Name + ", ";
                    }
                }
            }
            // Removes the trailing ', '.
            commandText = commandText.Substring(0, commandText.Length - 2);

            commandText += " WHERE ";
            foreach (PropertyInfo pkProp in primaryKeyProperties)
            {
                // Key columns come from the PrimaryKey attribute itself, so a composite key adds
                // one condition per key property, joined by AND.
                object[] pks = pkProp.GetCustomAttributes(typeof(PrimaryKey), false);
                FieldMapping fm = pks[0] as FieldMapping;

                commandText += fm.FieldName + " = @" + pkProp.Name + " AND ";
            }
            // Removes the final ' AND ', which is five characters.
            commandText = commandText.Substring(0, commandText.Length - 5);

            sqlCommand.CommandText = commandText;

            sqlCommand.Connection.Open();
            foreach (T item in itemsToUpdate)
            {
                // AddParameters clears and refills the shared parameter collection for each item.
                AddParameters<T>(sqlCommand, item);
                sqlCommand.ExecuteNonQuery();
            }
            sqlCommand.Connection.Close();
        }

        /// <summary>
        /// Deletes exactly the given items by key, without diffing and without touching children.
        /// </summary>
        public static void DeleteData<T>(List<T> deletedItems, string sqlConnectionString, int sqlTimeout)
        {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandTimeout = sqlTimeout;
            sqlCommand.Connection = new SqlConnection(sqlConnectionString);

            TableMapping tableMapping = GetTableMapping(typeof(T));
            if (tableMapping == null) throw new Exception(typeof(T).Name + " requires TableMapping attribute.");

            List<PropertyInfo> primaryKeyProperties = GetPropertiesWithAttribute(typeof(T), typeof(PrimaryKey));
            if (primaryKeyProperties.Count == 0) throw new Exception(typeof(T).Name + " requires PrimaryKey attribute on a property.");

            DeleteData(deletedItems, sqlCommand, tableMapping, primaryKeyProperties);
        }

        private static void DeleteData<T>(List<T> itemsToDelete, SqlCommand sqlCommand, TableMapping tableMapping, List<PropertyInfo> primaryKeyProperties)
        {
            if (itemsToDelete == null || itemsToDelete.Count == 0) return;

            string commandText = "DELETE FROM " + tableMapping.TableName;

            commandText += " WHERE ";
            foreach (PropertyInfo pkProp in primaryKeyProperties)
            {
                object[] pks = pkProp.GetCustomAttributes(typeof(PrimaryKey), false);
                FieldMapping fm = pks[0] as FieldMapping;

                commandText += fm.FieldName + " = @" + pkProp.Name + " AND ";
            }
            commandText = commandText.Substring(0, commandText.Length - 5);

            sqlCommand.CommandText = commandText;

            sqlCommand.Connection.Open();
            foreach (T item in itemsToDelete)
            {
                AddParameters<T>(sqlCommand, item);
                sqlCommand.ExecuteNonQuery();
            }
            sqlCommand.Connection.Close();
        }

        /// <summary>
        /// Inserts exactly the given items and writes identity keys back, without diffing or saving
        /// children.
        /// </summary>
        public static void AddData<T>(List<T> addedItems, string sqlConnectionString, int sqlTimeout)
        {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.CommandTimeout = sqlTimeout;
            sqlCommand.Connection = new SqlConnection(sqlConnectionString);

            TableMapping tableMapping = GetTableMapping(typeof(T));
            if (tableMapping == null) throw new Exception(typeof(T).Name + " requires TableMapping attribute.");


            List<PropertyInfo> primaryKeyProperties = GetPropertiesWithAttribute(typeof(T), typeof(PrimaryKey));
            if (primaryKeyProperties.Count == 0) throw new Exception(typeof(T).Name + " requires PrimaryKey attribute on a property.");

            AddData(addedItems, sqlCommand, tableMapping, primaryKeyProperties);
        }

        /// <summary>
        /// Builds one INSERT for the type and runs it per item, followed by SELECT SCOPE_IDENTITY()
        /// in the same batch. A property whose first attribute is a PrimaryKey is left out of the
        /// column list unless that attribute is a CompoundKey, and read-only fields are left out
        /// too.
        /// </summary>
        private static void AddData<T>(List<T> itemsToAdd, SqlCommand sqlCommand, TableMapping tableMapping, List<PropertyInfo> primaryKeyProperties)
        {
            if (itemsToAdd == null || itemsToAdd.Count == 0) return;

            List<string> fieldsSaved = new List<string>();

            string commandText = "INSERT INTO " + tableMapping.TableName + "(";
            string commandValues = " VALUES(";
            foreach (PropertyInfo propInfo in typeof(T).GetProperties())
            {
                object[] attributes = propInfo.GetCustomAttributes(typeof(FieldMapping), true);
                if (attributes.Length > 0)
                {
                    if (!(attributes[0] is PrimaryKey) || attributes[0] is CompoundKey)
                    {
                        if (!((FieldMapping)attributes[0]).IsReadOnly)
                        {
                            FieldMapping fieldMapping = attributes[0] as FieldMapping;
                            // fieldsSaved stops a column from being listed twice when two
                            // properties map the same field name; the first such property in
                            // reflection order supplies the value.
                            if (!fieldsSaved.Contains(fieldMapping.FieldName))
                            {
                                commandText += fieldMapping.FieldName + ", ";
                                commandValues += "@" + propInfo.Name + ", ";
                                fieldsSaved.Add(fieldMapping.FieldName);
                            }
                        }
                    }
                }
            }
            commandText = commandText.Substring(0, commandText.Length - 2) + ")";
            commandValues = commandValues.Substring(0, commandValues.Length - 2) + ")";

            // The statement is the column list, the matching @property placeholders and then the
            // identity query, e.g. 'INSERT INTO Orders(Name, Total) VALUES(@Name, @Total); SELECT
            // SCOPE_IDENTITY();'.
            sqlCommand.CommandText = commandText + commandValues + "; SELECT SCOPE_IDENTITY();";

            sqlCommand.Connection.Open();
            foreach (T item in itemsToAdd)
            {
                AddParameters(sqlCommand, item);
                object returnVal = sqlCommand.ExecuteScalar();

                // SCOPE_IDENTITY returns NULL, read here as DBNull, when the insert produced no
                // identity. Otherwise, with a single key property, the value (e.g. 42) is
                // converted to int and stored in the item, so that key property must be an int.
                if (primaryKeyProperties.Count == 1 && !(returnVal is DBNull))
                {
                    // compound pks are not supported, so the new key is only set for a single pk
                    int newPrimaryKey = Convert.ToInt32(returnVal);
                    primaryKeyProperties[0].SetValue(item, newPrimaryKey, null);
                }
            }
            sqlCommand.Connection.Close();
        }

        /// <summary>
        /// Replaces all parameters on the shared command with one per non-read-only mapped property
        /// of the item. Each is named @ plus the property name and typed by the first attribute's
        /// SqlDbType. Parameters are added even for columns the current statement does not use,
        /// such as key columns left out of an INSERT.
        /// </summary>
        private static void AddParameters<T>(SqlCommand sqlCommand, T item)
        {
            sqlCommand.Parameters.Clear();

            foreach (PropertyInfo propInfo in typeof(T).GetProperties())
            {
                object[] attributes = propInfo.GetCustomAttributes(typeof(FieldMapping), true);
                if (attributes.Length > 0 && !((FieldMapping)attributes[0]).IsReadOnly)
                {
                    object val;

                    if (propInfo.PropertyType == typeof(bool))
                    {
                        // bool values are sent as 1 or 0.
                        val = ((bool)propInfo.GetValue(item, null)) ? 1 : 0;
                    }
                    else
                    {
                        val = propInfo.GetValue(item, null);

                        // does this class derive from an object not supported by ado.net
                        if (val != null)
                        {
                            foreach (FieldMapping attrib in attributes)
                            {
                                // checking if this has foreign key ... if so, then we need the PK instead of the actual object...
                                if (attrib is ForeignKey)
                                {
                                    // A ForeignKey property holds the related object, so the value
                                    // of that object's first PrimaryKey property is sent instead;
                                    // e.g. a Customer with Id 5 is sent as 5.
                                    List<PropertyInfo> tempCompounds = GetPropertiesWithAttribute(propInfo.PropertyType, typeof(PrimaryKey));
                                    if (tempCompounds.Count == 0) throw new Exception(typeof(T).Name + " requires PrimaryKey attribute on a property.  ForeignKey requires an object with a PrimaryKey.  Use FieldMapping for int.");

                                    PropertyInfo tempCompound = tempCompounds[0];
                                    val = tempCompound.GetValue(val, null);

                                    // A key of 0 is sent as NULL, so a linked object whose key is
                                    // still 0 leaves the column NULL.
                                    if (val is int && (int)val == 0)
                                    {
                                        val = null;
                                    }

                                    break;
                                }
                            }
                        }
                    }

                    foreach (FieldMapping fieldMapping in attributes)
                    {
                        // KeyNullValue marks a sentinel meaning NULL, and values are compared by
                        // their string forms; e.g. with KeyNullValue -1, an int -1 is sent as
                        // DBNull.
                        if (fieldMapping.KeyNullValue != null)
                        {
                            // checking for values where null should be whatever the fieldMapping.KeyNullValue is set to
                            if (val != null && val.ToString() == fieldMapping.KeyNullValue.ToString())
                            {
                                val = null;
                                break;
                            }
                        }
                    }

                    FieldMapping fm = attributes[0] as FieldMapping;
                    // Null values become DBNull.Value, which ADO.NET needs in place of a null
                    // reference to send SQL NULL.
                    if (val == null)
                    {
                        sqlCommand.Parameters.Add("@" + propInfo.Name, fm.SqlDbType).Value = DBNull.Value;
                    }
                    else
                    {
                        sqlCommand.Parameters.Add("@" + propInfo.Name, fm.SqlDbType).Value = val;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the current row of an open reader to a new T, with a fresh alias list so Id2-style
        /// suffixes start over for this row.
        /// </summary>
        public static T CreateObject<T>(SqlDataReader sqlDataReader)
        {
            return (T)CreateObject(typeof(T), sqlDataReader, new List<string>());
        }

        /// <summary>
        /// Creates the object with its parameterless constructor and sets each FieldMapping
        /// property from a column of the current row; a property whose column is absent keeps its
        /// default. Properties whose type has a TableMapping are built recursively from the same
        /// row. They share the fields list, so a repeated field name is read from its numbered
        /// alias.
        /// </summary>
        private static object CreateObject(Type type, SqlDataReader sqlDataReader, List<string> fields)
        {
            object returnObj = Activator.CreateInstance(type);

            foreach (PropertyInfo propInfo in type.GetProperties())
            {
                object[] attributes = propInfo.GetCustomAttributes(typeof(FieldMapping), true);
                if (attributes.Length > 0)
                {
                    FieldMapping attrib = attributes[0] as FieldMapping;
                    string fieldName = attrib.FieldName;
                    int i = 1;

                    // The second property seen with field Id reads column Id2, matching the 'AS
                    // Id2' alias in the SELECT.
                    while (fields.Contains(fieldName))
                    {
                        // if not unique, make unique
                        i++;
                        fieldName = attrib.FieldName + i;
                    }

                    // The name is recorded even when no column is found, so the numbering counts
                    // every mapped property whether or not it was read.
                    fields.Add(fieldName);

                    if (HasColumn(sqlDataReader, fieldName))
                    {
                        object val;
                        TableMapping tableMapping = GetTableMapping(propInfo.PropertyType);

                        if (tableMapping == null)
                        {
                            // A NULL bool column reads as false; other values go through
                            // Convert.ToBoolean, so 0 and 1 integers also work.
                            if (propInfo.PropertyType == typeof(bool))
                            {
                                if (sqlDataReader[fieldName] is DBNull)
                                {
                                    val = false;
                                }
                                else
                                {
                                    val = Convert.ToBoolean(sqlDataReader[fieldName]);
                                }
                            }
                            else
                            {
                                val = sqlDataReader[fieldName];
                            }

                            // Other NULL columns become null on the property.
                            if (val is DBNull)
                            {
                                val = null;
                            }
                        }
                        else
                        {
                            val = CreateObject(propInfo.PropertyType, sqlDataReader, fields);
                        }

                        propInfo.SetValue(returnObj, val, null);
                    }
                }
            }

            return returnObj;
        }

        /// <summary>
        /// Maps a DataRow to T by plain field names, without alias numbering.
        /// </summary>
        public static T CreateObject<T>(DataRow dataRow)
        {
            return (T)CreateObject(typeof(T), dataRow);
        }

        /// <summary>
        /// Same mapping as the reader version, but columns are looked up by their plain field
        /// names. Nested TableMapping objects are read from the same row with the same names, so a
        /// field name shared by the parent and the nested type gives both the same value.
        /// </summary>
        private static object CreateObject(Type type, DataRow dataRow)
        {
            object returnObj = Activator.CreateInstance(type);

            foreach (PropertyInfo propInfo in type.GetProperties())
            {
                object[] attributes = propInfo.GetCustomAttributes(typeof(FieldMapping), true);
                if (attributes.Length > 0)
                {
                    FieldMapping attrib = attributes[0] as FieldMapping;

                    // A missing column leaves the property at its default.
                    if (dataRow.Table.Columns.Contains(attrib.FieldName))
                    {
                        object val;
                        TableMapping tableMapping = GetTableMapping(propInfo.PropertyType);

                        if (tableMapping == null)
                        {
                            if (propInfo.PropertyType == typeof(bool))
                            {
                                val = dataRow[attrib.FieldName] is DBNull ? false : Convert.ToBoolean(dataRow[attrib.FieldName]);
                            }
                            else
                            {
                                val = dataRow[attrib.FieldName];
                            }

                            if (val is DBNull)
                            {
                                val = null;
                            }
                        }
                        else
                        {
                            val = CreateObject(propInfo.PropertyType, dataRow);
                        }

                        propInfo.SetValue(returnObj, val, null);
                    }
                }
            }

            return returnObj;
        }

        /// <summary>
        /// Case-insensitive linear search of the reader's column names, run once per mapped
        /// property per row.
        /// </summary>
        private static bool HasColumn(SqlDataReader sqlDataReader, string columnName)
        {
            for (int i = 0; i < sqlDataReader.FieldCount; i++)
            {
                if (sqlDataReader.GetName(i).Equals(columnName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads TableMapping from the type itself only, returning the first one or null; callers
        /// use a null result to tell plain values from mapped objects.
        /// </summary>
        private static TableMapping GetTableMapping(Type type)
        {
            object[] attributes = type.GetCustomAttributes(typeof(TableMapping), false);
            if (attributes.Length == 0)
            {
                return null;
            }
            return (TableMapping)attributes[0];
        }

        /// <summary>
        /// Returns the first property in reflection order that carries the attribute, or null.
        /// </summary>
        private static PropertyInfo GetPropertyWithAttribute(Type dataType, Type attributeType)
        {
            foreach (PropertyInfo property in dataType.GetProperties())
            {
                object[] attributes = property.GetCustomAttributes(attributeType, false);
                if (attributes.Length > 0)
                {
                    return property;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every public property carrying the attribute or a subclass of it, in reflection
        /// order; that order decides the order of composite key values in the lists built from it.
        /// </summary>
        private static List<PropertyInfo> GetPropertiesWithAttribute(Type dataType, Type attributeType)
        {
            List<PropertyInfo> properties = new List<PropertyInfo>();

            foreach (PropertyInfo property in dataType.GetProperties())
            {
                object[] attributes = property.GetCustomAttributes(attributeType, true);
                if (attributes.Length > 0)
                {
                    properties.Add(property);
                }
            }

            return properties;
        }

        /// <summary>
        /// Returns the PrimaryKey attribute object of the type's first key property, whose
        /// FieldName is used in joins; returns null when the type has no key.
        /// </summary>
        private static PrimaryKey GetPrimaryKey(Type type)
        {
            foreach (PropertyInfo piDTCompound in type.GetProperties())
            {
                object[] attrDTCompound = piDTCompound.GetCustomAttributes(typeof(PrimaryKey), false);
                if (attrDTCompound.Length > 0)
                {
                    return attrDTCompound[0] as PrimaryKey;
                }
            }
            return null;
        }
    }
}
