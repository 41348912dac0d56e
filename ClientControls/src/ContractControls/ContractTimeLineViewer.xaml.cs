/*
 * Shows a contract's timeline items in a list that can be filtered by item type, and opens a
 * detail viewer when an item is clicked. Setting Contract hides any open detail view and loads
 * points. Items already cached on the contract are copied into TimeLineItems. Otherwise they are
 * requested asynchronously from the "Financial" service, stored back on the contract, and then
 * copied. Filtering runs through the "TimeLineViewSource" resource, whose Filter handler reads
 * TypeToDisplay. Setting TypeToDisplay refreshes that view. FreezeDataLoad blocks the server
 * request, and clearing it triggers a load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Dorvolor.Client.Controls.ClientControls.ContractControls.TimeLineDetailViewer;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.Server.PresentationLayer;
using Dorvolor.Client;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Interaction logic for ContractTimeLineViewer.xaml
    /// </summary>
    public partial class ContractTimeLineViewer : OurBaseUserControl
    {
        /// <summary>
        /// A null value means no filter, so every item is accepted.
        /// </summary>
        private Nullable<int> _typeToDisplay = null;

        public ContractTimeLineViewer()
        {
            InitializeComponent();
            // The default value in the metadata is a single collection shared by every instance,
            // so each control gets its own collection here.
            SetTimeLineItems(new ObservableCollection<ContractTimeLineItem>());
        }

        #region Properties

        /// <summary>
        /// Gets/Sets the TypeOfItemToDisplay
        /// </summary>
        private Nullable<int> TypeToDisplay
        {
            get { return _typeToDisplay; }
            set
            {
                _typeToDisplay = value;
                // Re-runs TimeLineViewSource_Filter over all items so the new filter takes effect
                // at once.
                this.RefreshTimeLineItemSource();
            }
        }

        /// <summary>
        /// Gets a collection of TImeLineItems
        /// </summary>
        public ObservableCollection<ContractTimeLineItem> TimeLineItems
        {
            get => (ObservableCollection<ContractTimeLineItem>)GetValue(TimeLineItemsProperty);
        }
        /// <summary>
        /// Registered read-only, so outside code can bind to and modify the collection but cannot
        /// replace it; only SetTimeLineItems can.
        /// </summary>
        private static readonly DependencyPropertyKey TimeLineItemsPropertyKey = DependencyProperty.RegisterReadOnly("TimeLineItems", typeof(ObservableCollection<ContractTimeLineItem>), typeof(ContractTimeLineViewer), new FrameworkPropertyMetadata(new ObservableCollection<ContractTimeLineItem>()));
        public static readonly DependencyProperty TimeLineItemsProperty = TimeLineItemsPropertyKey.DependencyProperty;
        private void SetTimeLineItems(ObservableCollection<ContractTimeLineItem> value) { this.SetValue(TimeLineItemsPropertyKey, value); }

        /// <summary>
        /// Gets/Sets the Contract
        /// </summary>
        public LedgerAccount Contract
        {
            get { return (LedgerAccount)GetValue(ContractProperty); }
            set { SetValue(ContractProperty, value); }
        }
        // Using a DependencyProperty as the backing store for Contract.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ContractProperty = DependencyProperty.Register("Contract", typeof(LedgerAccount), typeof(ContractTimeLineViewer), new FrameworkPropertyMetadata(((LedgerAccount)(null)), OnContractChanged));
        /// <summary>
        /// Called when ContractChanged
        /// </summary>
        protected virtual void OnContractChanged(DependencyPropertyChangedEventArgs e)
        {
            // A detail viewer that is still open would show data for the previous contract.
            if (detailViewContainer.Visibility == Visibility.Visible)
            {
                this.HideTimeLineDetailView();
            }

            // Runs for any new value, including null, in which case the load returns without
            // touching TimeLineItems.
            LoadContractTimeLinePoints();
        }
        /// <summary>
        /// Called when ContractChanged
        /// </summary>
        private static void OnContractChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContractTimeLineViewer target = (ContractTimeLineViewer)d;
            target.OnContractChanged(e);
        }




        /// <summary>
        /// Prevents data from being loaded normally while true otherwise it is.
        /// </summary>
        public bool FreezeDataLoad
        {
            get { return (bool)GetValue(FreezeDataLoadProperty); }
            set { SetValue(FreezeDataLoadProperty, value); }
        }

        // Using a DependencyProperty as the backing store for FreezeDataLoad.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FreezeDataLoadProperty = DependencyProperty.Register("FreezeDataLoad", typeof(bool), typeof(ContractTimeLineViewer), new FrameworkPropertyMetadata(false, OnFreezeDataLoadChanged));

        /// <summary>
        /// Called when FreezeDataLoadChanged
        /// </summary>
        private static void OnFreezeDataLoadChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContractTimeLineViewer target = (ContractTimeLineViewer)d;
            target.OnFreezeDataLoadChanged(e);
        }

        /// <summary>
        /// Called when FreezeDataLoadChanged
        /// </summary>
        protected virtual void OnFreezeDataLoadChanged(DependencyPropertyChangedEventArgs e)
        {
            // Only the change back to false starts a load; setting it to true just stops later
            // server requests.
            if (!this.FreezeDataLoad)
            {
                LoadContractTimeLinePoints();
            }
        }





        #endregion

        #region Events

        private void cboFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The first entry, and any entry without a Tag, clears the filter and shows
            // everything.
            if (cboFilter == null || cboFilter.SelectedItem == null || cboFilter.SelectedIndex == 0 || (cboFilter.SelectedItem as ComboBoxItem).Tag == null)
            {
                TypeToDisplay = null;
                return;
            }

            int typeOfItem = 0;
            // The Tag holds the numeric type mask; if it does not parse, TypeToDisplay keeps its
            // previous value.
            if (int.TryParse((cboFilter.SelectedItem as ComboBoxItem).Tag.ToString(), out typeOfItem))
            {
                TypeToDisplay = typeOfItem;
            }
        }

        private void CloseTimeLineDetailView_Click(object sender, RoutedEventArgs e)
        {
            this.HideTimeLineDetailView();
        }

        private void TimeLineItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The clicked element's DataContext is the item it displays; clicks on anything else
            // are ignored.
            ContractTimeLineItem timeLineItem = (sender as FrameworkElement).DataContext as ContractTimeLineItem;
            if (timeLineItem == null)
            {
                return;
            }

            DisplayTimeLineItemDetails(timeLineItem);
        }

        private void TimeLineViewSource_Filter(object sender, FilterEventArgs e)
        {
            if (this.TypeToDisplay == null)
            {
                e.Accepted = true;
                return;
            }

            ContractTimeLineItem timeLineItem = e.Item as ContractTimeLineItem;
            // Bitwise test against the mask, so one filter can match several types: with a mask of
            // 6, an item whose type value is 4 gives 4 & 6 = 4 and is shown, while a value of 1
            // gives 0 and is hidden.
            e.Accepted = (((int)timeLineItem.TimeLineItemType & TypeToDisplay.Value) > 0);

        }
        #endregion

        #region Methods
        private void AddTimeLineItems()
        {
            // Cleared first so repeated calls never duplicate entries, and so a missing contract
            // or empty list leaves the view empty.
            TimeLineItems.Clear();

            if (Contract == null || Contract.TimeLineItems == null || Contract.TimeLineItems.Count == 0)
            {
                return;
            }

            Contract.TimeLineItems.ForEach(item =>
            {
                TimeLineItems.Add(item);
            });
        }
        private void DisplayTimeLineItemDetails(ContractTimeLineItem timeLineItem)
        {


            OurBaseTimeLineDetailControl timeLineDetailViewer = null;
            // Only one detail viewer is hosted at a time; the previous one is discarded.
            detailViewerControlContainer.Children.Clear();
            switch (timeLineItem.TimeLineItemType)
            {
                case ContractTimeLineItemType.ContractCreated:
                case ContractTimeLineItemType.ContractLastFeeDate:
                case ContractTimeLineItemType.ContractFirstFeeDate:
                {
                    timeLineDetailViewer = new ContractMilestoneViewer() {Contract = Contract};
                    break;
                }
                // Structure changes pass the item's id so the viewer can compare against that
                // snapshot.
                case ContractTimeLineItemType.ContractStructureChanged:
                {
                    timeLineDetailViewer = new ContractSnapshotViewer()
                    {
                        Contract = Contract,
                        SnapshotComparisonId = timeLineItem.TimeLineItemId
                    };
                    break;
                }
                case ContractTimeLineItemType.ProposalCreated:
                case ContractTimeLineItemType.ContractCreatedFromProposal:
                {
                    timeLineDetailViewer = new ProposalHistoryViewer() {Contract = Contract};
                    break;
                }
                default:
                {
                    // Any type without a viewer mapping throws instead of showing an empty panel.
                    throw new NotImplementedException(string.Format("TimeLineItemType of {0} has been implemented", timeLineItem.TimeLineItemType.ToDescriptionString()));
                }
            }

            detailViewerControlContainer.Children.Add(timeLineDetailViewer);
            {
                // FindResource throws if the storyboard key is not defined in the control's
                // resources.
                var displayDetailStoryBoard = this.FindResource("ShowDetailViewContainer") as Storyboard;
                displayDetailStoryBoard.Begin();
            }
        }
        private void HideTimeLineDetailView()
        {
            var hideDetailStoryBoard = this.FindResource("HideDetailViewContainer") as Storyboard;
            hideDetailStoryBoard.Begin();
        }
        /// <summary>
        /// Loads timeline points from database when null
        /// </summary>
        private void LoadContractTimeLinePoints()
        {
            // With no contract there is nothing to show, and the current list is left unchanged.
            if (Contract == null)
            {
                return;
            }

            //if we have items already, display them
            if (Contract.TimeLineItems != null && Contract.TimeLineItems.Count > 0)
            {
                // Cached items are shown even while FreezeDataLoad is true; the freeze only stops
                // server requests.
                AddTimeLineItems();
                return;
            }



            // Without a login, with a contract id of 0, or while frozen, no request is made and
            // the current list is kept.
            if (!Globals.IsLoggedIn || Contract.ContractId == 0 || this.FreezeDataLoad)
            {
                return;
            }

            //We need to reload everything:
            TimeLineItems.Clear();


            // Copied to a local so the request uses the id current at call time, even if Contract
            // changes before the lambda runs.
            int contractId = Contract.ContractId;
            // The callback runs through this control's Dispatcher, so OnTimeLineItemsReturned can
            // update the bound collection directly.
            CommManager<IFinancial>.InvokeAsync<List<ContractTimeLineItem>>("Financial", client => client.GetContractTimeLineItems(contractId), OnTimeLineItemsReturned, this.Dispatcher, null, DispatcherPriority.Normal);

        }
        private void OnTimeLineItemsReturned(object sender, AsyncInvokeEventArgs<List<ContractTimeLineItem>> returnArgs)
        {
            // On error nothing is shown; the list stays as cleared before the request.
            if (returnArgs.ErrorOccurred)
            {
                Exception e = returnArgs.InvokeException; //a simple placeholder for debugging
            }
            else
            {
                List<ContractTimeLineItem> results = returnArgs.Value;

                // Contract may have changed while the call was pending. The results are stored
                // only if their first item's ContractId matches the current contract.
                if (results != null && results.Count > 0 && Contract != null && Contract.ContractId == results[0].ContractId)
                {
                    Contract.TimeLineItems = results;
                }

                // Rebuilds from whatever the current contract holds, so stale or empty results
                // leave the list cleared, or filled from the new contract's cache.
                this.AddTimeLineItems();
            }
        }
        private void RefreshTimeLineItemSource()
        {
            CollectionViewSource viewSource = this.FindResource("TimeLineViewSource") as CollectionViewSource;

            // View stays null until the source has been given data, and there is nothing to
            // refresh before then.
            if (viewSource != null && viewSource.View != null)
            {
                viewSource.View.Refresh();
            }
        }
        #endregion

        public override void Cleanup()
        {
            // No extra cleanup; only the base behaviour runs.
            base.Cleanup();
        }
    }

}
