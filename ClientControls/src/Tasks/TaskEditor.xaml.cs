/*
 * Lets a user edit one Task in a form: the constructor copies the task's due, popup and completed
 * dates into paired date and time pickers, builds the operator list and starts an asynchronous
 * category request whose callback fills Categories and clears the wait cursor. The check-box
 * handlers reload the stored popup or completed date into the pickers, and UpdateDates copies the
 * picker values back into the task, so a caller must run UpdateDates before reading edited dates.
 * The description is shown either read-only with an edit link or in an editable box. Patient links
 * are typed into that box as InlineLink markup, either from a menu item's tag or from a search
 * dialog.
 */
namespace Dorvolor.Client.Controls.ClientControls.Tasks
{
    using Globals = Dorvolor.Client.Globals;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using Dorvolor.Client;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.DataClasses;
    using Dorvolor.Server.PresentationLayer;
    using Dorvolor.DataTypes.Enumerations;
    using Xceed.Wpf.DataGrid;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TaskEditor.xaml
    /// </summary>
    public partial class TaskEditor
    {
        /// <summary>
        /// Filled by the constructor with an id 0 entry named All, followed by every operator in
        /// Globals.Data.Operators, in their order.
        /// </summary>
        public static readonly DependencyProperty OperatorsProperty = DependencyProperty.Register("Operators", typeof(List<MessageOperator>), typeof(TaskEditor), new FrameworkPropertyMetadata(null));

        public List<MessageOperator> Operators
        {
            get { return (List<MessageOperator>)GetValue(OperatorsProperty); }
            set { SetValue(OperatorsProperty, value); }
        }

        /// <summary>
        /// The task being edited; its date fields reach the pickers only through the constructor
        /// and click handlers, and return to it only through UpdateDates.
        /// </summary>
        public static readonly DependencyProperty TaskProperty = DependencyProperty.Register("Task", typeof(Task), typeof(TaskEditor), new FrameworkPropertyMetadata(null));

        public Task Task
        {
            get { return (Task)GetValue(TaskProperty); }
            set { SetValue(TaskProperty, value); }
        }

        /// <summary>
        /// Stays null until the asynchronous category request started by the constructor returns.
        /// </summary>
        public static readonly DependencyProperty CategoriesProperty = DependencyProperty.Register("Categories", typeof(List<string>), typeof(TaskEditor), new FrameworkPropertyMetadata(null));

        public List<string> Categories
        {
            get { return (List<string>)GetValue(CategoriesProperty); }
            set { SetValue(CategoriesProperty, value); }
        }

        /// <summary>
        /// Initializes a new instance of the TaskEditor class.
        /// </summary>
        public TaskEditor()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the TaskEditor class.
        /// </summary>
        /// <param name="task"></param>
        public TaskEditor(Task task)
            : this()
        {
            // A task with no positive Id is treated as new, so the description opens directly in
            // the editable box instead of the read-only view with its edit link.
            if (task.Id <= 0)
            {
                this.txtLinkEditDescription.Visibility = Visibility.Collapsed;
                this.txtViewDescription.Visibility = Visibility.Collapsed;
                this.txtEditDescription.Visibility = Visibility.Visible;
            }

            this.Task = task;

            // Each stored date is shown in local time and split across a date picker and a time
            // picker; a null due date, no popup or an incomplete task leaves those pickers at
            // their defaults.
            if (task.DueDate != null)
            {
                this.dpDueDate.SelectedDate = this.Task.DueDate.Value.LocalDateTime;
                this.tpDueDate.SelectedTime = this.Task.DueDate.Value.LocalDateTime;
            }

            // PopupDate.Value and CompletedDate.Value are read only under these flags, so a task
            // reporting a popup or completion must also carry that date.
            if (this.Task.HasPopup)
            {
                this.dpPopupDate.SelectedDate = this.Task.PopupDate.Value.LocalDateTime;
                this.tpPopupDate.SelectedTime = this.Task.PopupDate.Value.LocalDateTime;
            }

            if (this.Task.IsCompleted)
            {
                this.dpCompletedDate.SelectedDate = this.Task.CompletedDate.Value.LocalDateTime;
                this.tpCompletedDate.SelectedTime = this.Task.CompletedDate.Value.LocalDateTime;
            }

            // The wait cursor stays on until OnCategoriesReturned clears it.
            Mouse.OverrideCursor = Cursors.Wait;

            var operators = new List<MessageOperator>();
            operators.Add(new MessageOperator(0, "All", false));

            foreach (var mo in Globals.Data.Operators)
            {
                operators.Add(mo);
            }

            this.Operators = operators;

            // The constructor returns before the categories arrive; OnCategoriesReturned completes
            // the setup.
            CommManager<ITasks>.InvokeAsync("Tasks", client => client.GetCategories(), this.OnCategoriesReturned, this.Dispatcher);
        }

