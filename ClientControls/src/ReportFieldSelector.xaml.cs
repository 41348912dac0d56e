/*
 * A WPF control that lets the user pick report fields from a tree, either one at a time through
 * tree selection or several at once through checkboxes. Setting ReportFieldType reloads
 * ReportFields from the global data lists, and IsMultiSelect swaps the tree's item template
 * between the two modes. SearchText, SelectedFields and IsSelectedVisibleOnly all feed one filter
 * predicate that is applied to the "cvsFields" collection view. Typing in the search is debounced
 * by a one-shot timer that hands the filtering back to the UI thread. Checkbox clicks change
 * SelectedFields in place and raise SelectionsChanged, and double-clicking a tree item raises
 * FieldDoubleClick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dorvolor.DataTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using static Dorvolor.Client.Globals;
using System.Timers;
using System.Windows.Threading;
using Dorvolor.DataTypes.EventArguments;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for ReportFieldSelector.xaml
    /// </summary>
    public partial class ReportFieldSelector : UserControl
    {
        /// <summary>
        /// Single-selection result, written by tvElements_SelectedItemChanged whenever the tree's
        /// selected item changes.
        /// </summary>
        public static readonly DependencyProperty SelectedFieldProperty = DependencyProperty.Register("SelectedField", typeof(ReportField), typeof(ReportFieldSelector), new FrameworkPropertyMetadata(null));
        public ReportField SelectedField
        {
            get
            {
                return (ReportField)GetValue(SelectedFieldProperty);
            }
            set
            {
                SetValue(SelectedFieldProperty, value);
            }
        }

        /// <summary>
        /// The metadata default is one List object created at registration and shared by every
        /// instance that has not set the property, which is why the constructor assigns each
        /// instance its own list.
        /// </summary>
        public static readonly DependencyProperty SelectedFieldsProperty = DependencyProperty.Register("SelectedFields", typeof(List<ReportField>), typeof(ReportFieldSelector), new FrameworkPropertyMetadata(new List<ReportField>(), OnSelectedFieldsChanged));
        public List<ReportField> SelectedFields
        {
            get
            {
                return (List<ReportField>)GetValue(SelectedFieldsProperty);
            }
            set
            {
                SetValue(SelectedFieldsProperty, value);
            }
        }
        private static void OnSelectedFieldsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReportFieldSelector selector = (ReportFieldSelector)d;
            selector.OnSelectedFieldsChanged(e);
        }
        /// <summary>
        /// Runs only when the list object itself is replaced; Add and Remove from the checkbox
        /// handlers do not pass through here, so they do not reapply the filter.
        /// </summary>
        protected virtual void OnSelectedFieldsChanged(DependencyPropertyChangedEventArgs e)
        {
            this.SetFilter();
        }

        public static readonly DependencyProperty IsMultiSelectProperty = DependencyProperty.Register("IsMultiSelect", typeof(bool), typeof(ReportFieldSelector), new FrameworkPropertyMetadata(false, OnIsMultiSelectChanged));
        public bool IsMultiSelect
        {
            get
            {
                return (bool)GetValue(IsMultiSelectProperty);
            }
            set
            {
                SetValue(IsMultiSelectProperty, value);
            }
        }
        private static void OnIsMultiSelectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReportFieldSelector selector = (ReportFieldSelector)d;
            selector.OnIsMultiSelectChanged(e);
        }
        protected virtual void OnIsMultiSelectChanged(DependencyPropertyChangedEventArgs e)
        {
            this.SetTemplate();
        }

        /// <summary>
        /// Default None makes LoadFields leave ReportFields null until a concrete type is set.
        /// </summary>
        public static readonly DependencyProperty ReportFieldTypeProperty = DependencyProperty.Register("ReportFieldType", typeof(ReportFieldType), typeof(ReportFieldSelector), new FrameworkPropertyMetadata(ReportFieldType.None, OnReportFieldTypeChanged));
        public ReportFieldType ReportFieldType
        {
            get
            {
                return (ReportFieldType)GetValue(ReportFieldTypeProperty);
            }
            set
            {
                SetValue(ReportFieldTypeProperty, value);
            }
        }
        private static void OnReportFieldTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReportFieldSelector selector = (ReportFieldSelector)d;
            selector.OnReportFieldTypeChanged(e);
        }
        protected virtual void OnReportFieldTypeChanged(DependencyPropertyChangedEventArgs e)
        {
            this.LoadFields();
        }

        /// <summary>
        /// Has no change callback; LoadFields is the only code here that writes it.
        /// </summary>
        public static readonly DependencyProperty ReportFieldsProperty = DependencyProperty.Register("ReportFields", typeof(List<ReportField>), typeof(ReportFieldSelector), new FrameworkPropertyMetadata(null));
        public List<ReportField> ReportFields
        {
            get
            {
                return (List<ReportField>)GetValue(ReportFieldsProperty);
            }
            set
            {
                SetValue(ReportFieldsProperty, value);
            }
        }

        /// <summary>
        /// The empty-string default lets FieldFilter call ToLower and Trim without a null check.
        /// </summary>
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register("SearchText", typeof(string), typeof(ReportFieldSelector), new FrameworkPropertyMetadata("", OnSearchTextChanged));
        public string SearchText
        {
            get
            {
                return (string)GetValue(SearchTextProperty);
            }
            set
            {
                SetValue(SearchTextProperty, value);
            }
        }
        private static void OnSearchTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReportFieldSelector selector = (ReportFieldSelector)d;
            selector.OnSearchTextChanged(e);
        }

        public static readonly DependencyProperty IsSelectedVisibleOnlyProperty = DependencyProperty.Register("IsSelectedVisibleOnly", typeof(bool), typeof(ReportFieldSelector), new FrameworkPropertyMetadata(false, OnIsSelectedVisibleOnlyChanged));
        public bool IsSelectedVisibleOnly
        {
            get
            {
                return (bool)GetValue(IsSelectedVisibleOnlyProperty);
            }
            set
            {
                SetValue(IsSelectedVisibleOnlyProperty, value);
            }
        }
        private static void OnIsSelectedVisibleOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReportFieldSelector selector = (ReportFieldSelector)d;
            selector.OnIsSelectedVisibleOnlyChanged(e);
        }
        protected virtual void OnIsSelectedVisibleOnlyChanged(DependencyPropertyChangedEventArgs e)
        {
            this.SetFilter();
        }


        /// <summary>
        /// Raised with the ReportField under a double-clicked tree item.
        /// </summary>
        public event EventHandler<EventArgs<ReportField>> FieldDoubleClick;

        /// <summary>
        /// Raised once per field added or removed through the checkboxes or the clear button.
        /// </summary>
        public event EventHandler<SelectionChangedArgs> SelectionsChanged;

        /// <summary>
        /// Debounce timer for search; it is null whenever no search is pending and is recreated on
        /// the next text change.
        /// </summary>
        private Timer _searchTimer;

        public ReportFieldSelector()
        {
            InitializeComponent();
            // SetCurrentValue gives this instance a private list without replacing a binding or a
            // locally set value.
            SetCurrentValue(SelectedFieldsProperty, new List<ReportField>());
        }

        /// <summary>
        /// Keeps only active fields that have both a MergeDescription and a MergeCategory.
        /// ClientField and MergeField read the same ClientReportFields source, and any other type
        /// clears the list to null.
        /// </summary>
        private void LoadFields()
        {
            if (this.ReportFieldType == ReportFieldType.SubgroupField)
            {
                this.ReportFields = Globals.Data.SubgroupFields.Where(fd => !fd.IsInactive && fd.MergeDescription != null && fd.MergeCategory != null).ToList();
            }
            else if (this.ReportFieldType == ReportFieldType.ClientField)
            {
                this.ReportFields = Globals.Data.ClientReportFields.Where(fd => !fd.IsInactive && fd.MergeDescription != null && fd.MergeCategory != null).ToList();
            }
            else if (this.ReportFieldType == ReportFieldType.MergeField)
            {
                this.ReportFields = Globals.Data.ClientReportFields.Where(fd => !fd.IsInactive && fd.MergeDescription != null && fd.MergeCategory != null).ToList();
            }
            else
            {
                this.ReportFields = null;
            }
        }

        /// <summary>
        /// Called only from the IsMultiSelect callback, so the tree uses the XAML-declared template
        /// until that property changes.
        /// </summary>
        private void SetTemplate()
        {
            if (IsMultiSelect)
            {
                this.tvElements.ItemTemplate = this.Resources["MultiMasterTemplate"] as HierarchicalDataTemplate;
            }
            else
            {
                this.tvElements.ItemTemplate = this.Resources["ElementMasterTemplate"] as HierarchicalDataTemplate;
            }
        }

        /// <summary>
        /// Raises the event only when the sender is a TreeViewItem whose DataContext is a
        /// ReportField; any other case returns without marking the event handled.
        /// </summary>
        private void tvElements_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = sender as TreeViewItem;
            if (tvi == null) { return; }
            ReportField rpt = tvi.DataContext as ReportField;
            if (rpt == null) { return; }

            RaiseFieldDoubleClick(rpt);
            e.Handled = true;
        }
        private void RaiseFieldDoubleClick(ReportField field)
        {
            if (FieldDoubleClick != null)
            {
                FieldDoubleClick(this, new EventArgs<ReportField>(field));
            }
        }

        /// <summary>
        /// Debounces typing: the first change creates a 400 ms one-shot timer, and each later
        /// change before it fires restarts the countdown. For example, changes at 0, 200 and 500 ms
        /// give a single filter pass at about 900 ms.
        /// </summary>
        protected virtual void OnSearchTextChanged(DependencyPropertyChangedEventArgs e)
        {
            if (_searchTimer == null)
            {
                _searchTimer = new Timer();
                _searchTimer.AutoReset = false;
                _searchTimer.Interval = 400;
                _searchTimer.Elapsed += SearchTimer_Elapsed;
                _searchTimer.Start();
            }
            else
            {
                _searchTimer.Stop();
                _searchTimer.Start();
            }
        }

        /// <summary>
        /// Elapsed fires on a thread-pool thread, so the filter work is posted to the control's
        /// Dispatcher. Afterwards the timer is unhooked and dropped, so the next text change starts
        /// a fresh one.
        /// </summary>
        private void SearchTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.SetFilter();
                if (_searchTimer != null)
                {
                    _searchTimer.Elapsed -= SearchTimer_Elapsed;
                    _searchTimer = null;
                }
            }));
        }

        /// <summary>
        /// Assigning the Filter property makes the view re-evaluate every item, so this call also
        /// serves as a refresh after any selection or search change. If the view does not exist
        /// yet, nothing happens.
        /// </summary>
        private void SetFilter()
        {
            ICollectionView cvFields = (this.FindResource("cvsFields") as CollectionViewSource).View;

            if (cvFields != null)
            {
                cvFields.Filter = new Predicate<Object>(FieldFilter);
            }
        }

        /// <summary>
        /// Items that are not ReportFields are hidden. When IsSelectedVisibleOnly is set, only
        /// members of SelectedFields pass. Among those, the match is a case-insensitive substring
        /// test against the trimmed search text: " name " matches "Client Name", and an empty
        /// search matches every item.
        /// </summary>
        private bool FieldFilter(Object obj)
        {
            ReportField reportField = obj as ReportField;
            if (reportField == null) { return false; }

            if (IsSelectedVisibleOnly)
            {
                if (!SelectedFields.Contains(reportField))
                {
                    return false;
                }
            }

            return reportField.Description.ToLower().Contains(SearchText.ToLower().Trim());
        }

        /// <summary>
        /// GetValueOrDefault being true already implies HasValue, so the condition means "checked";
        /// an indeterminate null state counts as unchecked and removes the field. Add appends
        /// without checking for an existing entry, and Remove drops only the first match.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            ReportField reportField = chk.DataContext as ReportField;
            if (chk.IsChecked.GetValueOrDefault() && chk.IsChecked.HasValue)
            {
                SelectedFields.Add(reportField);
            }
            else
            {
                SelectedFields.Remove(reportField);
            }
            // The flag recomputes the same checked test, so subscribers learn whether the field
            // was added or removed.
            RaiseSelectionChanged(reportField, chk.IsChecked.GetValueOrDefault() && chk.IsChecked.HasValue);
        }
        private void RaiseSelectionChanged(ReportField field, bool isAdded)
        {
            if (SelectionsChanged != null)
            {
                SelectionsChanged(this, new SelectionChangedArgs(field, isAdded));
            }
        }

        /// <summary>
        /// Sets each checkbox from current SelectedFields membership when it loads, so checkboxes
        /// created later, for example after the template swap, show the right state instead of a
        /// stale one.
        /// </summary>
        private void CheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            ReportField reportField = chk.DataContext as ReportField;

            if (SelectedFields.Contains(reportField))
            {
                chk.IsChecked = true;
            }
            else
            {
                chk.IsChecked = false;
            }
        }

        /// <summary>
        /// Any selected item that is not a ReportField, or no selection at all, sets SelectedField
        /// to null.
        /// </summary>
        private void tvElements_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SelectedField = this.tvElements.SelectedItem as ReportField;
        }

        /// <summary>
        /// Raises a removal for every field in the current list first, then assigns a new list
        /// instead of clearing the old one, so the change goes through the SelectedFields property
        /// setter.
        /// </summary>
        private void btnClearFields_Click(object sender, RoutedEventArgs e)
        {
            foreach (ReportField rpt in this.SelectedFields)
            {
                RaiseSelectionChanged(rpt, false);
            }
            this.reportFieldSelector.SelectedFields = new List<ReportField>();
        }
    }

    /// <summary>
    /// Event data for SelectionsChanged: the affected field and whether it was added (true) or
    /// removed (false).
    /// </summary>
    public class SelectionChangedArgs : EventArgs
    {
        public ReportField ReportField { get; set; }
        public bool IsAdded { get; set; }

        public SelectionChangedArgs(ReportField field, bool isAdded)
        {
            this.ReportField = field;
            this.IsAdded = isAdded;
        }
    }
}
