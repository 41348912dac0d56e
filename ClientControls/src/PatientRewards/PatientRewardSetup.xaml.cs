/*
 * A WPF editor for patient reward settings. It loads the settings and the full operator list on a
 * background worker and splits the operators into two lists: those notified of prize requests and
 * the rest. The user drags operators between the two lists, and Save writes the changed setting
 * items and the on/off state through the data adapter. SettingsToEdit and both operator lists are
 * assigned only when a load finishes, so Load must run before editing. Save reads its bound
 * properties through the Dispatcher so that it can be called from a non-UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Interfaces;
using GenericDbItem = Dorvolor.DataTypes.GenericDbItem;

namespace Dorvolor.Client.Controls.ClientControls.PatientRewards
{
    /// <summary>
    /// Interaction logic for PatientRewardSetup.xaml
    /// </summary>
    public partial class PatientRewardSetup : BasePatientRewardEditor
    {
        #region Constructor

        public PatientRewardSetup()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region DependencyProperties
        /// <summary>
        /// Its change callback rewrites the toggle text and button caption. Flipping it changes
        /// only the control until Save pushes the value to the data adapter.
        /// </summary>
        public static readonly DependencyProperty IsPatientRewardsEnabledProperty =
            DependencyProperty.Register("IsPatientRewardsEnabled", typeof(bool), typeof(PatientRewardSetup),
                                        new FrameworkPropertyMetadata(false, OnIsPatientRewardsEnabledChanged));

        public bool IsPatientRewardsEnabled
        {
            get { return (bool)GetValue(IsPatientRewardsEnabledProperty); }
            set { SetValue(IsPatientRewardsEnabledProperty, value); }
        }

        /// <summary>
        /// The load splits the operators into this list and OperatorsToNotify so that no operator
        /// is in both, and the drop handlers move operators one at a time to keep it that way.
        /// </summary>
        public static readonly DependencyProperty RemainingOperatorsProperty =
            DependencyProperty.Register("RemainingOperators", typeof(List<GenericDbItem>), typeof(PatientRewardSetup), new FrameworkPropertyMetadata(null));

        public List<GenericDbItem> RemainingOperators
        {
            get { return (List<GenericDbItem>)GetValue(RemainingOperatorsProperty); }
            set { SetValue(RemainingOperatorsProperty, value); }
        }

        public static readonly DependencyProperty OperatorsToNotifyProperty =
            DependencyProperty.Register("OperatorsToNotify", typeof(List<GenericDbItem>), typeof(PatientRewardSetup), new FrameworkPropertyMetadata(null));

        public List<GenericDbItem> OperatorsToNotify
        {
            get { return (List<GenericDbItem>)GetValue(OperatorsToNotifyProperty); }
            set { SetValue(OperatorsToNotifyProperty, value); }
        }

        public static readonly DependencyProperty SettingsToEditProperty =
            DependencyProperty.Register("SettingsToEdit", typeof(PatientRewardSettings), typeof(PatientRewardSetup),
                                        new FrameworkPropertyMetadata(null, OnSettingsToEditChanged));

        public PatientRewardSettings SettingsToEdit
        {
            get { return (PatientRewardSettings)GetValue(SettingsToEditProperty); }
            set { SetValue(SettingsToEditProperty, value); }
        }
        #endregion DependencyProperties

        #region Actions
        protected virtual void OnIsPatientRewardsEnabledChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdatePatientRewardToggleControls();
        }

        private static void OnIsPatientRewardsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PatientRewardSetup)d).OnIsPatientRewardsEnabledChanged(e);
        }

        protected virtual void OnSettingsToEditChanged(DependencyPropertyChangedEventArgs e)
        {
            //This empty method is to prevent a Generic Complier Error from surfacing when the
            //DependencyProperty's Static OnSettingsToEditChanged method attempts to call it.
        }

        private static void OnSettingsToEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PatientRewardSetup)d).OnSettingsToEditChanged(e);
        }
        #endregion Actions

        #region Overrides
        protected override void OnDataAdapterChanged()
        {
            base.OnDataAdapterChanged();

            // Setting the property fires the change callback only when the value differs, so the
            // explicit update below covers the case where it does not change.
            IsPatientRewardsEnabled = DataAdapter != null && DataAdapter.IsPatientRewardsEnabled;

            UpdatePatientRewardToggleControls();

            // The enable panel is hidden when there is no adapter or when IsHostedInViewPoint is
            // set.
            enabledItemsPanel.Visibility = DataAdapter == null || IsHostedInViewPoint ? Visibility.Collapsed : Visibility.Visible;

        }
        #endregion Overrides

        #region Events

        /// <summary>
        /// Handles a drop on the available list. An operator moves back only if it is currently
        /// notified and not already available; a null list or any other case leaves both lists
        /// untouched.
        /// </summary>
        private void AvailableOperators_Drop(object sender, DragEventArgs e)
        {
            var op = e.Data.GetData(typeof(GenericDbItem)) as GenericDbItem;

            if (op == null)
                return;

            if (OperatorsToNotify == null)
                return;

            if (!OperatorsToNotify.Contains(op))
                return;

            if (RemainingOperators == null)
                return;

            if (RemainingOperators.Contains(op))
                return;

            // Both lists are changed in place and raise no change notifications, so the view
            // sources must be refreshed afterwards.
            OperatorsToNotify.Remove(op);
            RemainingOperators.Add(op);

            RefreshOperatorViewSources();

        }

        /// <summary>
        /// Runs on the worker thread. With no adapter the result stays null, so the completion
        /// handler sets SettingsToEdit to null and both lists keep their old values.
        /// </summary>
        private void LoadSettings_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var item = DataAdapter != null ? new PatientRewardSettings() { DataAdapter = DataAdapter } : null;

            var ops = DataAdapter == null ? new List<GenericDbItem>() : DataAdapter.LoadOperators();

            if (item == null)
                return;

            // Example: operators with ids 1, 2 and 3 and notify ids [2] give OperatorsToNotify [2]
            // and RemainingOperators [1, 3]. A notify id with no matching operator appears in
            // neither list.
            List<GenericDbItem> operatorsToNotify = ops.FindAll(op => item.PrizeRequestOperatorIdsToNotify.Contains(op.Id));
            List<GenericDbItem> remainingOperators = ops.FindAll(op => !operatorsToNotify.Contains(op));

            // Dependency properties can be set only on the UI thread, so the assignment is
            // marshalled through the Dispatcher.
            Dispatcher.Invoke(new Action(() =>
            {
                OperatorsToNotify = operatorsToNotify;
                RemainingOperators = remainingOperators;
            }));

            e.Result = item;
        }

        private void LoadSettings_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // Busy is cleared before any error is rethrown, so a failed load does not leave
                // the control stuck busy.
                SetIsBusy(false);

                if (e.Error != null)
                    throw e.Error;

                SettingsToEdit = e.Result as PatientRewardSettings;
            }));
        }

        /// <summary>
        /// Starts a drag from the ListBoxItem under the pointer. It walks up the visual tree from
        /// the hit element, and the item's DataContext becomes the drag data that both drop
        /// handlers read back as a GenericDbItem.
        /// </summary>
        private void OperatorList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var element = sender as FrameworkElement;

            if (element == null)
                return;

            //This block is needed to allow datacontext to show up in this sender.
            //We don't want the sender (i.e. the listbox or the grid panel), even though we know they carry the data.
            //We NEED the sender to be the item itself in order to drag drop successfully.
            UIElement i = element.InputHitTest(e.GetPosition(element)) as UIElement;

            while (i != null)
            {
                if (i is ListBoxItem)
                    break;

                i = VisualTreeHelper.GetParent(i) as UIElement;
            }

            // If the walk reached the root without finding a ListBoxItem, i is null here and no
            // drag starts.
            element = i as FrameworkElement;

            if (element == null)
                return;

            if (element.DataContext != null)
                DragDrop.DoDragDrop(sender as DependencyObject, element.DataContext, DragDropEffects.Copy);
        }

        /// <summary>
        /// Mirrors AvailableOperators_Drop. An operator moves into the notified list only if it is
        /// currently available and not already notified.
        /// </summary>
        private void OperatorsToNotify_Drop(object sender, DragEventArgs e)
        {
            var op = e.Data.GetData(typeof(GenericDbItem)) as GenericDbItem;

            if (op == null)
                return;

            if (OperatorsToNotify == null)
                return;

            if (OperatorsToNotify.Contains(op))
                return;

            if (RemainingOperators == null)
                return;

            if (!RemainingOperators.Contains(op))
                return;

            OperatorsToNotify.Add(op);
            RemainingOperators.Remove(op);

            RefreshOperatorViewSources();

        }

        private void TogglePatientRewards_Click(object sender, RoutedEventArgs e)
        {
            IsPatientRewardsEnabled = !IsPatientRewardsEnabled;
        }
        #endregion Events

        #region Interface
        /// <summary>
        /// The IsBusy check stops a second load from overlapping one still running. Busy is set
        /// before the worker starts and is cleared in the completion handler.
        /// </summary>
        public override void Load()
        {
            if (IsBusy)
                return;

            var bw = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += LoadSettings_DoWork;
            bw.RunWorkerCompleted += LoadSettings_RunWorkerCompleted;
            SetIsBusy(true);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Only dirty setting items count as changes; the enabled toggle is not considered here.
        /// </summary>
        public override bool QueryIsChanged()
        {
            return SettingsToEdit != null && SettingsToEdit.SettingItems.Any(item => item.IsDirty);
        }

        public override void Save()
        {
            var isBusy = (bool)Dispatcher.Invoke(new Func<bool>(() => IsBusy)); 
            if (isBusy)
                return;

            if (DataAdapter == null)
                return;

            var settingsToEdit = (PatientRewardSettings) Dispatcher.Invoke(new Func<PatientRewardSettings>(() => SettingsToEdit));
            var isPatientRewardsEnabled = (bool)Dispatcher.Invoke(new Func<bool>(()=> IsPatientRewardsEnabled));
            
            if (settingsToEdit == null)
                return;

            // The enabled state is written before the dirty-item check, so it is saved even when
            // no setting items changed.
            if (isPatientRewardsEnabled != DataAdapter.IsPatientRewardsEnabled)
                DataAdapter.SetPatientRewardState(isPatientRewardsEnabled);

            var dirtyItems = settingsToEdit.SettingItems.FindAll(item => item.IsDirty);
            
            if (dirtyItems.Count == 0)
                return;

            DataAdapter.SaveSettingItems(dirtyItems);

            // After saving, any item still dirty or still with Id 0 triggers a reload on the UI
            // thread so that the editor shows stored values again.
            if (dirtyItems.Any(w => w.IsDirty || w.Id == 0))
                Dispatcher.Invoke(new Action(Load));
        }
        #endregion Interface

        #region Helpers

        private void RefreshOperatorViewSources()
        {
            this.RefreshCollectionViewSource("AvailableOperatorsViewSource");
            this.RefreshCollectionViewSource("OperatorsToNotifyViewSource");

            // The notify ids are rebuilt from the current list after every move, and a null list
            // yields an empty id list.
            if (SettingsToEdit != null)
                SettingsToEdit.PrizeRequestOperatorIdsToNotify = OperatorsToNotify != null ? OperatorsToNotify.Select(op => op.Id).ToList() : new List<int>();
        }

        private void UpdatePatientRewardToggleControls()
        {
            // Example: when enabled, the text reads "currently enabled … Click here to disable."
            // and the button shows "Disable".
            txtPatientRewardEnable.Text = string.Format("Patient Reward features are currently {0} in Edge.  Click here to {1}.", IsPatientRewardsEnabled ? "enabled" : "disabled", IsPatientRewardsEnabled ? "disable" : "enable");
            btnPatientRewardEnable.Content = IsPatientRewardsEnabled ? "Disable" : "Enable";
        }
        #endregion Helpers
    }
}
