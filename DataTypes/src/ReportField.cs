/*
 * Describes one reportable field: its column metadata, optional SQL for calculated values,
 * where-clause comparison and drop-down lists, and links to its merge category and table. Create
 * builds an instance from the current row of a SqlDataReader. It reads the required columns
 * directly and reads three optional ones only after HasColumn finds them. Only the three SQL
 * string properties use backing fields and raise PropertyChanged; the rest are automatic
 * properties and stay silent. IsCalculated and HasSelectionList are computed from those strings
 * each time they are read.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;

using Dorvolor.DataTypes.Annotations;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;

#endregion

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Only DataMember properties are serialized, so IsDatabaseField, IsCalculated,
    /// MergeDescription and HasSelectionList are not sent; they derive from values that are.
    /// </summary>
    [TableMapping("ReportField")]
    [DataContract]
    public class ReportField : INotifyPropertyChanged
    {
        #region Public Properties

        #region Annotations and other DataContract & DataMember declarations that tell WCF what to communicate
        [DataMember]
        [PrimaryKey("rfid")]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("rfField", SqlDbType.NVarChar)]
        public string Field { get; set; }

        [DataMember]
        [FieldMapping("rfDescr", SqlDbType.NVarChar)]
        public string Description { get; set; }

        [FieldMapping("rfIsClientField", SqlDbType.Bit)]
        [DataMember]
        public bool IsClientField { get; set; }

        [FieldMapping("rfIsMergeField", SqlDbType.Bit)]
        [DataMember]
        public bool IsMergeField { get; set; }

        [DataMember]
        [FieldMapping("rfIsSubgroupField", SqlDbType.Bit)]
        public bool IsSubgroupField { get; set; }

        #endregion

        /// <summary>
        ///   Does this field represent an actual field in the DB, or is it a faked field like the Tag field?
        /// </summary>
        public bool IsDatabaseField
        {
            get
            {
                // Zero counts as a database field; only negative ids, for example -1, give false.
                return Id >= 0;
            }
        }

        /// <summary>
        ///   Does this field do some calculation to change the underlying value? If so, we cannot do a basic where and should just
        ///   allow the user to free-form query
        /// </summary>
        public bool IsCalculated
        {
            get
            {
                // Whitespace-only SQL counts as not calculated: "  " trims to "" and gives false.
                // The empty string that Create stores for a NULL column also gives false.
                return CalculateSql != null && CalculateSql.Trim() != "";
            }
        }

        /// <summary>
        ///   Removes any special characters from the description for display at the top of columns and such
        /// </summary>
        public string MergeDescription
        {
            get
            {
                // Traced before RemoveSpecialCharacters runs, "Start Date, Est-1" becomes
                // "Start_Date,_Est-1", then "Start_Date_Est-1", then "Start_Date_Est1". A null
                // Description yields null instead of throwing.
                return Description == null ? null : Description.Replace(" ", "_").Replace(",", "").Replace("-", "").RemoveSpecialCharacters();
            }
        }

        [ForeignKey("rfMCid")]
        [DataMember]
        public MergeCategory MergeCategory { get; set; }

        [ForeignKey("rfSGTid")]
        [DataMember]
        public ReportTable Table { get; set; }

        [DataMember]
        [FieldMapping("rfRYid", SqlDbType.Int)]
        public int? FieldType { get; set; }

        /// <summary>
        ///   If we have a calculated field. This contains the calculation and join statement that is needed
        /// </summary>
        [DataMember]
        [FieldMapping("rfCalculateJoinSql", SqlDbType.NVarChar)]
        public string CalculateSql
        {
            get
            {
                return _calculateSql;
            }
            set
            {
                // The change check avoids redundant notifications. The property name is passed as
                // a literal, so renaming the property means updating this string too.
                if (value != _calculateSql)
                {
                    _calculateSql = value;
                    NotifyPropertyChanged("CalculateSql");
                }
            }
        }

        /// <summary>
        ///   What standard expression to use for comparison of this field in where clauses
        /// </summary>
        [FieldMapping("rfCompareExpression", SqlDbType.NVarChar)]
        [DataMember]
        public string ComparisonExpression
        {
            get
            {
                return _comparisonExpression;
            }
            set
            {
                if (value != _comparisonExpression)
                {
                    _comparisonExpression = value;
                    NotifyPropertyChanged("ComparisonExpression");
                }
            }
        }

        /// <summary>
        ///   SQL for filling a drop-down list with choices for this field
        /// </summary>
        [DataMember]
        [FieldMapping("rfListSql", SqlDbType.NVarChar)]
        public string SelectionListSql
        {
            get
            {
                return _selectionListSql;
            }
            set
            {
                if (value != _selectionListSql)
                {
                    _selectionListSql = value;
                    NotifyPropertyChanged("SelectionListSql");
                }
            }
        }

        /// <summary>
        ///   Whether or not this field has a specified drop-down list for populating
        /// </summary>
        public bool HasSelectionList
        {
            get
            {
                // Same rule as IsCalculated: null, empty or whitespace-only list SQL means there
                // is no drop-down.
                return SelectionListSql != null && SelectionListSql.Trim() != "";
            }
        }

        [DataMember]
        [FieldMapping("rfSGETid", SqlDbType.Int)]
        public SubgroupElementType SubgroupElementType { get; set; }

        /// <summary>
        /// This property has no FieldMapping. Create fills it only when the result set has an
        /// IsInactive column; otherwise it stays false.
        /// </summary>
        [DataMember]
        public bool IsInactive { get; set; }

        [DataMember]
        [FieldMapping("rfSecurity", SqlDbType.Int)]
        public int? Security { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// The reader must already be on a row. A missing required column makes the indexer throw,
        /// and a NULL in a column passed to Convert.ToBoolean or Convert.ToInt32 throws as well. A
        /// NULL in a string column becomes an empty string through DBNull.ToString.
        /// MergeCategory.Create and ReportTable.Create receive the same reader, so their columns
        /// must come from this same row.
        /// </summary>
        public static ReportField Create(SqlDataReader sqlDataReader)
        {
            // Setters that run inside the initializer raise nothing visible, because the new
            // object has no subscribers yet.
            var reportField = new ReportField
            {
                Id = Convert.ToInt32(sqlDataReader["rfid"]),
                Field = sqlDataReader["rfField"].ToString(),
                Description = sqlDataReader["rfDescr"].ToString(),
                MergeCategory = MergeCategory.Create(sqlDataReader),
                Table = ReportTable.Create(sqlDataReader),
                CalculateSql = sqlDataReader["rfCalculateJoinSql"].ToString(),
                IsClientField = Convert.ToBoolean(sqlDataReader["rfIsClientField"]),
                IsMergeField = Convert.ToBoolean(sqlDataReader["rfIsMergeField"]),
                IsSubgroupField = Convert.ToBoolean(sqlDataReader["rfIsSubgroupField"]),
                ComparisonExpression = sqlDataReader["rfCompareExpression"].ToString(),
                SelectionListSql = sqlDataReader["rfListSql"].ToString(),
                SubgroupElementType = (SubgroupElementType)Convert.ToInt32(sqlDataReader["rfSGETid"])
            };
            // These three columns are optional, so queries that leave them out still load.
            if (HasColumn(sqlDataReader, "IsInactive"))
            {
                reportField.IsInactive = Convert.ToBoolean(sqlDataReader["IsInactive"]);
            }
            if (HasColumn(sqlDataReader, "rfRYid"))
            {
                // A NULL rfRYid gives a null FieldType instead of throwing.
                reportField.FieldType = (sqlDataReader["rfRYid"] != null && sqlDataReader["rfRYid"] != DBNull.Value)
                                            ? Convert.ToInt32(sqlDataReader["rfRYid"])
                                            : (int?)null;
            }
            if (HasColumn(sqlDataReader, "rfSecurity"))
            {
                reportField.Security = (sqlDataReader["rfSecurity"] != null && sqlDataReader["rfSecurity"] != DBNull.Value)
                                           ? Convert.ToInt32(sqlDataReader["rfSecurity"])
                                           : (int?)null;
            }
            return reportField;
        }

        private static bool HasColumn(IDataRecord dr, string columnName)
        {
            // Linear, case-insensitive scan with the invariant culture, so "isinactive" also
            // matches. For n columns each call reads up to n names, and Create makes three calls
            // per row.
            for (int i = 0; i < dr.FieldCount; i++)
            {
                if (dr.GetName(i).Equals(columnName, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            var item = obj as ReportField;
            if (item == null)
                return false;

            // Nested objects compare through their own Equals, with null matching only null.
            // FieldType and the derived properties take no part in the comparison.
            return Id == item.Id
                   && Field == item.Field
                   && Description == item.Description
                   && IsClientField == item.IsClientField
                   && IsMergeField == item.IsMergeField
                   && IsSubgroupField == item.IsSubgroupField
                   && (MergeCategory != null ? MergeCategory.Equals(item.MergeCategory) : item.MergeCategory == null)
                   && ((Table != null ? Table.Equals(item.Table) : item.Table == null))
                   && CalculateSql == item.CalculateSql
                   && ComparisonExpression == item.ComparisonExpression
                   && SelectionListSql == item.SelectionListSql
                   && SubgroupElementType == item.SubgroupElementType
                   && IsInactive == item.IsInactive
                   && Security == item.Security;
        }

        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so outside code can raise a notification under any name. Nothing happens when
        /// there are no subscribers.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Backing fields for the three notifying properties. They start as null, which
        /// IsCalculated and HasSelectionList treat as empty.
        /// </summary>
        private string _calculateSql;
        private string _comparisonExpression;
        private string _selectionListSql;

        #endregion
    }
}
