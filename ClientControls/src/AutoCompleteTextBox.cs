namespace Dorvolor.Client.Controls.ClientControls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.ComponentModel;

    /// <summary>
    /// The AutoComplete TextBox Control
    /// </summary>
    public class AutoCompleteTextBox : Control, INotifyPropertyChanged
    {
        private const string ListBoxName = "PART_ItemsSource";
        private const string PopupName = "PART_Popup";
        private const string TextBoxName = "PART_TextBox";

        private List<string> _strings;
        private bool _tabFlag;
        private ListBox _listbox;
        private Popup _popup;
        private TextBox _textbox;

        /// <summary>
        /// Static constructor to register mappings
        /// </summary>
        static AutoCompleteTextBox()
        {
            // do DefaultStyleKey override
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(AutoCompleteTextBox),
                new FrameworkPropertyMetadata(typeof(AutoCompleteTextBox)));
        }

        /// <summary>
        /// Enables data binding against the Text property
        /// </summary>
        public string Text
        {
            get
            {
                // Before the template is applied, Text reads as an empty string. It has no setter
                // and changes only through typing or picking a suggestion.
                if (_textbox == null)
                {
                    return String.Empty;
                }
                else
                {
                    return _textbox.Text;
                }
            }
        }

        /// <summary>
        /// Gets or sets the String source.
        /// </summary>
        /// <value>The String source.</value>
        public List<string> StringSource
        {
            get
            {
                return _strings;
            }
            set
            {
                List<string> itemstrings = value;
                if (itemstrings == null)
                {
                    // A null source is stored as is, and the TextChanged handler then never opens
                    // the popup.
                    _strings = itemstrings;
                    return;
                }

                // sort the list; could have been sorted externally, but to be sure.
                itemstrings.Sort();

                // case-sensitive or not?
                if (IsCaseSensitive)
                {
                    _strings = new List<string>(itemstrings.Distinct());
                }
                else
                {
                    // StringSorter serves as the equality comparer for dropping duplicates.
                    _strings = new List<string>(itemstrings.Distinct(new StringSorter()));
                }
            }
        }

        /// <summary>
        /// Handles the MouseDoubleClick event of the _listbox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void _listbox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click on empty space in the list selects nothing and is ignored.
            if (_listbox.SelectedItem == null)
            {
                return;
            }

            // The popup is closed first, and _tabFlag stops the text assignment below from
            // reopening it with new suggestions.
            _tabFlag = true;
            _popup.IsOpen = false;
            _textbox.Text = _listbox.SelectedItem as string;
            _textbox.SelectionStart = _textbox.Text.Length;
            _tabFlag = false;

            // give focus back to our editbox
            _textbox.Focus();
        }

        /// <summary>
        /// Handles the Closed event of the _popup control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _popup_Closed(object sender, EventArgs e)
        {
            // the edit's accepttab property was forced while the Popup was open,
            // so restore the configured value
            _textbox.AcceptsTab = AcceptsTab;

            // also restore the accepts return state before closing
            _textbox.AcceptsReturn = AcceptsReturn;            
        }

        /// <summary>
        /// Handles the Opened event of the _popup control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _popup_Opened(object sender, EventArgs e)
        {
            // tab and return key behaviour
            _textbox.AcceptsTab = true;
            _textbox.AcceptsReturn = true;
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the _textbox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void _textbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Tab) ||
                (e.Key == Key.Return))
            {
                // Tab and Return are taken over only while a suggestion is selected in an open
                // popup. Otherwise they reach the text box, which uses the configured AcceptsTab
                // and AcceptsReturn once the popup has closed.
                if (_popup.IsOpen &&
                    _listbox.SelectedItem != null)
                {
                    // While _tabFlag is set, the TextChanged handler closes the popup and returns
                    // instead of building new suggestions. That is how accepting an item with Tab
                    // or Return also closes the list.
                    _tabFlag = true;
                    _textbox.Text = _listbox.SelectedItem as string;
                    _tabFlag = false;
                    // This puts the caret after the accepted text so typing continues at the end.
                    _textbox.SelectionStart = _textbox.Text.Length;
                    e.Handled = true;
                    return;
                }
            }

            // Up and Down do not check whether the popup is open. At index 0, or with nothing
            // selected, the key goes on to the text box.
            if (e.Key == Key.Up)
            {
                if (_listbox.SelectedIndex > 0)
                {
                    _listbox.SelectedIndex--;
                    _listbox.ScrollIntoView(_listbox.SelectedItem);
                    e.Handled = true;
                    return;
                }
            }
            if (e.Key == Key.Down)
            {
                // Down needs an existing selection (index 0 or more). It never moves from "no
                // selection" to the first item.
                if (_listbox.SelectedIndex < (_listbox.Items.Count - 1) &&
                    _listbox.SelectedIndex >= 0)
                {
                    _listbox.SelectedIndex++;
                    _listbox.ScrollIntoView(_listbox.SelectedItem);
                    e.Handled = true;
                    return;
                }
            }
            if (e.Key == Key.Escape)
            {
                if (_popup.IsOpen)
                {
                    _popup.IsOpen = false;
                    e.Handled = true;
                    return;
                }
            }
            if (e.Key == Key.Home)
            {
                if (_popup.IsOpen && _listbox.Items.Count > 0)
                {
                    // first item
                    _listbox.ScrollIntoView(_listbox.Items[0]);
                    _listbox.SelectedIndex = 0;
                    e.Handled = true;
                    return;
                }
            }
            if (e.Key == Key.End)
            {
                if (_popup.IsOpen && _listbox.Items.Count > 0)
                {
                    // last item
                    _listbox.ScrollIntoView(_listbox.Items[_listbox.Items.Count - 1]);

                    _listbox.SelectedIndex = _listbox.Items.Count - 1;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the _textbox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void _textbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string prefixMatch;
            List<string> matching;
            // The old items are cleared first so that every early return below leaves the list
            // empty.
            _listbox.ItemsSource = null;
            // Binding clients are told about every edit, including those made while _tabFlag is
            // set and those that do not open the popup.
            FireChangedProperty("Text");

            // is autocomplete enabled?
            if (!IsAutoCompleteEnabled ||
                _textbox.Text.Trim().Length == 0 ||
                _tabFlag ||
                _textbox.Text.Length < MinimumCharacterLength ||
                _strings == null ||
                _strings.Count == 0)
            {
                _popup.IsOpen = false;
                return;
            }

            // search string given by the user:
            string searchString = _textbox.Text;

            // get all the items matching the text entered so far
            if (IsCaseSensitive)
            {
                matching = _strings.FindAll(item => item.Contains(searchString));
            }
            else
            {
                // Matching is by substring, not prefix: typing "an" lists "Banana". ToLower uses
                // the current culture, so the case-insensitive match follows the user's locale.
                matching = _strings.FindAll(item => item.ToLower().Contains(searchString.ToLower()));
            }

            // attach matching items
            if (matching.Count == 0)
            {
                _popup.IsOpen = false;
                return;
            }

            // just one result?
            if (matching.Count == 1 && String.Compare(matching[0], _textbox.Text, true) == 0)
            {
                _popup.IsOpen = false;
                return;
            }

            // matching holds at least one item here, so Items[0] below always exists.
            _popup.IsOpen = true;
            _listbox.ItemsSource = matching;

            // select the item that starts with the entered text
            prefixMatch = matching.Find(item => item.ToLower().StartsWith(searchString.ToLower()));
            if (prefixMatch == null)
            {
                // none of the items start with the entered text, so select the first in the list for now
                _listbox.ScrollIntoView(_listbox.Items[0]);
                _listbox.SelectedIndex = 0;
                _listbox.ScrollIntoView(_listbox.SelectedItem);
            }
            else
            {
                // With fewer than 10 items the list is first scrolled to the top, so the whole
                // short list stays in view before the selection is brought into view.
                if (_listbox.Items.Count < 10)
                {
                    _listbox.ScrollIntoView(_listbox.Items[0]);
                }
                _listbox.SelectedItem = prefixMatch;
                _listbox.ScrollIntoView(prefixMatch);
            }
        }

        /// <summary>
        /// Positions child elements while the popup is temporarily closed, then restores the popup state.
        /// </summary>
        /// <param name="arrangeBounds">The final area within the parent for arranging this element.</param>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Closing the popup for the base arrange and reopening it afterwards places it again
            // against the new layout. Each toggle also runs the Closed and Opened handlers, so
            // AcceptsTab and AcceptsReturn are restored and then forced true again.
            bool wasPopupOpen = false;
            if (_popup != null)
            {
                wasPopupOpen = _popup.IsOpen;
                _popup.IsOpen = false;
            }

            var size = base.ArrangeOverride(arrangeBounds);
            if (_popup != null)
            {
                _popup.IsOpen = wasPopupOpen;
            }
            return size;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The template must contain all three named parts, or an ArgumentException is thrown.
            // The text box is hooked up before the popup is looked up, so a missing popup still
            // leaves those text box handlers attached.
            base.OnApplyTemplate();

            // as we've applied a template at this point all named parts should be found in the template
            _textbox = Template.FindName(TextBoxName, this) as TextBox;
            if (_textbox == null)
            {
                throw new ArgumentException("Missing PART_TextBox");
            }
            _textbox.PreviewKeyDown += _textbox_PreviewKeyDown;
            // The configured values are copied to the inner text box. The popup handlers override
            // them only while it is open.
            _textbox.AcceptsReturn = AcceptsReturn;
            _textbox.AcceptsTab = AcceptsTab;
            _textbox.TextChanged += _textbox_TextChanged;

            _popup = Template.FindName(PopupName, this) as Popup;
            if (_popup == null)
            {
                throw new ArgumentException("Missing PART_Popup");
            }
            _popup.Opened += _popup_Opened;
            _popup.Closed += _popup_Closed;

            _listbox = Template.FindName(ListBoxName, this) as ListBox;
            if (_listbox == null)
            {
                throw new ArgumentException("Missing PART_ItemsSource");
            }
            _listbox.MouseDoubleClick += _listbox_MouseDoubleClick;
        }

        /// <summary>
        /// Fires the changed property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void FireChangedProperty(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Dependency properties
        /// <summary>
        /// Flag indicating whether or not to enable autocompletion
        /// </summary>
        public bool IsAutoCompleteEnabled
        {
            get
            {
                return (bool)GetValue(IsAutoCompleteEnabledProperty);
            }
            set
            {
                SetValue(IsAutoCompleteEnabledProperty, value);
            }
        }

        /// <summary>
        /// Tabkey usage
        /// </summary>
        public bool AcceptsTab
        {
            get
            {
                return (bool)GetValue(AcceptsTabProperty);
            }
            set
            {
                SetValue(AcceptsTabProperty, value);
            }
        }

        /// <summary>
        /// Enter key usage
        /// </summary>
        public bool AcceptsReturn
        {
            get
            {
                return (bool)GetValue(AcceptsReturnProperty);
            }
            set
            {
                SetValue(AcceptsReturnProperty, value);
            }
        }

        /// <summary>
        /// Indicating the minimum characters to have typed in before autocompletion suggestion starts
        /// </summary>
        public int MinimumCharacterLength
        {
            get
            {
                return (int)GetValue(MinimumCharacterLengthProperty);
            }
            set
            {
                SetValue(MinimumCharacterLengthProperty, value);
            }
        }

        /// <summary>
        /// Called when [minimum character length property changed].
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnMinimumCharacterLengthPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // not used
        }

        /// <summary>
        /// Called when [coerce character length property].
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="args">The args.</param>
        /// <returns></returns>
        private static object OnCoerceCharacterLengthProperty(DependencyObject obj, object args)
        {
            // The minimum length is clamped to the range 1 to 5, so 0 becomes 1 and 8 becomes 5.
            if ((int)args < 1)
            {
                return 1;
            }
            if ((int)args > 5)
            {
                return 5;
            }
            return args;
        }

        /// <summary>
        /// Case sensitivity
        /// </summary>
        public bool IsCaseSensitive
        {
            get
            {
                return (bool)GetValue(IsCaseSensitiveProperty);
            }
            set
            {
                SetValue(IsCaseSensitiveProperty, value);
            }
        }

        /// <summary>
        /// Width of the suggestion listbox
        /// </summary>
        public double SuggestionListWidth
        {
            get
            {
                return (double)GetValue(SuggestionListWidthProperty);
            }
            set
            {
                SetValue(SuggestionListWidthProperty, value);
            }
        }

        /// <summary>
        /// The registration of the enable autocompletion dependency property
        /// </summary>
        public static readonly DependencyProperty IsAutoCompleteEnabledProperty = DependencyProperty.Register(
                    "IsAutoCompleteEnabled", typeof(bool), typeof(AutoCompleteTextBox), new UIPropertyMetadata(true));

        /// <summary>
        /// The registration of the accepts tab dependency property
        /// </summary>
        public static readonly DependencyProperty AcceptsTabProperty = DependencyProperty.Register(
                    "AcceptsTab", typeof(bool), typeof(AutoCompleteTextBox), new UIPropertyMetadata(false));

        /// <summary>
        /// The registration of the accepts return dependency property
        /// </summary>
        public static readonly DependencyProperty AcceptsReturnProperty = DependencyProperty.Register(
                    "AcceptsReturn", typeof(bool), typeof(AutoCompleteTextBox), new UIPropertyMetadata(false));

        /// <summary>
        /// The registration of the mimum character length dependency property
        /// </summary>
        public static readonly DependencyProperty MinimumCharacterLengthProperty = DependencyProperty.Register(
            "MinimumCharacterLength", typeof(int), typeof(AutoCompleteTextBox),
            new FrameworkPropertyMetadata(1, FrameworkPropertyMetadataOptions.Inherits,
             new PropertyChangedCallback(OnMinimumCharacterLengthPropertyChanged), new CoerceValueCallback(OnCoerceCharacterLengthProperty)));

        /// <summary>
        /// The registration of the case-sensitive dependency property
        /// </summary>
        public static readonly DependencyProperty IsCaseSensitiveProperty = DependencyProperty.Register(
                    "IsCaseSensitive", typeof(bool), typeof(AutoCompleteTextBox), new UIPropertyMetadata(false));

        /// <summary>
        /// The registration of the suggestion listbox width property
        /// </summary>
        public static readonly DependencyProperty SuggestionListWidthProperty = DependencyProperty.Register(
                    "SuggestionListWidth", typeof(double), typeof(AutoCompleteTextBox), new UIPropertyMetadata(200.0));

        #endregion

        #region events

        /// <summary>
        /// Property changed event handler to enable data binding to Text property
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
