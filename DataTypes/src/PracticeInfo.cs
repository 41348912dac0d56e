/*
 * Holds a practice's name, postal and contact details and social media names as one row of the
 * SystemInfo table. Each property is tied to a column by its mapping attribute and is also exposed
 * to data-contract serialization. Equals compares every property, so two instances loaded from the
 * same row count as equal.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes
{
	[DataContract]
	[TableMapping("SystemInfo")]
	public class PracticeInfo
	{
		#region Properties

		/// <summary>
		/// Primary key column syid; this is the only property marked as a key rather than as a
		/// plain field mapping.
		/// </summary>
		[DataMember]
		[PrimaryKey("syid")]
		public Int32 Id
		{ get; set; }

		[DataMember]
		[FieldMapping("syPracticeName", SqlDbType.NVarChar)]
		public String Name
		{ get; set; }

		[DataMember]
		[FieldMapping("syAddress1", SqlDbType.NVarChar)]
		public String Address1
		{ get; set; }

		[DataMember]
		[FieldMapping("syAddress2", SqlDbType.NVarChar)]
		public String Address2
		{ get; set; }

		[DataMember]
		[FieldMapping("syCity", SqlDbType.NVarChar)]
		public String City
		{ get; set; }

		[DataMember]
		[FieldMapping("syState", SqlDbType.NVarChar)]
		public String State
		{ get; set; }

		[DataMember]
		[FieldMapping("syZip", SqlDbType.NVarChar)]
		public String Zip
		{ get; set; }

		[DataMember]
		[FieldMapping("syPhone", SqlDbType.NVarChar)]
		public String Phone
		{ get; set; }

		[DataMember]
		[FieldMapping("syEmail", SqlDbType.NVarChar)]
		public String Email
		{ get; set; }

		[DataMember]
		[FieldMapping("syWebAddress", SqlDbType.NVarChar)]
		public String Website
		{ get; set; }

		[DataMember]
		[FieldMapping("syFacebookName", SqlDbType.NVarChar)]
		public String FacebookName
		{ get; set; }

		[DataMember]
		[FieldMapping("syFacebookId", SqlDbType.NVarChar)]
		public String FacebookId
		{ get; set; }

		[DataMember]
		[FieldMapping("syTwitterName", SqlDbType.NVarChar)]
		public String TwitterName
		{ get; set; }
		
		#endregion Properties

		#region Methods

		public override bool Equals(Object obj)
		{
			if (obj == null) return false;
			PracticeInfo item = obj as PracticeInfo;
			if (item == null) return false;
			// The strings are compared with string ==, which compares by value, so null equals
			// only null and an empty string does not equal null; all thirteen properties must
			// match.
			return this.Id == item.Id
				&& this.Name == item.Name
				&& this.Address1 == item.Address1
				&& this.Address2 == item.Address2
				&& this.City == item.City
				&& this.State == item.State
				&& this.Zip == item.Zip
				&& this.Phone == item.Phone
				&& this.Email == item.Email
				&& this.Website == item.Website
				&& this.FacebookName == item.FacebookName
				&& this.FacebookId == item.FacebookId
				&& this.TwitterName == item.TwitterName;
		}

		#endregion Methods
	}
}
