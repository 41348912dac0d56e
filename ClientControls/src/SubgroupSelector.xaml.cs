/*
 * Presents the subgroup tree from Globals.Data in a tree view and, for the chosen non-folder
 * subgroup, builds a grid of prompt and editor rows whose answers are read back as a map from
 * detail id to text. A selection can come from the tree, from SelectedSubgroup, or by id through
 * SelectedSubgroupId and SelectSubgroupById. An id requested before the list is loaded is
 * remembered and applied by LoadData. Choosing a subgroup rebuilds the prompts, seeds them from
 * the stored responses and raises SelectionChanged, as does each edit of a value. Selection-list
 * choices are fetched from the Subgroup service once per element and cached.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Dorvolor.Client.Controls.ClientControls;
using static Dorvolor.Client.Globals;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.PresentationLayer;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for SubgroupSelector.xaml
    /// </summary>
    public partial class SubgroupSelector : UserControl
    {
        /// <summary>
        /// Raised after a non-folder subgroup becomes selected, and after any prompt value is
        /// edited through a combo box, text box or date picker.
        /// </summary>
        public event EventHandler<EventArgs> SelectionChanged;

        /// <summary>
        /// Gets or sets the subgroup responses.
        /// </summary>
        /// <value>The subgroup responses.</value>
        public Dictionary<int, string> SubgroupResponses
        {
            get { return GetSubgroupResponses(); }
            set
            {
                // Stored responses are read only until prompt controls exist or while no subgroup is
                // selected; otherwise the getter rebuilds answers from the selected subgroup's details.
                if (value != _subgroupResponses)
                    _subgroupResponses = value;
            }
        }

        /// <summary>
        /// Chooses between the list with a none entry and the plain list in LoadData, and enables
        /// the fallback to id 0 in SelectSubgroupById. It must be set before LoadData runs to
        /// affect the list.
        /// </summary>
        public bool IsNoneAvailable { get; set; }

        /// <summary>
        /// Used to indicate whether the subgroup control is done loading the subgroup tree
        /// </summary>

        public bool IsLoaded
        {
            get { return (bool)GetValue(IsLoadedProperty); }
            set { SetValue(IsLoadedProperty, value); }
        }

        /// <summary>
        /// Set to true at the end of LoadData. It stays false if LoadData returns early because no
        /// user is logged in.
        /// </summary>
        public static readonly DependencyProperty IsLoadedProperty =
            DependencyProperty.Register("IsLoaded", typeof(bool), typeof(SubgroupSelector), new FrameworkPropertyMetadata(false, OnIsLoadedChanged));

        private static void OnIsLoadedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Get or set the selected <see cref="Subgroup"/>. If not using binding, you can use the
        /// <see cref="SelectedSubgroupId"/>.
        /// </summary>

        public Subgroup SelectedSubgroup
        {
            get { return (Subgroup)GetValue(SelectedSubgroupProperty); }
            set { SetValue(SelectedSubgroupProperty, value); }
        }

        public static readonly DependencyProperty SelectedSubgroupProperty =
            DependencyProperty.Register("SelectedSubgroup", typeof(Subgroup), typeof(SubgroupSelector), new FrameworkPropertyMetadata(null, OnSelectedSubgroupChanged));

        private static void OnSelectedSubgroupChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SubgroupSelector)d).OnSelectedSubgroupChanged(e);
        }

        /// <summary>
        /// Null and folder selections are ignored, leaving the id, the prompt grid and listeners as
        /// they were. Setting SelectedSubgroupId here re-enters OnSelectedSubgroupIdChanged, whose
        /// guard then sees matching ids and ends the cycle.
        /// </summary>
        protected virtual void OnSelectedSubgroupChanged(DependencyPropertyChangedEventArgs e)
        {
            if (SelectedSubgroup != null && !SelectedSubgroup.IsFolder)
            {
                SelectedSubgroupId = SelectedSubgroup.Id;

                CreatePromptControls(SelectedSubgroup);

                RaiseSelectionChanged();
            }
        }

        /// <summary>
        /// Get or set the selected <see cref="Subgroup"/> by id
        /// </summary>

        public int SelectedSubgroupId
        {
            get { return (int)GetValue(SelectedSubgroupIdProperty); }
            set { SetValue(SelectedSubgroupIdProperty, value); }
        }

        /// <summary>
        /// With a default of -9999999, assigning any other id counts as a change and reaches
        /// OnSelectedSubgroupIdChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedSubgroupIdProperty =
            DependencyProperty.Register("SelectedSubgroupId", typeof(int), typeof(SubgroupSelector), new FrameworkPropertyMetadata(-9999999, OnSelectedSubgroupIdChanged));

        private static void OnSelectedSubgroupIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SubgroupSelector)d).OnSelectedSubgroupIdChanged(e);
        }

        protected virtual void OnSelectedSubgroupIdChanged(DependencyPropertyChangedEventArgs e)
        {
            // The tree is searched only when the id was set from outside, not when it was just
            // copied from SelectedSubgroup.
            if (SelectedSubgroup == null || SelectedSubgroup.Id != SelectedSubgroupId)
                SelectSubgroupById(SelectedSubgroupId);
        }

        /// <summary>
        /// Holds the last id asked for through SelectSubgroupById, or -1 when none was asked for;
        /// LoadData reapplies it after every reload of the list.
        /// </summary>
        private int _initialSubgroupId = -1;
        /// <summary>
        /// The root list shown in the tree; it stays null until LoadData has run with a logged-in
        /// user.
        /// </summary>
        private List<Subgroup> _subgroups;

        /// <summary>
        /// Becomes true on the first CreatePromptControls and is never reset; it switches
        /// GetSubgroupResponses from the stored map to live answers.
        /// </summary>
        private bool _isControlsCreated;

        /// <summary>
        /// Maps detail id to answer text and is used to seed prompt values. The constructor or
        /// setter may replace it with null, which CreatePromptControls tolerates.
        /// </summary>
        private Dictionary<int, string> _subgroupResponses = new Dictionary<int, string>();
        /// <summary>
        /// Caches, per element id, its choices as key to display text; these serve as the combo box
        /// ItemsSource.
        /// </summary>
        private Dictionary<int, Dictionary<int, string>> _elementChoices = new Dictionary<int, Dictionary<int, string>>();

        public SubgroupSelector()
        {
            InitializeComponent();
            // The default constructor loads immediately, so an IsNoneAvailable value set
            // afterwards only takes effect on the next reload.
            LoadData();
        }

        public SubgroupSelector(Dictionary<int, string> subgroupResponses, bool isNoneAvailable)
        {
            // This special constructor is used when the control is loaded dynamically, as opposed
            // to loading during intialization, because the subgroup details need to be loaded first
            // before the subgroups responses are applied.

            Globals.Data.PropertyChanged += Data_PropertyChanged;

            IsNoneAvailable = isNoneAvailable;
            // Stored before any load so that the selection made by LoadData seeds the new prompts
            // with these answers.
            _subgroupResponses = subgroupResponses;

            InitializeComponent();

            // Queued because the control is not visible at this point
            // and thus the treeview won't get set

            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(LoadData));
        }

        private void LoadData()
        {
            // Without a login nothing loads and IsLoaded stays false; a later Subgroups change can
            // retry only if the two-argument constructor subscribed.
            if (!Globals.IsLoggedIn)
                return;

            // The tree is hidden while its ItemsSource is swapped, then shown again.
            tvSubgroups.Visibility = Visibility.Collapsed;

            if (IsNoneAvailable)
                _subgroups = Globals.Data.SubgroupsWithNone;
            else
                _subgroups = Globals.Data.Subgroups;

            tvSubgroups.ItemsSource = _subgroups;
            tvSubgroups.Visibility = Visibility.Visible;

            if (_initialSubgroupId != -1)
                SelectSubgroupById(_initialSubgroupId);

            IsLoaded = true;
        }

        private void Data_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reloads when the shared subgroup list is replaced, which reselects the last
            // requested id.
            if (e.PropertyName == "Subgroups")
                LoadData();
        }

        #region Public methods

        public void SelectSubgroupById(int subgroupId)
        {
            // The id is recorded first so that a call made before the list exists, which returns
            // just below, is applied when LoadData runs.
            _initialSubgroupId = subgroupId;

            if (_subgroups == null)
                return;

            // Walks each root depth first. Together with the recursive overload, every node on the
            // path from the root to the match, the match itself included, ends up expanded.
            foreach (var subgroup in _subgroups)
            {
                if (SelectSubgroupById(subgroup, subgroupId))
                {
                    subgroup.IsExpanded = true;
                    return;
                }
            }

            // When a "none" entry is offered, an unknown id falls back to id 0; if id 0 is also
            // absent the second call ends without recursing again, since it looked for 0.
            if (IsNoneAvailable && subgroupId != 0)
                SelectSubgroupById(0);
        }

        /// <summary>
        /// Returns true when subgroupId is this node or any descendant, stopping at the first match
        /// in depth-first order. The match gets IsSelected and becomes SelectedSubgroup, which
        /// triggers OnSelectedSubgroupChanged.
        /// </summary>
        private bool SelectSubgroupById(Subgroup subgroup, int subgroupId)
        {
            if (subgroup.Id == subgroupId)
            {
                subgroup.IsSelected = true;
                SelectedSubgroup = subgroup;
                return true;
            }

            foreach (var childSubgroup in subgroup.Children)
            {
                if (SelectSubgroupById(childSubgroup, subgroupId))
                {
                    childSubgroup.IsExpanded = true;
                    return true;
                }
            }

            return false;
        }

        private void CreatePromptControls(Subgroup subgroup)
        {
            // Flagged before building, so GetSubgroupResponses reads answers from the details from
            // now on.
            _isControlsCreated = true;

            // Clears the controls built for the previously selected subgroup.
            while (grdPrompts.Children.Count > 0)
            {
                grdPrompts.Children.RemoveAt(0);
            }

            int row = 0;

            foreach (var subgroupDetail in subgroup.Details)
            {
                // Only details with a prompt and an element get a row: the label goes in column 0
                // and the editor in column 1, one auto-sized row each.
                if (subgroupDetail.HasPrompt && (subgroupDetail.Element != null))
                {
                    var prompt = new Control();
                    prompt.IsTabStop = false;
                    prompt.Template = (ControlTemplate)FindResource("promptTemplate");
                    prompt.DataContext = subgroupDetail;
                    prompt.SetValue(Grid.RowProperty, row);
                    prompt.SetValue(Grid.ColumnProperty, 0);

                    var rowDefinition = new RowDefinition();
                    rowDefinition.Height = GridLength.Auto;
                    grdPrompts.RowDefinitions.Add(rowDefinition);

                    grdPrompts.Children.Add(prompt);

                    // The seed order is the stored answer for this detail id, else "-1" for a
                    // selection list, else empty text. For example, stored responses {12: "A"}
                    // give detail 12 the value "A".
                    if (_subgroupResponses != null && _subgroupResponses.ContainsKey(subgroupDetail.Id))
                        subgroupDetail.Value = _subgroupResponses[subgroupDetail.Id];
                    else if (subgroupDetail.Element.HasSelectionList)
                        subgroupDetail.Value = "-1";
                    else
                        subgroupDetail.Value = "";

                    var value = new Control();
                    value.IsTabStop = false;

                    // A selection list takes precedence over the DateTime type; everything else
                    // gets the plain value template.
                    if (subgroupDetail.Element.HasSelectionList)
                        value.Template = (ControlTemplate)FindResource("listTemplate");
                    else if (subgroupDetail.Element.SubgroupElementType == SubgroupElementType.DateTime)
                        value.Template = (ControlTemplate)FindResource("dateTemplate");
                    else
                        value.Template = (ControlTemplate)FindResource("valueTemplate");

                    value.DataContext = subgroupDetail;
                    value.SetValue(Grid.RowProperty, row);
                    value.SetValue(Grid.ColumnProperty, 1);
                    grdPrompts.Children.Add(value);

                    row++;
                }
            }
        }

        /// <summary>
        /// Fetches an element's choices from the Subgroup service only once and caches them by
        /// element id, showing the wait cursor during the call. Null or empty results are not
        /// cached, so the service is asked again the next time.
        /// </summary>
        private void LoadElementChoices(ReportField subgroupElement)
        {
            if (subgroupElement == null)
                return;

            if (subgroupElement.HasSelectionList)
            {
                if (!_elementChoices.ContainsKey(subgroupElement.Id))
                {
                    var currentCursor = Cursor;
                    Cursor = Cursors.Wait;

                    var choices = CommManager<ISubgroup>.Invoke("Subgroup", client => client.GetElementChoices(subgroupElement.Id));
                    if (choices != null && choices.Count > 0)
                        _elementChoices.Add(subgroupElement.Id, choices);

                    Cursor = currentCursor;
                }
            }
        }

        #endregion

        #region Event handlers

        private void cboValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // ItemsSource is a Dictionary<int, string>, so the selected item is a KeyValuePair
            // whose text part becomes the detail's DisplayValue.
            ComboBox cboValue = sender as ComboBox;

            // A cleared selection is ignored and raises nothing.
            if (cboValue.SelectedItem == null)
                return;

            var subgroupDetail = cboValue.DataContext as SubgroupDetail;
            subgroupDetail.DisplayValue = ((KeyValuePair<int, string>) cboValue.SelectedItem).Value;

            RaiseSelectionChanged();
        }

        private void TreeViewItem_Selected(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;

            if (item != null)
                item.BringIntoView();

            // Selected bubbles up through ancestor TreeViewItems; marking it handled keeps the
            // parents from also scrolling themselves into view.
            e.Handled = true;
        }

        private void tvSubgroups_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Anything that is not a Subgroup becomes null, which OnSelectedSubgroupChanged
            // ignores.
            SelectedSubgroup = tvSubgroups.SelectedItem as Subgroup;
        }

        private void cboValue_Initialized(object sender, EventArgs e)
        {
            var cboValue = sender as ComboBox;
            var subgroupDetail = cboValue.DataContext as SubgroupDetail;

            // Runs as each combo box is created from the list template. When no choices could be
            // loaded, the ItemsSource stays unset.
            LoadElementChoices(subgroupDetail.Element);
            if (_elementChoices.ContainsKey(subgroupDetail.Element.Id))
                cboValue.ItemsSource = _elementChoices[subgroupDetail.Element.Id];
        }

        #endregion

        #region Helper functions

        private Dictionary<int, string> GetSubgroupResponses()
        {
            // Before prompts exist, or while no subgroup is selected, returns the responses passed
            // in unchanged; otherwise answers are rebuilt from the selected subgroup.
            if (_isControlsCreated && SelectedSubgroup != null)
            {
                var subgroupResponses = new Dictionary<int, string>();

                SetSubgroupResponses(SelectedSubgroup, subgroupResponses);

                return subgroupResponses;
            }
            else
                return _subgroupResponses;
        }

        /// <summary>
        /// Adds answers for every prompted detail of this subgroup and, recursively, of all its
        /// descendants into one map; a detail id seen twice would make Add throw.
        /// </summary>
        private void SetSubgroupResponses(Subgroup subgroup, Dictionary<int, string> subgroupResponses)
        {
            foreach (var subgroupDetail in subgroup.Details)
            {
                if (subgroupDetail.HasPrompt && (subgroupDetail.Element != null))
                {
                    if (subgroupDetail.Element.SubgroupElementType == SubgroupElementType.DateTime)
                    {
                        DateTime dtValue = DateTime.MinValue;

                        // DateTime answers that parse are rewritten in the round-trip "O" format,
                        // so the text does not depend on culture. Text that fails to parse, such
                        // as an empty answer, is kept as entered.
                        if (DateTime.TryParse(subgroupDetail.Value, out dtValue))
                            subgroupResponses.Add(subgroupDetail.Id, dtValue.ToString("O"));
                        else
                            subgroupResponses.Add(subgroupDetail.Id, subgroupDetail.Value);
                    }
                    else
                        subgroupResponses.Add(subgroupDetail.Id, subgroupDetail.Value);
                }
            }

            foreach (var childSubgroup in subgroup.Children)
            {
                SetSubgroupResponses(childSubgroup, subgroupResponses);
            }
        }

        private void txtValue_LostFocus(object sender, RoutedEventArgs e)
        {
            var txtValue = sender as TextBox;

            var subgroupDetail = txtValue.DataContext as SubgroupDetail;
            // Copies the text on every focus loss and raises SelectionChanged even when nothing
            // changed.
            subgroupDetail.DisplayValue = txtValue.Text;

            RaiseSelectionChanged();
        }

        #endregion

        #region Events

        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged(this, new EventArgs());
        }

        private void tvSubgroups_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click reports through SubgroupSelected whenever any item is selected,
            // folders included.
            if (tvSubgroups.SelectedItem != null)
            {
                if (SubgroupSelected != null)
                    SubgroupSelected(this, new EventArgs());
            }
        }

        public event EventHandler<EventArgs> SubgroupSelected;

        #endregion

        public void CleanUp()
        {
            // Detaches the handler added by the two-argument constructor; call it when the control
            // is discarded so Globals.Data stops reloading it.
            Globals.Data.PropertyChanged -= Data_PropertyChanged;
        }

        private void dpValue_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            var dp = sender as OurDatePicker;
            var subgroupDetail = dp.DataContext as SubgroupDetail;

            // Copies the picked date into DisplayValue as text and raises SelectionChanged.
            subgroupDetail.DisplayValue = dp.SelectedDate.ToString();

            RaiseSelectionChanged();
        }
    }
}
