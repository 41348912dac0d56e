/*
 * Adds word completion to a WPF RichTextBox while IsAutoComplete is true: key presses build up
 * compareString, a ListBox in the same parent Grid shows ContentAssistSource entries that start
 * with it, and Enter, Tab or a double click replaces the typed part with the chosen entry. The
 * Loaded handler must run first, because it fills the source from a word list file, adds default
 * trigger letters and puts the list box in the Grid. OnPreviewKeyDown and OnTextInput share
 * compareString and call FilterAssistBoxItemsSource to refresh, show or hide the list. A word that
 * Enter or Tab cannot complete is added to the source in lower case.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// The direct parent must be a Grid to host the list box, and the completion behaviour works
    /// only while IsAutoComplete is true.
    /// </summary>
    public class SpellCheckAutoCompleteRichTextBox : RichTextBox
    {
        /// <summary>
        /// The suggestion list is not in the visual tree until the Loaded handler adds it to the
        /// parent Grid, and its Margin is what places it over the text.
        /// </summary>
        private ListBox AssistListBox = new ListBox();
        /// <summary>
        /// Holds the part of the current word typed so far. It is cleared when the word ends or is
        /// inserted, and the list is shown only while it holds two or more characters.
        /// </summary>
        private string compareString = string.Empty;
        public SpellCheckAutoCompleteRichTextBox() : base()
        {
            // Setup of the list box is left to the Loaded handler, which runs once the control is
            // in its container.
            this.Loaded += new RoutedEventHandler(SpellCheckAutoCompleteRichTextBox_Loaded);
            // A registered default is a single list held by the property metadata and shared by
            // every instance. Fresh lists set here keep the Add calls in the loading code and in
            // AddText from filling those shared defaults.
            SetCurrentValue(ContentAssistSourceProperty, new List<string>());
            SetCurrentValue(ContentAssistTriggersProperty, new List<char>());
        }
        /// <summary>
        /// A click can move the caret anywhere, so the tracked word is dropped and the list hidden
        /// before the base class handles the click.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (IsAutoComplete)
            {
                compareString = string.Empty;
                AssistListBox.Visibility = Visibility.Hidden;
            }
            base.OnPreviewMouseDown(e);
        }
        public bool IsAutoComplete
        {
            set { SetValue(IsAutoCompleteProperty, value); }
            get { return (bool)GetValue(IsAutoCompleteProperty); }
        }
        public IList<string> ContentAssistSource
        {
            set { SetValue(ContentAssistSourceProperty, value); }
            get { return (IList<string>)GetValue(ContentAssistSourceProperty); }
        }
        public IList<char> ContentAssistTriggers
        {
            set { SetValue(ContentAssistTriggersProperty, value); }
            get { return (IList<char>)GetValue(ContentAssistTriggersProperty); }
        }
        /// <summary>
        /// False by default, so the control acts as a plain RichTextBox. The list box is set up
        /// only by a Loaded event that finds this true.
        /// </summary>
        public static readonly DependencyProperty IsAutoCompleteProperty =
            DependencyProperty.Register("IsAutoComplete", typeof(bool),
            typeof(SpellCheckAutoCompleteRichTextBox), new UIPropertyMetadata(false));

        /// <summary>
        /// Holds the candidate words, matched by prefix with case ignored. On load, the lines of
        /// the word list file are appended to whatever list is already set.
        /// </summary>
        public static readonly DependencyProperty ContentAssistSourceProperty =
            DependencyProperty.Register("ContentAssistSource", typeof(IList<string>),
            typeof(SpellCheckAutoCompleteRichTextBox), new UIPropertyMetadata(new List<string>()));

        /// <summary>
        /// Holds the characters whose single-character text input only refreshes the list and is
        /// not appended to compareString, because OnPreviewKeyDown has already added that letter.
        /// If the list is empty, it is filled with a to z and A to Z on load.
        /// </summary>
        public static readonly DependencyProperty ContentAssistTriggersProperty =
            DependencyProperty.Register("ContentAssistTriggers", typeof(IList<char>),
            typeof(SpellCheckAutoCompleteRichTextBox),
            new UIPropertyMetadata(new List<char>()));

        /// <summary>
        /// The parent check compares exact types, so a control derived from Grid is rejected, as is
        /// any other panel.
        /// </summary>
        void SpellCheckAutoCompleteRichTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsAutoComplete)
            {
                if (this.Parent.GetType() != typeof(Grid))
                {
                    throw new Exception("this control must be put in Grid control");
                }
                if (AssistListBox.Parent != null)
                {
                    return;
                }
                // This runs on the first Loaded event only; a later one returns above once the
                // list box is already in the Grid.
                InitRichTextBoxSource();
                // Triggers supplied from outside are kept; only an empty list gets the default
                // letters.
                if (ContentAssistTriggers.Count == 0)
                {
                    InitRichTextBoxIntellisenseTrigger();
                }
                ((Grid)this.Parent).Children.Add(AssistListBox);
                // The height is capped at 200 so that a long match list scrolls.
                AssistListBox.MaxHeight = 200;
                AssistListBox.MinWidth = 100;
                // Top-left alignment makes the Margin set in ResetAssistListBoxLocation act as an
                // offset from the corner of the Grid cell.
                AssistListBox.HorizontalAlignment = HorizontalAlignment.Left;
                AssistListBox.VerticalAlignment = VerticalAlignment.Top;
                // The list stays hidden until a filter finds matches for at least two typed
                // characters.
                AssistListBox.Visibility = Visibility.Hidden;
                // Both handlers are attached once, because the early return above stops a later
                // Loaded event from reaching this code.
                AssistListBox.MouseDoubleClick += new MouseButtonEventHandler(AssistListBox_MouseDoubleClick);
                AssistListBox.PreviewKeyDown += new KeyEventHandler(AssistListBox_PreviewKeyDown);
            }

        }

        /// <summary>
        /// Handles keys while the list has focus, which it gets when Down is pressed in the text.
        /// Enter or Tab inserts the selected entry and is marked handled so the list does not act
        /// on it.
        /// </summary>
        void AssistListBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Return || e.Key == Key.Tab)
            {

                this.InsertAssistWord();
                e.Handled = true;
                compareString = string.Empty;
            }
            else if (e.Key == Key.Space)
            {
                // Space ends the word, so the next letter starts a new compareString.
                compareString = string.Empty;
            }
            else if (e.Key == Key.Back)
            {
                if (compareString.Length >= 1)
                {
                    compareString.Remove(compareString.Length - 1, 1);

                }
                // Backspace sends focus back to the text box so typing continues there.
                this.Focus();
            }
        }

        /// <summary>
        /// The double click has also selected the clicked entry, so that entry is the one inserted.
        /// </summary>
        void AssistListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.InsertAssistWord();
        }
        /// <summary>
        /// Completes the current word from the selected entry and reports whether anything was
        /// inserted. OnPreviewKeyDown uses that result to choose between swallowing Enter or Tab
        /// and adding the typed word to the source. The list is hidden and compareString cleared
        /// whether or not an insert happened.
        /// </summary>
        private bool InsertAssistWord()
        {
            bool isInserted = false;
            if (AssistListBox.SelectedIndex != -1)
            {
                // The length is saved before compareString is extended, because InsertText must
                // delete exactly the characters that were typed.
                int length = compareString.Length;
                if (compareString.Length > 1)
                {
                    // The typed prefix keeps its own casing and only the rest comes from the
                    // entry. Typed "He" with entry "hello" gives "He" + "llo" = "Hello", and
                    // InsertText then deletes 2 characters and inserts "Hello ".
                    compareString += AssistListBox.SelectedItem.ToString().Substring(compareString.Length);
                }
                InsertText(compareString + " ", length);
                isInserted = true;
            }
            AssistListBox.Visibility = Visibility.Hidden;
            compareString = string.Empty;
            return isInserted;
        }
        /// <summary>
        /// Stores the word in lower case; matching ignores case, so later typing in any case finds
        /// it. Duplicates are not checked here.
        /// </summary>
        private void AddText(string text)
        {
            ContentAssistSource.Add(text.ToLower());
        }
        /// <summary>
        /// Ensures a FlowDocument with at least one block exists, so text operations have a
        /// Paragraph to work in.
        /// </summary>
        private void CheckMyDocumentAvailable()
        {
            if (Document == null)
            {
                Document = new FlowDocument();
            }
            if (Document.Blocks.Count == 0)
            {
                Document.Blocks.Add(new Paragraph());
            }
        }
        /// <summary>
        /// Rebuilds the list for compareString. With two or more characters, entries starting with
        /// it become the items, compared case-insensitively with the invariant culture. The list
        /// shows only when something matches, and the first match is selected so Enter or Tab
        /// inserts it. Shorter input hides the list and leaves the old items in place.
        /// </summary>
        private void FilterAssistBoxItemsSource()
        {
            if (compareString.Length > 1)
            {
                var filtered = from s in ContentAssistSource
                               where s.StartsWith(compareString, StringComparison.InvariantCultureIgnoreCase)
                               select s;

                // The query is lazy: the list enumerates it when it binds, and Count() below
                // enumerates the source again.
                AssistListBox.ItemsSource = filtered;
                if (filtered.Count() == 0)
                {
                    AssistListBox.Visibility = Visibility.Hidden;
                }
                else
                {
                    AssistListBox.Visibility = Visibility.Visible;
                }
                if (AssistListBox.Items.Count > 0)
                {
                    AssistListBox.SelectedIndex = 0;
                }
            }
            else
            {
                AssistListBox.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Builds the same prefix query on a worker task and blocks until that task finishes.
        /// Because the query is lazy, matching happens only when the caller enumerates the result,
        /// and it reads compareString at that moment.
        /// </summary>
        private IEnumerable<string> GetFiltered(IList<string> fullList)
        {
            IEnumerable<string> result = new List<string>();
            var task = System.Threading.Tasks.Task.Factory.StartNew<IEnumerable<string>>(() => result = from s in fullList
                                                                                                         where s.StartsWith(this.compareString, StringComparison.InvariantCultureIgnoreCase)
                                                                                                         select s);
            task.Wait();
            return result;
        }
        private void InitRichTextBoxSource()
        {
            // Each line of Lexicons/WordList.txt under the application base directory becomes one
            // entry. If the file is missing, ReadLines throws out of the Loaded handler.
            List<string> data = new List<string>(System.IO.File.ReadLines(AppDomain.CurrentDomain.BaseDirectory + @"Lexicons/WordList.txt"));
            foreach (string s in data)
            {
                ContentAssistSource.Add(s);
            }
        }
        /// <summary>
        /// The default triggers are the 52 ASCII letters, the same letters whose A to Z keys
        /// OnPreviewKeyDown appends.
        /// </summary>
        private void InitRichTextBoxIntellisenseTrigger()
        {
            ContentAssistTriggers.Add('a');
            ContentAssistTriggers.Add('b');
            ContentAssistTriggers.Add('c');
            ContentAssistTriggers.Add('d');
            ContentAssistTriggers.Add('e');
            ContentAssistTriggers.Add('f');
            ContentAssistTriggers.Add('g');
            ContentAssistTriggers.Add('h');
            ContentAssistTriggers.Add('i');
            ContentAssistTriggers.Add('j');
            ContentAssistTriggers.Add('k');
            ContentAssistTriggers.Add('l');
            ContentAssistTriggers.Add('m');
            ContentAssistTriggers.Add('n');
            ContentAssistTriggers.Add('o');
            ContentAssistTriggers.Add('p');
            ContentAssistTriggers.Add('q');
            ContentAssistTriggers.Add('r');
            ContentAssistTriggers.Add('s');
            ContentAssistTriggers.Add('t');
            ContentAssistTriggers.Add('u');
            ContentAssistTriggers.Add('v');
            ContentAssistTriggers.Add('w');
            ContentAssistTriggers.Add('x');
            ContentAssistTriggers.Add('y');
            ContentAssistTriggers.Add('z');
            ContentAssistTriggers.Add('A');
            ContentAssistTriggers.Add('B');
            ContentAssistTriggers.Add('C');
            ContentAssistTriggers.Add('D');
            ContentAssistTriggers.Add('E');
            ContentAssistTriggers.Add('F');
            ContentAssistTriggers.Add('G');
            ContentAssistTriggers.Add('H');
            ContentAssistTriggers.Add('I');
            ContentAssistTriggers.Add('J');
            ContentAssistTriggers.Add('K');
            ContentAssistTriggers.Add('L');
            ContentAssistTriggers.Add('M');
            ContentAssistTriggers.Add('N');
            ContentAssistTriggers.Add('O');
            ContentAssistTriggers.Add('P');
            ContentAssistTriggers.Add('Q');
            ContentAssistTriggers.Add('R');
            ContentAssistTriggers.Add('S');
            ContentAssistTriggers.Add('T');
            ContentAssistTriggers.Add('U');
            ContentAssistTriggers.Add('V');
            ContentAssistTriggers.Add('W');
            ContentAssistTriggers.Add('X');
            ContentAssistTriggers.Add('Y');
            ContentAssistTriggers.Add('Z');
        }
        /// <summary>
        /// Replaces the last length characters before the caret with text. DeleteTextInRun with a
        /// negative count deletes backwards from the caret, within the caret's Run.
        /// </summary>
        private void InsertText(string text, int length)
        {
            // Focus is taken back first, because the call can come while the list box holds focus.
            this.Focus();
            string insertText = text;
            this.CaretPosition.DeleteTextInRun(length * -1);
            this.CaretPosition.InsertTextInRun(insertText);
            // The caret is moved past the inserted text only when that offset yields a position; a
            // null result leaves the caret where it is.
            TextPointer testp = this.CaretPosition.GetPositionAtOffset(insertText.Length);
            if (testp != null)
            {
                this.CaretPosition = testp;
            }
        }
        /// <summary>
        /// Places the list just below the caret through its Margin, with each coordinate clamped to
        /// at least 20 and the padding added. A caret rect at (35, 40) with padding 5 gives a
        /// margin of (40, 65), and a rect at (10, 10) gives (25, 25).
        /// </summary>
        private void ResetAssistListBoxLocation()
        {
            // The rect is measured in this control's coordinates, while the margin applies inside
            // the parent Grid.
            Rect charRect = this.CaretPosition.GetCharacterRect(LogicalDirection.Forward);
            double x = charRect.X < 20 ? 20 : charRect.X;
            double y = charRect.Y < 20 ? 20 : charRect.Y + 20;
            x = Padding.Left + x;
            y = Padding.Top + y;
            AssistListBox.SetCurrentValue(ListBox.MarginProperty, new System.Windows.Thickness(x, y, 0, 0));
        }
        /// <summary>
        /// Tracks the typed word from raw key presses before the text changes, then lets the base
        /// class act and moves the list to the caret's new position.
        /// </summary>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (IsAutoComplete)
            {
                if (e.Key == Key.A || e.Key == Key.B || e.Key == Key.C || e.Key == Key.D || e.Key == Key.E
                    || e.Key == Key.F || e.Key == Key.G || e.Key == Key.H || e.Key == Key.I || e.Key == Key.J
                    || e.Key == Key.K || e.Key == Key.L || e.Key == Key.M || e.Key == Key.N || e.Key == Key.O
                    || e.Key == Key.P || e.Key == Key.Q || e.Key == Key.R || e.Key == Key.S || e.Key == Key.T
                    || e.Key == Key.U || e.Key == Key.V || e.Key == Key.W || e.Key == Key.X || e.Key == Key.Y
                    || e.Key == Key.Z)
                {
                    // Upper case is used only when Shift is the sole modifier, and Caps Lock is
                    // not read. Key names are single capital letters, so Key.A adds "A" or "a".
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    {
                        compareString += e.Key.ToString().ToUpper();
                    }
                    else
                    {
                        compareString += e.Key.ToString().ToLower();
                    }
                }
                else if (e.Key == Key.Back)
                {
                    if (compareString.Length > 0)
                    {
                        // Backspace drops the last tracked character and refilters; with nothing
                        // tracked, compareString stays empty.
                        compareString = compareString.Substring(0, compareString.Length - 1);
                        FilterAssistBoxItemsSource();
                    }
                    else
                    {
                        compareString = string.Empty;
                    }

                }
                else if (e.Key == Key.End || e.Key == Key.Home || e.Key == Key.Space
                    || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up
                    || e.Key == Key.PageUp || e.Key == Key.PageDown)
                {
                    // Home, End, Space, PageUp, PageDown and the left, right and up arrows leave
                    // or end the word, so tracking restarts.
                    compareString = string.Empty;
                }
                // Visibility here depends on length alone; for letters, the later filter in
                // OnTextInput then shows or hides the list by whether anything matches.
                if (compareString.Length > 1)
                {
                    AssistListBox.Visibility = Visibility.Visible;
                }
                else
                {
                    AssistListBox.Visibility = Visibility.Hidden;
                }
                // When a word is tracked, an insert from the list swallows the key so no newline
                // or tab is typed. Otherwise the key passes on and the typed word is added to the
                // source.
                if (e.Key == Key.Return || e.Key == Key.Tab)
                {
                    if (compareString.Length > 0)
                    {
                        if (InsertAssistWord())
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            AddText(compareString);
                        }
                        compareString = string.Empty;
                    }
                }
                if (e.Key == Key.Down)
                {
                    // Down moves focus into the list so arrow keys walk it. The list's own
                    // key-down handler, attached on load, inserts the selection on Enter or Tab.
                    // A hidden list takes no focus; the caret then moves down and the word ends.
                    if (!AssistListBox.Focus())
                    {
                        compareString = string.Empty;
                    }
                }
            }
            // The base call runs after tracking, so the edit or caret move from this key has
            // happened before the list is repositioned.
            base.OnPreviewKeyDown(e);
            if (IsAutoComplete)
            {
                this.ResetAssistListBoxLocation();
            }
        }

        /// <summary>
        /// Runs after the text is in the document. A single trigger character is already in
        /// compareString from OnPreviewKeyDown, so it only refilters; any other input, such as
        /// digits, punctuation or multi-character composition, is appended first. Typing h then e
        /// gives "h" with the list hidden, then "he", which shows the entries starting with he.
        /// </summary>
        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            base.OnTextInput(e);
            if (IsAutoComplete)
            {
                // The length is checked first because char.Parse throws on a string that is not
                // exactly one character.
                if (e.Text.Length == 1 && ContentAssistTriggers.Contains(char.Parse(e.Text)))
                {
                    ResetAssistListBoxLocation();
                    FilterAssistBoxItemsSource();
                    return;
                }
                else
                {
                    compareString += e.Text;
                    FilterAssistBoxItemsSource();
                }
            }
        }
    }
}
