/*
 * Adds word completion to a WPF TextBox while IsAutoComplete is true, with the same flow as
 * SpellCheckAutoCompleteRichTextBox. Key presses grow compareString, a ListBox in the parent Grid
 * shows source entries starting with it, and Enter, Tab or a double click replaces the word before
 * the caret with the chosen entry. The Loaded handler must run first, because it fills the source
 * from the word list file, adds default trigger letters and puts the list in the Grid. Here the
 * list sits at a fixed offset instead of following the caret, and the word start is found by
 * scanning the Text for a space.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;


namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// The direct parent must be a Grid to host the list box; completion runs only while
    /// IsAutoComplete is true.
    /// </summary>
    public class SpellCheckAutoCompleteTextBox : TextBox
    {
        /// <summary>
        /// The list is added to the parent Grid on the first Loaded event that finds IsAutoComplete
        /// true.
        /// </summary>
        private ListBox AssistListBox = new ListBox();
        /// <summary>
        /// Holds the part of the current word typed so far; the list is shown only while it has two
        /// or more characters.
        /// </summary>
        private string compareString = string.Empty;
        public SpellCheckAutoCompleteTextBox()
            : base()
        {
            // Each instance gets its own lists, so Add calls do not fill the default lists that
            // the property metadata shares across instances.
            SetCurrentValue(ContentAssistSourceProperty, new List<string>());
            SetCurrentValue(ContentAssistTriggersProperty, new List<char>());
            this.Loaded += new RoutedEventHandler(SpellCheckAutoCompleteTextBox_Loaded);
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
        /// False by default, so the control acts as a plain TextBox.
        /// </summary>
        public static readonly DependencyProperty IsAutoCompleteProperty =
            DependencyProperty.Register("IsAutoComplete", typeof(bool),
            typeof(SpellCheckAutoCompleteTextBox), new UIPropertyMetadata(false));

        /// <summary>
        /// Holds the candidate words, matched by prefix with case ignored; the word list file's
        /// lines are appended on load.
        /// </summary>
        public static readonly DependencyProperty ContentAssistSourceProperty =
            DependencyProperty.Register("ContentAssistSource", typeof(IList<string>),
            typeof(SpellCheckAutoCompleteTextBox), new UIPropertyMetadata(new List<string>()));

        /// <summary>
        /// Single characters whose text input only refilters, because OnPreviewKeyDown has already
        /// appended the letter. An empty list gets a to z and A to Z on load.
        /// </summary>
        public static readonly DependencyProperty ContentAssistTriggersProperty =
            DependencyProperty.Register("ContentAssistTriggers", typeof(IList<char>),
            typeof(SpellCheckAutoCompleteTextBox),
            new UIPropertyMetadata(new List<char>()));

        /// <summary>
        /// The parent check compares exact types, so a class derived from Grid is also rejected. A
        /// non-null Parent on the list box marks setup as done.
        /// </summary>
        void SpellCheckAutoCompleteTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsAutoComplete && AssistListBox.Parent == null)
            {
                if (this.Parent.GetType() != typeof(Grid))
                {
                    throw new Exception("this control must be put in Grid control");
                }
                // This runs only on the first Loaded event, so the word list is appended once.
                InitTextBoxSource();
                // An empty trigger list gets the default letters; a supplied one is kept.
                if (ContentAssistTriggers.Count == 0)
                {
                    InitTextBoxIntellisenseTrigger();
                }
                ((Grid)this.Parent).Children.Add(AssistListBox);
                AssistListBox.MaxHeight = 200;
                AssistListBox.MinWidth = 100;
                // Top-left alignment lets the Margin set in ResetAssistListBoxLocation act as an
                // offset from the cell corner.
                AssistListBox.HorizontalAlignment = HorizontalAlignment.Left;
                AssistListBox.VerticalAlignment = VerticalAlignment.Top;
                AssistListBox.Visibility = Visibility.Hidden;
                // The handlers are attached once, together with adding the list to the Grid.
                AssistListBox.MouseDoubleClick += new MouseButtonEventHandler(AssistListBox_MouseDoubleClick);
                AssistListBox.PreviewKeyDown += new KeyEventHandler(AssistListBox_PreviewKeyDown);
            }

        }

        /// <summary>
        /// Handles keys while the list has focus after Down. Enter or Tab inserts the selection and
        /// is marked handled so the list ignores it.
        /// </summary>
        void AssistListBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                InsertAssistWord();
                e.Handled = true;
                compareString = string.Empty;
            }
            else if (e.Key == Key.Space)
            {
                // Space ends the word, so tracking starts again with the next letter.
                compareString = string.Empty;
            }
            else if (e.Key == Key.Back)
            {
                if (compareString.Length >= 1)
                {
                    compareString.Remove(compareString.Length - 1, 1);

                }
                // Backspace returns focus to the text box.
                this.Focus();
            }
        }

        /// <summary>
        /// The double click has also selected the entry under the mouse, so that entry is inserted.
        /// </summary>
        void AssistListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            InsertAssistWord();
        }
        /// <summary>
        /// Completes the word from the selected entry, hides the list and clears compareString. It
        /// returns false when nothing is selected, which makes OnPreviewKeyDown add the typed word
        /// to the source.
        /// </summary>
        private bool InsertAssistWord()
        {
            bool isInserted = false;
            if (AssistListBox.SelectedIndex != -1)
            {
                int length = compareString.Length;
                if (compareString.Length > 1)
                {
                    // Typed casing is kept for the prefix: "He" with entry "hello" becomes "He" +
                    // "llo" = "Hello".
                    compareString += AssistListBox.SelectedItem.ToString().Substring(compareString.Length);
                }
                // The trailing space ends the word; InsertText works out how much text before the
                // caret to replace.
                InsertText(compareString + " ");
                isInserted = true;
            }
            AssistListBox.Visibility = Visibility.Hidden;
            compareString = string.Empty;
            return isInserted;
        }
        /// <summary>
        /// Stores the word in lower case without checking for duplicates; matching ignores case
        /// anyway.
        /// </summary>
        private void AddText(string text)
        {
            ContentAssistSource.Add(text.ToLower());
        }
        /// <summary>
        /// With two or more tracked characters, entries starting with compareString become the
        /// items, compared case-insensitively with the invariant culture. The list shows only if
        /// something matches, and the first match is selected for Enter or Tab. Shorter input hides
        /// the list.
        /// </summary>
        private void FilterAssistBoxItemsSource()
        {
            if (compareString.Length > 1)
            {
                var filtered = from s in ContentAssistSource
                               where s.StartsWith(compareString, StringComparison.InvariantCultureIgnoreCase)
                               select s;

                // The lazy query is enumerated by the binding and again by Count() below.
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
        /// Builds the prefix query on a worker task and waits for it. The query is lazy, so
        /// matching happens only when the result is enumerated, using compareString at that time.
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
        private void InitTextBoxSource()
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
        /// The defaults are the 52 ASCII letters, matching the letter keys tracked in
        /// OnPreviewKeyDown.
        /// </summary>
        private void InitTextBoxIntellisenseTrigger()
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
        /// Replaces the word before the caret with text and then one more space. For "say he" with
        /// the caret at 6, the scan stops at index 3, the selection covers index 4 to 6, and "he"
        /// is replaced.
        /// </summary>
        private void InsertText(string text)
        {
            this.Focus();
            int caretLocation = this.CaretIndex;
            // At CaretIndex 0 the start is held at 0.
            int startLocation = Math.Max(caretLocation - 1, 0);
            // lastString starts as the single character just before the caret, or as empty at
            // index 0.
            string lastString = this.Text.Substring(startLocation, caretLocation - startLocation);
            bool isReachHomePosition = false;
            // This walks back until the text from startLocation to the caret holds a space, or until
            // it reaches index 0.
            while (!lastString.Contains(' '))
            {
                if (startLocation > 0)
                {
                    startLocation--;
                    lastString = this.Text.Substring(startLocation, caretLocation - startLocation); isReachHomePosition = false;

                }
                else
                {
                    isReachHomePosition = true;
                    break;
                }
            }

            // At index 0 the selection starts at the text's first character, and otherwise just
            // after the space found. Only the text up to the caret is replaced.
            int wordStart = isReachHomePosition ? startLocation : startLocation + 1;
            Select(wordStart, caretLocation - wordStart);
            SelectedText = text + " ";
            // The caret is placed at wordStart plus the length of text, just before the space
            // added above.
            Select(wordStart + text.Length, 0);
        }
        /// <summary>
        /// Positions the list at a fixed offset of (5, 25) from the Grid cell corner, wherever the
        /// caret is.
        /// </summary>
        private void ResetAssistListBoxLocation()
        {
            double x = 5;
            double y = 25;

            AssistListBox.SetCurrentValue(ListBox.MarginProperty, new System.Windows.Thickness(x, y, 0, 0));
        }
        /// <summary>
        /// Tracks the typed word from key presses before the base class edits the text, then
        /// repositions the list.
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
                    // Upper case is used only when Shift is the sole modifier; Key names are
                    // single capital letters, so Key.A adds "A" or "a".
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
                else if (e.Key == Key.End || e.Key == Key.Home || e.Key == Key.Space)
                {
                    // Only Home, End and Space restart tracking here; arrow and page keys leave
                    // compareString as it is.
                    compareString = string.Empty;
                }
                // Visibility here depends on length alone; for letters, the filter in OnTextInput
                // decides it afterwards by whether anything matches.
                if (compareString.Length > 1)
                {
                    AssistListBox.Visibility = Visibility.Visible;
                }
                else
                {
                    AssistListBox.Visibility = Visibility.Hidden;
                }
                // When a word is tracked, a successful insert swallows the key so no newline or
                // tab is typed. Otherwise the typed word is added to the source.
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
                // Down moves focus into the list so that the arrow keys walk its items.
                if (e.Key == Key.Down)
                {
                    AssistListBox.Focus();
                }
            }
            // The base call runs after tracking so that this key's edit happens before the list is
            // repositioned.
            base.OnPreviewKeyDown(e);
            if (IsAutoComplete)
            {
                this.ResetAssistListBoxLocation();
            }
        }

        /// <summary>
        /// Runs after the text is in the box. A single trigger character only refilters, because
        /// its key already added it to compareString; any other input, such as a digit or
        /// punctuation, is appended first.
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
