using System;
using System.Windows.Documents;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// A link inside a MessageTextBox: its Text is shown and clicking it raises the box's
    /// InlineLinkEvent. ToString gives the markup the box reads and writes for it,
    /// &lt;InlineLink Url="u"&gt;text&lt;/InlineLink&gt;.
    /// </summary>
    public class InlineLink : Run
    {
        private const string MarkupStart = "<InlineLink Url=\"";

        public Uri Url { get; set; }

        public override string ToString()
        {
            // The box writes this markup into Text before reading it, so markup stays as it is.
            if (Text.StartsWith(MarkupStart))
                return Text;

            return MarkupStart + Url + "\">" + Text + "</InlineLink>";
        }
    }
}
