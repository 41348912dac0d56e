/*
 * Event data that hands a toolbar the font and color state to display. The constructor fills seven
 * values exposed through getter-only properties, so handlers can read but not change them.
 * ColorThemeId is the one exception and is set only through its own setter.
 */
using System.Windows.Media;
using System;

namespace Dorvolor.DataTypes.TxChart2
{
	public class UpdateToolbarEventArgs : EventArgs
	{
		#region Fields (8)

		private string fontName;

		private int fontSize;

		/// <summary>
		/// The constructor does not touch this, so it stays 0 until ColorThemeId is assigned.
		/// </summary>
		private Int32 colorthemeid;

		private bool bold;

		private bool italic;

		private bool underline;


		private Color backcolor;

		private Color textcolor;

		#endregion Fields

		#region Constructors (1)

		/// <summary>
		/// Mind the argument order: text color comes before back color.
		/// </summary>
		public UpdateToolbarEventArgs(string fontname, int fontsize, 
			bool boldfont, bool italicfont, bool underlinefont, 
			Color textcolorfont, Color backcolorfont)
		{
			fontName = fontname;
			fontSize = fontsize;
			bold = boldfont;
			italic = italicfont;
			underline = underlinefont;
			textcolor = textcolorfont;
			backcolor = backcolorfont;
		}

		#endregion Constructors

		#region Properties (9)

		public Color Backcolor
		{
			get
			{
				return backcolor;
			}
		}

		public bool Bold
		{
			get
			{
				return bold;
			}
		}

		public string FontName
		{
			get
			{
				return fontName;
			}
		}

		public int FontSize
		{
			get
			{
				return fontSize;
			}
		}

		public bool Italic
		{
			get
			{
				return italic;
			}
		}

		public Color Textcolor
		{
			get
			{
				return textcolor;
			}
		}

		public bool Underline
		{
			get
			{
				return underline;
			}
		}

		public Int32 ColorThemeId
		{
			get { return colorthemeid; }
			set { colorthemeid = value; }
		}


		#endregion Properties
	}
}
