/*
 * Maps a row of the PrinterType table to an object, built either through the mapping attributes or
 * directly from a SqlDataReader by Create, and orders printers by name through CompareTo.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using System.Data;


namespace Dorvolor.DataTypes
{
	[TableMapping("PrinterType")]
	public class PrinterType : IComparable
	{
	    #region Properties

		[PrimaryKey("prtid")]
		[DataMember]
	    public Int32 Id
	    {
	        get; set;
	    }

		[DataMember]
		[FieldMapping("prtDescr", SqlDbType.NVarChar)]
		public String Name
		{ get; set; }

		[DataMember]
		[FieldMapping("prtIsEnvelope", SqlDbType.Bit)]
		public Boolean IsEnvelope
		{ get; set; }

		[DataMember]
		[FieldMapping("prtInactive", SqlDbType.TinyInt)]
		public Boolean IsInactive
		{ get; set; }

        /// <summary>
        /// Gets or sets the name of the printer. This is not persisted to the database.
        /// </summary>
        /// <value>The name.</value>
        public String PrinterName
        { get; set; }

		#endregion Properties

		/// <summary>
		/// Returns null when the prtid column is DBNull; otherwise reads four columns and leaves
		/// PrinterName unset.
		/// </summary>
		public static PrinterType Create(SqlDataReader sqlDataReader)
		{
			PrinterType printerType = null;

			if(!(sqlDataReader["prtid"] is DBNull))
			{
				printerType = new PrinterType
				{
					Id			= (Int32)sqlDataReader["prtid"],
					Name		= (String)sqlDataReader["prtDescr"],
					IsEnvelope	= (Boolean)sqlDataReader["prtIsEnvelope"],
					IsInactive	= Convert.ToBoolean(sqlDataReader["prtInactive"])
				};
			}

			return printerType;
		}

		#region Methods

		public override bool Equals(Object obj)
		{
			if (obj == null) return false;
			PrinterType printerType = obj as PrinterType;
			if (printerType == null) return false;
			// Only Id, Name and IsInactive take part; IsEnvelope and PrinterName do not.
			return this.Id == printerType.Id
				&& this.Name == printerType.Name
				&& this.IsInactive == printerType.IsInactive;
		}

		#endregion Methods

		#region Implementation of IComparable

		public int CompareTo(object obj)
		{
			var otherPrinterType = obj as PrinterType;

			// Null names sort first: this null and other set gives -1 + 0 = -1, this set and other
			// null gives 0 + 1 = 1, both null gives -1 + 1 = 0.
			if(Name == null || otherPrinterType.Name == null)
				return (Name == null ? -1 : 0) + (otherPrinterType.Name == null ? 1 : 0);
			else
				return Name.CompareTo(otherPrinterType.Name);
		}

		#endregion Implementation of IComparable
	}
}
