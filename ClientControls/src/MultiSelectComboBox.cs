using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Dorvolor.Client.Controls
{
    /// <summary>
    /// A combo box whose items (the pairs of a Dictionary&lt;string, object&gt; ItemsSource) show as
    /// check boxes named by their keys. The checked pairs are SelectedItems, the box shows their
    /// keys, and SelectionChanged is raised whenever an item is checked or unchecked.
    /// </summary>
    public class MultiSelectComboBox : ComboBox
    {
        public MultiSelectComboBox()
        {
            var checkBox = new FrameworkElementFactory(typeof(CheckBox));
            checkBox.SetBinding(ContentControl.ContentProperty, new Binding("Key"));
            checkBox.AddHandler(LoadedEvent, new RoutedEventHandler(ItemCheckBox_Loaded));
            checkBox.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(ItemCheckBox_CheckChanged));
            checkBox.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(ItemCheckBox_CheckChanged));
            ItemTemplate = new DataTemplate { VisualTree = checkBox };
            IsEditable = true;
            IsReadOnly = true;
        }

        public Dictionary<string, object> SelectedItems
        {
            get { return (Dictionary<string, object>)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(Dictionary<string, object>), typeof(MultiSelectComboBox),
                new FrameworkPropertyMetadata(null, OnSelectedItemsChanged));

        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MultiSelectComboBox)d).UpdateText();
        }

        /// <summary>
        /// Picking a row would put its pair in the box; the box keeps showing the checked keys.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            UpdateText();
        }

        private void ItemCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            if (checkBox.DataContext is KeyValuePair<string, object>)
            {
                checkBox.IsChecked = SelectedItems != null && SelectedItems.ContainsKey(((KeyValuePair<string, object>)checkBox.DataContext).Key);
            }
        }

        private void ItemCheckBox_CheckChanged(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            if (!(checkBox.DataContext is KeyValuePair<string, object>))
            {
                return;
            }

            var item = (KeyValuePair<string, object>)checkBox.DataContext;
            var selectedItems = SelectedItems ?? new Dictionary<string, object>();
            // Loaded sets the state the box already has; only a real change is passed on.
            if ((checkBox.IsChecked == true) == selectedItems.ContainsKey(item.Key))
            {
                return;
            }

            if (checkBox.IsChecked == true)
            {
                selectedItems.Add(item.Key, item.Value);
            }
            else
            {
                selectedItems.Remove(item.Key);
            }
            SelectedItems = selectedItems;
            UpdateText();
            RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, new List<object>(), new List<object>()));
        }

        private void UpdateText()
        {
            Text = SelectedItems == null ? string.Empty : string.Join(", ", SelectedItems.Keys.OrderBy(key => key));
        }
    }
}
