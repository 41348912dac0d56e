using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Text for OurRichTextBox.SetPlainText, with the colours to give it; a null colour leaves the
    /// text's own.
    /// </summary>
    public class PlainTextType
    {
        public string Text { get; set; }

        public Brush TextColor { get; set; }

        public Brush BackColor { get; set; }
    }
}
