using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes;

namespace Dorvolor.Client.Controls.ManagerControls
{
    /// <summary>
    /// Asks for the history category of a correspondence before it is uploaded. Lists the active
    /// categories; OK is enabled once one is selected and sets DialogResult to true.
    /// </summary>
    public class CorrespondenceHistoryCategoryDialog : Window
    {
        private readonly ListBox _categoryList = new ListBox { DisplayMemberPath = "Description", Height = 250 };

        public CorrespondenceHistoryCategoryDialog(HistoryCategory historyCategory, List<HistoryCategory> historyCategories)
        {
            Title = "Select a History Category";
            Width = 320;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ResizeMode = ResizeMode.NoResize;

            _categoryList.ItemsSource = (historyCategories ?? new List<HistoryCategory>()).Where(category => !category.IsInactive).ToList();
            _categoryList.SelectedItem = historyCategory;

            var ok = new Button { Content = "OK", Width = 75, IsDefault = true, Margin = new Thickness(0, 0, 8, 0) };
            ok.Click += (sender, e) => DialogResult = true;
            var cancel = new Button { Content = "Cancel", Width = 75, IsCancel = true };
            _categoryList.SelectionChanged += (sender, e) => ok.IsEnabled = _categoryList.SelectedItem != null;
            ok.IsEnabled = _categoryList.SelectedItem != null;

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var content = new StackPanel { Margin = new Thickness(10) };
            content.Children.Add(_categoryList);
            content.Children.Add(buttons);
            Content = content;
        }

        /// <summary>
        /// The selected category; null when none is selected.
        /// </summary>
        public HistoryCategory HistoryCategory
        {
            get { return _categoryList.SelectedItem as HistoryCategory; }
        }
    }
}
