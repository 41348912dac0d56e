/*
 * Shows a tree of operators, stack categories and patient stack entries held in a DataSet that is
 * loaded as XML from the "Stacks" service, and lets the user add, rename, remove and move
 * categories and entries. LoadData fetches the XML asynchronously, and OnStacksReturned builds the
 * DataSet, adds client-only IsExpanded, IsSelected and IsEditing columns, sorts, filters, sets
 * primary keys and restores the selection that Refresh remembered in the _selected fields. User
 * actions change the local rows and then call the server, while the public On... methods change
 * only the local rows. Routed commands are bound once per class in the static constructor and
 * reach instance methods through static handlers that cast the command target back to
 * StacksViewer. Category rename mode is tracked by _isEditingCategory and _rowEditing; it ends on
 * a selection change, on Return, or after a reload, and ending it sends the name to the server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Dorvolor.Client.Controls.ClientControls;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.PresentationLayer;
using Dorvolor.DataTypes;
namespace Dorvolor.Client.Controls.ClientControls
{
    public partial class StacksViewer : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Cursor captured at construction and put back once a load succeeds in OnStacksReturned.
        /// </summary>
        System.Windows.Input.Cursor _defaultCursor;
        /// <summary>
        /// True from entering category rename mode until SetCategoryEditMode(false) ends it, so
        /// leaving edit mode saves to the server only once.
        /// </summary>
        bool _isEditingCategory;
        /// <summary>
        /// Category row being renamed; its scid and scStackName are read and sent to the server
        /// when edit mode ends, and it is cleared afterwards.
        /// </summary>
        System.Data.DataRowView _rowEditing;
        /// <summary>
        /// Selection remembered by Refresh and reapplied by SetTreeViewStateFields after the
        /// reload, because the tree loses its selection when Stacks is replaced.
        /// </summary>
        private int? _selectedCategoryId;
        private int? _selectedEntryId;
        /// <summary>
        /// Operator whose node is expanded after a load; set from Globals.OperatorId in the
        /// constructor and from the tree selection in Refresh.
        /// </summary>
        private int? _selectedOperatorId;
        /// <summary>
        /// Backing field for WidgetSettings; its IsAllOperatorsVisible and IsEntryRemovedOnOpen
        /// flags drive filtering and removal on open.
        /// </summary>
        private Dorvolor.DataTypes.WidgetSettings.StacksWidgetSettings _widgetSettings;
        /// <summary>
        /// Holds the loaded DataSet; it is null until the first load returns and while Refresh
        /// reloads, so the methods that read tables expect a completed load.
        /// </summary>
        public static readonly System.Windows.DependencyProperty StacksProperty;
        /// <summary>
        /// True from LoadData until OnStacksReturned runs, on success and on error alike.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsBusyProperty;
        /// <summary>
        /// Command fields are filled in the static constructor and exposed through the read-only
        /// static properties near the end of the class.
        /// </summary>
        private static System.Windows.Input.RoutedCommand _OpenPatientCommand;
        private static System.Windows.Input.RoutedCommand _AddEntryCommand;
        private static System.Windows.Input.RoutedCommand _RemoveEntryCommand;
        private static System.Windows.Input.RoutedCommand _EditCategoryCommand;
        private static System.Windows.Input.RoutedCommand _AddCategoryCommand;
        private static System.Windows.Input.RoutedCommand _RemoveCategoryCommand;
        private static System.Windows.Input.RoutedCommand _AddSubgroupCommand;
        #region Constructors
        /// <summary>
        /// Builds the XAML tree first so tvStacks exists, remembers the cursor, marks the operator
        /// from Globals as the one to expand, then starts the first asynchronous load.
        /// </summary>
        public StacksViewer()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            _defaultCursor = this.Cursor;
            _selectedOperatorId = Dorvolor.Client.Globals.OperatorId;
            LoadData();
        }
        /// <summary>
        /// Runs once per type: registers both dependency properties and one class-level
        /// CommandBinding per command, so every StacksViewer handles these commands without
        /// per-instance bindings. Each binding pairs a static Executed handler with a static
        /// CanExecute handler.
        /// </summary>
        static StacksViewer()
        {
            // Stacks defaults to null and IsBusy defaults to false until a load starts.
            StacksProperty = System.Windows.DependencyProperty.Register("Stacks", typeof(DataSet), typeof(StacksViewer), new System.Windows.UIPropertyMetadata(null));
            IsBusyProperty = System.Windows.DependencyProperty.Register("IsBusy", typeof(bool), typeof(StacksViewer), new System.Windows.FrameworkPropertyMetadata(false));
            _OpenPatientCommand = null;
            _AddEntryCommand = null;
            _RemoveEntryCommand = null;
            _EditCategoryCommand = null;
            _AddCategoryCommand = null;
            _RemoveCategoryCommand = null;
            _AddSubgroupCommand = null;
            // Register a CommandBinding for the OpenPatientCommand
            _OpenPatientCommand = new System.Windows.Input.RoutedCommand("OpenPatient", typeof(StacksViewer));
            // The binding reads OpenPatientCommand, which returns _OpenPatientCommand, so the
            // field has to be assigned on the line before; built earlier, the binding would hold a
            // null command. The same order holds for each registration below.
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(
                                                                typeof(StacksViewer),
                                                                new System.Windows.Input.CommandBinding(OpenPatientCommand,
                                                                    new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteOpenPatientCommand),
                                                                    new System.Windows.Input.CanExecuteRoutedEventHandler(OnQueryOpenPatientCommand)));
            // Register a CommandBinding for the AddEntryCommand
            _AddEntryCommand = new System.Windows.Input.RoutedCommand("AddEntry", typeof(StacksViewer));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(
                                                                typeof(StacksViewer),
                                                                new System.Windows.Input.CommandBinding(AddEntryCommand,
                                                                    new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteAddEntryCommand),
                                                                    new System.Windows.Input.CanExecuteRoutedEventHandler(OnQueryAddEntryCommand)));
            // Register a CommandBinding for the RemoveEntryCommand
            _RemoveEntryCommand = new System.Windows.Input.RoutedCommand("RemoveEntry", typeof(StacksViewer));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(
                                                                typeof(StacksViewer),
                                                                new System.Windows.Input.CommandBinding(RemoveEntryCommand,
                                                                    new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteRemoveEntryCommand),
                                                                    new System.Windows.Input.CanExecuteRoutedEventHandler(OnQueryRemoveEntryCommand)));
            // Register a CommandBinding for the AddCategoryCommand
            _AddCategoryCommand = new System.Windows.Input.RoutedCommand("AddCategory", typeof(StacksViewer));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(
                                                                typeof(StacksViewer),
                                                                new System.Windows.Input.CommandBinding(AddCategoryCommand,
                                                                    new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteAddCategoryCommand),
                                                                    new System.Windows.Input.CanExecuteRoutedEventHandler(OnQueryAddCategoryCommand)));
            // Register a CommandBinding for the RemoveCategoryCommand
            _RemoveCategoryCommand = new System.Windows.Input.RoutedCommand("RemoveCategory", typeof(StacksViewer));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(
                                                                typeof(StacksViewer),
                                                                new System.Windows.Input.CommandBinding(RemoveCategoryCommand,
                                                                    new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteRemoveCategoryCommand),
                                                                    new System.Windows.Input.CanExecuteRoutedEventHandler(OnQueryRemoveCategoryCommand)));
            // Register a CommandBinding for the EditCategoryCommand
            _EditCategoryCommand = new System.Windows.Input.RoutedCommand("EditCategory", typeof(StacksViewer));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(
                                                                typeof(StacksViewer),
                                                                new System.Windows.Input.CommandBinding(EditCategoryCommand,
                                                                    new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteEditCategoryCommand),
                                                                    new System.Windows.Input.CanExecuteRoutedEventHandler(OnQueryEditCategoryCommand)));
            // Register a CommandBinding for the AddSubgroupCommand
            _AddSubgroupCommand = new System.Windows.Input.RoutedCommand("AddSubgroup", typeof(StacksViewer));
            System.Windows.Input.CommandManager.RegisterClassCommandBinding(
                                                                typeof(StacksViewer),
                                                                new System.Windows.Input.CommandBinding(AddSubgroupCommand,
                                                                    new System.Windows.Input.ExecutedRoutedEventHandler(OnExecuteAddSubgroupCommand),
                                                                    new System.Windows.Input.CanExecuteRoutedEventHandler(OnQueryAddSubgroupCommand)));
        }
        #endregion
        #region Properties
        /// <summary>
        /// CLR wrapper for StacksProperty, so assigning it notifies any binding on the property.
        /// </summary>
        public DataSet Stacks
        {
            get
            {
                return (DataSet)GetValue(StacksProperty);
            }
            set
            {
                SetValue(StacksProperty, value);
            }
        }
        /// <summary>
        /// The setter subscribes to PropertyChanged so that a change of IsAllOperatorsVisible
        /// reapplies the operator filter at once; Cleanup removes the subscription.
        /// </summary>
        public Dorvolor.DataTypes.WidgetSettings.StacksWidgetSettings WidgetSettings
        {
            get
            {
                return _widgetSettings;
            }
            set
            {
                _widgetSettings = value;

                if (_widgetSettings != null)
                {
                    // Runs only for a non-null value; setting null leaves WidgetSettings-dependent
                    // code on its null checks.
                    _widgetSettings.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(WidgetSettings_PropertyChanged);
                }
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Detaches from the settings and calls DragDropManager.Cleanup; removing with a new
        /// delegate works because delegates compare equal by target and method.
        /// </summary>
        public void Cleanup()
        {
            if (WidgetSettings != null)
            {
                WidgetSettings.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(WidgetSettings_PropertyChanged);
            }

            Dorvolor.DataTypes.Helpers.DragDropManager.DragDropManager.Cleanup();
        }
        /// <summary>
        /// Moves an entry to another category: seSCid is changed locally first so the data shows
        /// the move at once, then the server is told without waiting for a result. An unknown entry
        /// id returns before any server call.
        /// </summary>
        public void MoveStackEntry(int stackEntryId, int newStackCategoryId)
        {
            System.Data.DataRow row = Stacks.Tables["StackEntry"].Rows.Find(stackEntryId);
            if (row == null)
            {
                return;
            }
            row["seSCid"] = newStackCategoryId;
            CommManager<IStacks>.InvokeAsync("Stacks",
                       new System.Action<IStacks>((IStacks client) =>
                       {
                           client.MoveStackEntry(stackEntryId, newStackCategoryId);
                       }));
        }
        /// <summary>
        /// Applies a category created elsewhere to the local data only. A category id that already
        /// exists returns at once, so repeated notices add nothing. If no operator row matches
        /// operatorId, one is created first so the category has a parent; for example operatorId 7
        /// with no StackOperator row of opid 7 adds that operator, collapsed and unselected, then
        /// the category with scOPid 7.
        /// </summary>
        public void OnStackCategoryAdded(int? operatorId, string operatorName, int stackCategoryId, string categoryName)
        {
            // check if the category already exists.
            var categoryRow = Stacks.Tables["StackCategory"].Rows.Find(stackCategoryId);
            if (categoryRow != null)
            {
                return;
            }
            // Check for the existence of operator.
            var existingOperatorName = GetOperatorNameFromId(operatorId);
            // GetOperatorNameFromId returns null only when no row matches; a matching row with an
            // empty name gives an empty string, so it still counts as existing.
            if (existingOperatorName == null)
            {
                // Create the operator.
                var newOperatorRow = Stacks.Tables["StackOperator"].NewRow();
                // A null operator id is stored as DBNull, which is the form every lookup in this
                // class tests with "is DBNull".
                if (operatorId == null)
                {
                    newOperatorRow["opid"] = System.DBNull.Value;
                }
                else
                {
                    newOperatorRow["opid"] = operatorId;
                }
                newOperatorRow["opName"] = operatorName;
                newOperatorRow["IsExpanded"] = false;
                newOperatorRow["IsSelected"] = false;
                Stacks.Tables["StackOperator"].Rows.Add(newOperatorRow);
            }
            // Create the category.
            categoryRow = Stacks.Tables["StackCategory"].NewRow();
            categoryRow["scid"] = stackCategoryId;
            categoryRow["scStackName"] = categoryName;
            if (operatorId == null)
            {
                categoryRow["scOPid"] = System.DBNull.Value;
            }
            else
            {
                categoryRow["scOPid"] = operatorId;
            }
            categoryRow["IsExpanded"] = false;
            categoryRow["IsSelected"] = false;
            categoryRow["IsEditing"] = false;
            Stacks.Tables["StackCategory"].Rows.Add(categoryRow);
        }
        /// <summary>
        /// Drops a category locally; an unknown id does nothing.
        /// </summary>
        public void OnStackCategoryRemoved(int stackCategoryId)
        {
            var categoryRow = Stacks.Tables["StackCategory"].Rows.Find(stackCategoryId);
            if (categoryRow != null)
            {
                Stacks.Tables["StackCategory"].Rows.Remove(categoryRow);
            }
        }
        /// <summary>
        /// Applies a rename locally; an unknown id does nothing, and the row is written only when
        /// the name actually differs.
        /// </summary>
        public void OnStackCategoryRenamed(int stackCategoryId, string categoryName)
        {
            var categoryRow = Stacks.Tables["StackCategory"].Rows.Find(stackCategoryId);
            if (categoryRow == null)
            {
                return;
            }
            var existingCategoryName = categoryRow["scStackName"].ToString();
            if (existingCategoryName != categoryName)
            {
                categoryRow["scStackName"] = categoryName;
            }
        }
        /// <summary>
        /// Adds each entry in turn through OnStackEntryAdded, so a failure on one entry is
        /// swallowed there and does not stop the rest.
        /// </summary>
        public void OnStackEntriesAdded(List<Dorvolor.DataTypes.StackEntry> stackEntries)
        {
            foreach (var stackEntry in stackEntries)
            {
                OnStackEntryAdded(stackEntry);
            }
        }
        /// <summary>
        /// Builds a StackEntry row from the given object; IsExpanded and IsSelected are left unset.
        /// Any exception from Rows.Add is swallowed, so an entry whose seid is already present,
        /// which violates the primary key set in OnStacksReturned, is dropped without notice.
        /// </summary>
        public void OnStackEntryAdded(Dorvolor.DataTypes.StackEntry stackEntry)
        {
            System.Data.DataRow entryRow = Stacks.Tables["StackEntry"].NewRow();
            entryRow["seid"] = stackEntry.StackEntryId;
            entryRow["seSCid"] = stackEntry.StackCategoryId;
            entryRow["sePAid"] = stackEntry.PatientId;
            entryRow["paPrimaryCode"] = stackEntry.PrimaryCode;
            entryRow["seFullName"] = stackEntry.PatientFullName;

            try
            {
                Stacks.Tables["StackEntry"].Rows.Add(entryRow);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Applies a move made elsewhere locally: an unknown entry returns, and seSCid is written
        /// only when the category really changes; the server is not called.
        /// </summary>
        public void OnStackEntryMoved(int stackEntryId, int newStackCategoryId)
        {
            System.Data.DataRow row = Stacks.Tables["StackEntry"].Rows.Find(stackEntryId);
            if (row == null)
            {
                return;
            }
            int rowCategoryId = Convert.ToInt32(row["seSCid"]);
            if (rowCategoryId != newStackCategoryId)
            {
                row["seSCid"] = newStackCategoryId;
            }
        }
        /// <summary>
        /// Drops an entry locally; an unknown id does nothing and the server is not called.
        /// </summary>
        public void OnStackEntryRemoved(int stackEntryId)
        {
            System.Data.DataRow row = Stacks.Tables["StackEntry"].Rows.Find(stackEntryId);
            if (row != null)
            {
                Stacks.Tables["StackEntry"].Rows.Remove(row);
            }
        }
        /// <summary>
        /// Reloads everything while keeping the user's place: the three selected ids are read from
        /// the tree before Stacks is cleared, because clearing it loses the selection. The tree
        /// stays hidden until OnStacksReturned succeeds and makes it visible again.
        /// </summary>
        public void Refresh()
        {
            _selectedOperatorId = GetSelectedOperatorId();
            _selectedCategoryId = GetSelectedStackCategoryId();
            _selectedEntryId = GetSelectedStackEntryId();
            Stacks = null;
            tvStacks.Visibility = Visibility.Hidden;
            LoadData();
        }
        /// <summary>
        /// Creates a category under the operator of whatever node is selected, at any level. The
        /// server call is synchronous because its returned id becomes scid, the primary key of the
        /// new local row. The new row is marked selected, and rename mode is entered afterwards so
        /// the user can replace the default name.
        /// </summary>
        void AddStackCategory()
        {
            if (tvStacks.SelectedItem == null)
            {
                return;
            }
            // For example an entry in category 12 whose scOPid is 4 yields operator 4; an unlinked
            // operator yields null, which is sent as is, together with a name that may also be
            // null if no operator row matches.
            var operatorId = GetSelectedOperatorId();
            var operatorName = GetOperatorNameFromId(operatorId);
            var categoryName = "New Category";
            // Create in the server.
            int stackCategoryId = CommManager<IStacks>.Invoke("Stacks",
                       new System.Func<IStacks, int>((IStacks client) =>
                       {
                           return client.AddStackCategory(operatorId, operatorName, categoryName);
                       }));
            // Create in the client.
            System.Data.DataRow categoryRow = Stacks.Tables["StackCategory"].NewRow();
            categoryRow["scid"] = stackCategoryId;
            categoryRow["scStackName"] = categoryName;
            if (operatorId == null)
            {
                categoryRow["scOPid"] = System.DBNull.Value;
            }
            else
            {
                categoryRow["scOPid"] = operatorId;
            }
            // Only IsSelected is set here; IsExpanded and IsEditing stay unset on the new row
            // until SetCategoryEditMode or SetIsExpanded writes them.
            categoryRow["IsSelected"] = true;
            Stacks.Tables["StackCategory"].Rows.Add(categoryRow);
            // The tree picks up the new selection only after its containers are generated, so
            // rename mode is entered once that has happened.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                       new System.Action(() =>
                       {
                           // The deferred check enters rename mode only if the selection actually
                           // landed on this new row; if the selection is elsewhere by then,
                           // nothing is changed.
                           var selectedRowView = tvStacks.SelectedItem as System.Data.DataRowView;
                           if ((selectedRowView != null) && (selectedRowView.Row == categoryRow))
                           {
                               SetCategoryEditMode(true);
                           }
                       }));
        }
        /// <summary>
        /// Adds one patient to the selected category, or to the category of the selected entry. The
        /// patient is picked in a modal fast-find window; a cancelled dialog or a selected id of 0
        /// stops before any server call. A successful result is not added to the DataSet here;
        /// OnStackEntryAdded is the method in this class that inserts entry rows.
        /// </summary>
        void AddStackEntry()
        {
            var categoryId = GetSelectedStackCategoryId();
            if (!categoryId.HasValue)
            {
                return;
            }
            // Show a fast find window.
            var window = new WindowFastFind(ReportTableType.Patient, ReportTableType.Patient, true);
            window.Owner = Window.GetWindow(this);
            var dr = window.ShowDialog();
            // ShowDialog returns a nullable bool, so both null and false count as cancel.
            if (dr == null || dr == false)
            {
                return;
            }
            var patientId = window.SelectedId;
            if (patientId == 0)
            {
                return;
            }
            try
            {
                // Wait cursor while the synchronous server call blocks the UI thread; the finally
                // block clears it even if the call throws.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                var stackEntry = CommManager<IStacks>.Invoke("Stacks",
                           new System.Func<IStacks, Dorvolor.DataTypes.StackEntry>((IStacks client) =>
                           {
                               return client.AddStackEntry(new Dorvolor.DataTypes.StackEntry(categoryId.Value, patientId));
                           }));
                // stackEntry will be null if the category id does not exist on the server.
                System.Windows.Input.Mouse.OverrideCursor = null;
                if (stackEntry == null)
                {
                    // A null result is read as the category having been removed on the server, so
                    // after the message the whole tree is reloaded to drop the stale category.
                    OurMessageBox.Show("Add failed. The stack category has been removed.",
                                       "Stacks",
                                       Window.GetWindow(this));
                    // Refresh whole treeview.
                    LoadData();
                }
            }
            finally
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// Adds a whole subgroup of patients to the selected category, or to the category of the
        /// selected entry. The subgroup and its optional responses come from a modal
        /// WindowSelectSubgroup, and the server returns the created entries, or null when the
        /// category no longer exists, which triggers a message and a full reload.
        /// </summary>
        void AddSubgroup()
        {
            // If a category is not selected, don't do anything.
            var categoryId = GetSelectedStackCategoryId();
            if (!categoryId.HasValue)
            {
                return;
            }
            // Create a WindowSelectSubgroup window and display.
            var window = new WindowSelectSubgroup();
            window.Owner = Window.GetWindow(this);
            var dr = window.ShowDialog();
            if (dr == null || dr == false)
            {
                return;
            }
            var subgroupId = window.SelectedSubgroupId;
            // Copy the subgroup responses, if any.
            Dictionary<int, string> subgroupResponses = null;
            // Responses are copied into a new Dictionary<int, string> before the call; when the
            // window has none, null is passed rather than an empty dictionary.
            if (window.SubgroupResponses != null)
            {
                subgroupResponses = new Dictionary<int, string>();
                foreach (var response in window.SubgroupResponses)
                {
                    subgroupResponses.Add(response.Key, response.Value);
                }
            }
            try
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                // Synchronous call under the wait cursor; like AddStackEntry, the returned entries
                // are not inserted locally here.
                var stackEntries = CommManager<IStacks>.Invoke("Stacks",
                           new System.Func<IStacks, List<Dorvolor.DataTypes.StackEntry>>((IStacks client) =>
                           {
                               return client.AddStackEntries2(categoryId.Value, subgroupId, subgroupResponses);
                           }));
                System.Windows.Input.Mouse.OverrideCursor = null;
                // stackEntries will be null if the category id does not exist on the server.
                if (stackEntries == null)
                {
                    OurMessageBox.Show("Add failed. The stack category has been removed.",
                                       "Stacks",
                                       Window.GetWindow(this));
                    // Refresh whole treeview.
                    LoadData();
                }
            }
            finally
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// Enters rename mode for the selected node; SetCategoryEditMode ignores the request when
        /// that node is not a category.
        /// </summary>
        void EditStackCategory()
        {
            SetCategoryEditMode(true);
        }
        /// <summary>
        /// Finds an operator name by scanning StackOperator, which is given no primary key, so
        /// Rows.Find cannot be used. A null id matches the first row whose opid is DBNull;
        /// otherwise the (int) unbox requires opid values stored as Int32. Returns null only when
        /// no row matches.
        /// </summary>
        string GetOperatorNameFromId(int? operatorId)
        {
            foreach (System.Data.DataRow row in Stacks.Tables["StackOperator"].Rows)
            {
                // An empty StacksOperator is possibly if listen group members was not started.
                if (operatorId == null)
                {
                    if (row["opid"] is System.DBNull)
                    {
                        return row["opName"].ToString();
                    }
                }
                else
                {
                    if ((!(row["opid"] is System.DBNull)) &&
                        ((int)row["opid"] == operatorId.Value))
                    {
                        return row["opName"].ToString();
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the patient id only for a StackEntry row; null for no row, an operator row or a
        /// category row, which is how open-patient is disabled on those nodes.
        /// </summary>
        int? GetPatientId(System.Data.DataRowView rowView)
        {
            if ((rowView == null) || (rowView.Row.Table.TableName != "StackEntry"))
            {
                return null;
            }
            return Convert.ToInt32(rowView["sePAid"]);
        }
        /// <summary>
        /// Same rule as GetPatientId: a primary code only for a StackEntry row, otherwise null.
        /// </summary>
        string GetPrimaryCode(System.Data.DataRowView rowView)
        {
            if ((rowView == null) || (rowView.Row.Table.TableName != "StackEntry"))
            {
                return null;
            }
            return rowView["paPrimaryCode"].ToString();
        }
        /// <summary>
        /// Resolves the operator of the selected node at any level: an entry goes through its
        /// category's scOPid via Rows.Find, a category reads scOPid, an operator reads opid. Null
        /// covers no selection, a missing category and an unlinked operator stored as DBNull alike.
        /// </summary>
        int? GetSelectedOperatorId()
        {
            var rowView = tvStacks.SelectedItem as System.Data.DataRowView;
            if (rowView == null)
            {
                return null;
            }
            int? operatorId = null;
            if (rowView.Row.Table.TableName == "StackEntry")
            {
                int stackCategoryId = Convert.ToInt32(rowView["seSCid"]);
                var row = Stacks.Tables["StackCategory"].Rows.Find(stackCategoryId);
                if ((row != null) &&
                    (!(row["scOPid"] is System.DBNull)))
                {
                    operatorId = Convert.ToInt32(row["scOPid"]);
                }
            }
            else if (rowView.Row.Table.TableName == "StackCategory")
            {
                if (!(rowView["scOPid"] is System.DBNull))
                {
                    operatorId = Convert.ToInt32(rowView["scOPid"]);
                }
            }
            else if (rowView.Row.Table.TableName == "StackOperator")
            {
                if (!(rowView["opid"] is System.DBNull))
                {
                    operatorId = Convert.ToInt32(rowView["opid"]);
                }
            }
            return operatorId;
        }
        /// <summary>
        /// Patient id of the tree's current selection, with the same null rules as GetPatientId.
        /// </summary>
        int? GetSelectedPatientId()
        {
            var rowView = (tvStacks.SelectedItem as System.Data.DataRowView);
            return GetPatientId(rowView);
        }
        /// <summary>
        /// Primary code of the tree's current selection, or null when it is not an entry.
        /// </summary>
        string GetSelectedPrimaryCode()
        {
            var rowView = (tvStacks.SelectedItem as System.Data.DataRowView);
            return GetPrimaryCode(rowView);
        }
        /// <summary>
        /// Category of the selected node: scid for a category, seSCid for an entry, and null for an
        /// operator or no selection. The AddEntry and AddSubgroup commands are enabled only when
        /// this is not null.
        /// </summary>
        public int? GetSelectedStackCategoryId()
        {
            var rowView = (tvStacks.SelectedItem as System.Data.DataRowView);
            if (rowView == null)
            {
                return null;
            }
            int? categoryId = null;
            if (rowView.Row.Table.TableName == "StackCategory")
            {
                categoryId = Convert.ToInt32(rowView["scid"]);
            }
            else if (rowView.Row.Table.TableName == "StackEntry")
            {
                categoryId = Convert.ToInt32(rowView["seSCid"]);
            }
            return categoryId;
        }
        /// <summary>
        /// Name of the selected category, or of the selected entry's category looked up by seSCid;
        /// null for operators, no selection, or a category row that is no longer present.
        /// </summary>
        public string GetSelectedStackCategoryName()
        {
            var rowView = (tvStacks.SelectedItem as System.Data.DataRowView);
            if (rowView == null)
            {
                return null;
            }
            if (rowView.Row.Table.TableName == "StackCategory")
            {
                return rowView["scStackName"].ToString();
            }
            else if (rowView.Row.Table.TableName == "StackEntry")
            {
                int categoryId = Convert.ToInt32(rowView["seSCid"]);
                var row = Stacks.Tables["StackCategory"].Rows.Find(categoryId);
                if (row == null)
                {
                    return null;
                }
                return row["scStackName"].ToString();
            }
            return null;
        }
        /// <summary>
        /// Entry id of the selection, or null unless the selected node is a StackEntry row.
        /// </summary>
        int? GetSelectedStackEntryId()
        {
            var rowView = (tvStacks.SelectedItem as System.Data.DataRowView);
            if ((rowView == null) || (rowView.Row.Table.TableName != "StackEntry"))
            {
                return null;
            }
            return Convert.ToInt32(rowView["seid"]);
        }
        /// <summary>
        /// Starts the load: IsBusy is set, GetStacks runs through CommManager, and its XML string
        /// result is handed to OnStacksReturned through this control's Dispatcher, so the DataSet
        /// is built on the UI thread.
        /// </summary>
        public void LoadData()
        {
            IsBusy = true;
            CommManager<IStacks>.InvokeAsync("Stacks",
                       new System.Func<IStacks, string>((IStacks client) =>
                       {
                           return client.GetStacks();
                       }),
                       new System.EventHandler<Dorvolor.Client.AsyncInvokeEventArgs<string>>(OnStacksReturned),
                       Dispatcher);
        }
        /// <summary>
        /// Collapses every operator, category and entry row through SetIsExpanded.
        /// </summary>
        private void miCollapseAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SetIsExpanded(false);
        }
        /// <summary>
        /// Expands every operator, category and entry row through SetIsExpanded.
        /// </summary>
        private void miExpandAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SetIsExpanded(true);
        }
        /// <summary>
        /// Completes LoadData. IsBusy is cleared first so it resets on the error path too; a failed
        /// call goes to ExceptionManager and leaves the current data as it is. On success a new
        /// DataSet is read from the XML and prepared in a fixed order before the tree is shown.
        /// </summary>
        private void OnStacksReturned(object sender, Dorvolor.Client.AsyncInvokeEventArgs<string> returnArgs)
        {
            IsBusy = false;

            if (returnArgs.ErrorOccurred)
            {
                var ex = returnArgs.InvokeException;

                Dorvolor.Client.ExceptionManager.HandleClientException(ex, true, true);
            }
            else
            {
                try
                {
                    // Assigned before the tables are prepared, so Stacks already holds the new
                    // DataSet, without the local columns, while the next lines add them.
                    Stacks = new System.Data.DataSet();
                    Stacks.ReadXml(new System.IO.StringReader(returnArgs.Value));
                    // Add local properties only to the client.
                    Stacks.Tables["StackOperator"].Columns.Add(new System.Data.DataColumn("IsExpanded", typeof(bool)));
                    Stacks.Tables["StackCategory"].Columns.Add(new System.Data.DataColumn("IsExpanded", typeof(bool)));
                    Stacks.Tables["StackEntry"].Columns.Add(new System.Data.DataColumn("IsExpanded", typeof(bool)));
                    Stacks.Tables["StackOperator"].Columns.Add(new System.Data.DataColumn("IsSelected", typeof(bool)));
                    Stacks.Tables["StackCategory"].Columns.Add(new System.Data.DataColumn("IsSelected", typeof(bool)));
                    Stacks.Tables["StackEntry"].Columns.Add(new System.Data.DataColumn("IsSelected", typeof(bool)));
                    Stacks.Tables["StackCategory"].Columns.Add(new System.Data.DataColumn("IsEditing", typeof(bool)));
                    // Returns at once unless a rename was under way before the reload; in that
                    // case it clears IsEditing on the new rows and still sends the name held in
                    // _rowEditing, a row from the previous DataSet, to the server.
                    SetCategoryEditMode(false);
                    // Operators are sorted by name and entries by patient full name through the
                    // default view manager's settings.
                    Stacks.DefaultViewManager.DataViewSettings["StackOperator"].Sort = "opName";
                    Stacks.DefaultViewManager.DataViewSettings["StackEntry"].Sort = "seFullName";
                    // Applies or clears the operator filter for the current WidgetSettings; it has
                    // an effect only once tvStacks.ItemsSource has a default view.
                    SetOperatorFiltering();
                    // Add primary key constraints to tables.
                    Stacks.Tables["StackEntry"].PrimaryKey = new System.Data.DataColumn[] { Stacks.Tables["StackEntry"].Columns["seid"] };
                    Stacks.Tables["StackCategory"].PrimaryKey = new System.Data.DataColumn[] { Stacks.Tables["StackCategory"].Columns["scid"] };
                    // Reapplies the remembered expansion and selection before the tree is made
                    // visible.
                    SetTreeViewStateFields();
                    tvStacks.Visibility = Visibility.Visible;
                    this.Cursor = _defaultCursor;
                }
                catch (Exception ex)
                {
                    // Any failure while building the DataSet is reported; the tree then stays
                    // hidden if Refresh had hidden it.
                    Dorvolor.Client.ExceptionManager.HandleClientException(ex, true, true);
                }
            }
        }
        /// <summary>
        /// Raises the open-patient routed event for the Home page; a null patient id is sent as 0.
        /// When IsEntryRemovedOnOpen is set, RemoveStackEntry then removes the selected entry,
        /// since it works on tvStacks.SelectedItem, not on the patient id passed in.
        /// </summary>
        void OpenPatient(int? patientId, string primaryCode)
        {
            OurRoutedEventManager.RaiseOpenPatientEvent(this, patientId.GetValueOrDefault(), PatientFolderSubPageType.Home, primaryCode, null);
            if ((WidgetSettings != null) && (WidgetSettings.IsEntryRemovedOnOpen))
            {
                RemoveStackEntry();
            }
        }
        /// <summary>
        /// Removes the selected category locally, then on the server without waiting. Before
        /// removal it moves IsSelected to a neighbouring row in table order (not sorted view order)
        /// that has the same operator, preferring the next row. Example: rows 0 (operator 4), 1
        /// (operator 4, removed), 2 (operator 9): row 2 differs, so row 0 becomes selected.
        /// </summary>
        void RemoveStackCategory()
        {
            var categoryId = GetSelectedStackCategoryId();
            // Return if category id is not selected.
            if (categoryId == null)
            {
                return;
            }
            var selectedOperatorId = GetSelectedOperatorId();
            // Rows.Find needs the StackCategory primary key set in OnStacksReturned; categoryId
            // comes from the current selection, so the row is expected to exist.
            System.Data.DataRow categoryRow = Stacks.Tables["StackCategory"].Rows.Find(categoryId.Value);
            
            // Always set isselected to false so create a new one when the new category is added.
            categoryRow["IsSelected"] = false;

            // Index in the table's row collection, which decides the neighbours checked below.
            int categoryIndex = Stacks.Tables["StackCategory"].Rows.IndexOf(categoryRow);
            // Set the isselected to true for the next category.
            if (categoryIndex + 1 < Stacks.Tables["StackCategory"].Rows.Count)
            {
                var row = Stacks.Tables["StackCategory"].Rows[categoryIndex + 1];
                var existingOperatorId = (row["scOPid"] is System.DBNull) ?
                    (int?)null : Convert.ToInt32(row["scOPid"]);
                // Comparing nullable ints means two unlinked categories, both null, count as the
                // same operator.
                if (existingOperatorId == selectedOperatorId)
                {
                    row["IsSelected"] = true;
                }
                else if (categoryIndex - 1 >= 0)
                {
                    // The next category belongs to another operator, so select the previous one.
                    row = Stacks.Tables["StackCategory"].Rows[categoryIndex - 1];
                    existingOperatorId = (row["scOPid"] is System.DBNull) ?
                        (int?)null : Convert.ToInt32(row["scOPid"]);
                    if (existingOperatorId == selectedOperatorId)
                    {
                        row["IsSelected"] = true;
                    }
                }
            }
            // Set the isselected to true for the previous category.
            else if (categoryIndex - 1 >= 0)
            {
                // Last row of the table: only the previous row can be chosen, and only if it has
                // the same operator.
                var row = Stacks.Tables["StackCategory"].Rows[categoryIndex - 1];
                var existingOperatorId = (row["scOPid"] is System.DBNull) ?
                    (int?)null : Convert.ToInt32(row["scOPid"]);
                if (existingOperatorId == selectedOperatorId)
                {
                    row["IsSelected"] = true;
                }
            }
            // Refresh immediately so that the isselected is updated right away.
            tvStacks.Items.Refresh();
            // The Items.Refresh just above lets the tree read the new IsSelected before the row
            // disappears; focus goes back to the tree so keys such as Delete keep reaching
            // tvStacks_KeyDown.
            Stacks.Tables["StackCategory"].Rows.Remove(categoryRow);
            tvStacks.Focus();
            CommManager<IStacks>.InvokeAsync("Stacks",
                       new System.Action<IStacks>((IStacks client) =>
                       {
                           client.RemoveStackCategory(categoryId.Value);
                       }));
        }
        /// <summary>
        /// Removes the selected entry locally, then on the server without waiting. As with
        /// categories, IsSelected moves to the next row in table order if it has the same seSCid,
        /// otherwise to the previous row under that rule. Example: rows 5 (category 12), 6
        /// (category 12, removed), 7 (category 20): row 5 becomes selected.
        /// </summary>
        void RemoveStackEntry()
        {
            var entryId = GetSelectedStackEntryId();
            // Return if entry id is not selected.
            if (entryId == null)
            {
                return;
            }
            var selectedCategoryId = GetSelectedStackCategoryId();
            // Rows.Find needs the StackEntry primary key; entryId comes from the selection, so the
            // row is expected to exist.
            System.Data.DataRow entryRow = Stacks.Tables["StackEntry"].Rows.Find(entryId.Value);

            // Always set isselected to false so create a new one when the new entry is added.
            entryRow["IsSelected"] = false;

            int entryIndex = Stacks.Tables["StackEntry"].Rows.IndexOf(entryRow);
            // Set the isselected to true for the next entry.
            if (entryIndex + 1 < Stacks.Tables["StackEntry"].Rows.Count)
            {
                var row = Stacks.Tables["StackEntry"].Rows[entryIndex + 1];
                // selectedCategoryId is the removed entry's own seSCid, read from the selection,
                // so only entries of the same category are chosen.
                var existingCategoryId = Convert.ToInt32(row["seSCid"]);
                if (existingCategoryId == selectedCategoryId)
                {
                    row["IsSelected"] = true;
                }
                else if (entryIndex - 1 >= 0)
                {
                    // The next entry belongs to another category, so select the previous one.
                    row = Stacks.Tables["StackEntry"].Rows[entryIndex - 1];
                    existingCategoryId = Convert.ToInt32(row["seSCid"]);
                    if (existingCategoryId == selectedCategoryId)
                    {
                        row["IsSelected"] = true;
                    }
                }
            }
            // Set the isselected to true for the previous entry.
            else if (entryIndex - 1 >= 0)
            {
                var row = Stacks.Tables["StackEntry"].Rows[entryIndex - 1];
                var existingCategoryId = Convert.ToInt32(row["seSCid"]);
                if (existingCategoryId == selectedCategoryId)
                {
                    row["IsSelected"] = true;
                }
            }
            // Unlike RemoveStackCategory, there is no Items.Refresh or Focus call before or after
            // this removal.
            Stacks.Tables["StackEntry"].Rows.Remove(entryRow);
            CommManager<IStacks>.InvokeAsync("Stacks",
                       new System.Action<IStacks>((IStacks client) =>
                       {
                           client.RemoveStackEntry(entryId.Value);
                       }));
        }
        /// <summary>
        /// Turns rename mode on for the selected category, or ends it. Turning it on does nothing
        /// unless a category is selected; ending it does nothing unless a rename is under way, then
        /// clears IsEditing on every category and sends the current scStackName of the remembered
        /// row to the server, even when the name is unchanged.
        /// </summary>
        void SetCategoryEditMode(bool isEditing)
        {
            // Stacks is null before the first load completes and during a Refresh, so both
            // directions do nothing then.
            if (Stacks == null)
            {
                return;
            }
            // Need to set editmode.
            if (isEditing)
            {
                var rowView = (tvStacks.SelectedItem as System.Data.DataRowView);
                if ((rowView == null) || (rowView.Row.Table.TableName != "StackCategory"))
                {
                    return;
                }
                // Set selected category in edit mode.
                rowView["IsEditing"] = true;
                // Remembered so the name can still be saved after the selection has moved to
                // another node.
                _rowEditing = rowView;
                _isEditingCategory = true;
            }
            // Need to cancel editmode?
            else
            {
                if (!_isEditingCategory)
                {
                    return;
                }
                // Turn off all categories' editmode.
                foreach (System.Data.DataRow row in Stacks.Tables["StackCategory"].Rows)
                {
                    row["IsEditing"] = false;
                }
                // Save categoryname to server.
                if (_rowEditing != null)
                {
                    // Values are read here, on the UI thread, so the asynchronous call sends the
                    // name as it stands when edit mode ends.
                    int stackCategoryId = Convert.ToInt32(_rowEditing["scid"]);
                    string categoryName = _rowEditing["scStackName"].ToString();
                    CommManager<IStacks>.InvokeAsync("Stacks",
                               new System.Action<IStacks>((IStacks client) =>
                               {
                                   client.SetStackCategoryName(stackCategoryId, categoryName);
                               }));
                }
                // Cleared after the save so a second call to end edit mode returns early and sends
                // nothing.
                _rowEditing = null;
                _isEditingCategory = false;
            }
        }
        /// <summary>
        /// Writes the same IsExpanded value to every row of all three tables, then calls
        /// Items.Refresh so the tree reads the new values.
        /// </summary>
        void SetIsExpanded(bool isExpanded)
        {
            foreach (System.Data.DataRow row in Stacks.Tables["StackOperator"].Rows)
            {
                row["IsExpanded"] = isExpanded;
            }
            foreach (System.Data.DataRow row in Stacks.Tables["StackCategory"].Rows)
            {
                row["IsExpanded"] = isExpanded;
            }
            foreach (System.Data.DataRow row in Stacks.Tables["StackEntry"].Rows)
            {
                row["IsExpanded"] = isExpanded;
            }
            tvStacks.Items.Refresh();
        }
        /// <summary>
        /// Filters the operators at the top of the tree through the default view of
        /// tvStacks.ItemsSource, which is cast to BindingListCollectionView. With
        /// IsAllOperatorsVisible the filter is cleared; otherwise a DataView filter expression
        /// keeps unlinked operators and the one from Globals. Example: OperatorId 4 gives "opid is
        /// null OR opid = 4".
        /// </summary>
        void SetOperatorFiltering()
        {
            var view = (System.Windows.Data.BindingListCollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(tvStacks.ItemsSource);
            var settings = WidgetSettings;

            // Without a view or settings the existing filter is left as it is.
            if ((view == null) || (settings == null))
            {
                return;
            }
            if (settings.IsAllOperatorsVisible)
            {
                view.CustomFilter = null;
            }
            else
            {
                view.CustomFilter = "opid is null OR opid = " + Dorvolor.Client.Globals.OperatorId;
            }
        }
        /// <summary>
        /// Rebuilds expansion and selection from the three remembered ids after a load. Operators
        /// and categories are expanded when their operator id equals the remembered one; selection
        /// goes to the deepest remembered level only. Example: entry 55 in category 12 under
        /// operator 4 expands operator 4 and its categories, selects entry 55, and leaves
        /// IsSelected on operators and categories untouched.
        /// </summary>
        void SetTreeViewStateFields()
        {
            if (_selectedOperatorId != null)
            {
                foreach (System.Data.DataRow row in Stacks.Tables["StackOperator"].Rows)
                {
                    int rowOperatorId;
                    // DBNull becomes -1, so such a row is matched only when the remembered
                    // operator id is itself -1.
                    if (row["opid"] is System.DBNull)
                    {
                        // Match null operator with everything else that is unlinked (off network).
                        rowOperatorId = -1;
                    }
                    else
                    {
                        rowOperatorId = Convert.ToInt32(row["opid"]);
                    }
                    // Expand the matching operator.
                    row["IsExpanded"] = (_selectedOperatorId == rowOperatorId);
                    // Select the operator only if no category is selected.
                    if (_selectedCategoryId == null)
                    {
                        row["IsSelected"] = (_selectedOperatorId == rowOperatorId);
                    }
                }
            }
            foreach (System.Data.DataRow row in Stacks.Tables["StackCategory"].Rows)
            {
                // Make sure editing is off.
                row["IsEditing"] = false;
                int rowOperatorId;
                // Without a remembered operator, categories keep whatever IsExpanded value they
                // have, which is unset after a fresh load.
                if (_selectedOperatorId != null)
                {
                    if (row["scOPid"] is System.DBNull)
                    {
                        // Match null operator with everything else that is unlinked (off network).
                        rowOperatorId = -1;
                    }
                    else
                    {
                        rowOperatorId = Convert.ToInt32(row["scOPid"]);
                    }
                    // Expand the matching category's operator.
                    row["IsExpanded"] = (_selectedOperatorId == rowOperatorId);
                }
                if (_selectedCategoryId != null)
                {
                    int rowCategoryId = Convert.ToInt32(row["scid"]);
                    // Select the category only if no entry is selected.
                    if (_selectedEntryId == null)
                    {
                        row["IsSelected"] = (_selectedCategoryId == rowCategoryId);
                    }
                }
            }
            // Entry rows are selected only when an entry id was remembered; their IsExpanded is
            // never set here.
            if (_selectedEntryId != null)
            {
                foreach (System.Data.DataRow row in Stacks.Tables["StackEntry"].Rows)
                {
                    int rowEntryId = Convert.ToInt32(row["seid"]);
                    row["IsSelected"] = (_selectedEntryId == rowEntryId);
                }
            }
        }
        /// <summary>
        /// Selects the TreeViewItem that VisualWalker returns for the right-clicked element before
        /// the context menu opens, so the command handlers, which all read SelectedItem, act on the
        /// clicked node.
        /// </summary>
        private void TreeViewItem_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var item = VisualWalker.FindTypedParentInVisualTree<TreeViewItem>(e.OriginalSource as DependencyObject);
            if (item != null)
            {
                item.IsSelected = true;
            }
        }
        /// <summary>
        /// Delete removes the selected category or entry; it does nothing on an operator node and
        /// leaves the event unhandled there.
        /// </summary>
        private void tvStacks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                var rowView = (tvStacks.SelectedItem as System.Data.DataRowView);
                if (rowView == null)
                {
                    return;
                }
                if (rowView.Row.Table.TableName == "StackCategory")
                {
                    RemoveStackCategory();
                    e.Handled = true;
                }
                else if (rowView.Row.Table.TableName == "StackEntry")
                {
                    RemoveStackEntry();
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Opens the patient of a double-clicked entry; the handler reads the TreeViewItem sender's
        /// DataContext, so operator and category items fall through without marking the event
        /// handled.
        /// </summary>
        private void tvStacks_MouseDoubleClick(object sender, System.Windows.RoutedEventArgs e)
        {
            var item = (sender as TreeViewItem);
            if (item == null)
            {
                return;
            }
            var rowView = (item.DataContext as System.Data.DataRowView);
            if (rowView == null)
            {
                return;
            }
            int? patientId = GetPatientId(rowView);
            if (patientId == null)
            {
                return;
            }
            OpenPatient(patientId, GetPrimaryCode(rowView));
            e.Handled = true;
        }
        /// <summary>
        /// Any change of selection ends rename mode, which saves the name of the category being
        /// edited.
        /// </summary>
        private void tvStacks_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            SetCategoryEditMode(false);
        }
        /// <summary>
        /// Adding a category needs some selected node, because AddStackCategory takes the operator
        /// from it.
        /// </summary>
        static void OnQueryAddCategoryCommand(object target, System.Windows.Input.CanExecuteRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }

            // tvStacks is checked because CanExecute can be queried before the named element is
            // available.
            args.CanExecute = ((ctrl.tvStacks != null) && (ctrl.tvStacks.SelectedItem != null));
        }
        static void OnExecuteAddCategoryCommand(object target, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }
            ctrl.AddStackCategory();
        }
        /// <summary>
        /// Removing a category is enabled only when a category node itself is selected, not one of
        /// its entries.
        /// </summary>
        static void OnQueryRemoveCategoryCommand(object target, System.Windows.Input.CanExecuteRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }
            var rowView = ctrl.tvStacks.SelectedItem as System.Data.DataRowView;

            args.CanExecute = ((rowView != null) && (rowView.Row.Table.TableName == "StackCategory"));
        }
        /// <summary>
        /// Routes the command to RemoveStackCategory on the control that received it.
        /// </summary>
        static void OnExecuteRemoveCategoryCommand(object target, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }
            ctrl.RemoveStackCategory();
        }
        /// <summary>
        /// Rename is enabled only when a category node itself is selected.
        /// </summary>
        static void OnQueryEditCategoryCommand(object target, System.Windows.Input.CanExecuteRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }
            var rowView = ctrl.tvStacks.SelectedItem as System.Data.DataRowView;

            args.CanExecute = ((rowView != null) && (rowView.Row.Table.TableName == "StackCategory"));
        }
        /// <summary>
        /// Routes the command to EditStackCategory on the control that received it.
        /// </summary>
        static void OnExecuteEditCategoryCommand(object target, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }
            ctrl.EditStackCategory();
        }
        /// <summary>
        /// Adding an entry needs a category, taken either from a selected category or from a
        /// selected entry.
        /// </summary>
        static void OnQueryAddEntryCommand(object target, System.Windows.Input.CanExecuteRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }
            var categoryId = ctrl.GetSelectedStackCategoryId();

            args.CanExecute = (categoryId != null);
        }
        /// <summary>
        /// Routes the command to AddStackEntry on the control that received it.
        /// </summary>
        static void OnExecuteAddEntryCommand(object target, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }
            ctrl.AddStackEntry();
        }
        /// <summary>
        /// Removing an entry is enabled only when an entry node is selected.
        /// </summary>
        static void OnQueryRemoveEntryCommand(object target, System.Windows.Input.CanExecuteRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }

            var stackEntryId = ctrl.GetSelectedStackEntryId();

            args.CanExecute = (stackEntryId != null);
        }
        /// <summary>
        /// Routes the command to RemoveStackEntry on the control that received it.
        /// </summary>
        static void OnExecuteRemoveEntryCommand(object target, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }
            ctrl.RemoveStackEntry();
        }
        /// <summary>
        /// Adding a subgroup uses the same rule as adding an entry: a category must be derivable
        /// from the selection.
        /// </summary>
        static void OnQueryAddSubgroupCommand(object target, System.Windows.Input.CanExecuteRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }
            var categoryId = ctrl.GetSelectedStackCategoryId();

            args.CanExecute = (categoryId != null);
        }
        /// <summary>
        /// Routes the command to AddSubgroup on the control that received it.
        /// </summary>
        static void OnExecuteAddSubgroupCommand(object target, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }
            ctrl.AddSubgroup();
        }
        /// <summary>
        /// Opening is enabled only for an entry node, the only kind that yields a patient id.
        /// </summary>
        private static void OnQueryOpenPatientCommand(object target, System.Windows.Input.CanExecuteRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }

            var selectedPatientId = ctrl.GetSelectedPatientId();

            args.CanExecute = (selectedPatientId != null);
        }
        /// <summary>
        /// Reads patient id and primary code from the current selection and opens the patient, with
        /// the same removal rule as a double click.
        /// </summary>
        private static void OnExecuteOpenPatientCommand(object target, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
            var ctrl = target as StacksViewer;
            if (ctrl == null)
            {
                return;
            }

            var selectedPatientId = ctrl.GetSelectedPatientId();
            var primaryCode = ctrl.GetSelectedPrimaryCode();
            ctrl.OpenPatient(selectedPatientId, primaryCode);
        }
        /// <summary>
        /// When the rename box appears it takes focus and selects its text, so typing replaces the
        /// whole category name.
        /// </summary>
        private void txtCategory_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var txtBox = sender as TextBox;
            txtBox.Focus();
            txtBox.SelectAll();
        }
        /// <summary>
        /// Return ends rename mode, which saves the name; the event is marked handled so the key is
        /// not processed further.
        /// </summary>
        private void txtCategory_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SetCategoryEditMode(false);
                e.Handled = true;
            }
        }
        /// <summary>
        /// Only IsAllOperatorsVisible affects this control live; IsEntryRemovedOnOpen is read each
        /// time a patient is opened.
        /// </summary>
        private void WidgetSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsAllOperatorsVisible")
            {
                SetOperatorFiltering();
            }
        }
        /// <summary>
        /// CLR wrapper for IsBusyProperty, set by LoadData and cleared by OnStacksReturned.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return (bool)GetValue(IsBusyProperty);
            }
            set
            {
                SetValue(IsBusyProperty, value);
            }
        }
        /// <summary>
        /// Each command property returns the instance created in the static constructor, which the
        /// class-level binding routes to the matching static handlers.
        /// </summary>
        public static System.Windows.Input.RoutedCommand OpenPatientCommand
        {
            get
            {
                return _OpenPatientCommand;
            }
        }
        public static System.Windows.Input.RoutedCommand AddEntryCommand
        {
            get
            {
                return _AddEntryCommand;
            }
        }
        public static System.Windows.Input.RoutedCommand RemoveEntryCommand
        {
            get
            {
                return _RemoveEntryCommand;
            }
        }
        public static System.Windows.Input.RoutedCommand EditCategoryCommand
        {
            get
            {
                return _EditCategoryCommand;
            }
        }
        public static System.Windows.Input.RoutedCommand AddCategoryCommand
        {
            get
            {
                return _AddCategoryCommand;
            }
        }
        public static System.Windows.Input.RoutedCommand RemoveCategoryCommand
        {
            get
            {
                return _RemoveCategoryCommand;
            }
        }
        public static System.Windows.Input.RoutedCommand AddSubgroupCommand
        {
            get
            {
                return _AddSubgroupCommand;
            }
        }
        #endregion
    }
}
