/*
 * A rich text box that shows a message string, turning embedded InlineLink markup into clickable
 * link elements. Setting Text parses the string into one paragraph of runs and links, giving each
 * the control's font settings. Links attach the InlineLinkEvent handler when they are built.
 * Changing that handler rebuilds the document by reading Text and writing it back.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Linq;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class MessageTextBox : RichTextBox
    {
        public static readonly DependencyProperty InlineLinkEventProperty =
            DependencyProperty.Register ("InlineLinkEvent", typeof(MouseButtonEventHandler),
            typeof (MessageTextBox), new FrameworkPropertyMetadata (null,
            new PropertyChangedCallback (OnInlineLinkEventChanged)));

        public MouseButtonEventHandler InlineLinkEvent
        {
            get { return (MouseButtonEventHandler)GetValue(InlineLinkEventProperty); }
            set { SetValue(InlineLinkEventProperty, value); }
        }

        private static void OnInlineLinkEventChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MessageTextBox)d).OnInlineLinkEventChanged(e);
        }

        /// <summary>
        /// Reading and reassigning Text rebuilds the document through the setter, so the new links
        /// subscribe to the current handler.
        /// </summary>
        protected virtual void OnInlineLinkEventChanged(DependencyPropertyChangedEventArgs e)
        {
            var temp = Text;
            Text = temp;
        }

        public new string Text
        {
            get
            {
                // Before the plain text is read, each link's Text is reset to its ToString()
                // value, so the result holds whatever InlineLink.ToString returns in place of the
                // link's shown text.
                for (var i = 0; i < Document.Blocks.Count; i++)
                {
                    var block = Document.Blocks.ElementAt(i);
                    if (block is Paragraph)
                    {
                        var paragraph = block as Paragraph;
                        for (var j = 0; j < paragraph.Inlines.Count; j++)
                        {
                            var inline = paragraph.Inlines.ElementAt(j);
                            if (inline is InlineLink)
                            {
                                var inlineLink = inline as InlineLink;
                                inlineLink.Text = inlineLink.ToString();
                            }
                        }
                    }
                }

                return new TextRange(Document.ContentStart, Document.ContentEnd).Text;
            }
            set
            {
                // A new FlowDocument replaces the old one, discarding earlier content and any
                // handlers on its links.
                Document = new FlowDocument();
                var paragraph = new Paragraph();

                // Value must not be null; IndexOf is called on it directly.
                string document = value;
                int start;
                // Each pass takes text up to the next link tag. For example, `Hi <InlineLink
                // Url="a/b">go</InlineLink>!` yields run "Hi ", a link "go" to "a/b", then run
                // "!". The loop ends with a plain run even when the remaining text is empty.
                do
                {
                    start = document.IndexOf("<InlineLink Url=\"");

                    if (start == -1)
                    {
                        var run = new Run(document);
                        run.FontSize = this.FontSize;
                        run.FontFamily = this.FontFamily;
                        run.FontStretch = this.FontStretch;
                        run.FontWeight = this.FontWeight;
                        run.FontStyle = this.FontStyle;
                        paragraph.Inlines.Add(run);
                    }
                    else
                    {
                        var run1 = new Run(document.Substring(0, start));
                        run1.FontSize = this.FontSize;
                        run1.FontFamily = this.FontFamily;
                        run1.FontStretch = this.FontStretch;
                        run1.FontWeight = this.FontWeight;
                        run1.FontStyle = this.FontStyle;
                        paragraph.Inlines.Add(run1);

                        // 17 is the length of the opening `<InlineLink Url="` prefix.
                        document = document.Substring(start + 17);

                        // The URL runs to the next quote, and the link text starts after the next
                        // '>'. The closing tag must be present, or Substring gets a negative
                        // length and throws.
                        var url = document.Substring(0, document.IndexOf("\""));
                        document = document.Substring(document.IndexOf(">") + 1);

                        var linkEnd = document.IndexOf("</InlineLink>");
                        var linkString = document.Substring(0, linkEnd);
                        // 13 is the length of `</InlineLink>`.
                        document = document.Substring(linkEnd + 13);

                        var inlineLink = new InlineLink();
                        inlineLink.FontSize = this.FontSize;
                        inlineLink.FontFamily = this.FontFamily;
                        inlineLink.FontStretch = this.FontStretch;
                        inlineLink.FontWeight = this.FontWeight;
                        inlineLink.FontStyle = this.FontStyle;
                        inlineLink.Text = linkString;
                        // The URL is always parsed as relative.
                        inlineLink.Url = new System.Uri(url, System.UriKind.Relative);
                        if (InlineLinkEvent != null)
                        {
                            inlineLink.MouseLeftButtonDown += InlineLinkEvent;
                        }
                        paragraph.Inlines.Add(inlineLink);
                    }
                }
                while (start != -1);

                Document.Blocks.Add(paragraph);
            }
        }
    }
}
