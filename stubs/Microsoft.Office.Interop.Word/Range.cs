// Stand-in for Word's Range, Bookmarks, Sections, Paragraphs and Tables
// (Microsoft.Office.Interop.Word), written from their callers in Dorvolor.Client (WordManager). A
// plain stand-in for a host program: see Application.cs. A stand-in document has one section and no
// tables.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public class Range
    {
        private readonly Document _document;

        internal Range(Document document, int start, int end)
        {
            _document = document;
            Start = Math.Max(0, Math.Min(start, document.Text.Length));
            End = Math.Max(Start, Math.Min(end, document.Text.Length));
        }

        public int Start { get; private set; }

        public int End { get; private set; }

        public string Text
        {
            get { return _document.Text.ToString(Start, End - Start); }
            set
            {
                _document.Text.Remove(Start, End - Start).Insert(Start, value ?? string.Empty);
                End = Start + (value ?? string.Empty).Length;
            }
        }

        /// <summary>The range with its formatting; a stand-in range has only its text.</summary>
        public Range FormattedText
        {
            get { return this; }
            set { Text = value.Text; }
        }

        public Tables Tables
        {
            get { return new Tables(); }
        }

        public void Select()
        {
            _document.SetSelection(this);
        }

        public void InsertParagraphAfter()
        {
            _document.Text.Insert(End, "\r");
            End++;
        }

        /// <summary>Writes the range's text to the output file.</summary>
        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport, WdExportOptimizeFor OptimizeFor, bool ExportCurrentPage, WdExportItem Item, bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr)
        {
            File.WriteAllText(OutputFileName, Text);
        }
    }

    public class Bookmark
    {
        internal Bookmark(string name, Range range)
        {
            Name = name;
            Range = range;
        }

        public string Name { get; private set; }

        public Range Range { get; private set; }

        public int Start
        {
            get { return Range.Start; }
        }
    }

    public class Bookmarks : WordCollection<Bookmark>
    {
        public bool Exists(string Name)
        {
            return Items.Exists(bookmark => bookmark.Name == Name);
        }

        public Bookmark Add(string Name, ref object Range)
        {
            var bookmark = new Bookmark(Name, (Range)Range);
            Items.Add(bookmark);
            return bookmark;
        }
    }

    public class PageSetup
    {
    }

    public class Section
    {
        private readonly Document _document;

        internal Section(Document document)
        {
            _document = document;
            PageSetup = new PageSetup();
        }

        public Range Range
        {
            get { return _document.Content; }
        }

        public PageSetup PageSetup { get; private set; }
    }

    public class Sections : WordCollection<Section>
    {
        internal Sections(Document document)
        {
            Items.Add(new Section(document));
        }
    }

    public class Paragraph
    {
        internal Paragraph(Range range)
        {
            Range = range;
        }

        public Range Range { get; private set; }
    }

    public class Paragraphs : WordCollection<Paragraph>
    {
        private readonly Document _document;

        internal Paragraphs(Document document)
        {
            _document = document;
        }

        /// <summary>Adds an empty paragraph before the given range, or at the document's start when it is missing.</summary>
        public Paragraph Add(ref object Range)
        {
            var position = Range is Range ? ((Range)Range).Start : 0;
            var paragraph = new Paragraph(new Range(_document, position, position));
            Items.Add(paragraph);
            return paragraph;
        }
    }

    public class Cell
    {
        public Range Range { get; internal set; }
    }

    public class Columns
    {
        public int Count { get; internal set; }
    }

    public class Rows
    {
        public int Count { get; internal set; }
    }

    public class Table
    {
        public Columns Columns { get; internal set; }

        public Rows Rows { get; internal set; }

        public Cell Cell(int Row, int Column)
        {
            throw new COMException("The requested member of the collection does not exist.");
        }
    }

    public class Tables : WordCollection<Table>
    {
    }
}