        /// <summary>
        /// An error is passed to ExceptionManager, but execution continues: Categories is still
        /// assigned from the returned Value and the wait cursor is reset in both cases.
        /// </summary>
        void OnCategoriesReturned(object sender, AsyncInvokeEventArgs<List<string>> returnArgs)
        {
            if (returnArgs.ErrorOccurred)
            {
                Exception ex = returnArgs.InvokeException;
                ExceptionManager.HandleClientException(ex, true, true);
            }

            this.Categories = returnArgs.Value;

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// After a click, if the task then reports a popup, its stored popup date is copied into
        /// the pickers; otherwise the pickers keep their current values.
        /// </summary>
        private void chkPopup_Click(object sender, RoutedEventArgs e)
        {
            if (this.Task.HasPopup)
            {
                this.dpPopupDate.SelectedDate = this.Task.PopupDate.Value.LocalDateTime;
                this.tpPopupDate.SelectedTime = this.Task.PopupDate.Value.LocalDateTime;
            }
        }

        private void chkCompleted_Click(object sender, RoutedEventArgs e)
        {
            if (this.Task.IsCompleted)
            {
                this.dpCompletedDate.SelectedDate = this.Task.CompletedDate.Value.LocalDateTime;
                this.tpCompletedDate.SelectedTime = this.Task.CompletedDate.Value.LocalDateTime;
            }
        }

        /// <summary>
        /// Each date takes year, month and day from its date picker and hour and minute from its
        /// time picker, with seconds set to zero, so a time of 14:37:52 is stored as 14:37:00. A
        /// date picker with no selection leaves that task date unchanged, so clearing a picker
        /// never clears the date.
        /// </summary>
        public void UpdateDates()
        {
            if (this.dpDueDate.SelectedDate != null)
            {
                this.Task.DueDate = new DateTime(this.dpDueDate.SelectedDate.Value.Year, this.dpDueDate.SelectedDate.Value.Month, this.dpDueDate.SelectedDate.Value.Day, this.tpDueDate.SelectedTime.Hour, this.tpDueDate.SelectedTime.Minute, 0);
            }

            if (this.dpCompletedDate.SelectedDate != null)
            {
                this.Task.CompletedDate = new DateTime(this.dpCompletedDate.SelectedDate.Value.Year, this.dpCompletedDate.SelectedDate.Value.Month, this.dpCompletedDate.SelectedDate.Value.Day, this.tpCompletedDate.SelectedTime.Hour, this.tpCompletedDate.SelectedTime.Minute, 0);
            }

            if (this.dpPopupDate.SelectedDate != null)
            {
                this.Task.PopupDate = new DateTime(this.dpPopupDate.SelectedDate.Value.Year, this.dpPopupDate.SelectedDate.Value.Month, this.dpPopupDate.SelectedDate.Value.Day, this.tpPopupDate.SelectedTime.Hour, this.tpPopupDate.SelectedTime.Minute, 0);
            }
        }

        private void cboCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Switches from the read-only view to the edit box; once the view is hidden, further
        /// clicks do nothing.
        /// </summary>
        private void lnkEditDescription_Click(object sender, RoutedEventArgs e)
        {
            if (this.txtViewDescription.Visibility == Visibility.Visible)
            {
                this.txtLinkEditDescription.Visibility = Visibility.Collapsed;
                this.txtViewDescription.Visibility = Visibility.Collapsed;
                this.txtEditDescription.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// A menu item whose Tag holds a patient id and name inserts that link at once; any other
        /// Tag opens a patient search dialog owned by this window, and cancelling or closing it
        /// inserts nothing.
        /// </summary>
        private void miInsertPatient_Click(object sender, RoutedEventArgs e)
        {
            var miInsertPatient = sender as MenuItem;

            var tagToUse = miInsertPatient.Tag as Tuple<int, string>;

            if (tagToUse == null)
            {
                var fastFind = new WindowFastFind(ReportTableType.Patient, ReportTableType.Patient, true);
                fastFind.Owner = Window.GetWindow(this);
                var result = fastFind.ShowDialog();

                if (!result.HasValue || !result.Value)
                {
                    return;
                }

                this.InsertPatientLink(fastFind.SelectedId, fastFind.SelectedName);
            }
            else
            {
                this.InsertPatientLink(tagToUse.Item1, tagToUse.Item2);
            }
        }
        private void InsertPatientLink(int patientId, string patientName)
        {
            this.InsertText(this.GetPatientLinkText(patientId, patientName));
        }

        /// <summary>
        /// Replaces the current selection in the description box, then collapses the selection and
        /// moves the caret past the inserted text so typing continues after it.
        /// </summary>
        private void InsertText(string text)
        {
            this.txtEditDescription.SelectedText = text;
            this.txtEditDescription.SelectionLength = 0;
            this.txtEditDescription.CaretIndex += text.Length;
        }

        /// <summary>
        /// For id 42 and an empty or whitespace name this gives &lt;InlineLink
        /// Url="OpenPatient(42)"&gt;Patient&lt;/InlineLink&gt;; a non-blank name replaces the word
        /// Patient as the link text.
        /// </summary>
        private string GetPatientLinkText(int patientId, string fullname)
        {
            if (!string.IsNullOrWhiteSpace(fullname))
            {
                return "<InlineLink Url=\"" + "OpenPatient(" + patientId + ")" + "\">" + fullname + "</InlineLink>";
            }

            return "<InlineLink Url=\"" + "OpenPatient(" + patientId + ")" + "\">Patient</InlineLink>";
        }
    }
}
