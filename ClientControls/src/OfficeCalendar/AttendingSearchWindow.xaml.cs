/*
 * A WPF dialog for picking attendees for an office calendar appointment from a member list that is
 * filtered by member type and by search text. Setting Members builds MemberTypes with "All" in
 * front and resets the type selection. Changing the search text or the selected type refreshes the
 * "AttendingViewSource" view, and Members_Filter decides which members pass. Members join
 * SelectedAttendees by double-click or the AddAttendees command and leave it through
 * DeleteMember_Click, and each of these refreshes "IncludedMemberViewSource". When the window
 * closes without a true DialogResult and attendees are chosen, the user is asked whether to keep
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Dorvolor.DataTypes.Interfaces;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.Client.Controls.ClientControls.OfficeCalendar
{
    /// <summary>
    /// Interaction logic for AttendingSearchWindow.xaml
    /// </summary>
    public partial class AttendingSearchWindow : Window
    {
        #region Constants/Fields

        /// <summary>
        /// Placed first in MemberTypes by OnMembersChanged. When SelectedMemberType equals it,
        /// Members_Filter skips the member-type test, so every type passes.
        /// </summary>
        private const string DefaultMemberType = "All";
        public static readonly DependencyProperty SearchAttendeeProperty;
        public static readonly DependencyProperty SelectedMemberTypeProperty;
        public static readonly DependencyProperty SelectedAttendeesProperty;
        public static readonly DependencyProperty MembersProperty;
        public static readonly DependencyProperty MemberTypesProperty;
        #endregion

        #region Constructors
        public AttendingSearchWindow()
        {
            InitializeComponent();
            // The Closing handler asks before attendees are dropped, and the Loaded handler moves
            // focus to the search box.
            Closing += new System.ComponentModel.CancelEventHandler(AttendingSearchWindow_Closing);
            Loaded += AttendingSearchWindow_Loaded;
        }

        /// <summary>
        /// Runs no prompt when DialogResult is already true or when no attendees are chosen. Yes
        /// sets DialogResult true so the close goes on with a positive result, Cancel stops the
        /// close, and No lets the window close without setting a result.
        /// </summary>
        void AttendingSearchWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Checking for null first makes the cast to bool safe, because DialogResult is a
            // nullable bool.
            if (DialogResult != null && (bool)DialogResult) return;

            if (SelectedAttendees == null)
                return;
            if (SelectedAttendees.Count == 0)
                return;

            var result = MessageBox.Show(
                            "Do you want to keep the current list of attendees?",
                            "Office Calendar",
                            MessageBoxButton.YesNoCancel,
                            MessageBoxImage.Question,
                            MessageBoxResult.Yes);
            if (result == MessageBoxResult.Yes)
            {
                DialogResult = true;
                return;
            }
            if (result == MessageBoxResult.Cancel)
                e.Cancel = true;
        }
        void AttendingSearchWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user start typing a search as soon as the dialog shows.
            txtMemberSearch.Focus();
        }
        static AttendingSearchWindow()
        {
            // The empty-string default keeps SearchAttendee non-null, which Members_Filter needs
            // because it calls ToLower on it.
            SearchAttendeeProperty = DependencyProperty.Register(
                "SearchAttendee",
                typeof(string),
                typeof(AttendingSearchWindow),
                new FrameworkPropertyMetadata(string.Empty,
                                              OnSearchAttendeeChanged));
            SelectedMemberTypeProperty = DependencyProperty.Register(
                "SelectedMemberType",
                typeof(string),
                typeof(AttendingSearchWindow),
                new FrameworkPropertyMetadata(string.Empty,
                                              OnSelectedMemberTypeChanged));
            SelectedAttendeesProperty = DependencyProperty.Register(
                "SelectedAttendees",
                typeof(List<IOfficeCalendarAppointmentMember>),
                typeof(AttendingSearchWindow),
                new FrameworkPropertyMetadata(null,
                    new PropertyChangedCallback(OnSelectedAttendeesChanged)));
            MembersProperty = DependencyProperty.Register(
                "Members",
                typeof(List<IOfficeCalendarAppointmentMember>),
                typeof(AttendingSearchWindow),
                new FrameworkPropertyMetadata(null,
                    new PropertyChangedCallback(OnMembersChanged)));
            MemberTypesProperty = DependencyProperty.Register(
                "MemberTypes",
                typeof(List<string>),
                typeof(AttendingSearchWindow),
                new FrameworkPropertyMetadata(null,
                    new PropertyChangedCallback(OnMemberTypesChanged)));
            // The command must exist before the class binding below is built, since
            // AddAttendeesCommand only returns this field.
            _AddAttendeesCommand = null;
            _AddAttendeesCommand = new RoutedCommand("AddAttendees", typeof(AttendingSearchWindow));
            // A class binding applies to every instance, so each window routes the command through
            // the static handlers to its own virtual methods.
            CommandManager.RegisterClassCommandBinding(typeof(AttendingSearchWindow), new CommandBinding(AttendingSearchWindow.AddAttendeesCommand, OnExecuteAddAttendeesCommand, OnQueryAddAttendeesCommand));
        }

        /// <summary>
        /// Example: members whose types are Doctor, Staff and Doctor give MemberTypes [All, Doctor,
        /// Staff] and set SelectedMemberType to All. A null Members sets MemberTypes to null and
        /// leaves the selection as it was.
        /// </summary>
        protected virtual void OnMembersChanged(DependencyPropertyChangedEventArgs e)
        {
            MemberTypes =
                Members == null
                ? null
                : Members.Select(member => member.MemberType).Distinct().ToList();
            if (MemberTypes == null)
                return;

            // Inserts into the list already stored in MemberTypes, so no new property change is
            // raised for it.
            MemberTypes.Insert(0, AttendingSearchWindow.DefaultMemberType);
            // Raises OnSelectedMemberTypeChanged, and so a refresh, only when the value differs
            // from the current one.
            SelectedMemberType = AttendingSearchWindow.DefaultMemberType;
        }
        protected virtual void OnMemberTypesChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        protected virtual void OnSearchAttendeeChanged(DependencyPropertyChangedEventArgs e)
        {
            // The filtered list has to be rebuilt when the search text changes, because
            // Members_Filter reads SearchAttendee.
            this.RefreshCollectionViewSource("AttendingViewSource");
        }
        protected virtual void OnSelectedMemberTypeChanged(DependencyPropertyChangedEventArgs e)
        {
            this.RefreshCollectionViewSource("AttendingViewSource");
        }
        #endregion

        #region Event Handlers
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Items that are not members keep the default Accepted value. A member passes only if it
        /// matches the type and also matches the search text.
        /// </summary>
        private void Members_Filter(object sender, FilterEventArgs e)
        {
            var member = e.Item as IOfficeCalendarAppointmentMember;
            if (member == null) return;

            // Lowercasing both sides makes the match ignore case. SearchAttendee must not be null
            // here.
            var searchOn = this.SearchAttendee.ToLower();

            // Example: the search "an" accepts first name "Anna" or last name "Anders" as a
            // prefix, and a practice name containing "an" anywhere. A blank search accepts every
            // member of the chosen type.
            e.Accepted =
                (this.SelectedMemberType == AttendingSearchWindow.DefaultMemberType ||
                 member.MemberType == this.SelectedMemberType)
                &&
                (string.IsNullOrWhiteSpace(searchOn) ||
                (!string.IsNullOrWhiteSpace(member.FirstName) &&
                 member.FirstName.ToLower().StartsWith(searchOn)) ||
                    (!string.IsNullOrWhiteSpace(member.LastName) &&
                 member.LastName.ToLower().StartsWith(searchOn)) ||
                    (!string.IsNullOrWhiteSpace(member.PracticeName) &&
                 member.PracticeName.ToLower().Contains(searchOn)));
        }

        private void Save_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Saving is allowed only when at least one attendee is chosen.
            e.CanExecute = this.SelectedAttendees != null && this.SelectedAttendees.Count > 0;
            e.Handled = true;
        }
        private void Save_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Setting DialogResult closes the window. Because the result is true, the Closing
            // handler returns without a prompt.
            DialogResult = true;
            e.Handled = true;
        }
        #endregion

        #region DependencyProperties
        public string SearchAttendee
        {
            get { return ((string)(this.GetValue(SearchAttendeeProperty))); }
            set { this.SetValue(SearchAttendeeProperty, value); }
        }

        /// <summary>
        /// Static callbacks forward to the instance's virtual methods so subclasses can override
        /// them.
        /// </summary>
        private static void OnSearchAttendeeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AttendingSearchWindow)(d)).OnSearchAttendeeChanged(e);            		
        }

        public string SelectedMemberType
        {
            get { return ((string)(this.GetValue(SelectedMemberTypeProperty))); }
            set { this.SetValue(SelectedMemberTypeProperty, value); }
        }

        private static void OnSelectedMemberTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AttendingSearchWindow)(d)).OnSelectedMemberTypeChanged(e);            		
        }

        /// <summary>
        /// Adds and deletes change this list in place, so no property change fires. That is why
        /// each change refreshes "IncludedMemberViewSource" by hand.
        /// </summary>
        public System.Collections.Generic.List<IOfficeCalendarAppointmentMember> SelectedAttendees
        {
            get
            {
                return ((System.Collections.Generic.List<IOfficeCalendarAppointmentMember>)(this.GetValue(SelectedAttendeesProperty)));
            }
            set
            {
                this.SetValue(SelectedAttendeesProperty, value);
            }
        }

        private static void OnSelectedAttendeesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AttendingSearchWindow)(d)).OnSelectedAttendeesChanged(e);
        }

        protected virtual void OnSelectedAttendeesChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        public System.Collections.Generic.List<IOfficeCalendarAppointmentMember> Members
        {
            get
            {
                return ((System.Collections.Generic.List<IOfficeCalendarAppointmentMember>)(this.GetValue(MembersProperty)));
            }
            set
            {
                this.SetValue(MembersProperty, value);
            }
        }

        private static void OnMembersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AttendingSearchWindow)(d)).OnMembersChanged(e);
        }

        public System.Collections.Generic.List<string> MemberTypes
        {
            get
            {
                return ((System.Collections.Generic.List<string>)(this.GetValue(MemberTypesProperty)));
            }
            set
            {
                this.SetValue(MemberTypesProperty, value);
            }
        }

        private static void OnMemberTypesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AttendingSearchWindow)(d)).OnMemberTypesChanged(e);
        }
        #endregion

        /// <summary>
        /// Adds only the single selected item. A member already in the list is ignored, with
        /// equality decided by Contains.
        /// </summary>
        private void lstFilteredMembers_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lstFilteredMembers.SelectedItem == null) return;

            // The list is created on first use, so a null SelectedAttendees means nothing has been
            // picked yet.
            if (SelectedAttendees == null)
                SelectedAttendees = new List<IOfficeCalendarAppointmentMember>();

            var selectedAttendee = lstFilteredMembers.SelectedItem as IOfficeCalendarAppointmentMember;
            if (SelectedAttendees.Contains(selectedAttendee)) return;

            SelectedAttendees.Add(selectedAttendee);
            this.RefreshCollectionViewSource("IncludedMemberViewSource");
        }

        public static RoutedCommand AddAttendeesCommand
        {
            get { return _AddAttendeesCommand; }
        }

        private static void OnQueryAddAttendeesCommand(object target, CanExecuteRoutedEventArgs args)
        {
            var control = target as AttendingSearchWindow;
            if (control == null)
                return;

            // The instance decides whether the command is enabled.
            args.CanExecute = control.CanAddAttendeesCommandExecute(args);
        }

        private static void OnExecuteAddAttendeesCommand(object target, ExecutedRoutedEventArgs args)
        {
            var control = target as AttendingSearchWindow;
            if (control == null)
                return;

            control.OnAddAttendeesCommandExecute(target, args);
        }

        /// <summary>
        /// Adds every selected member of a multi-selection and skips duplicates. The view is
        /// refreshed after each item added.
        /// </summary>
        protected virtual void OnAddAttendeesCommandExecute(Object target, ExecutedRoutedEventArgs args)
        {
            if (SelectedAttendees == null)
                SelectedAttendees = new List<IOfficeCalendarAppointmentMember>();

            foreach (var selectedMember in lstFilteredMembers.SelectedItems)
            {
                var selectedAttendee = (IOfficeCalendarAppointmentMember)selectedMember;
                if (SelectedAttendees.Contains(selectedAttendee)) continue;

                SelectedAttendees.Add(selectedAttendee);
                this.RefreshCollectionViewSource("IncludedMemberViewSource");
            }
        }

        /// <summary>
        /// The command is enabled only while at least one member is selected in the filtered list.
        /// </summary>
        protected virtual bool CanAddAttendeesCommandExecute(CanExecuteRoutedEventArgs args)
        {
            if (lstFilteredMembers.SelectedItems == null)
                return false;

            if (lstFilteredMembers.SelectedItems.Count == 0)
                return false;

            return true;
        }

        private static RoutedCommand _AddAttendeesCommand;

        /// <summary>
        /// The clicked element's DataContext is the attendee shown in that row. Remove does nothing
        /// if the member is no longer in the list.
        /// </summary>
        private void DeleteMember_Click(object sender, MouseButtonEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element == null) return;

            var item = element.DataContext as IOfficeCalendarAppointmentMember;
            if (item == null) return;

            this.SelectedAttendees.Remove(item);
            this.RefreshCollectionViewSource("IncludedMemberViewSource");
        }
    }
}
