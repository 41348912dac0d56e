using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Windows.Documents;

namespace Dorvolor.DataTypes.TxChart2
{
    /// <summary>
    /// Plain data holder for one chart cell; it has no logic of its own beyond Clone.
    /// </summary>
    public class Cell : ICell
    {
        #region ICell Members

        public int Id { get; set; } 

        public CellType Type { get; set; }

        public int RowId { get; set; } 

        public bool ColHeading { get; set; }

        public int TzId { get; set; } 

        public int TsId { get; set; } 

        public DateTime Date { get; set; }

        public int BackColor { get; set; }

        public int TextColor { get; set; }

        public string ContentText {get;set;}

        public string PlainText { get; set; }

        public bool Bold { get; set; }

        /// <summary>
        /// dont serialize (TextDecorationCollection not serializable).
        /// </summary>
        /// <value>The text decorations.</value>
        [XmlIgnore]
        public TextDecorationCollection TextDecorationCollection { get; set; }

        public FontWeight FontWeight { get; set; }

        public bool Italic { get; set; }

        public FontStyle FontStyle { get; set; }

        public bool Underlined { get; set; }


        public bool Strikethrough { get; set; }

        public double FontSize { get; set; }

        public string FontName { get; set; }

        /// <summary>
        /// Dont serialize.
        /// </summary>
        /// <value>The font family.</value>
        [XmlIgnore]
        public FontFamily FontFamily { get; set; }

        public int Position { get; set; }

        public double Width { get; set; }

        /// <summary>
        /// RTF format.
        /// </summary>
        /// <value><c>true</c> if RTF; otherwise, <c>false</c>.</value>
        public bool RTF { get; set; }

        public int PlanNumber { get; set; }

        public bool Weeks { get; set; }

        public int StylePosition { get; set; }

        public string FontNameHtml { get; set; }

        public byte[] ContentEncrypted { get; set; }

		

		/// <summary>
		/// Copies source's values into the given clone and returns that same object, so the caller
		/// chooses the concrete ICell type. Both arguments must be non-null, or a
		/// NullReferenceException is thrown. TextDecorationCollection, FontNameHtml and
		/// ContentEncrypted are not copied and keep whatever the clone already held.
		/// </summary>
		public static ICell Clone(ICell source, ICell clone) {
			clone.BackColor    = source.BackColor;
			clone.Bold         = source.Bold;
			clone.ColHeading   = source.ColHeading;
			clone.ContentText  = source.ContentText;
			clone.Date         = source.Date;
			// FontFamily is a reference type, so both cells end up sharing one instance. The same
			// holds for the strings.
			clone.FontFamily   = source.FontFamily;
			clone.FontName     = source.FontName;
			clone.FontSize     = source.FontSize;
			clone.FontStyle    = source.FontStyle;
			clone.FontWeight   = source.FontWeight;
			// Id is copied as well, so the clone carries the identity of the source row.
			clone.Id           = source.Id;
			clone.Italic       = source.Italic;
			clone.PlainText    = source.PlainText;
			clone.Position     = source.Position;
			clone.RowId        = source.RowId;
			clone.RTF          = source.RTF;
			clone.Strikethrough = source.Strikethrough;
			clone.TextColor    = source.TextColor;
			clone.Type         = source.Type;
			clone.TzId         = source.TzId;
			clone.PlanNumber   = source.PlanNumber;
			clone.Weeks        = source.Weeks;
			clone.TsId         = source.TsId;
			clone.Underlined   = source.Underlined;
			clone.Width        = source.Width;
			clone.StylePosition = source.StylePosition;
			// The four audit fields are nullable. A source with no recorded creator or change
			// carries its nulls over to the clone.
			clone.EntryDate    = source.EntryDate;
			clone.EntryOperator = source.EntryOperator;
			clone.ChangeDate   = source.ChangeDate;
			clone.ChangeOperator = source.ChangeOperator;

			return clone;
		}


		/// <summary>
		/// Creation date for this Cell (used to identify remotely created Cells).
		/// </summary>
		/// <value>The entry date.</value>
		public DateTime? EntryDate { get; set; }

		/// <summary>
		/// Creator of this Cell (used to identify remotely created Cells).
		/// </summary>
		/// <value>The entry operator.</value>
		public int? EntryOperator { get; set; }

		/// <summary>
		/// Last change date of this Cell (used to identify remotely created Cells).
		/// </summary>
		/// <value>The change date.</value>
		public DateTime? ChangeDate { get; set; }

		/// <summary>
		/// Last modifier of this Cell (used to identify remotely created Cells).
		/// </summary>
		/// <value>The change operator.</value>
		public int? ChangeOperator { get; set; }

        #endregion
    }
}
