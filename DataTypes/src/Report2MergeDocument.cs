/*
 * Links a report to a merge document as one row of the Report2MergeDocument table, and counts two
 * links equal when key, report id and merge document id all match.
 */
using System;
using Dorvolor.DataTypes.Attributes;
using System.Data;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
	[TableMapping("Report2MergeDocument")]
	[DataContract]
	public class Report2MergeDocument
	{
		[PrimaryKey("romid")]
		[DataMember]
		public Int32 Id
		{ get; set; }

		[FieldMapping("romROid", SqlDbType.Int)]
		[DataMember]
		public Int32 ReportId
		{ get; set; }
		
		/// <summary>
		/// Nullable, so a report may have no merge document; Equals treats two nulls as equal.
		/// </summary>
		[FieldMapping("romMDid", SqlDbType.Int)]
		[DataMember]
		public Int32? MergeDocumentId
		{ get; set; }

		public override bool Equals(Object obj)
		{
			if (obj == null) return false;
			var item = obj as Report2MergeDocument;
			if (item == null) return false;
			return this.Id == item.Id
				&& this.ReportId == item.ReportId
				&& this.MergeDocumentId == item.MergeDocumentId;
		}
	}
}
