/*
 * A user control that shows each operator's clock status and keeps that list current. The
 * constructor subscribes it to timeclock events, and Cleanup unsubscribes it. Refresh sends one
 * asynchronous GetClockStatus request, and its callback replaces StatusList. On the first callback
 * only, it picks the operator whose Id matches InitialOperatorId, or else the first entry.
 * Timeclock events then swap single entries in place, and an event that cannot be applied triggers
 * a full Refresh.
 */
namespace Dorvolor.Client.Controls.ClientControls.TimeClock
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using DataTypes.DataClasses;
    using DataTypes;
    using Dorvolor.Server.PresentationLayer.EventContracts;
    using Dorvolor.Server.PresentationLayer.SubscriptionContracts;
    using System.Collections.ObjectModel;
    using Dorvolor.Server.PresentationLayer;
    using System.Windows.Threading;

    /// <summary>
    /// Interaction logic for StatusDisplay.xaml
    /// </summary>
    public partial class StatusDisplay : OurBaseUserControl, ITimeclockEvents
    {
        #region dependency properties

        public static readonly DependencyProperty SelectedOperatorProperty = DependencyProperty.Register(
            "SelectedOperator", typeof(MessageOperator), typeof(StatusDisplay),
            new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty StatusListProperty = DependencyProperty.Register(
            "StatusList", typeof(ObservableCollection<TimeclockEntry>), typeof(StatusDisplay),
            new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            "IsBusy", typeof(bool), typeof(StatusDisplay),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Defaults to 0. WPF calls the change callback only when the value actually changes, so
        /// setting 0 in markup does not start a load. Any later change reloads the list but never
        /// reselects, because _initialOperatorSet is already true.
        /// </summary>
        public static readonly DependencyProperty InitialOperatorIdProperty = DependencyProperty.Register(
            "InitialOperatorId", typeof(int), typeof(StatusDisplay),
            new FrameworkPropertyMetadata(0, OnInitialOperatorIdChanged));
        #endregion

        #region Properties

        public MessageOperator SelectedOperator
        {
            get { return (MessageOperator)GetValue(SelectedOperatorProperty); }
            set { SetValue(SelectedOperatorProperty, value); }
        }

        public ObservableCollection<TimeclockEntry> StatusList
        {
            get { return (ObservableCollection<TimeclockEntry>)GetValue(StatusListProperty); }
            set { SetValue(StatusListProperty, value); }
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public int InitialOperatorId
        {
            get { return (int)GetValue(InitialOperatorIdProperty); }
            set { SetValue(InitialOperatorIdProperty, value); }
        }
        private static void OnInitialOperatorIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((StatusDisplay)d).OnInitialOperatorIdChanged(e);
        }

        protected virtual void OnInitialOperatorIdChanged(DependencyPropertyChangedEventArgs e)
        {
            Refresh();
        }
        #endregion

        #region intial calls
		
        public StatusDisplay()
        {
            InitializeComponent();
            // This subscription is paired with the Unsubscribe in Cleanup. Events can arrive
            // before the first load finishes; OnTimeclockEntryAdded ignores them while StatusList
            // is null.
            ClientSubscriptionManager<ITimeclockSubscription>.Subscribe<ITimeclockEvents>(this);
        }

        public void Refresh()
        {
            IsBusy = true;
            lblLoading.Visibility = System.Windows.Visibility.Visible;
            // Clearing the list makes incoming timeclock events a no-op until the new list
            // arrives, so they cannot edit a list that is about to be replaced.
            StatusList = null;

            //one roundtrip.
            CommManager<IOperator>.InvokeAsync("Operator", client => client.GetClockStatus(),
            OnClockStatusReturned, this.Dispatcher, null, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Runs on this control's Dispatcher, which Refresh passes in, so dependency properties and
        /// lblLoading can be set directly.
        /// </summary>
        private void OnClockStatusReturned(object sender, AsyncInvokeEventArgs<List<TimeclockEntry>> returnArgs)
        {
            IsBusy = false;

            if (returnArgs.ErrorOccurred)
            {
                var exception = returnArgs.InvokeException;
                ExceptionManager.HandleClientException(exception, true, true);
            }

            // On error the failure is reported first; this line still runs, and a missing value
            // is treated as an empty list.
            StatusList = new ObservableCollection<TimeclockEntry>(returnArgs.Value ?? new List<TimeclockEntry>());
            // The flag is set after the first callback even when that result was an error or an
            // empty list. Later refreshes therefore keep whatever selection exists.
            if (!_initialOperatorSet)
            {
                // Find returns null when no entry has the requested Id, for example the default 0.
                // Every entry's Operator is assumed to be non-null.
                TimeclockEntry operatorStatusToSelect = StatusList.ToList().Find(tce => tce.Operator.Id == InitialOperatorId);
                if (operatorStatusToSelect != null)
                {
                    statusDisplay.SelectedOperator = operatorStatusToSelect.Operator;
                }
                else
                {
                    //if our operator not found, and there are items in op status, set it to the first item (which should be current user)
                    if (StatusList.Count > 0)
                        statusDisplay.SelectedOperator = StatusList[0].Operator;
                }
                _initialOperatorSet = true;
            }
            lblLoading.Visibility = System.Windows.Visibility.Hidden;
        }

        #endregion

        #region event handlers
        
        public void OnTimeclockEntryAdded(TimeclockEntry timeclockEntry)
        {
            if (StatusList == null)
            {
                return;
            }
            try
            {
                // First throws when no entry has an Equal operator. The catch turns that case, and
                // any other failure, into a full reload.
                TimeclockEntry existingStatus = StatusList.First(tce => tce.Operator.Equals(timeclockEntry.Operator));
                int index = StatusList.IndexOf(existingStatus);
                // Inserting before removing keeps the old position. If the old entry is at index
                // 2, the insert puts the new entry at 2 and shifts the old one to 3, and the
                // Remove then drops it.
                StatusList.Insert(index, timeclockEntry);
                StatusList.Remove(existingStatus);
            }
            catch
            {
                Refresh();
            }
        }
        #endregion

        #region dispose

        public override void Cleanup()
        {
            // Unsubscribing first stops event callbacks from reaching the control while the base
            // cleanup runs.
            ClientSubscriptionManager<ITimeclockSubscription>.Unsubscribe(this);
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Guards the one-time initial selection made in OnClockStatusReturned.
        /// </summary>
        private bool _initialOperatorSet;
    }
}
