/*
 * Holds one stack category row for data-contract serialization. The constructor fills it from a
 * DataRow, and the computed Name joins the operator and category names.
 */
using System;
using System.Runtime.Serialization;
using System.Data;

namespace Dorvolor.DataTypes
{
    [DataContract]
    public class StackCategory
    {
        [DataMember]
        public int CategoryId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public int OperatorId { get; set; }
        [DataMember]
        public string OperatorName { get; set; }

        /// <summary>
        /// Name is not a DataMember, so it is not serialized; for example, operator "Ward" and
        /// category "Review" give "Ward: Review".
        /// </summary>
        public string Name
        {
            get { return this.OperatorName + ": " + this.CategoryName; }
        }

        public StackCategory(DataRow row)
        {
            CategoryId = (int)row["scid"];
            CategoryName = row["scStackName"].ToString();
            // A DBNull opid becomes -1 instead of failing the int cast.
            OperatorId = row["opid"] == DBNull.Value ? -1 : (int)row["opid"];
            OperatorName = row["opName"].ToString();
        }
    }
}
