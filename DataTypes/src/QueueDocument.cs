/*
 * Describes one mail merge queue record: the generated document bytes, the merge document, merge
 * type and include type it refers to through foreign keys, the patient or orthodontist it targets,
 * and its attachments. Attachments carries no column mapping, so it is not one of this table's
 * columns. Equals judges two records by their key, content and merge settings, not by their notes,
 * target ids, send flag or attachments.
 */
using System;
using System.Collections.Generic;

using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;
using System.Data;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes
{
	/// <summary>
	/// Data object for mail merge queue records.
	/// </summary>
	[TableMapping("MailMergeQueue")]
	public class QueueDocument
	{
		#region Properties

		[DataMember]
		[FieldMapping("mqDocumentBytes", SqlDbType.Image)]
		public Byte[] DocumentBytes
		{ get; set; }

		[DataMember]
		[PrimaryKey("mqid")]
		public Int32 Id
		{ get; set; }

		[DataMember]
		[ForeignKey("mqMDid")]
		public MergeDocument MergeDocument
		{ get; set; }

        [DataMember]
        [ForeignKey("mqMIid")]
        public MergeIncludeType MergeIncludeType
        { get; set; }

		[DataMember]
		[ForeignKey("mqMTid")]
		public MergeType MergeType
		{ get; set; }

		[DataMember]
		[FieldMapping("mqNotes", SqlDbType.NVarChar)]
		public String Notes
		{ get; set; }

		/// <summary>
		/// Nullable, so a record may have no orthodontist; the same holds for PatientId.
		/// </summary>
		[DataMember]
		[FieldMapping("mqORid", SqlDbType.Int)]
		public Int32? OrthodontistId
		{ get; set; }

		[DataMember]
		[FieldMapping("mqPAid", SqlDbType.Int)]
		public Int32? PatientId
		{ get; set; }

		[DataMember]
		[FieldMapping("mqReadyToSend", SqlDbType.Bit)]
		public Boolean ReadyToSend
		{ get; set; }

		[DataMember]
		[FieldMapping("mqRecordCount", SqlDbType.Int)]
		public Int32 RecordCount
		{ get; set; }

		[DataMember]
		[FieldMapping("mqRecordId", SqlDbType.Int)]
		public Int32 RecordId
		{ get; set; }

		/// <summary>
		/// Optional attachments to query.
		/// </summary>
		[DataMember]
		public List<MergeQueueAttachment> Attachments
		{ get; set; }

		/// <summary>
		/// Whether the original digital radiography image should be
		/// attached to an e-mail.
		/// </summary>
		[DataMember]
		[FieldMapping("mqAttachOriginal", SqlDbType.Bit)]
		public Boolean IsOriginalAttached
		{ get; set; }

		#endregion Properties

		#region Methods

		public override bool Equals(Object obj)
		{
			if (obj == null) return false;
			QueueDocument others = obj as QueueDocument;
			if (others == null) return false;
			// DocumentBytes is compared with ==, which for arrays is reference equality, so two
			// separate arrays holding the same bytes do not match; a null MergeDocument matches
			// only another null one, otherwise the check is handed to MergeDocument.Equals.
			return this.Id == others.Id
				&& this.DocumentBytes == others.DocumentBytes
				&& this.MergeType == others.MergeType
				&& this.MergeIncludeType == others.MergeIncludeType
				&& (this.MergeDocument == null
					? (others.MergeDocument == null)
					: this.MergeDocument.Equals(others.MergeDocument))
				&& this.RecordId == others.RecordId
				&& this.RecordCount == others.RecordCount
				&& this.IsOriginalAttached == others.IsOriginalAttached;
		}

		#endregion Methods
	}
}
