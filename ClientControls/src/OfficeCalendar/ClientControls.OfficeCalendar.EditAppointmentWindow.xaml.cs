/*
 * Runs a dialog that edits a working copy of a calendar appointment. Assigning OriginalAppointment
 * keeps the given object and loads its copy into AppointmentToEdit, whose change handler splits
 * the start and end into separate date and time properties. Change callbacks on those four
 * properties keep the end from falling before the start: they shift the end along with the start
 * and revert an end that would come earlier, while the _explictlySettingDates flag silences them
 * during bulk updates. Save, the close prompt and Delete each end the dialog through DialogResult.
 * Save and the close prompt first write the subject and combined times back into
 * AppointmentToEdit, and Delete sets DeleteRequested.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DevComponents.WpfSchedule.Model;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Interfaces;

namespace Dorvolor.Client.Controls.ClientControls.OfficeCalendar
{
    /// <summary>
    /// Interaction logic for EditAppointmentWindow.xaml
    /// </summary>
    public partial class EditAppointmentWindow
    {
        #region Private fields...

        /// <summary>
        /// Guard raised while code sets several of the date and time properties in a row; the
        /// change handlers and the all-day handlers return at once while it is true, so
        /// intermediate values are neither validated nor carried over to the end values.
        /// </summary>
        private bool _explictlySettingDates;
        /// <summary>
        /// Whole days between start and end dates, saved when all-day is checked so unchecking can
        /// put the end back the same number of days after the start.
        /// </summary>
        private int _oldDayDifference;
        /// <summary>
        /// Times saved by AllDay_Checked; default(DateTime) means nothing was saved, and
        /// AllDay_Unchecked then picks fresh times instead.
        /// </summary>
        private DateTime _oldEndTime;
        private DateTime _oldStartTime;

        #endregion

        #region Dependency properties...

        /// <summary>
        /// Subject edited in the dialog; it is copied into AppointmentToEdit.Subject on save and
        /// must be non-blank for Save to be enabled.
        /// </summary>
        public static readonly DependencyProperty OriginalSubjectProperty =
            DependencyProperty.Register("OriginalSubject",
                                        typeof (string),
                                        typeof (EditAppointmentWindow),
                                        new FrameworkPropertyMetadata(string.Empty));
        /// <summary>
        /// Only the hour and minute of StartTime and EndTime count; the date part comes from
        /// StartDate and EndDate when the Combined properties are built.
        /// </summary>
        public static readonly DependencyProperty StartTimeProperty =
            DependencyProperty.Register("StartTime",
                                        typeof (DateTime),
                                        typeof (EditAppointmentWindow),
                                        new FrameworkPropertyMetadata(DateTime.MinValue, OnStartTimeChanged));
        /// <summary>
        /// The default end is half an hour after the default start, so an unloaded window still has
        /// a span that is not negative.
        /// </summary>
        public static readonly DependencyProperty EndTimeProperty =
            DependencyProperty.Register("EndTime",
                                        typeof (DateTime),
                                        typeof (EditAppointmentWindow),
                                        new FrameworkPropertyMetadata(DateTime.MinValue.AddMinutes(30), OnEndTimeChanged));
        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register("StartDate",
                                        typeof (DateTime),
                                        typeof (EditAppointmentWindow),
                                        new FrameworkPropertyMetadata(DateTime.MinValue, OnStartDateChanged));
        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate",
                                        typeof (DateTime),
                                        typeof (EditAppointmentWindow),
                                        new FrameworkPropertyMetadata(DateTime.MinValue, OnEndDateChanged));
        public static readonly DependencyProperty CalendarsProperty =
            DependencyProperty.Register("Calendars",
                                        typeof (List<IOfficeCalendar>),
                                        typeof (EditAppointmentWindow),
                                        new FrameworkPropertyMetadata(null, OnCalendarsChanged));
        public static readonly DependencyProperty MembersProperty =
            DependencyProperty.Register("Members",
                                        typeof (List<IOfficeCalendarAppointmentMember>),
                                        typeof (EditAppointmentWindow),
                                        new FrameworkPropertyMetadata(null, OnMembersChanged));
        public static readonly DependencyProperty AppointmentMembersProperty =
            DependencyProperty.Register("AppointmentMembers",
                                        typeof (List<IOfficeCalendarAppointmentMember>),
                                        typeof (EditAppointmentWindow),
                                        new FrameworkPropertyMetadata(null, OnAppointmentMembersChanged));
        /// <summary>
        /// Read-only outside the class; only SetAppointmentToEdit, through this key, can change it,
        /// and each change reloads the date and time fields.
        /// </summary>
        private static readonly DependencyPropertyKey AppointmentToEditPropertyKey =
            DependencyProperty.RegisterReadOnly("AppointmentToEdit",
                                                typeof (Appointment),
                                                typeof (EditAppointmentWindow),
                                                new FrameworkPropertyMetadata(null, OnAppointmentToEditChanged));
        public static readonly DependencyProperty AppointmentToEditProperty = AppointmentToEditPropertyKey.DependencyProperty;
        public static readonly DependencyProperty LocationsProperty =
            DependencyProperty.Register("Locations",
                                        typeof (List<string>),
                                        typeof (EditAppointmentWindow),
                                        new FrameworkPropertyMetadata(null, OnLocationsChanged));

        #endregion

        #region Constructor...

        public EditAppointmentWindow()
        {
            InitializeComponent();
            Closing += EditAppointmentWindow_Closing;
            Loaded += EditAppointmentWindow_Loaded;
        }

        #endregion

        #region Event handlers...

        private void EditAppointmentWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // With no appointment loaded nothing is focused; otherwise focus goes to the first
            // field still needing input: a blank subject, then a blank location, else the notes
            // box.
            if (AppointmentToEdit == null) return;
            if (string.IsNullOrWhiteSpace(OriginalSubject)) { txtSubject.Focus(); return; }
            if (string.IsNullOrWhiteSpace(AppointmentToEdit.Location)) { cboLocation.Focus(); return; }
            txtNotes.Focus();
        }

        #endregion

        #region Public properties...

        public DateTime CombinedEndTime
        {
            // Takes the date from EndDate and the hour and minute from EndTime, dropping seconds;
            // for example, EndDate on day D with EndTime at 14:45:30 on any other day gives D at
            // 14:45:00.
            get { return new DateTime(EndDate.Year, EndDate.Month, EndDate.Day, EndTime.Hour, EndTime.Minute, 0); }
        }
        public DateTime CombinedStartTime
        {
            get { return new DateTime(StartDate.Year, StartDate.Month, StartDate.Day, StartTime.Hour, StartTime.Minute, 0); }
        }
        public string OriginalSubject
        {
            get { return (string)GetValue(OriginalSubjectProperty); }
            set { SetValue(OriginalSubjectProperty, value); }
        }
        public bool DeleteRequested { get; private set; }
        /// <summary>
        /// Keeps the given appointment and loads value.Copy() into AppointmentToEdit, so edits made
        /// in this window land on that copy rather than on the object passed in.
        /// </summary>
        public Appointment OriginalAppointment
        {
            get { return _originalAppointment; }
            set
            {
                _originalAppointment = value;
                SetAppointmentToEdit(value.Copy());
            }
        }

        #endregion

        #region Property changed methods...

        /// <summary>
        /// This and the other empty On...Changed methods are virtual hooks run by the static
        /// callbacks, so a derived window can react to the property; the base class takes no
        /// action.
        /// </summary>
        protected virtual void OnAppointmentMembersChanged(DependencyPropertyChangedEventArgs e)
        {

        }
        protected virtual void OnAppointmentToEditChanged(DependencyPropertyChangedEventArgs e)
        {
            if (AppointmentToEdit == null) return;

            // Without the flag, setting EndTime before StartTime would be validated against the
            // previous start and could be rejected, and each start change would also shift the
            // end.
            _explictlySettingDates = true;
            // Each property gets the full DateTime; the Combined getters later take only the date
            // or only the time part from each.
            EndTime = EndDate = AppointmentToEdit.EndTime;
            StartTime = StartDate = AppointmentToEdit.StartTime;
            // A start and end both at midnight of the same day are treated as a whole-day
            // appointment, and the end moves to the next midnight; for example, D 00:00 to D 00:00
            // becomes D 00:00 to D+1 00:00.
            if (StartTime == StartDate.Date)
            {
                if (EndTime == EndDate.Date && EndDate == StartDate)
                {
                    EndDate = EndTime = StartDate.Date.AddDays(1);
                }
            }
            // Set while the flag is still raised, so AllDay_Checked and AllDay_Unchecked, which
            // test it, skip their work if this change raises them and record no times to restore.
            chkAllDay.IsChecked = StartTime == StartDate.Date && EndTime == EndDate.Date && EndTime.TimeOfDay == StartTime.TimeOfDay;
            _explictlySettingDates = false;
        }
        protected virtual void OnCalendarsChanged(DependencyPropertyChangedEventArgs e)
        {

        }
        protected virtual void OnEndDateChanged(DependencyPropertyChangedEventArgs e)
        {
            // Builds the end from the new date plus the current EndTime hour and minute. If that
            // falls before CombinedStartTime, a message is shown and EndDate is set back, which
            // runs this handler again with the old date.
            if (_explictlySettingDates) return;
            var newValue = (DateTime)e.NewValue;
            var oldValue = (DateTime)e.OldValue;
            var newEndDateTime = new DateTime(newValue.Year, newValue.Month, newValue.Day, EndTime.Hour, EndTime.Minute, 0);
            if (!IsValidEndDateTime(newEndDateTime)) EndDate = oldValue;
        }
        protected virtual void OnEndTimeChanged(DependencyPropertyChangedEventArgs e)
        {
            if (_explictlySettingDates) return;
            var newValue = (DateTime)e.NewValue;
            var oldValue = (DateTime)e.OldValue;
            var newEndDateTime = new DateTime(EndDate.Year, EndDate.Month, EndDate.Day, newValue.Hour, newValue.Minute, 0);
            if (!IsValidEndDateTime(newEndDateTime))
            {
                // An invalid end time stays visible and is put back 250 ms later. A thread-pool
                // item sleeps, then sets the old value through Dispatcher.Invoke, because the
                // property can only be set on the window's thread. The restore passes through this
                // handler again.
                System.Threading.ThreadPool.QueueUserWorkItem(obj =>
                    {
                        System.Threading.Thread.Sleep(250);
                        Dispatcher.Invoke(new Action<DateTime>(pVal => EndTime = pVal), (DateTime)obj);
                    }, oldValue);
            }
        }
        protected virtual void OnLocationsChanged(DependencyPropertyChangedEventArgs e)
        {

        }
        protected virtual void OnMembersChanged(DependencyPropertyChangedEventArgs e)
        {

        }
        protected virtual void OnStartDateChanged(DependencyPropertyChangedEventArgs e)
        {
            if (_explictlySettingDates) return;
            // Moves EndDate by as many days as StartDate moved, keeping the span; for example,
            // start moved from day 5 to day 7 with end on day 6 gives diff 1 and a new end on day
            // 8, which still passes OnEndDateChanged's check.
            var diff = (EndDate.Date - ((DateTime)e.OldValue).Date).Days;
            EndDate = ((DateTime)e.NewValue).Date.AddDays(diff);
        }
        protected virtual void OnStartTimeChanged(DependencyPropertyChangedEventArgs e)
        {
            if (_explictlySettingDates) return;
            // Keeps the minutes between start and end time of day: 09:00 to 10:30 gives 90, so a
            // start moved to 11:00 sets the end to 12:30. Overnight spans give a negative
            // difference; only the hour and minute of the result matter.
            var diff = (EndTime.TimeOfDay - ((DateTime)e.OldValue).TimeOfDay).TotalMinutes;
            EndTime = ((DateTime)e.NewValue).AddMinutes(diff);
        }

        #endregion

        #region UI event handlers...

        private void AllDay_Checked(object sender, RoutedEventArgs e)
        {
            if (_explictlySettingDates) return;
            _explictlySettingDates = true;
            // Saves the current times and day span before forcing midnight to the next midnight,
            // so AllDay_Unchecked can restore them.
            _oldStartTime = StartTime;
            _oldEndTime = EndTime;
            _oldDayDifference = (EndDate.Date - StartDate.Date).Days;
            StartTime = StartDate.Date;
            EndDate = EndTime = StartDate.Date.AddDays(1);
            _explictlySettingDates = false;
        }
        private void AllDay_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_explictlySettingDates) return;
            _explictlySettingDates = true;
            // When nothing was saved, as when the box was checked on load, falls back to now
            // rounded by RoundToNextHalfHour with a 30-minute end. If nothing was ever saved,
            // _oldDayDifference is 0 and the end lands on the start date.
            StartTime = _oldStartTime == default(DateTime) ? DateTime.Now.RoundToNextHalfHour() : _oldStartTime;
            EndTime = _oldEndTime == default(DateTime) ? StartTime.AddMinutes(30) : _oldEndTime;
            EndDate = StartDate.Date.AddDays(_oldDayDifference);
            _explictlySettingDates = false;
        }
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            // An appointment with Id 0 is deleted without asking; otherwise the user must confirm.
            // Setting DialogResult closes the dialog, and Closing then skips its save prompt
            // because DialogResult is true.
            var result = MessageBoxResult.Yes;
            if (AppointmentToEdit.Id != 0) result = MessageBox.Show("Are you sure you want to delete this appointment?", "Office Calendar", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
            if (result == MessageBoxResult.Yes)
            {
                DeleteRequested = true;
                DialogResult = true;
            }
        }
        private void EditAppointmentWindow_Closing(object sender, CancelEventArgs e)
        {
            // No prompt when the dialog already ended through Save or Delete, or when the
            // appointment has Id 0.
            if (DialogResult.GetValueOrDefault() || AppointmentToEdit.Id == 0) return;
            // Answering No closes without copying the subject and times into AppointmentToEdit;
            // Cancel keeps the window open.
            var result = MessageBox.Show("Would you like to save your changes?", "Office Calendar", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
            // Answering Yes checks and copies the subject and the times into AppointmentToEdit,
            // as Save_Execute does; an end before the start keeps the window open.
            if (result == MessageBoxResult.Yes)
            {
                if (CopyEditsToAppointment()) DialogResult = true;
                else e.Cancel = true;
            }
            else if (result == MessageBoxResult.Cancel) e.Cancel = true;
        }
        private void Save_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Save is enabled only with an appointment loaded and a subject that is neither empty
            // nor whitespace.
            e.CanExecute = AppointmentToEdit != null && !string.IsNullOrWhiteSpace(OriginalSubject);
            e.Handled = true;
        }
        private void Save_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // The dialog stays open when CopyEditsToAppointment rejects the times.
            if (CopyEditsToAppointment()) DialogResult = true;
            e.Handled = true;
        }

        #endregion

        #region Private methods...

        /// <summary>
        /// Shared by Save_Execute and the Closing prompt. It rejects an end before the start with a
        /// message and returns false, changing nothing; an end equal to the start is allowed. On
        /// success, the subject and combined times are written into AppointmentToEdit.
        /// </summary>
        private bool CopyEditsToAppointment()
        {
            if (CombinedEndTime < CombinedStartTime)
            {
                MessageBox.Show("The end date you entered occurs before the start date.", "Office Calendar", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            AppointmentToEdit.Subject = OriginalSubject;
            AppointmentToEdit.StartTime = CombinedStartTime;
            AppointmentToEdit.EndTime = CombinedEndTime;
            return true;
        }

        private bool IsValidEndDateTime(DateTime potentialEndDateTime)
        {
            // Equal start and end pass. The message is shown here, so the callers only have to
            // revert the value.
            var retVal = CombinedStartTime <= potentialEndDateTime;
            if (!retVal) MessageBox.Show("The end date you entered occurs before the start date.", "Office Calendar", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return retVal;
        }

        #endregion

        public DateTime StartTime
        {
            get { return (DateTime)GetValue(StartTimeProperty); }
            set { SetValue(StartTimeProperty, value); }
        }
        /// <summary>
        /// The static callbacks registered in the metadata forward each change to the matching
        /// instance method on the window.
        /// </summary>
        private static void OnStartTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EditAppointmentWindow)d).OnStartTimeChanged(e);
        }
        public DateTime EndTime
        {
            get { return (DateTime)GetValue(EndTimeProperty); }
            set { SetValue(EndTimeProperty, value); }
        }
        private static void OnEndTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EditAppointmentWindow)d).OnEndTimeChanged(e);
        }
        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }
        private static void OnStartDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EditAppointmentWindow)d).OnStartDateChanged(e);
        }
        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }
        private static void OnEndDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EditAppointmentWindow)d).OnEndDateChanged(e);
        }
        public List<IOfficeCalendar> Calendars
        {
            get { return (List<IOfficeCalendar>)GetValue(CalendarsProperty); }
            set { SetValue(CalendarsProperty, value); }
        }
        private static void OnCalendarsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EditAppointmentWindow)d).OnCalendarsChanged(e);
        }
        public List<IOfficeCalendarAppointmentMember> Members
        {
            get { return (List<IOfficeCalendarAppointmentMember>)GetValue(MembersProperty); }
            set { SetValue(MembersProperty, value); }
        }
        private static void OnMembersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EditAppointmentWindow)d).OnMembersChanged(e);
        }
        public List<IOfficeCalendarAppointmentMember> AppointmentMembers
        {
            get { return (List<IOfficeCalendarAppointmentMember>)GetValue(AppointmentMembersProperty); }
            set { SetValue(AppointmentMembersProperty, value); }
        }
        private static void OnAppointmentMembersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EditAppointmentWindow)d).OnAppointmentMembersChanged(e);
        }
        public Appointment AppointmentToEdit { get { return (Appointment)GetValue(AppointmentToEditProperty); } }
        protected void SetAppointmentToEdit(Appointment value) { SetValue(AppointmentToEditPropertyKey, value); }
        private static void OnAppointmentToEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EditAppointmentWindow)d).OnAppointmentToEditChanged(e);
        }
        /// <summary>
        /// Object passed to OriginalAppointment; this window edits only its copy in
        /// AppointmentToEdit.
        /// </summary>
        private Appointment _originalAppointment;
        public List<string> Locations
        {
            get { return (List<string>)GetValue(LocationsProperty); }
            set { SetValue(LocationsProperty, value); }
        }
        private static void OnLocationsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EditAppointmentWindow)d).OnLocationsChanged(e);
        }

        private void Attending_Click(object sender, RoutedEventArgs e)
        {
            // The picker gets a new list holding the current attendees, so cancelling it leaves
            // AppointmentMembers as it was; only a confirmed dialog with a non-null selection
            // replaces the list.
            var wnd = new AttendingSearchWindow { Members = Members, Owner = this };
            if (AppointmentMembers != null) wnd.SelectedAttendees = new List<IOfficeCalendarAppointmentMember>(AppointmentMembers);
            if (wnd.ShowDialog() != true) return;
            if (wnd.SelectedAttendees != null) AppointmentMembers = wnd.SelectedAttendees;
        }
    }
}
