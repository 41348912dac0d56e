using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using System.Data;


namespace Dorvolor.DataTypes
{
	/// <summary>
	/// Additional attachments to a mail merge queue record.
	/// </summary>
	[TableMapping("MailMergeAttachment")]
	public class MergeQueueAttachment
	{
		#region Properties

		/// <summary>
		/// Maps to MailMergeAttachment. A row holds either file bytes or a link, and IsLink tells
		/// which.
		/// </summary>
		[DataMember]
		[PrimaryKey("mmaid")]
	    public Int32 Id
		{ get; set; }

		[DataMember]
		[FieldMapping("mmaFileName", SqlDbType.NVarChar)]
		public String FileName
		{ get; set; }

		/// <summary>
		/// The contents of the file.
		/// </summary>
		[DataMember]
		[FieldMapping("mmaFileBytes", SqlDbType.Image)]
		public Byte[] FileBytes
		{ get; set; }

		/// <summary>
		/// Size of file in bytes.
		/// </summary>
		[DataMember]
		[FieldMapping("mmaFileSize", SqlDbType.Int)]
		public Int32 FileSize
		{ get; set; }

		/// <summary>
		/// Mail merge queue id to attach this file to.
		/// </summary>
		[DataMember]
		[FieldMapping("mmaMQid", SqlDbType.Int)]
		public Int32 MergeQueueId
		{ get; set; }

        /// <summary>
        /// HTTP file link.
        /// </summary>
        [DataMember]
        [FieldMapping("mmaLinkUrl", SqlDbType.NVarChar)]
        public String LinkUrl
        {get; set;}

		/// <summary>
		/// Whether this attachment is a URL link to a file on the internet.
		/// </summary>
		public Boolean IsLink
		{ get { return !(LinkUrl == null); } }

		#endregion Properties

		#region Methods

		public override bool Equals(Object obj)
		{
			if (obj == null) return false;
			var item = obj as MergeQueueAttachment;
			if (item == null) return false;
			// FileBytes is compared by reference, so two loads of the same row with distinct
			// arrays are unequal.
			return this.Id == item.Id
				&& this.FileName == item.FileName
				&& this.FileBytes == item.FileBytes
				&& this.FileSize == item.FileSize
				&& this.MergeQueueId == item.MergeQueueId
				&& this.LinkUrl == item.LinkUrl;
		}

		#endregion Methods
	}
}
