/*
 * A WPF rich text box that edits messages mixing plain text with variable names, which it shows as
 * inline TextBlock chips. SetMessage parses a string into paragraphs of Runs and chips, and Text
 * flattens the document back into a string. Copy, paste and drag go through XAML: GetSelection
 * captures the selected inlines as a SelectionElement, OnSetData or OnDragOver serialize it under
 * DragDropDataKey, and OnPaste or OnDrop parse it back and pass it to PasteInto and Insert, which
 * split runs and paragraphs to place it. Static fields shared by every editor record which XAML
 * this process produced and which editor started the drag, so only that data is loaded and only a
 * drop back into the starting editor removes the original there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;

namespace Dorvolor.Client.Controls.ClientControls.VariableNameEditor
{
    /// <summary>
    /// Extends RichEditTextBox to support drag/drop of text within the rich edit box.
    /// </summary>
    public class VariableNameEditor : System.Windows.Controls.RichTextBox
    {
        /// <summary>
        /// Path of a diagnostic log that each Insert creates, writes its steps into, shows in a
        /// message box on failure and deletes when done.
        /// </summary>
        private string _detailLogName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DebugDetails.txt");

        /// <summary>
        /// XAML of the whole editor saved at the end of a successful Insert; OnSelectionChanged
        /// compares against it once and then clears it, and an empty string means there is nothing
        /// to compare.
        /// </summary>
        private string _hackToStopRandomlyInsertedSpaces = string.Empty;

        /// <summary>
        /// Data format name under which editors store the serialized TextElementUIElement XAML on a
        /// data object.
        /// </summary>
        public const string DragDropDataKey = "VariableName";

        /// <summary>
        /// The XAML that editors and palettes of this process put under DragDropDataKey; only that is loaded back.
        /// </summary>
        private static readonly HashSet<string> _ownDragDropXaml = new HashSet<string>();

        /// <summary>
        /// Editor whose OnSetData last filled a data object; null after a palette registers data.
        /// OnDrop treats a Move drop as a move only when the target is this same editor.
        /// </summary>
        private static VariableNameEditor _ownDragDropSource;

        /// <summary>
        /// Data object last filled by OnSetData; OnDragOver compares it by reference to recognize a
        /// drag from an editor whose object lacks the DragDropDataKey format.
        /// </summary>
        private static IDataObject _ownDragDropData;

        /// <summary>
        /// Records drag data that a palette made, so editors load it; a drop of it moves nothing out of an editor.
        /// </summary>
        internal static void AddPaletteDragDropXaml(string xaml)
        {
            _ownDragDropXaml.Add(xaml);
            // Clearing the source means a later drop of palette data never counts as a move, so
            // PasteInto removes no selection for it.
            _ownDragDropSource = null;
        }

        internal static bool IsOwnDragDropData(IDataObject data)
        {
            // A payload that is not a string becomes null and matches only if null was recorded;
            // XAML produced outside this process is not in the set, so callers fall back to
            // default handling.
            return _ownDragDropXaml.Contains(data.GetData(DragDropDataKey) as string);
        }

        public VariableNameEditor()
        {
            // SettingData fires as WPF fills a data object on copy, cut or drag start; OnSetData
            // puts the editor's own XAML format on that object.
            DataObject.AddSettingDataHandler(this, OnSetData);
            // Pasting fires for clipboard pastes and for drops; OnPaste handles only non-drag
            // pastes of own data and leaves drops to OnDrop.
            DataObject.AddPastingHandler(this, OnPaste);
        }

        public void SetMessage(string text, IEnumerable<string> variableNames)
        {
            // Matching is case-insensitive and longest first, so a name containing a shorter name
            // is claimed before the shorter one can match inside it.
            var variableNamesInLowerCase = variableNames.Select(vn => vn.ToLower()).OrderByDescending(vn => vn.Length).ToList();
            variableNamesInLowerCase.Add("\r\n"); //Line breaks are not variable names but want them to be included with the parsed outcome as inline UI controls

            var textInLowerCase = string.Copy(text.ToLower());
            var variableNamesPositions = new List<KeyValuePair<int, string>>();
            // Starts as 0 to text.Length-1: indexPositions[k] is the original index of the k-th
            // character still left in textInLowerCase.
            var indexPositions = new List<int>(text.Length);
            indexPositions.AddRange(text.Select((t, i) => i));
            foreach (var vn in variableNamesInLowerCase)
            {
                // Each match is cut out of the lower-case copy and out of indexPositions, so the
                // positions still map back to text and no character is claimed twice. Example:
                // text "a AB b" with names "ab" and "a": "ab" matches at 2 and is recorded as 2,
                // leaving "a  b" with positions 0,1,4,5; "a" then matches at 0 and is recorded as
                // 0.
                while (textInLowerCase.Contains(vn))
                {
                    var vnPosition = textInLowerCase.IndexOf(vn);
                    var vnLength = vn.Length;
                    variableNamesPositions.Add(new KeyValuePair<int, string>(indexPositions[vnPosition], vn));
                    textInLowerCase = textInLowerCase.Remove(vnPosition, vnLength);
                    indexPositions.RemoveRange(vnPosition, vnLength);
                }
            }

            // The previous document is discarded; an empty text leaves a document with no
            // paragraph at all.
            Document = new FlowDocument();

            if (text.Length > 0)
            {
                var p = AddNewParagraph();
                // Positions sorted in text order so the loop can consume them from the front of
                // the list.
                var orderedVariableNamePositions = variableNamesPositions.OrderBy(v => v.Key).ToList();
                var position = 0;
                do
                {
                    // At a recorded position, a line break starts a new paragraph and a variable
                    // name becomes a TextBlock chip holding its lower-case form, then the loop
                    // skips past the matched characters.
                    if (orderedVariableNamePositions.Count > 0 && position == orderedVariableNamePositions[0].Key)
                    {
                        var v = orderedVariableNamePositions[0];
                        if (v.Value.Equals("\r\n"))
                        {
                            p = AddNewParagraph();
                            position += 2;
                        }
                        else
                        {
                            p.Inlines.Add(new InlineUIContainer(new TextBlock { Text = orderedVariableNamePositions[0].Value }));
                            position += orderedVariableNamePositions[0].Value.Length;
                        }
                        orderedVariableNamePositions.RemoveAt(0);
                        continue;
                    }
                    // Between matches the original characters, with their original casing, go into
                    // one Run reaching up to the next match or to the end of the text.
                    var endOfRun = orderedVariableNamePositions.Count > 0 ? orderedVariableNamePositions[0].Key : text.Length;
                    var runText = text.Substring(position, endOfRun - position);
                    p.Inlines.Add(new Run(runText));
                    position += runText.Length;
                } while (position < text.Length);
            }
        }

        public string Text
        {
            get
            {
                // Rebuilds the string from Runs and chip TextBlocks, so a SetMessage round trip
                // returns the text with variable names in lower case; inlines of other kinds, such
                // as Spans, add nothing.
                var sb = new StringBuilder();
                foreach (var paragraph in Document.Blocks.OfType<Paragraph>())
                {
                    foreach (var inline in paragraph.Inlines)
                    {
                        var run = inline as Run;
                        if (run != null)
                        {
                            sb.Append(run.Text);
                        }
                        else
                        {
                            var inlineUIContainer = inline as InlineUIContainer;
                            if (inlineUIContainer != null)
                            {
                                var textBlock = inlineUIContainer.Child as TextBlock;
                                if (textBlock != null)
                                {
                                    sb.Append(textBlock.Text);
                                }
                            }
                        }
                    }
                    // Paragraphs are joined with "\r\n" and no break follows the last block,
                    // mirroring how SetMessage turned each "\r\n" into a new paragraph.
                    if (paragraph != Document.Blocks.LastBlock)
                    {
                        sb.Append("\r\n");
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Appends an empty paragraph to the end of the document and returns it for SetMessage to
        /// fill.
        /// </summary>
        private Paragraph AddNewParagraph()
        {
            var p = new Paragraph();
            Document.Blocks.Add(p);
            return p;
        }

        /// <summary>
        /// Selection captured at every non-empty selection change; OnSetData falls back to it when
        /// the current selection yields only the empty placeholder Run.
        /// </summary>
        private SelectionElement _lastSelected;

        /// <summary>
        /// Set the data in the data object.
        /// </summary>
        private void OnSetData(object sender, DataObjectSettingDataEventArgs e)
        {
            // If the current selection produced the empty Run placeholder, the last captured
            // selection is used instead.
            var selection = GetSelection();
            if (_lastSelected != null && selection.TextElement is Run && string.IsNullOrEmpty(((Run)selection.TextElement).Text))
            {
                selection = _lastSelected;
            }
            var inline = new TextElementUIElement { SelectionElement = selection };
            // The selection is wrapped and serialized to a XAML string, and that exact string is
            // recorded so IsOwnDragDropData accepts it on paste or drop.
            var xaml = XamlWriter.Save(inline);
            e.DataObject.SetData(DragDropDataKey, xaml);
            _ownDragDropXaml.Add(xaml);
            // Marking this editor and data object lets OnDrop detect a move back into the same
            // editor and lets OnDragOver recognize the object later.
            _ownDragDropSource = this;
            _ownDragDropData = e.DataObject;
            e.Handled = true;
        }

        /// <summary>
        /// Pasting, handle the event in case the user paste's in a file or other content 
        /// with an unknown format.
        /// </summary>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            var dataObject = e.DataObject;
            // Own data pasted from the clipboard, not dropped, is parsed and inserted at the caret
            // in place of the default paste.
            if (dataObject != null && dataObject.GetDataPresent(DragDropDataKey) && !e.IsDragDrop
                && IsOwnDragDropData(dataObject))
            {
                // CancelCommand stops the built-in paste so the content is not inserted a second
                // time.
                e.CancelCommand();
                var insertLocation = CaretPosition;
                var text = e.DataObject.GetData(DragDropDataKey);
                var stream = new StringReader((string)text);
                var reader = System.Xml.XmlReader.Create(stream);
                var cloneElement = (TextElementUIElement)XamlReader.Load(reader);
                // A non-empty selection is removed first, so the paste replaces it; an empty
                // selection gives a plain insert.
                PasteInto(insertLocation, cloneElement, Selection.Start.GetOffsetToPosition(Selection.End) > 0);
                e.Handled = true;
                return;
            }
            if (dataObject != null)
            {
                if (dataObject.GetDataPresent(DataFormats.Rtf))
                {
                    var data = dataObject.GetData(DataFormats.Rtf);
                    if (data is string)
                    {
                        var dataString = (string)data;
                        // The split stops at six pieces, so a count above five means the RTF held
                        // at least five picture markers between non-empty text, and the paste is
                        // refused.
                        if (dataString.Split(new[] { @"\pic" }, 6, StringSplitOptions.RemoveEmptyEntries).Count() > 5)
                        {
                            e.CancelCommand();
                            e.Handled = true;
                            return;
                        }
                    }
                }
                else if (!dataObject.GetFormats(true).Any(f => f.EndsWith("Text")))
                {
                    // Data with neither RTF nor any format whose name ends with "Text", such as a
                    // file list, is refused; anything else falls through to the default paste.
                    e.CancelCommand();
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Called when something is dropped on the control.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DragDropDataKey)
                && IsOwnDragDropData(e.Data))
            {
                // With snapToText true the drop point resolves to the nearest text position even
                // when the mouse is outside a line of text.
                var insertLocation = GetPositionFromPoint(e.GetPosition(this), true);
                var dataObject = e.Data;
                var text = dataObject.GetData(DragDropDataKey);
                var stream = new StringReader((string)text);
                var reader = System.Xml.XmlReader.Create(stream);
                var cloneElement = (TextElementUIElement)XamlReader.Load(reader);
                // It is a move only when the drag allows Move and this editor started it; drops
                // from other editors or palettes are copies here, and removal at their source is
                // left to HandleDeleteDrop.
                PasteInto(insertLocation, cloneElement, (e.Effects & DragDropEffects.Move) != 0 && _ownDragDropSource == this);
            }
            else
            {
                // Data not produced by this process keeps the default RichTextBox drop behaviour.
                base.OnDrop(e);
            }
        }

        /// <summary>
        /// Paste the <paramref name="cloneElement"/> into the specified <paramref name="insertLocation"/>.
        /// </summary>
        private void PasteInto(TextPointer insertLocation, TextElementUIElement cloneElement, bool isMoveDragDrop = false)
        {
            // A location that could not be resolved inserts nothing.
            if (insertLocation == null)
            {
                return;
            }
            //If its moving within the same textbox then remove original
            if (isMoveDragDrop)
            {
                // The original selected range is deleted before the copy is inserted.
                RemoveRange(Selection.Start, Selection.End);
            }

            // The empty Run placeholder from GetSelection means nothing was captured, so after any
            // removal there is nothing to insert.
            if (cloneElement.TextElement is Run && ((Run)cloneElement.TextElement).Text == string.Empty)
            {
                return;
            }

            Insert(insertLocation, cloneElement);
        }

        private void RemoveRange(TextPointer start, TextPointer end)
        {
            // Ranges shorter than one symbol are ignored.
            if (start.GetOffsetToPosition(end) < 1)
            {
                return;
            }
            // Only the paragraph whose element span contains start is searched for whole inlines;
            // text past it is cleared only by the TextRange step below.
            var paragraph =
                Document.Blocks.OfType<Paragraph>().FirstOrDefault(
                    p => p.ElementStart.GetOffsetToPosition(start) >= 0 && !(p.ElementEnd.GetOffsetToPosition(start) > 0));
            if (paragraph == null)
            {
                return;
            }
            // Picks inlines that contain start, chips that contain end, and chips lying wholly
            // inside the range, so a variable chip touched by the range is removed whole rather
            // than cut.
            var inlines = paragraph.Inlines.Where(i => !(i.ElementStart.GetOffsetToPosition(start) < 0 || i.ElementEnd.GetOffsetToPosition(start) >= 0)
                                                         || !(i.ElementStart.GetOffsetToPosition(end) < 0 || i.ElementEnd.GetOffsetToPosition(end) >= 0 || !(i is InlineUIContainer))
                                                         || (i.ElementStart.GetOffsetToPosition(start) < 0 && i.ElementEnd.GetOffsetToPosition(end) >= 0 && i is InlineUIContainer))
                                                          .ToArray();
            foreach (var inline in inlines)
            {
                // Runs only partly covered keep their element; their covered characters are
                // deleted by the TextRange assignment.
                if (inline is Run && (inline.ElementStart.GetOffsetToPosition(start) > 0 || inline.ElementEnd.GetOffsetToPosition(end) < 0))
                {
                    continue;
                }
                paragraph.Inlines.Remove(inline);
            }
            // Clearing the text range deletes whatever characters remain between start and end.
            new TextRange(start, end).Text = string.Empty;
        }

        /// <summary>
        /// Removes from this editor the content described by a dropped element's recorded offsets,
        /// using the paragraph found at SelectionStart.
        /// </summary>
        private void Remove(TextElementUIElement cloneElement)
        {
            if (cloneElement.SelectionElement != null)
            {
                var pointer = Document.ContentStart.GetPositionAtOffset(cloneElement.SelectionElement.SelectionStart);
                if (pointer != null)
                {
                    var paragraph = pointer.Paragraph;
                    Remove(cloneElement, paragraph);
                }
            }
        }

        private void Remove(TextElementUIElement cloneElement, Paragraph para)
        {
            if (para != null && cloneElement.SelectionElement != null)
            {
                var queue = new Queue<Inline>();
                foreach (var inline in TextElementUIElementToList(cloneElement))
                {
                    queue.Enqueue(inline);
                }
                // One symbol past SelectionStart steps over the opening edge, so the forward
                // adjacent element is the first captured inline, or a TextBlock whose parent
                // InlineUIContainer is taken instead.
                var del = Document.ContentStart.GetPositionAtOffset(cloneElement.SelectionElement.SelectionStart + 1);
                if (del != null)
                {
                    var adj = del.GetAdjacentElement(LogicalDirection.Forward);
                    var element = adj as Inline ?? ((adj as FrameworkElement)?.Parent as Inline);
                    // When the offset falls inside a Run's text, only characters are cut. Example:
                    // a Run whose ElementStart is at offset 10 has its text from 11;
                    // SelectionStart 13 and SelectionEnd 16 remove three characters from index
                    // 13-10-1 = 2.
                    if (element == null && del.Parent is Run)
                    {
                        var textRun = (Run)del.Parent;
                        textRun.Text = textRun.Text.Remove(
                            cloneElement.SelectionElement.SelectionStart - Document.ContentStart.GetOffsetToPosition(textRun.ElementStart) - 1,
                            cloneElement.SelectionElement.SelectionEnd - cloneElement.SelectionElement.SelectionStart);
                        return;
                    }
                    var s = Document.ContentStart.GetPositionAtOffset(cloneElement.SelectionElement.SelectionEnd);
                    // Otherwise whole inlines are removed in turn, taking the next sibling before
                    // each removal, while they end at or before SelectionEnd.
                    while (s != null && element != null && element.ElementEnd.GetOffsetToPosition(s) >= 0)
                    {
                        var next = element.NextInline;
                        para.Inlines.Remove(element);
                        element = next;
                    }
                }
            }
        }

        private IEnumerable<Inline> TextElementUIElementToList(TextElementUIElement textElementUIElement)
        {
            // A Span yields its children; anything else is cast to Inline and returned alone.
            var span = textElementUIElement.TextElement as Span;
            if (span == null)
            {
                return new List<Inline>() { (Inline)textElementUIElement.TextElement };
            }
            return span.Inlines.ToList();
        }

        private void Insert(TextPointer insertLocation, TextElementUIElement textUiElement)
        {
            if (insertLocation != null)
            {
                // Each call recreates the diagnostic log, writes paragraph and anchor states to it
                // and deletes it in the finally block; on an exception the log is shown
                // asynchronously in a message box and the exception goes no further.
                using (var stream = new StreamWriter(File.Open(_detailLogName, FileMode.Create)))
                {
                    try
                    {
                        // Each Span in this list holds the inlines for one paragraph of the
                        // insertion.
                        var insertionInlines = new List<Span>();
                        var insertionSpan = textUiElement.TextElement as Span;
                        // GetSelection marks each paragraph break with an empty Span, so the
                        // captured Span is cut at those markers into groups. Example: Span[Run
                        // "a", Span, Run "b"] becomes two groups, [Run "a"] and [Run "b"], and the
                        // marker itself is dropped.
                        if (insertionSpan != null && insertionSpan.Inlines.Any(i => i is Span))
                        {
                            var currentSpan = new Span();
                            insertionInlines.Add(currentSpan);
                            do
                            {
                                var item = insertionSpan.Inlines.FirstInline;
                                // Each item is detached from the source Span before joining a
                                // group, since an inline can have only one parent.
                                insertionSpan.Inlines.Remove(item);
                                if (item is Span)
                                {
                                    currentSpan = new Span();
                                    insertionInlines.Add(currentSpan);
                                }
                                else
                                {
                                    currentSpan.Inlines.Add(item);
                                }
                            } while (insertionSpan.Inlines.Count > 0);
                        }
                        else
                        {
                            // Without markers the whole element forms one group: a Span as it is,
                            // or any other inline wrapped in a new Span.
                            insertionInlines.Add(textUiElement.TextElement is Span ? (Span)textUiElement.TextElement : new Span((Inline)textUiElement.TextElement));
                        }

                        //Find position of insert.
                        var paragraph = insertLocation.Paragraph;

                        //If no paragraph add new one
                        if (paragraph == null)
                        {
                            // A location outside any paragraph, such as a document edge, maps to
                            // the last paragraph at the end, the first at the start, or else the
                            // last paragraph whose content starts at or before the location; one
                            // empty paragraph is added first if none exists.
                            if (!Document.Blocks.OfType<Paragraph>().Any())
                            {
                                Document.Blocks.Add(new Paragraph());
                            }

                            if (insertLocation.GetOffsetToPosition(insertLocation.DocumentEnd) == 0) //The END
                            {
                                paragraph = Document.Blocks.OfType<Paragraph>().LastOrDefault();
                            }
                            else if (insertLocation.DocumentStart.GetOffsetToPosition(insertLocation) == 0) //The START
                            {
                                paragraph = Document.Blocks.OfType<Paragraph>().FirstOrDefault();
                            }
                            else
                            {
                                var values = Document.Blocks.OfType<Paragraph>().Select(p => p.ContentStart.GetOffsetToPosition(insertLocation)).ToArray();
                                var values2 = Document.Blocks.OfType<Paragraph>().Select(p => p.ContentEnd.GetOffsetToPosition(insertLocation)).ToArray();
                                 paragraph = Document.Blocks.OfType<Paragraph>().LastOrDefault(p => p.ContentStart.GetOffsetToPosition(insertLocation) >= 0);
                            }
                        }

                        if (paragraph != null) //Paragraph containing start of insertion
                        {
                            stream.WriteLine("Initial para:");
                            stream.WriteLine(XamlWriter.Save(paragraph));
                            var values = paragraph.Inlines.Select(i => i.ElementStart.GetOffsetToPosition(insertLocation)).ToArray();
                            // True when the paragraph has inlines and none of them starts before
                            // the location, so the first inserted item must go in front of them.
                            var atParagraphStart = paragraph.Inlines.FirstInline != null && !paragraph.Inlines.Any(i => i.ElementStart.GetOffsetToPosition(insertLocation) > 0);
                            // Anchor after which items are placed: the last inline starting before
                            // the location, or the paragraph itself when none does.
                            DependencyObject previousElement = paragraph.Inlines.LastOrDefault(i => i.ElementStart.GetOffsetToPosition(insertLocation) > 0)
                                                               ?? (DependencyObject)paragraph;
                            stream.WriteLine("Initial previousElement:");
                            stream.WriteLine(previousElement == null ? "NULL" : XamlWriter.Save(previousElement));
                            // A chip anchor is replaced by the chip's parent, and a TextBlock
                            // anchor by its parent, before placement.
                            if (previousElement is InlineUIContainer)
                            {
                            stream.WriteLine("Parent Element:");
                            stream.WriteLine(XamlWriter.Save(((InlineUIContainer)previousElement).Parent));
                                previousElement = ((InlineUIContainer)previousElement).Parent;
                            stream.WriteLine("Next previousElement:");
                            stream.WriteLine(XamlWriter.Save(previousElement));
                            }
                            if (previousElement is TextBlock)
                            {
                                previousElement = ((TextBlock)previousElement).Parent;
                            stream.WriteLine("Next previousElement:");
                            stream.WriteLine(XamlWriter.Save(previousElement));
                            }
                            // A Run anchor is split at the location so items land between its
                            // halves. Example: Run "hello" with the location two characters into
                            // its content becomes "he" and "llo", and "he" becomes the anchor; if
                            // the location lies past the Run's text the Run stays whole.
                            if (previousElement is Run)
                            {
                                var preRun = (Run)previousElement;
                                var runTextLength = preRun.Text.Length;
                                var newPosition = preRun.ContentStart.GetOffsetToPosition(insertLocation);
                                if (newPosition <= preRun.Text.Length)
                                {
                                    var preRunSplit = new Run(preRun.Text.Substring(0, newPosition));
                                    var prepreElement = preRun.ContentStart.GetAdjacentElement(LogicalDirection.Backward);
                                    if (prepreElement == null)
                                    {
                                        paragraph.Inlines.InsertBefore(paragraph.Inlines.FirstInline, preRunSplit);
                                    }
                                    else
                                    {
                                        paragraph.Inlines.InsertAfter((Inline)prepreElement, preRunSplit);
                                    }
                                    // The original Run is removed once the prefix is placed, and
                                    // the suffix, when there is one, goes right after the prefix.
                                    paragraph.Inlines.Remove(preRun);
                                    if (runTextLength > newPosition)
                                    {
                                        var postRun = new Run(preRun.Text.Substring(newPosition));
                                        paragraph.Inlines.InsertAfter(preRunSplit, postRun);
                                    }
                                    previousElement = preRunSplit;
                            stream.WriteLine("Next previousElement:");
                            stream.WriteLine(XamlWriter.Save(previousElement));
                                }
                            }
                            if (textUiElement.TextElement.Parent != null)
                            {
                                textUiElement = (TextElementUIElement)XamlReader.Parse(XamlWriter.Save(textUiElement));
                            }
                            // Items are moved one by one and each becomes the new anchor, so every
                            // group keeps its order.
                            foreach (var insertion in insertionInlines)
                            {
                                var insertionInlines2 = insertion.Inlines.ToArray();
                                foreach (
                                    var item in insertionInlines2)
                                {
                                    insertion.Inlines.Remove(item);
                                    // Only the first item can use the paragraph-start case, after
                                    // which atParagraphStart is cleared.
                                    if (atParagraphStart && paragraph.Inlines.FirstInline != null)
                                    {
                                        paragraph.Inlines.InsertBefore(paragraph.Inlines.FirstInline, item);
                                        atParagraphStart = false;
                                    }
                                    else if (previousElement is Paragraph)
                                    {
                                        ((Paragraph)previousElement).Inlines.Add(item);
                                    }
                                    else if (previousElement is Inline)
                                    {
                                        // An inline anchor is used when it lies in the current
                                        // paragraph, or when it is attached somewhere but not
                                        // inside the previous block; otherwise the item goes to
                                        // the front of the paragraph.
                                        if (ElementInDependancyObject((Inline)previousElement, paragraph) ||
                                            (
                                                ((Inline)previousElement).Parent != null &&
                                               !ElementInDependancyObject((Inline)previousElement, paragraph.PreviousBlock)))
                                        {
                                            paragraph.Inlines.InsertAfter((Inline)previousElement, item);
                                        }
                                        else
                                        {
                                            if (paragraph.Inlines.FirstInline == null)
                                            {
                                                paragraph.Inlines.Add(item);
                                            }
                                            else
                                            {
                                                paragraph.Inlines.InsertBefore(paragraph.Inlines.FirstInline, item);
                                            }
                                        }
                                    }
                                    previousElement = item;
                            stream.WriteLine("Next previousElement:");
                            stream.WriteLine(XamlWriter.Save(previousElement));
                                }
                                // Between groups the current paragraph is split: a new paragraph
                                // is added after it, every inline starting after the end of the
                                // last inserted item (or of the anchor if the group was empty)
                                // moves into it, and the new paragraph becomes current.
                                if (insertion != insertionInlines.Last())
                                {
                                    var nextParagraph = new Paragraph();
                                    Document.Blocks.InsertAfter(paragraph, nextParagraph);
                                    var splitEnd = insertionInlines2.Length > 0 ? insertionInlines2.Last().ElementEnd : ((TextElement)previousElement).ElementEnd;
                                    var itemsToMove =
                                        paragraph.Inlines.Where(
                                            i => i.ElementStart.GetOffsetToPosition(splitEnd) < 0).ToArray();
                                    foreach (var item in itemsToMove)
                                    {
                                        paragraph.Inlines.Remove(item);
                                        nextParagraph.Inlines.Add(item);
                                    }
                                    previousElement = paragraph;
                            stream.WriteLine("Next previousElement:");
                            stream.WriteLine(XamlWriter.Save(previousElement));
                                    paragraph = nextParagraph;
                                }
                            }
                            // Focus is taken so that the caret, set after the last placed element,
                            // shows where the insertion ended.
                            if (!IsFocused)
                            {
                                Focus();
                            }
                            CaretPosition = ((TextElement)previousElement).ElementEnd;
                            // The editor's XAML right after the insert is kept for
                            // OnSelectionChanged to compare against.
                            _hackToStopRandomlyInsertedSpaces = XamlWriter.Save(this);
                        }
                        else //Insertion Paragraph
                        {
                            stream.WriteLine("Insert location not in paragraph");
                            stream.WriteLine("Insert location pos: " + insertLocation.DocumentStart.GetOffsetToPosition(insertLocation));
                            stream.WriteLine("Insert location distance from end: " + insertLocation.GetOffsetToPosition(insertLocation.DocumentEnd));
                            // Reached only when no paragraph could be found or created for the
                            // location; the exception is caught below and only shown.
                            throw new InvalidOperationException("Could not insert text element in this location");
                        }
                    }
                    catch (Exception ex)
                    {
                        stream.WriteLine("Exception thrown:");
                        stream.WriteLine(ex.Message);
                        stream.WriteLine(ex.StackTrace);
                        if (ex.InnerException != null) stream.WriteLine(ex.InnerException);
                        stream.Close();
                        using (var reader = new StreamReader(File.Open(_detailLogName, FileMode.Open, FileAccess.Read)))
                        {
                            var debugDetails = reader.ReadToEnd();
                            Dispatcher.BeginInvoke(new Action(() => MessageBox.Show(debugDetails, "Insert Exception Detail")));
                        }
                    }
                    finally
                    {
                        stream.Close();
                        File.Delete(_detailLogName);
                    }
                }
            }
        }

        /// <summary>
        /// True when element is dObject or any ancestor reached through FrameworkContentElement
        /// parents is; a null dObject gives false.
        /// </summary>
        private static bool ElementInDependancyObject(FrameworkContentElement element, DependencyObject dObject)
        {
            return element.Equals(dObject) || (element.Parent != null && element.Parent.Equals(dObject)) || (element.Parent is FrameworkContentElement && ElementInDependancyObject((FrameworkContentElement)element.Parent, dObject));
        }

        /// <summary>
        /// Called when we are being dragged over.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            if (e.Data.GetDataPresent(DragDropDataKey))
            {
                // When the base handler left no effect for own-format data, Ctrl selects Copy and
                // otherwise Move, which OnDrop reads to decide whether to remove the original.
                if (e.Effects == DragDropEffects.None)
                {
                    e.Effects = (e.KeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey
                        ? DragDropEffects.Copy
                        : DragDropEffects.Move;
                }
            }
            else if (e.Data == _ownDragDropData)
            {
                // A drag whose data object came from this editor's OnSetData but lacks
                // DragDropDataKey gets the current selection serialized and recorded now.
                var selection = GetSelection();
                if (selection != null)
                {
                    var inline = new TextElementUIElement { SelectionElement = selection };
                    var xaml = XamlWriter.Save(inline);
                    e.Data.SetData(DragDropDataKey, xaml);
                    _ownDragDropXaml.Add(xaml);
                }
            }

            // Left unhandled so the event keeps routing.
            e.Handled = false;
        }

        /// <summary>
        /// Make sure selections don't end in an empty paragraph.
        /// </summary>
        private SelectionElement GetSelection()
        {
            // Null for no or empty selection; otherwise a SelectionElement with document offsets
            // of both ends and a copy of the selected inlines.
            if (Selection == null || Selection.IsEmpty)
            {
                return null;
            }
            var se = new SelectionElement
            {
                SelectionStart = Document.ContentStart.GetOffsetToPosition(Selection.Start),
                SelectionEnd = Document.ContentStart.GetOffsetToPosition(Selection.End)
            };
            var elements = new List<TextElement>();
            var pointer = Selection.Start;
            // Starting element: the one right after the selection start, or the Run containing it
            // when the start lies inside text.
            var element = pointer.GetAdjacentElement(LogicalDirection.Forward) as TextElement;
            if (element == null && pointer.Parent is Run)
            {
                element = (TextElement)pointer.Parent;
            }
            while (element is Inline)
            {
                if (element is Run)
                {
                    var currentRun = (Run)element;
                    // A selection lying entirely within one Run becomes a single Run with the
                    // selected text.
                    if (currentRun.ElementStart.GetOffsetToPosition(Selection.Start) >= 0 &&
                        currentRun.ElementEnd.GetOffsetToPosition(Selection.End) < 0)
                    {
                        elements.Add(new Run(Selection.Text));
                    }
                    else
                    {
                        // Otherwise the Run is clipped to where it overlaps the selection, and its
                        // text is copied when that overlap is non-empty.
                        var startPointerOffset = currentRun.ElementStart.GetOffsetToPosition(Selection.Start);
                        var startPointer = startPointerOffset <= 0
                                         ? currentRun.ElementStart
                                         : currentRun.ElementStart.GetPositionAtOffset(startPointerOffset);
                        var endPointer = currentRun.ElementEnd.GetOffsetToPosition(Selection.End) <= 0
                                       ? Selection.End
                                       : currentRun.ElementEnd;
                        if (startPointer != null && startPointer.GetOffsetToPosition(endPointer) > 0)
                        {
                            var textRange = new TextRange(startPointer, endPointer);
                            elements.Add(new Run(textRange.Text));
                        }
                    }
                }
                else
                {
                    // Chips and other non-Run inlines are copied whole by a XAML round trip, so
                    // the copy is detached from the document.
                    var clone = (TextElement)XamlReader.Parse(XamlWriter.Save(element));
                    elements.Add(clone);
                }
                pointer = element.ElementEnd;
                // The walk continues only while more than one symbol remains before the selection
                // end.
                element = pointer.GetOffsetToPosition(Selection.End) > 1
                        ? pointer.GetAdjacentElement(LogicalDirection.Forward) as TextElement
                        : null;
                // Each paragraph edge crossed adds an empty Span as a break marker that Insert
                // later splits on; the step goes one symbol past the paragraph's end when leaving
                // it, or past its start when entering it, to reach the next inline.
                while (element is Paragraph)
                {
                    elements.Add(new Span());
                    element = element.ElementEnd.GetOffsetToPosition(Selection.End) > 1
                            ? (element.ElementStart.GetOffsetToPosition(pointer) > 0 ? element.ElementEnd : element.ElementStart).GetPositionAtOffset(1).GetAdjacentElement(LogicalDirection.Forward) as TextElement
                            : null;
                }
            }
            // Several pieces are wrapped in one Span, a single piece is kept as is, and no pieces
            // give an empty Run, which OnSetData and PasteInto treat as nothing selected.
            if (elements.Count > 1)
            {
                var s = new Span();
                s.Inlines.AddRange(elements);
                se.TextElement = s;
            }
            else if (elements.Count == 1)
            {
                se.TextElement = elements[0];
            }
            else
            {
                se.TextElement = new Run(string.Empty);
            }
            return se;
        }

        protected override void OnSelectionChanged(RoutedEventArgs e)
        {
            // Each non-empty selection change records the selection and consumes the snapshot left
            // by Insert.
            _lastSelected = GetSelection();
            if (_lastSelected != null)
            {
                var newXaml = XamlWriter.Save(this);
                // The comparison runs only when a snapshot exists and the current XAML has grown.
                if (_hackToStopRandomlyInsertedSpaces.Length > 0 && XamlWriter.Save(this).Length > _hackToStopRandomlyInsertedSpaces.Length)
                {
                    for (var i = 0; i < _hackToStopRandomlyInsertedSpaces.Length; i++)
                    {
                        // At the first differing character: if the new one is not a space the
                        // check stops; otherwise the text between the surrounding '>' and '<' is
                        // the Run text that gained it, and the first Run with exactly that text
                        // loses the space. Example: snapshot "<Run>ab</Run>" and current "<Run>a
                        // b</Run>" differ at 6, giving runText "a b", removal at 6-4-1 = 1 and
                        // cleaned text "ab".
                        if (_hackToStopRandomlyInsertedSpaces[i] != newXaml[i])
                        {
                            if (newXaml[i] != ' ')
                            {
                                break;
                            }
                            var startOfText = newXaml.Substring(0, i).LastIndexOf('>');
                            var endOfText = newXaml.IndexOf('<', i);
                            var runText = newXaml.Substring(startOfText + 1, endOfText - startOfText - 1);
                            var cleanedRunText = runText.Remove(i - startOfText - 1, 1);
                            var runs = Document.Blocks.OfType<Paragraph>().SelectMany(p => p.Inlines.OfType<Run>()).ToList();
                            var badRun = runs.FirstOrDefault(r => r.Text == runText);
                            if (badRun == null)
                            {
                                break;
                            }
                            badRun.Text = cleanedRunText;
                            break;
                        }
                    }
                }
                // Cleared so later selection changes do no comparison until the next Insert.
                _hackToStopRandomlyInsertedSpaces = string.Empty;
            }
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// Handler for a delete drop: removes from this editor the content recorded in the dropped
        /// element's SelectionElement.
        /// </summary>
        public void HandleDeleteDrop(object sender, DeleteDropEventArgs e)
        {
            Remove(e.DropElement);
        }
    }
}
