/*
 * Carries a short summary of a professional row joined to its type name, built from a
 * SqlDataReader that runs SelectQuery. Parse turns each column into a property and replaces
 * database nulls with empty strings, zero or false. Equality and hashing both rest on Id alone.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;
using System.Runtime.Serialization;

#endregion

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class ProfessionalSmall : INotifyPropertyChanged
    {
        /// <summary>
        /// The inner join drops professionals whose pfPTid has no matching ProfessionalType row.
        /// The trailing space keeps a clause appended by a caller apart from ptid.
        /// </summary>
        public const string SelectQuery =
                @"SELECT
	                pfid, pfFullName, ptName, pfInactive, pfFirstName, pfLastName, pfPTid, pfListName
                FROM
                    Professional
                    INNER JOIN ProfessionalType ON pfPTid = ptid ";

        [DataMember]
        [FieldMapping("pfFirstName", SqlDbType.NVarChar)]
        public string FirstName { get; set; }

        [DataMember]
        [FieldMapping("pfFullName", SqlDbType.NVarChar)]
        public string FullName { get; set; }

        [DataMember]
        [PrimaryKey("pfID")]
        public int Id { get; set; }

        [DataMember]
        public bool IsInactive { get; set; }

        [FieldMapping("pfLastName", SqlDbType.NVarChar)]
        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        [FieldMapping("pfListName", SqlDbType.NVarChar)]
        public string ListName { get; set; }

        [DataMember]
        [ForeignKey("pfPTid", SqlDbType.Int)]
        public int ProfessionalTypeId { get; set; }

        [DataMember]
        [FieldMapping("ptName", SqlDbType.NVarChar)]
        public string TypeName { get; set; }

        /// <summary>
        /// Requires the exact same runtime type, so a derived instance never equals a base instance
        /// even when the Ids match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ProfessionalSmall)obj);
        }

        /// <summary>
        /// Returns Id, matching Equals, so equal objects hash alike; all objects whose Id is still
        /// 0 share one hash and compare equal.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        /// <summary>
        /// Reads the current row by column name, so the reader must supply every column listed in
        /// SelectQuery. A missing name makes the indexer throw IndexOutOfRangeException, and the
        /// int casts throw InvalidCastException if pfid or pfPTid holds another type.
        /// </summary>
        public static ProfessionalSmall Parse(SqlDataReader reader)
        {
            return new ProfessionalSmall
                {
                    FullName = reader["pfFullName"] == DBNull.Value ? string.Empty : reader["pfFullName"].ToString(),
                    Id = reader["pfid"] == DBNull.Value ? 0 : (int) reader["pfid"],
                    IsInactive = reader["pfInactive"] !=DBNull.Value && reader["pfInactive"].ToString() == "1",
                    ListName = reader["pfListName"] == DBNull.Value ? string.Empty : reader["pfListName"].ToString(),
                    ProfessionalTypeId =reader["pfPTid"] == DBNull.Value ? 0 : (int) reader["pfPTid"] ,
                    TypeName =  reader["ptName"] == DBNull.Value ? string.Empty : reader["ptName"].ToString(),
                    FirstName =  reader["pfFirstName"] == DBNull.Value ? string.Empty : reader["pfFirstName"].ToString(),
                    LastName =  reader["pfLastName"] == DBNull.Value ? string.Empty : reader["pfLastName"].ToString(),
                };
         
        }

        protected bool Equals(ProfessionalSmall other)
        {
            return Id == other.Id;
        }

        #region Implementation of INotifyPropertyChanged

        public void NotifyPropertyChanged(string info)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
