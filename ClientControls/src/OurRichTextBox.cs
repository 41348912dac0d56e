/*
 * A WPF RichTextBox that exposes its document as two lazily synchronised string properties,
 * PlainText and TextRTF, plus a NoWrap switch. Edits to the document only set dirty flags, and the
 * getters regenerate the stale string on demand. Assigning TextRTF reloads the whole document,
 * with a guard flag so the load's own TextChanged is not taken as an edit. Losing focus forces
 * both strings to be rebuilt if anything changed since the last forced update.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class OurRichTextBox : RichTextBox
    {
        /// <summary>
        /// Registered with Inherits, so the value flows down the element tree as well as being set
        /// directly.
        /// </summary>
        public static readonly DependencyProperty NoWrapProperty = DependencyProperty.Register("NoWrap", typeof(bool), typeof(OurRichTextBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits, OnNoWrapPropertyChanged));
        public bool NoWrap
        {
            get { return (bool)GetValue(NoWrapProperty); }
            set { SetValue(NoWrapProperty, value); }
        }
        static void OnNoWrapPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            OurRichTextBox ret = (OurRichTextBox)obj;
            bool nowrap = (bool)args.NewValue;
            // A 10000-unit page width keeps lines from wrapping at the control's width, while NaN
            // restores automatic width, so text wraps again.
            if (nowrap)
            {
                ret.Document.PageWidth = 10000;
            }
            else
            {
                ret.Document.PageWidth = Double.NaN;
            }

        }
        public static readonly DependencyProperty PlainTextProperty = DependencyProperty.Register("PlainText", typeof(string), typeof(OurRichTextBox), new FrameworkPropertyMetadata(string.Empty, OnPlainTextChanged));
        public string PlainText
        {
            get
            {
                // The stored value is recomputed only when the document has changed since it was
                // last read.
                if (_dirtyText)
                {
                    UpdatePlainText();
                }
                return (string)GetValue(PlainTextProperty);
            }
            set { SetValue(PlainTextProperty, value); }
        }
        static void OnPlainTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurRichTextBox)d).OnPlainTextChanged(e);
        }


        /// <summary>
        /// Assigning PlainText only marks the RTF stale; this handler does not write the new text
        /// into the document.
        /// </summary>
        protected virtual void OnPlainTextChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != e.NewValue)
            {
                _dirtyRTF = true;
            }
        }


        public static readonly DependencyProperty TextRTFProperty = DependencyProperty.Register("TextRTF", typeof(string), typeof(OurRichTextBox), new FrameworkPropertyMetadata(string.Empty, OnTextRTFChanged));
        public string TextRTF
        {
            get
            {
                // Regenerating stores a new TextRTF, whose change handler reloads the document
                // from that RTF and marks plain text stale.
                if (_dirtyRTF)
                {
                    UpdateRTF();
                }
                return (string)GetValue(TextRTFProperty);
            }
            set { SetValue(TextRTFProperty, value); }
        }

        static void OnTextRTFChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurRichTextBox)d).OnTextRTFChanged(e);
        }

        protected virtual void OnTextRTFChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != e.NewValue)
            {
                _dirtyText = true;
                // Loading replaces the document, so plain text becomes stale. This flag keeps the
                // TextChanged raised by the load from marking RTF stale or counting as a user
                // edit. A null value loads an empty document.
                _textRTFBeingChanged = true;
                try
                {
                    LoadRTF(e.NewValue as string ?? string.Empty);
                }
                finally
                {
                    _textRTFBeingChanged = false;
                }
            }
        }

        /// <summary>
        /// Maps a character offset over text runs only, so paragraph breaks and element boundaries
        /// add nothing. With runs "Hello" and "World", index 7 skips the first run (0+5 &lt; 7,
        /// count becomes 5) and returns offset 2 inside "World". Index 5 lands at the end of
        /// "Hello". An index past all the text returns null.
        /// </summary>
        public TextPointer ToTextPointer(int index)
        {
            int count = 0;
            for (TextPointer navigator = this.Document.ContentStart;
                navigator != null;
                navigator = navigator.GetNextContextPosition(LogicalDirection.Forward))
            {
                if (navigator.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                {
                    string textRun = navigator.GetTextInRun(LogicalDirection.Forward);
                    int runLength = textRun.Length;
                    if (count + runLength >= index)
                    {
                        return navigator.GetPositionAtOffset(index - count);
                    }
                    count += runLength;
                }
            }
            return null;
        }
        public void SetPlainText(PlainTextType thetext, int replaceOffset)
        {
            // Reading PlainText here refreshes it first if stale, so an unchanged text leaves the
            // document untouched.
            if (PlainText != thetext.Text)
            {
                TextPointer startpos = this.Document.ContentStart;
                // A positive offset replaces only from that character to the end. Zero, a negative
                // offset or one past the text replaces the whole document.
                if (replaceOffset > 0)
                {
                    startpos = ToTextPointer(replaceOffset);
                    if (startpos == null)
                    {
                        startpos = this.Document.ContentStart;
                    }

                }
                TextRange textRange = new TextRange(startpos, this.Document.ContentEnd);
                textRange.Text = thetext.Text;
                // Colours are applied only when the new text has non-whitespace characters, and
                // each one only when supplied.
                if (thetext.Text.Trim().Length > 0)
                {
                    if (thetext.TextColor != null)
                    {
                        textRange.ApplyPropertyValue(TextElement.ForegroundProperty, thetext.TextColor);
                    }
                    if (thetext.BackColor != null)
                    {
                        textRange.ApplyPropertyValue(TextElement.BackgroundProperty, thetext.BackColor);
                    }
                }


                // The RichTextBox adds an extra paragraph to the end of the text, so we need to find the last paragraph
                // and add a Run that is empty at the end, carrying the control's background and foreground.
                Paragraph par = (Paragraph)this.Document.Blocks.LastBlock;
                Run star = new Run("");
                par.Inlines.Add(star);
                star.Foreground = this.Foreground;      // we have to set these two for the control, otherwise control default will be honored
                star.Background = this.Background;

                // All three flags are set, so both strings are rebuilt on the next read and the
                // next forced update runs.
                _dirtyRTF = true;
                _dirtyText = true;
                _changed = true;
            }
        }
        private void UpdatePlainText()
        {
            // Cleared before SetValue, so the getter does not loop back into this method.
            _dirtyText = false;

            TextRange textRange = new TextRange(Document.ContentStart, this.Document.ContentEnd);
            // Paragraph breaks and tabs are removed without a separator. For example,
            // "ab\r\ncd\r\n" becomes "abcd".
            string strVal = textRange.Text.Replace("\r\n", "");
            strVal = strVal.Replace("\t", "");

            SetValue(PlainTextProperty, strVal);
        }


        /// <summary>
        /// Serialises the whole document as RTF through a memory stream and reads it back as a
        /// UTF-8 string.
        /// </summary>
        private void UpdateRTF()
        {
            _dirtyRTF = false;

            FlowDocument doc = Document;
            string rtf = "";
            using (Stream stream = new MemoryStream())
            {
                TextRange textrange = new TextRange(doc.ContentStart, doc.ContentEnd);
                textrange.Save(stream, DataFormats.Rtf);
                stream.Seek(0, SeekOrigin.Begin);
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    rtf = reader.ReadToEnd();
                }
            }

            SetValue(TextRTFProperty, rtf);
        }
        private void LoadRTF(string rtf)
        {
            FlowDocument doc = Document;
            // The string is encoded with the system default code page before being parsed.
            using (Stream stream = new MemoryStream(Encoding.Default.GetBytes(rtf)))
            {
                TextRange textrange = new TextRange(doc.ContentStart, doc.ContentEnd);
                try
                {
                    textrange.Load(stream, DataFormats.Rtf);
                }
                catch (ArgumentException)
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    textrange.Load(stream, DataFormats.Text);
                }
            }
        }

        /// <summary>
        /// Set by user edits or SetPlainText, and cleared only by ForceRTFAndPlainTextUpdate.
        /// </summary>
        private bool _changed;
        private bool _dirtyText;
        private bool _dirtyRTF;
        /// <summary>
        /// True only while LoadRTF runs from the TextRTF change handler.
        /// </summary>
        private bool _textRTFBeingChanged;
        public OurRichTextBox()
        {
            this.Loaded += new RoutedEventHandler(OurRichTextBox_Loaded);
            this.TextChanged += new TextChangedEventHandler(OurRichTextBox_TextChanged);
            this.LostFocus += new RoutedEventHandler(OurRichTextBox_LostFocus);
        }
        private void OurRichTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Reassigns the existing menu after load, or sets an explicit local null when none was
            // given.
            if (ContextMenu != null)
            {
                ContextMenu cm = ContextMenu;
                ContextMenu = null;
                ContextMenu = cm;
            }
            else
            {
                ContextMenu = null;
            }
        }

        public void ForceRTFAndPlainTextUpdate()
        {
            // Rebuilds nothing unless an edit happened since the last forced update.
            if (_changed)
            {
                _changed = false;
                UpdateRTF();
                UpdatePlainText();
                // Each SetValue above runs a change handler that marks the other string stale
                // again. Resetting both flags last leaves them freshly synchronised.
                _dirtyRTF = false;
                _dirtyText = false;
            }
        }

        private void OurRichTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ForceRTFAndPlainTextUpdate();
        }


        private void OurRichTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Changes caused by loading TextRTF are ignored, so they neither mark RTF stale nor
            // count as edits.
            if (!_textRTFBeingChanged)
            {
                _dirtyRTF = true;
                _dirtyText = true;
                _changed = true;
            }
        }
    }
}
