/*
 * Holds one history category row as a bindable, serializable object. Create builds an instance
 * from the current row of a SqlDataReader, using the same column names that the mapping attributes
 * declare. Clone copies an instance, and every property setter raises PropertyChanged only when
 * its value really changes. Equals compares every property except IsDisplayed, GetHashCode uses Id
 * alone, and CompareTo orders categories by Description for sorting.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using System.ComponentModel;
using System.Data;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Only the DataMember properties are serialized, and the mapping attributes tie the properties
    /// to columns of the HistoryCategory table.
    /// </summary>
    [DataContract]
    [TableMapping("HistoryCategory")]
    public class HistoryCategory : INotifyPropertyChanged, IComparable
    {
        #region Notify Property Changed
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter calls this after storing the new backing value, so handlers that read the
        /// property see the updated value.
        /// </summary>
        protected void RaisePropertyChanged(string name)
        {
            // Make a temporary copy of the event to avoid possibility of
            // a race condition if the last subscriber unsubscribes
            // immediately after the null check and before the event is raised.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion Notify Property Changed

        /// <summary>
        /// IsDisplayed is left out of the comparison, so two categories that differ only in display
        /// state are equal. A null or any object that is not a HistoryCategory gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var test = obj as HistoryCategory;

            if (test == null)
            {
                return false;
            }

            return Id == test.Id
                && IsInactive == test.IsInactive
                && Description == test.Description
                && Type == test.Type
                && IsExcludedFromPortal == test.IsExcludedFromPortal
                && WorkflowId == test.WorkflowId;
        }

        /// <summary>
        /// Equal categories share their Id. Only Id is hashed, so renaming a filter in place keeps
        /// its hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        /// <summary>
        /// Copies all seven properties into a new instance. The setters fire during initialization,
        /// but the new object has no subscribers yet, and handlers on the source are not carried
        /// over.
        /// </summary>
        public static HistoryCategory Clone(HistoryCategory src)
        {
            var clone = new HistoryCategory
            {
                Description = src.Description,
                Id = src.Id,
                IsDisplayed = src.IsDisplayed,
                IsExcludedFromPortal = src.IsExcludedFromPortal,
                IsInactive = src.IsInactive,
                Type = src.Type,
                WorkflowId = src.WorkflowId
            };

            return clone;
        }

        /// <summary>
        /// Null descriptions sort first. If this one is null and the other is set, the result is -1
        /// + 0 = -1. If this one is set and the other is null, it is 0 + 1 = 1. If both are null,
        /// it is -1 + 1 = 0. Otherwise string.CompareTo decides, which uses the current culture.
        /// </summary>
        public int CompareTo(object obj)
        {
            var cmp = obj as HistoryCategory;
            if (Description == null || cmp.Description == null)
            {
                return (Description == null ? -1 : 0) + (cmp.Description == null ? 1 : 0);
            }
            return Description.CompareTo(cmp.Description);
        }

        /// <summary>
        /// IsDisplayed has no FieldMapping and Create never sets it, so a loaded row keeps the
        /// default false. It is still serialized as a DataMember.
        /// </summary>
        private bool _isDisplayed;
        [DataMember]
        public bool IsDisplayed
        {
            get
            {
                return _isDisplayed;
            }
            set
            {
                // Like every setter here, it stores and notifies only on a real change, so
                // assigning the same value raises no event.
                if (_isDisplayed != value)
                {
                    _isDisplayed = value;
                    RaisePropertyChanged("IsDisplayed");
                }
            }
        }

        private int _id;
        /// <summary>
        /// hcid is the primary key, and Create treats a DBNull in this column as no category to
        /// build.
        /// </summary>
        [PrimaryKey("hcid")]
        [DataMember]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    RaisePropertyChanged("Id");
                }
            }
        }

        private string _description;
        [FieldMapping("hcDescr", SqlDbType.NVarChar)]
        [DataMember]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        private DataTypes.Enumerations.HistoryCategoryType _type;
        [DataMember]
        [FieldMapping("hcHTid", SqlDbType.Int)]
        public DataTypes.Enumerations.HistoryCategoryType Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    RaisePropertyChanged("Type");
                }
            }
        }

        private bool _isInactive;
        [DataMember]
        [FieldMapping("hcInactive", SqlDbType.TinyInt)]
        public bool IsInactive
        {
            get
            {
                return _isInactive;
            }
            set
            {
                if (_isInactive != value)
                {
                    _isInactive = value;
                    RaisePropertyChanged("IsInactive");
                }
            }
        }

        private bool _isExcludedFromPortal;
        [DataMember]
        [FieldMapping("hcExcludedFromPortal", SqlDbType.TinyInt)]
        public bool IsExcludedFromPortal
        {
            get
            {
                return _isExcludedFromPortal;
            }
            set
            {
                if (_isExcludedFromPortal != value)
                {
                    _isExcludedFromPortal = value;
                    RaisePropertyChanged("IsExcludedFromPortal");
                }
            }
        }

        /// <summary>
        /// KeyNullValue = 0 matches Create, which turns a DBNull hcWKid into 0, so 0 is the
        /// in-memory form of a null workflow key.
        /// </summary>
        private int _workflowId;
        [DataMember]
        [FieldMapping(FieldName = "hcWKid", SqlDbType = SqlDbType.Int, KeyNullValue = 0)]
        public int WorkflowId
        {
            get
            {
                return _workflowId;
            }
            set
            {
                if (_workflowId != value)
                {
                    _workflowId = value;
                    RaisePropertyChanged("WorkflowId");
                }
            }
        }

        /// <summary>
        /// Reads the reader's current row, so the caller must already have advanced with Read, and
        /// the row must hold all six columns. A DBNull hcid returns null, so callers must check the
        /// result.
        /// </summary>
        public static HistoryCategory Create(SqlDataReader sqlDataReader)
        {
            HistoryCategory toReturn = null;

            if (!(sqlDataReader["hcid"] is DBNull))
            {
                // Type is unboxed straight from hcHTid. The tinyint flags go through
                // Convert.ToBoolean, so any nonzero value reads as true. hcWKid is parsed from its
                // string form, with DBNull becoming 0.
                toReturn = new HistoryCategory
                {
                    Id = (int)sqlDataReader["hcid"],
                    Description = sqlDataReader["hcDescr"].ToString(),
                    Type = (DataTypes.Enumerations.HistoryCategoryType)sqlDataReader["hcHTid"],
                    IsInactive = Convert.ToBoolean(sqlDataReader["hcInactive"]),
                    IsExcludedFromPortal = Convert.ToBoolean(sqlDataReader["hcExcludedFromPortal"]),
                    WorkflowId = sqlDataReader["hcWKid"] != DBNull.Value ? Convert.ToInt32(sqlDataReader["hcWKid"].ToString()) : 0
                };
            }

            return toReturn;
        }
    }
}
