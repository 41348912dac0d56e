/*
 * Edits a TaskEx whose due and popup dates are chosen as times of day only, alongside per-interval
 * numeric values. The constructor loads the stored times into the time pickers, builds the
 * operator list and requests categories asynchronously, and the callback fills Categories and
 * clears the wait cursor. The popup check box sets or clears the popup date at once, and the
 * interval combo boxes reset their value boxes when the interval changes. UpdateDates writes the
 * chosen times back, always dated today, so callers must run it before reading the task's dates.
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
    /// Interaction logic for TaskEditorWorkflow.xaml
    /// </summary>
    public partial class TaskEditorWorkflow
    {
        /// <summary>
        /// Holds an id 0 entry named All, followed by every operator in Globals.Data.Operators.
        /// </summary>
        public static readonly DependencyProperty OperatorsProperty = DependencyProperty.Register("Operators", typeof(List<MessageOperator>), typeof(TaskEditorWorkflow), new FrameworkPropertyMetadata(null));

        public List<MessageOperator> Operators
        {
            get { return (List<MessageOperator>)GetValue(OperatorsProperty); }
            set { SetValue(OperatorsProperty, value); }
        }

        public static readonly DependencyProperty TaskProperty = DependencyProperty.Register("Task", typeof(TaskEx), typeof(TaskEditorWorkflow), new FrameworkPropertyMetadata(null));

        public TaskEx Task
        {
            get { return (TaskEx)GetValue(TaskProperty); }
            set { SetValue(TaskProperty, value); }
        }

        public static readonly DependencyProperty CategoriesProperty = DependencyProperty.Register("Categories", typeof(List<string>), typeof(TaskEditorWorkflow), new FrameworkPropertyMetadata(null));

        public List<string> Categories
        {
            get { return (List<string>)GetValue(CategoriesProperty); }
            set { SetValue(CategoriesProperty, value); }
        }

        /// <summary>
        /// Initializes a new instance of the TaskEditorWorkflow class.
        /// </summary>
        public TaskEditorWorkflow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the TaskEditorWorkflow class.
        /// </summary>
        /// <param name="task"></param>
        public TaskEditorWorkflow(TaskEx task)
            : this()
        {
            // Only the time part of each stored date is loaded, in local time; no date picker
            // exists here.
            this.Task = task;

            if (task.DueDate != null)
            {
                this.tpDueDate.SelectedTime = this.Task.DueDate.Value.LocalDateTime;
            }

            if (this.Task.HasPopup)
            {
                this.tpPopupDate.SelectedTime = this.Task.PopupDate.Value.LocalDateTime;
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

            CommManager<ITasks>.InvokeAsync("Tasks", client => client.GetCategories(), this.OnCategoriesReturned, this.Dispatcher);
        }

        /// <summary>
        /// Errors are reported through ExceptionManager, yet Categories is still assigned from
        /// Value and the cursor is reset either way.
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
        /// Checking the box sets the popup date to the current system time from Globals.Data and
        /// shows it in the time picker; unchecking sets it to null immediately.
        /// </summary>
        private void chkPopup_Click(object sender, RoutedEventArgs e)
        {
            if (this.chkPopup.IsChecked == true && this.chkPopup.IsChecked != null)
            {
                this.Task.PopupDate = Globals.Data.SystemDateTime.LocalDateTime;
                this.tpPopupDate.SelectedTime = this.Task.PopupDate.Value.LocalDateTime;
            }
            else
            {
                this.Task.PopupDate = null;
            }
        }

        /// <summary>
        /// RemovedItems is empty when nothing was selected before, as on the first selection, so
        /// the stored DueDateValue is shown; any later change of interval resets the value to 0.
        /// </summary>
        private void cboDueDateInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count == 0)
            {
                this.txtDueDateValue.Text = Task.DueDateValue.ToString();
            }
            else
            {
                this.txtDueDateValue.Text = "0";
            }
        }

        /// <summary>
        /// Same rule as the due interval: the stored PopupDateValue is shown on the first
        /// selection, and a later change resets it to 0.
        /// </summary>
        private void cboPopupDateInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count == 0)
            {
                this.txtPopupDateValue.Text = Task.PopupDateValue.ToString();
            }
            else
            {
                this.txtPopupDateValue.Text = "0";
            }
        }

        /// <summary>
        /// The due date is always overwritten with today's local date plus the picked hour and
        /// minute, seconds zero, so 09:15 picked today becomes today at 09:15:00. The popup date is
        /// set the same way only while the box is checked, otherwise cleared.
        /// </summary>
        public void UpdateDates()
        {
            this.Task.DueDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, this.tpDueDate.SelectedTime.Hour, this.tpDueDate.SelectedTime.Minute, 0);

            if (this.chkPopup.IsChecked == true && this.chkPopup.IsChecked != null)
            {
                this.Task.PopupDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, this.tpPopupDate.SelectedTime.Hour, this.tpPopupDate.SelectedTime.Minute, 0);
            }
            else
            {
                this.Task.PopupDate = null;
            }
        }
    }
}
