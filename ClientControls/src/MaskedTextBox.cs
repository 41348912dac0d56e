using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls
{
	/// <summary>
	/// A TextBox with formatting and masking specific to North America
	/// </summary>
	public class MaskedTextBox : System.Windows.Controls.TextBox
	{
		#region Public Properties
		public static readonly DependencyProperty TypeProperty =
			DependencyProperty.Register("Type", typeof(MaskedTextBoxType), typeof(MaskedTextBox),
			new UIPropertyMetadata(MaskedTextBoxType.PhoneNumberWithAreaCode)
			);

		public MaskedTextBoxType Type
		{
			get
			{
				return (MaskedTextBoxType)GetValue(TypeProperty);
			}
			set
			{
				SetValue(TypeProperty, value);
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// FindResource throws when a key cannot be resolved. TextBrush and ControlBackgroundBrush
		/// must therefore be reachable, for example from application resources, when the box is
		/// constructed.
		/// </summary>
		public MaskedTextBox()
			: base()
		{
			// Need to acquire and apply the background and foreground colors
			Brush textBrush = this.FindResource("TextBrush") as Brush;
			this.Foreground = textBrush;

			Brush controlBackgroundBrush = this.FindResource("ControlBackgroundBrush") as Brush;
			this.Background = controlBackgroundBrush;
		}
		#endregion

		#region Event Handlers
		protected override void OnLostFocus(RoutedEventArgs e)
		{
			base.OnLostFocus(e);
			// Reformats on leaving the box: only the digits are masked, and any extension is
			// re-read from the current Text. Example: "5551234567 x12" becomes "(555) 123-4567
			// x12".
			Text = ApplyMask(GetUnformattedText());
		}

		/// <summary>
		/// Also matches the empty string.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex DigitsOnly = new System.Text.RegularExpressions.Regex(@"^\d*$", System.Text.RegularExpressions.RegexOptions.Compiled);
		/// <summary>
		/// Matches one non-digit or an empty run, so Replace with an empty string removes every
		/// non-digit and nothing else.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex NotDigits = new System.Text.RegularExpressions.Regex(@"\D?", System.Text.RegularExpressions.RegexOptions.Compiled);
		/// <summary>
		/// An optional leading 1, then ten digits with any separators between them. Everything
		/// after the tenth digit is the extension, separators included.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex ExtensionChars = new System.Text.RegularExpressions.Regex(@"^([\D\s]*1)?([\D\s]*\d){10}(?<Extension>[\d\D\s]*)$", System.Text.RegularExpressions.RegexOptions.Compiled);

		/// <summary>
		/// Restricts the MaskTextBox to numeric input
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPreviewTextInput(TextCompositionEventArgs e)
		{
			base.OnPreviewTextInput(e);

			// Get the digits before the current caret position (AKA SelectionStart)
			// and the digits after the character(s) already selected
			string beforeCurrentDigits = this.Text.Substring(0, SelectionStart);
			
			// If the text input contains any non-digit characters then the event is handled
			// so that no character is entered in to the TextBox
			bool isNotDigit = e.Text.ToCharArray().Any(ch => !Char.IsDigit(ch));

			// For SSN, non-digit input is rejected, as is any input that would leave more than
			// nine digits after it replaces the selection.
			if (Type == MaskedTextBoxType.SocialSecurityNumber)
			{
				if (isNotDigit)
				{
					e.Handled = true;
				}

				string text = beforeCurrentDigits + e.Text + this.Text.Substring(SelectionStart + SelectionLength);

				// Limit to no more than 9 digits
				int digits = GetNumberOfDigits(text);
				if (digits > 9)
				{
					e.Handled = true;
				}
			}else if (Type == MaskedTextBoxType.PhoneNumberWithAreaCode)
			{
				// For phone numbers, non-digits are allowed only once ten digits precede the
				// caret, that is, to start an extension. Digit count is not limited here.
				if (isNotDigit)
				{
					if (GetNumberOfDigits(beforeCurrentDigits) < 10)
					{
						e.Handled = true;
					}
				}
			}
		}

		/// <summary>
		/// Gets the mask for the Type of PhoneNumberText
		/// </summary>
		public string Mask
		{
			get
			{
				// In the phone mask, '+', '_' and '1' are emitted only for a leading 1. Each '0'
				// takes one digit and 'X' takes the extension; any other character is copied as
				// is.
				return Type == MaskedTextBoxType.PhoneNumberWithAreaCode
					? "+1_(000) 000-0000X"
					: "000-00-0000";
			}
		}
		#endregion

		#region Helper Functions
		/// <summary>
		/// Extracts the text into just mumbers
		/// </summary>
		/// <returns></returns>
		private string GetUnformattedText()
		{
			// Non-digits, including extension letters, are dropped. The extension is recovered
			// separately from Text through ExtensionText.
			return DigitsOnly.IsMatch(this.Text)
				? this.Text
				: NotDigits.Replace(this.Text, string.Empty);
		}

		/// <summary>
		/// Parses the extension after the main phone number
		/// </summary>
		private string ExtensionText
		{
			get
			{
				var m = ExtensionChars.Match(this.Text);
				var g = m.Groups["Extension"];
				return g != null && g.Success ? g.Value : string.Empty;
			}
		}

		/// <summary>
		/// Gets the number of digits contained within the supplied text
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		private int GetNumberOfDigits(string text)
		{
			return NotDigits.Replace(text, string.Empty).Length;
		}
		#endregion

		#region Public Functions
		/// <summary>
		/// Masks only text that consists of digits alone; anything else is returned as typed.
		/// </summary>
		public string GetFormattedText()
		{
			return DigitsOnly.IsMatch(this.Text)
				? ApplyMask(this.Text)
				: this.Text;
		}
		#endregion

		#region Item Formatter
		/// <summary>
		/// Formats the unformatted text to the new mask
		/// 
		/// Algorithm is as follows
		/// Determine the ideal mask size
		/// Verify the mask is optimal, if not, attempt to find one
		/// Do the formatting of the mask
		/// </summary>
		/// <param name="unformattedText"></param>
		/// <returns></returns>
		private string ApplyMask(string unformattedText)
		{
			bool isSSN = Type == MaskedTextBoxType.SocialSecurityNumber;

			// Do nothing to blank text
			if (string.IsNullOrWhiteSpace(unformattedText))
			{
				return string.Empty;
			}

			// Predict the number of characters (digits) needed for the proposed mask

			/////////////////////////////////////////////////
			// Determine the ideal type of mask to apply
			/////////////////////////////////////////////////
			int expectedCharCount = isSSN
				? 9
				: unformattedText.StartsWith("1") ? 11 : 10;

			// Input longer than the expected count is not trimmed. The mask consumes the first
			// digits, and surplus digits return only through ExtensionText.
			int textCount = unformattedText.Length;
			bool leadsWith1 = unformattedText.StartsWith("1");

			/////////////////////////////////////////////////
			// This means we have 7 digits and this could be
			// a phone number WITHOUT the area code
			// 
			// Alternatively, we could strip this section out and
			// just pad it with # and then do the truncation back
			/////////////////////////////////////////////////
			if (textCount == 7 && !leadsWith1 && Type == MaskedTextBoxType.PhoneNumberWithAreaCode)
			{
				expectedCharCount = 7;
			}

			///////////////////////////////////////////////////
			// Pad with # until the length is the same as that of the mask
			///////////////////////////////////////////////////
			while (unformattedText.Length < expectedCharCount)
			{
				// Padding keeps every '0' slot supplied. Example: phone "555" becomes "555#######"
				// and formats as "(555) ###-####"; SSN "12345" gives "123-45-####".
				unformattedText += '#';
			}

			/////////////////////////////////////////////////
			// Get the relevant mask that the string should belong to
			// starting wtih the mask with the most contextual use
			/////////////////////////////////////////////////
			string targetMask = Mask;

			// Seven digits without a leading 1 keep only the mask tail holding exactly seven digit
			// slots, "000-0000X", so "5551234" becomes "555-1234". Scanning from the end finds the
			// shortest such tail.
			if (unformattedText.Length == 7)
			{
				/////////////////////////////////////////////////
				// This algorithm allows us to at least partially truncate the phone mask
				// for non-area code base phone numbers
				/////////////////////////////////////////////////
				for (int j = targetMask.Length - 7; j >= 0; j--)
				{
					if (GetNumberOfDigits(targetMask.Substring(j)) == 7)
					{
						targetMask = targetMask.Substring(j);
						break;
					}
				}
			}

			/////////////////////////////////////////////////
			// Map each character in the unformatted string 
			// to the resultant format
			/////////////////////////////////////////////////
			char[] usStr = unformattedText.ToCharArray();
			char[] fmStr = targetMask.ToCharArray();

			var sb = new System.Text.StringBuilder(fmStr.Length);
			var usEnumerator = usStr.GetEnumerator();

			foreach (char ch in fmStr)
			{
				switch (ch)
				{
					case '+':
					case '_':
					case '1':
						{
							// A leading 1 is printed from the mask as "+1 ", and its digit is
							// consumed here so the '0' slots start after it. Example:
							// "15551234567" gives "+1 (555) 123-4567".
							if (leadsWith1)
							{
								sb.Append(ch == '_' ? ' ' : ch);
								if (ch == '1')
								{
									usEnumerator.MoveNext(); //burn one
								}
							}
						}
						break;

					// When no digit is left, a '9' slot adds nothing and a '0' slot adds '0'.
					case '0':
					case '9':
						{
							//we always insert a format character, either from the original string or from the mask;
							//critical that the format characters lign up.  We need to insert even if not leadsWith1, because we might have
							//an erroneous 1 in the masked text box.

							sb.Append(usEnumerator.MoveNext() ? usEnumerator.Current : ch == '0' ? "0" : string.Empty);
						}
						break;

					case 'X':
						{
							sb.Append(ExtensionText);
						}
						break;


					default:
						{
							sb.Append(ch);
							break;
						}
				}
			}

			return sb.ToString();
		}
		#endregion
	}
}
