/*
 * Carries one patient's entry in a stack category for data-contract serialization. It can be
 * created empty, from category and patient ids, from all five values, or from a DataRow.
 */
using System.Runtime.Serialization;
using System.Data;

namespace Dorvolor.DataTypes
{
    [DataContract]
    public class StackEntry
    {
        [DataMember]
        public int StackCategoryId { get; set; }
        [DataMember]
        public int StackEntryId { get; set; }
        [DataMember]
        public int PatientId { get; set; }

        [DataMember]
        public string PatientFullName { get; set; }
        [DataMember]
        public string PrimaryCode { get; set; }

        public StackEntry() { }
        /// <summary>
        /// Leaves StackEntryId at 0 and PrimaryCode and PatientFullName null.
        /// </summary>
        public StackEntry(int stackCategoryId, int patientId)
        {
            this.StackCategoryId = stackCategoryId;
            this.PatientId = patientId;
        }
        public StackEntry(int stackCategoryId, int stackEntryId, int patientId, string primaryCode, string patientFullName)
        {
            this.StackCategoryId = stackCategoryId;
            this.StackEntryId = stackEntryId;
            this.PatientId = patientId;
            this.PrimaryCode = primaryCode;
            this.PatientFullName = patientFullName;
        }

        /// <summary>
        /// The id columns seSCid, seid and sePAid are cast straight to int, so a DBNull in any of
        /// them throws InvalidCastException. The two text columns go through ToString and do not
        /// throw on DBNull.
        /// </summary>
        public StackEntry(DataRow row)
        {
            StackCategoryId = (int)row["seSCid"];
            StackEntryId = (int)row["seid"];
            PatientId = (int)row["sePAid"];
            PrimaryCode = row["paPrimaryCode"].ToString();
            PatientFullName = row["seFullName"].ToString();
        }
    }
}
