/*
 * Compares two consecutive snapshots of a contract: the one whose Id equals SnapshotComparisonId
 * and the one just before it in Contract.ContractSnapshots. On load the viewer uses the snapshot
 * list already on the contract, or fetches it asynchronously and stores it there.
 * SetContractSnapshotDataSource then fills the pair, the position counters, the allocation
 * difference and the added and removed charges. The arrow buttons play the first half of a
 * storyboard, change SnapshotComparisonId when it completes, then play the second half. The change
 * callback rebuilds the comparison, and any missing contract, list or matching snapshot clears all
 * shown data.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel.Composition;
using DevComponents.WpfRibbon;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls.TimeLineDetailViewer
{
    public partial class ContractSnapshotViewer : OurBaseTimeLineDetailControl
    {
        /// <summary>
        /// Snapshots are loaded in the Loaded handler, so a SnapshotComparisonId set before that
        /// only updates the arrow buttons.
        /// </summary>
        public ContractSnapshotViewer()
        {
            InitializeComponent();

            Loaded += ContractSnapshotViewer_Loaded;
        }

        /// <summary>
        /// Charges whose TransactionId is in SecondSnapshot but not in FirstSnapshot; null while no
        /// pair is shown.
        /// </summary>
        public static readonly DependencyProperty NewContractChargesProperty =
            DependencyProperty.Register("NewContractCharges", typeof(List<LedgerTransaction>), typeof(ContractSnapshotViewer), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Charges in FirstSnapshot whose TransactionId is no longer in SecondSnapshot; null while
        /// no pair is shown.
        /// </summary>
        public static readonly DependencyProperty DeletedContractChargesProperty =
            DependencyProperty.Register("DeletedContractCharges", typeof(List<LedgerTransaction>), typeof(ContractSnapshotViewer), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Set to the snapshot count minus one, which is the number of comparable pairs; for
        /// example, 4 snapshots give 3.
        /// </summary>
        public static readonly DependencyProperty NumberOfSnapshotsProperty =
            DependencyProperty.Register("NumberOfSnapshots", typeof(int), typeof(ContractSnapshotViewer), new FrameworkPropertyMetadata(0));

        /// <summary>
        /// SecondSnapshot.AllocatedAmount minus FirstSnapshot.AllocatedAmount; for example, 1200
        /// after 1500 gives -300.
        /// </summary>
        public static readonly DependencyProperty AllocationChangedAmountProperty =
            DependencyProperty.Register("AllocationChangedAmount", typeof(Money), typeof(ContractSnapshotViewer), new FrameworkPropertyMetadata((Money)0));

        /// <summary>
        /// The list index of SecondSnapshot, from 1 to Count - 1, so it pairs with
        /// NumberOfSnapshots as "n of total"; the last pair of 4 snapshots gives 3 of 3.
        /// </summary>
        public static readonly DependencyProperty CurrentIndexProperty =
            DependencyProperty.Register("CurrentIndex", typeof(int), typeof(ContractSnapshotViewer), new FrameworkPropertyMetadata(0));

        /// <summary>
        /// Always the snapshot directly before SecondSnapshot in Contract.ContractSnapshots while a
        /// pair is shown.
        /// </summary>
        public static readonly DependencyProperty FirstSnapshotProperty =
            DependencyProperty.Register("FirstSnapshot", typeof(ContractSnapshot), typeof(ContractSnapshotViewer), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty SecondSnapshotProperty =
            DependencyProperty.Register("SecondSnapshot", typeof(ContractSnapshot), typeof(ContractSnapshotViewer), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Holds the Id of the later snapshot in the pair; every change runs
        /// OnSnapshotComparisonIdChanged.
        /// </summary>
        public static readonly DependencyProperty SnapshotComparisonIdProperty =
            DependencyProperty.Register("SnapshotComparisonId", typeof(int), typeof(ContractSnapshotViewer), new FrameworkPropertyMetadata(0, OnSnapshotComparisonIdChanged));

        public List<LedgerTransaction> NewContractCharges
        {
            get { return (List<LedgerTransaction>)GetValue(NewContractChargesProperty); }
            set { SetValue(NewContractChargesProperty, value); }
        }

        public List<LedgerTransaction> DeletedContractCharges
        {
            get { return (List<LedgerTransaction>)GetValue(DeletedContractChargesProperty); }
            set { SetValue(DeletedContractChargesProperty, value); }
        }

        public int NumberOfSnapshots
        {
            get { return (int)GetValue(NumberOfSnapshotsProperty); }
            set { SetValue(NumberOfSnapshotsProperty, value); }
        }

        public Money AllocationChangedAmount
        {
            get { return (Money)GetValue(AllocationChangedAmountProperty); }
            set { SetValue(AllocationChangedAmountProperty, value); }
        }

        public int CurrentIndex
        {
            get { return (int)GetValue(CurrentIndexProperty); }
            set { SetValue(CurrentIndexProperty, value); }
        }

        public ContractSnapshot FirstSnapshot
        {
            get { return (ContractSnapshot)GetValue(FirstSnapshotProperty); }
            set { SetValue(FirstSnapshotProperty, value); }
        }

        public ContractSnapshot SecondSnapshot
        {
            get { return (ContractSnapshot)GetValue(SecondSnapshotProperty); }
            set { SetValue(SecondSnapshotProperty, value); }
        }

        public int SnapshotComparisonId
        {
            get { return (int)GetValue(SnapshotComparisonIdProperty); }
            set { SetValue(SnapshotComparisonIdProperty, value); }
        }

        /// <summary>
        /// Forwards the static property callback to the instance method so that derived classes can
        /// override the reaction.
        /// </summary>
        private static void OnSnapshotComparisonIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContractSnapshotViewer control = (ContractSnapshotViewer)d;
            control.OnSnapshotComparisonIdChanged(e);
        }

        protected virtual void OnSnapshotComparisonIdChanged(DependencyPropertyChangedEventArgs e)
        {
            // Runs before the IsLoaded check, so the buttons reflect the current pair even before
            // loading.
            SetNavigationButtonState();

            if (!IsLoaded)
                //We have to reset the snapshot selection, however, the contract will be loaded so
                //the LoadContractSnapshots will take care of that.
                return;

            // Rebuilds the pair, the counters and the charge lists from the new Id.
            SetContractSnapshotDataSource();
        }

        #region EventHander
        private void ContractSnapshotViewer_Loaded(object sender, RoutedEventArgs e)
        {
            LoadContractSnapshots();
        }

        private void NextSnapshot_Click(object sender, RoutedEventArgs e)
        {
            if (!CanNextSnapshotCommandExecute())
                return;

            // The data switch happens in NextSnapshotStoryboardPart1_Completed, between the two
            // halves of the animation.
            Storyboard nextSnapshotStoryboardPart1 = FindResource("NextSnapshotStoryboardPart1") as Storyboard;
            nextSnapshotStoryboardPart1.Begin();
        }

        private void NextSnapshotStoryboardPart1_Completed(object sender, EventArgs e)
        {
            // The state is checked again after the animation, and the second half plays even when
            // the step is no longer allowed.
            if (CanNextSnapshotCommandExecute())
            {
                // Steps forward by one: with snapshots [A, B, C] and pair (A, B), the Id of C is
                // set, so the pair becomes (B, C).
                SnapshotComparisonId = Contract.ContractSnapshots[Contract.ContractSnapshots.IndexOf(SecondSnapshot) + 1].Id;
            }

            Storyboard nextSnapshotStoryboardPart2 = FindResource("NextSnapshotStoryboardPart2") as Storyboard;
            nextSnapshotStoryboardPart2.Begin();
        }

        private void NextSnapshotStoryboardPart2_Completed(object sender, EventArgs e)
        {
        }

        private void PreviousSnapshot_Click(object sender, RoutedEventArgs e)
        {
            if (!CanPreviousSnapshotCommandExecute())
                return;

            Storyboard previousSnapshotStoryboardPart1 = FindResource("PreviousSnapshotStoryboardPart1") as Storyboard;
            previousSnapshotStoryboardPart1.Begin();
        }

        private void PreviousSnapshotStoryboardPart1_Completed(object sender, EventArgs e)
        {
            if (CanPreviousSnapshotCommandExecute())
            {
                // Steps back by one: the current FirstSnapshot becomes the later snapshot, so pair
                // (B, C) becomes (A, B).
                SnapshotComparisonId = FirstSnapshot.Id;
            }

            Storyboard previousSnapshotStoryboardPart2 = FindResource("PreviousSnapshotStoryboardPart2") as Storyboard;
            previousSnapshotStoryboardPart2.Begin();
        }

        private void PreviousSnapshotStoryboardPart2_Completed(object sender, EventArgs e)
        {
        }
        #endregion

        #region Navigator
        /// <summary>
        /// True only while SecondSnapshot has a later snapshot to move to.
        /// </summary>
        protected virtual bool CanNextSnapshotCommandExecute()
        {
            //Note: remember there are at least 2 snapshots otherwise this viewer is hidden. We are just comparing
            //compare two snapshots. However, in case there are more than 2 snapshots we can navigate
            //through the snapshots using the two arrows available.

            if (Contract == null)
                return false;

            if (Contract.ContractSnapshots == null || Contract.ContractSnapshots.Count < 2)
                return false;

            if (FirstSnapshot == null || SecondSnapshot == null)
                return false;

            var secondSnapshotIndex = Contract.ContractSnapshots.IndexOf(SecondSnapshot);
            // IndexOf gives -1 when the snapshot is not in the list. With 3 snapshots, pair (A, B)
            // has index 1 below 2, so forward is allowed; pair (B, C) has index 2, so it is not.
            if (secondSnapshotIndex <= 0 || secondSnapshotIndex >= (Contract.ContractSnapshots.Count - 1))
                return false;

            return true;
        }

        protected virtual bool CanPreviousSnapshotCommandExecute()
        {
            //Note: remember there are at least 2 snapshots otherwise this viewer is hidden. We are just comparing
            //compare two snapshots. However, in case there are more than 2 snapshots we can navigate
            //through the snapshots using the two arrows available.

            if (Contract == null)
                return false;

            if (Contract.ContractSnapshots == null || Contract.ContractSnapshots.Count < 2)
                return false;

            if (FirstSnapshot == null || SecondSnapshot == null)
                return false;

            var firstSnapshotIndex = Contract.ContractSnapshots.IndexOf(FirstSnapshot);
            // A FirstSnapshot at index 0 has nothing before it; with pair (A, B) the back arrow is
            // disabled.
            if (firstSnapshotIndex <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Resets every shown value to its registered default; used whenever no valid pair can be
        /// built.
        /// </summary>
        private void ClearData()
        {
            FirstSnapshot = SecondSnapshot = null;
            CurrentIndex = NumberOfSnapshots = 0;
            AllocationChangedAmount = (Money)0;
            NewContractCharges = DeletedContractCharges = null;
        }
        #endregion

        #region Data Layer
        private void LoadContractSnapshots()
        {
            if (Contract == null)
                return;

            // A list already on the contract, even an empty one, is used as is and is not fetched
            // again.
            if (Contract.ContractSnapshots != null)
            {
                SetContractSnapshotDataSource();
                return;
            }

            RetrieveContractSnapshots();
        }

        private void RetrieveContractSnapshots()
        {
            // A ContractId of 0 is treated as nothing to fetch.
            if (Contract == null || Contract.ContractId == 0)
                return;

            // Copied to a local so the lambda uses the id at call time, not a later value of the
            // Contract property.
            int contractId = Contract.ContractId;
            CommManager<Server.PresentationLayer.IFinancial>.InvokeAsync("Financial",
                                                                         client => client.GetContractSnapshots(contractId),
                                                                         OnContractSnapshotsReturned,
                                                                         Dispatcher, null);
        }

        private void OnContractSnapshotsReturned(object sender, AsyncInvokeEventArgs<List<ContractSnapshot>> returnArgs)
        {
            // On failure it returns without changing anything, so the viewer keeps whatever it
            // showed before.
            if (returnArgs.ErrorOccurred)
            {
                var exception = returnArgs.InvokeException;
                return;
            }

            List<ContractSnapshot> snapshots = returnArgs.Value;
            // Stored on the contract so later loads reuse this list instead of calling the server
            // again.
            Contract.ContractSnapshots = snapshots;
            SetContractSnapshotDataSource();
        }
        #endregion

        #region Data Source
        /// <summary>
        /// Charges are matched by TransactionId, and both snapshots need non-null ContractCharges.
        /// First {1, 2} and Second {2, 3} give New {3} and Deleted {1}; charge 2 appears in neither
        /// list.
        /// </summary>
        private void SetChangedContractFees()
        {
            NewContractCharges = SecondSnapshot.ContractCharges.Where(charge => FirstSnapshot.ContractCharges.Find((match) => match.TransactionId == charge.TransactionId) == null).ToList();
            DeletedContractCharges = FirstSnapshot.ContractCharges.Where(charge => SecondSnapshot.ContractCharges.Find((match) => match.TransactionId == charge.TransactionId) == null).ToList();
        }

        private void SetContractSnapshotDataSource()
        {
            // A comparison needs at least two snapshots.
            if (Contract == null || Contract.ContractSnapshots == null || Contract.ContractSnapshots.Count < 2)
            {
                ClearData();
                return;
            }

            // With no snapshot matching the Id, including the default 0 unless a snapshot has that
            // Id, the viewer is cleared.
            ContractSnapshot second = Contract.ContractSnapshots.Where((snapshot) => snapshot.Id == SnapshotComparisonId).FirstOrDefault();
            if (second == null)
            {
                ClearData();
                return;
            }

            int firstIndex = Contract.ContractSnapshots.IndexOf(second) - 1;
            // The first snapshot in the list has no predecessor, so choosing it clears the viewer.
            if (firstIndex < 0)
            {
                ClearData();
                return;
            }

            // The snapshots are set before the steps below, which read them;
            // SetNavigationButtonState comes last for the same reason.
            FirstSnapshot = Contract.ContractSnapshots[firstIndex];
            SecondSnapshot = second;
            CurrentIndex = Contract.ContractSnapshots.IndexOf(second);
            NumberOfSnapshots = Contract.ContractSnapshots.Count - 1;
            AllocationChangedAmount = SecondSnapshot.AllocatedAmount - FirstSnapshot.AllocatedAmount;
            SetChangedContractFees();
            SetNavigationButtonState();
        }
        #endregion

        #region Helper
        /// <summary>
        /// The arrow buttons come from the XAML; each is enabled from the matching Can...Execute
        /// check.
        /// </summary>
        private void SetNavigationButtonState()
        {
            btnPreviousSnapshot.IsEnabled = CanPreviousSnapshotCommandExecute();
            btnNextSnapshot.IsEnabled = CanNextSnapshotCommandExecute();
        }
        #endregion
    }
}
