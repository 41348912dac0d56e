using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// A search box that picks one record: Enter opens WindowFastFind with the typed text, and the
    /// pick becomes SelectedObject (as WindowFastFind gives it) and raises SelectionChanged. The box
    /// shows the selected family's name.
    /// </summary>
    public class FastFindSelector : UserControl
    {
        private object _selectedObject;

        public FastFindSelector()
        {
            SearchBox = new SearchBox();
            SearchBox.KeyDown += SearchBox_KeyDown;
            Content = SearchBox;
        }

        public ReportTableType SearchType { get; set; }

        public ReportTableType SelectionType { get; set; }

        public SearchBox SearchBox { get; private set; }

        public event EventHandler SelectionChanged;

        public object SelectedObject
        {
            get { return _selectedObject; }
            set
            {
                _selectedObject = value;
                SearchBox.Text = (value is Family) ? ((Family)value).Name : Convert.ToString(value);
            }
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter || SearchBox.IsReadOnly)
                return;

            e.Handled = true;
            var fastFind = new WindowFastFind(SearchType, SelectionType, false) { SearchText = SearchBox.Text, Owner = Window.GetWindow(this) };
            if (fastFind.ShowDialog() != true)
                return;

            SelectedObject = fastFind.SelectedObject;

            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }
    }
}
