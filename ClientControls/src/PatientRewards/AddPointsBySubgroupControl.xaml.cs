/*
 * A WPF control lets an operator pick a subgroup, loads that subgroup's patients into a grid, and
 * then gives every listed patient the same reward points and description. Choosing a subgroup or
 * clicking Refresh goes through GetSubgroupResults, which may first ask for prompt responses and
 * then fetches report data on a BackgroundWorker before binding the grid. AssignPoints reads the
 * entered values and the grid rows back on the UI thread, builds one tracking record per patient
 * and saves them through the PatientReward service. IsBusy stops either operation from starting
 * while another is running, disables the selector and shows an overlay indicator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Dorvolor.Client.Globals;
using Dorvolor.Client.Helpers;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.ReportSettings;
using Dorvolor.Server.PresentationLayer;

namespace Dorvolor.Client.Controls.ClientControls.PatientRewards
{
    public partial class AddPointsBySubgroupControl : OurBaseUserControl
    {
        #region Nested class declarations

        /// <summary>
        /// Grid row type that also serves as its own comparer for Distinct. Equals compares only
        /// PatientId and treats a null side as id -1, so two nulls count as equal.
        /// </summary>
        class PatientRewardInfo : IEqualityComparer<PatientRewardInfo>
        {
            public string FullName { get; set; }
            public string PrimaryCode { get; set; }
            public string Status { get; set; }
            public string Phase { get; set; }
            public int PatientId { get; set; }
            public int CurrentPointBalance { get; set; }

            public bool Equals(PatientRewardInfo x, PatientRewardInfo y)
            {
                return (x ?? new PatientRewardInfo { PatientId = -1 }).PatientId.Equals((y ?? new PatientRewardInfo { PatientId = -1 }).PatientId);
            }

            public int GetHashCode(PatientRewardInfo obj)
            {
                return PatientId.GetHashCode();
            }
        }

        #endregion

        #region Private declarations

        private BusyIndicator _busyIndicator;

        /// <summary>
        /// Filled only from the prompt dialog when a subgroup has responses, and passed to every
        /// report query; it is not cleared, so a later subgroup without responses still sends the
        /// last values entered.
        /// </summary>
        private Dictionary<int, string> _subgroupResponses;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Defaults to 0, which CanSave rejects; negative values pass CanSave.
        /// </summary>
        public static readonly DependencyProperty RewardPointsProperty =
            DependencyProperty.Register("RewardPoints", typeof(int), typeof(AddPointsBySubgroupControl),
            new FrameworkPropertyMetadata(0, OnRewardPointsChanged));

        public static readonly DependencyProperty RewardDescriptionProperty =
            DependencyProperty.Register("RewardDescription", typeof(string), typeof(AddPointsBySubgroupControl),
            new FrameworkPropertyMetadata(string.Empty, OnRewardDescriptionChanged));

        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(AddPointsBySubgroupControl),
            new FrameworkPropertyMetadata(false, OnIsBusyChanged));

        /// <summary>
        /// Changing this value rewrites RewardPoints through OnSelectedRewardItemChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedRewardItemProperty =
            DependencyProperty.Register("SelectedRewardItem", typeof(PatientRewardPointItem), typeof(AddPointsBySubgroupControl),
            new FrameworkPropertyMetadata(null, OnSelectedRewardItemChanged));

        public int RewardPoints
        {
            get { return (int)GetValue(RewardPointsProperty); }
            set { SetValue(RewardPointsProperty, value); }
        }

        private static void OnRewardPointsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AddPointsBySubgroupControl)d).OnRewardPointsChanged(e);
        }

        public string RewardDescription
        {
            get { return (string)GetValue(RewardDescriptionProperty); }
            set { SetValue(RewardDescriptionProperty, value); }
        }

        private static void OnRewardDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AddPointsBySubgroupControl)d).OnRewardDescriptionChanged(e);
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        private static void OnIsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AddPointsBySubgroupControl)d).OnIsBusyChanged(e);
        }

        public PatientRewardPointItem SelectedRewardItem
        {
            get { return (PatientRewardPointItem)GetValue(SelectedRewardItemProperty); }
            set { SetValue(SelectedRewardItemProperty, value); }
        }

        private static void OnSelectedRewardItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AddPointsBySubgroupControl)d).OnSelectedRewardItemChanged(e);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raised only after a save finishes without an error.
        /// </summary>
        public event EventHandler<EventArgs> AssignPointsFinished;

        #endregion

        #region Constructors

        public AddPointsBySubgroupControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// True only when no load or save is running, the points are nonzero, the description has
        /// non-whitespace text and the grid shows at least one row.
        /// </summary>
        public bool CanSave()
        {
            return !IsBusy && RewardPoints != 0 && !string.IsNullOrWhiteSpace(RewardDescription) && dataGrid != null && dataGrid.Items.Count > 0;
        }

        internal void AssignPoints()
        {
            if (!CanSave()) return;
            var worker = new BackgroundWorker();
            worker.DoWork += AssignPoints_DoWork;
            worker.RunWorkerCompleted += AssignPoints_RunWorkerCompleted;
            worker.RunWorkerAsync();
            // Completion is raised back on the UI thread, so IsBusy is already true before it can
            // reset it.
            IsBusy = true;
        }

        #endregion

        #region Protected Methods

        protected virtual void OnIsBusyChanged(DependencyPropertyChangedEventArgs e)
        {
            subgroupSelector.IsEnabled = !IsBusy;
            if (IsBusy)
                ShowBusyIndicator();
            else
                RemoveBusyIndicator();
            // Forces WPF to re-query command CanExecute states, because IsBusy changes happen
            // outside normal input routing.
            CommandManager.InvalidateRequerySuggested();
        }

        protected virtual void OnRewardDescriptionChanged(DependencyPropertyChangedEventArgs e)
        {
            
        }

        protected virtual void OnRewardPointsChanged(DependencyPropertyChangedEventArgs e)
        {
            
        }

        protected virtual void OnSelectedRewardItemChanged(DependencyPropertyChangedEventArgs e)
        {
            // A new item supplies its PointValue, with null giving 0. On clearing, the value
            // resets to 0 only if the user left the old item's value unchanged: old 50 with
            // RewardPoints 50 gives 0, but an edited 30 stays 30.
            RewardPoints = SelectedRewardItem != null ? SelectedRewardItem.PointValue.GetValueOrDefault() : (e.OldValue == null || ((PatientRewardPointItem)e.OldValue).PointValue.GetValueOrDefault() == RewardPoints ? 0 : RewardPoints);
        }

        #endregion

        #region Private Methods

        private void AssignPoints_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker thread may not read dependency properties or grid items, so each value is
            // fetched through Dispatcher.Invoke.
            var description = (string)Dispatcher.Invoke(new Func<string>(() => RewardDescription));
            var pointValue = (int)Dispatcher.Invoke(new Func<int>(() => RewardPoints));
            var patientIds = (List<int>)Dispatcher.Invoke(new Func<List<int>>(() => dataGrid.Items.OfType<PatientRewardInfo>().Select(info => info.PatientId).ToList()));
            var trackingItems = patientIds.Select(patientId => new PatientRewardTracking
            {
                Date = DateTime.SpecifyKind(Globals.Data.SystemDateTime.Date, DateTimeKind.Unspecified),
                Description = description,
                OperatorId = Globals.OperatorId,
                PatientId = patientId,
                Points = pointValue
            }).ToList();
            Globals.IntegrationAccessed(EdgeIntegration.PatientRewards, null);
            // Any exception thrown by the service call ends the worker and arrives as e.Error in
            // the completed handler.
            CommManager<IPatientReward>.Invoke("PatientReward", client => client.SaveTrackingItems(trackingItems), ".SaveTrackingItems(trackingItems)");
        }

        private void AssignPoints_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // IsBusy is cleared before the error check so the control unlocks after a failure too;
            // on error the finished event is not raised.
            IsBusy = false;
            if (e.Error != null)
            {
                ExceptionManager.HandleClientException(e.Error, true, true);
                return;
            }
            RaiseAssignPointsFinished();
        }

        private void GetSubgroupResults_DoWork(object sender, DoWorkEventArgs e)
        {
            // Receives the subgroup passed to RunWorkerAsync; each early return below leaves
            // Result null, which empties the grid.
            var selectedSubgroup = e.Argument as Subgroup;
            if (selectedSubgroup == null) return;
            // These column names are read back by name from the first returned table below.
            var fields = new List<string> { "paid", "paFullName", "paPrimaryCode", "stAbbr", "phAbbr", "paRewardPointBalance" };
            var compressedXml = CommManager<IReporting>.Invoke("Reporting", client => client.GetReportData("MyDataset", 1, fields, selectedSubgroup.Id, _subgroupResponses, null),
                                                               ".GetReportData(setName, 4, fields, subgroup.Id, _subgroupResponses, null)");
            // The service returns compressed XML; it is decompressed and loaded into a DataSet
            // before any row is read.
            if (string.IsNullOrWhiteSpace(compressedXml)) return;
            var data = new DataSet();
            using (var reader = new StringReader(Compression.Decompress(compressedXml)))
                data.ReadXml(reader);
            if (data.Tables.Count == 0) return;
            Dorvolor.DataTypes.Globals.ProcessReportData(data);
            var resultList = new List<PatientRewardInfo>(data.Tables[0].Rows.Count);
            resultList.AddRange(data.Tables[0].Rows.Cast<DataRow>().Select(row => new PatientRewardInfo
            {
                CurrentPointBalance = (int)row["paRewardPointBalance"],
                FullName = (row["paFullName"]==null)?string.Empty:row["paFullName"].ToString(),
                PatientId = (int)row["paid"],
                Phase = (row["phAbbr"]==null)?string.Empty:row["phAbbr"].ToString(),
                Status = (row["stAbbr"]==null)?string.Empty:row["stAbbr"].ToString(),
                PrimaryCode = (row["paPrimaryCode"]==null)?string.Empty:row["paPrimaryCode"].ToString()
            }));
            // The comparer instance has PatientId 0, so all hashes match and Equals decides: only
            // the first row per PatientId is kept, then rows are sorted by full name.
            resultList = resultList.Distinct(new PatientRewardInfo()).OrderBy(pat => pat.FullName).ToList();
            e.Result = resultList;
        }

        private void GetSubgroupResults_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsBusy = false;
            if (e.Error != null) ExceptionManager.HandleClientException(e.Error, true, true);
            // The result is bound after IsBusy is cleared; a null result leaves the grid empty.
            dataGrid.ItemsSource = e.Result as IEnumerable;
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the currently selected subgroup, ignored while a load or save is running.
            if (subgroupSelector == null || IsBusy) return;
            GetSubgroupResults(subgroupSelector.SelectedSubgroup);
        }

        private void SubgroupSelection_Changed(object sender, EventArgs e)
        {
            var selectedSubgroup = subgroupSelector.SelectedSubgroup;
            // Folders only group subgroups, so selecting one does not start a load.
            if (selectedSubgroup == null || selectedSubgroup.IsFolder) return;
            GetSubgroupResults(selectedSubgroup);
        }

        private void GetSubgroupResults(Subgroup selectedSubgroup)
        {
            // Refuses to start a second load while one is running.
            if (IsBusy || selectedSubgroup == null) return;
            // Subgroups with prompts need responses first; cancelling the dialog stops the load
            // and keeps the current grid.
            if (selectedSubgroup.HasResponses)
            {
                var dialog = new WindowSelectSubgroup
                {
                    Owner = VisualWalker.FindTypedParentInVisualTree<Window>(this),
                    InitialSelectedSubgroupId = selectedSubgroup.Id,
                    Title = "Enter subgroup prompt data"
                };
                // If no parent window is found, the dialog has no owner to center on, so it is
                // centered on the screen.
                if (dialog.Owner == null)
                    dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                var dialogResult = dialog.ShowDialog();
                if (!dialogResult.GetValueOrDefault()) return;
                _subgroupResponses = dialog.SubgroupResponses;
            }
            var worker = new BackgroundWorker();
            worker.DoWork += GetSubgroupResults_DoWork;
            worker.RunWorkerCompleted += GetSubgroupResults_RunWorkerCompleted;
            worker.RunWorkerAsync(selectedSubgroup);
            // The subgroup goes to the worker as its argument; IsBusy is set right after so the
            // selector locks during the load.
            IsBusy = true;
        }

        private void RaiseAssignPointsFinished()
        {
            // Sends plain EventArgs with this control as sender.
            if (AssignPointsFinished != null) AssignPointsFinished(this, new EventArgs());
        }

        private void RemoveBusyIndicator()
        {
            if (_busyIndicator != null)
            {
                grdMain.Children.Remove(_busyIndicator);
                _busyIndicator.IsBusy = false;
                _busyIndicator = null;
            }
            _busyIndicator = null; 
        }

        /// <summary>
        /// Any existing indicator is removed first, so at most one overlay is ever in the grid.
        /// </summary>
        private void ShowBusyIndicator()
        {
            RemoveBusyIndicator();
            _busyIndicator = new BusyIndicator { IsBusy = true };
            grdMain.Children.Add(_busyIndicator);
        }

        #endregion
    }
}
