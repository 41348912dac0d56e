/*
 * Hosts a task editor in a dialog. The constructor adds a TaskEditorWorkflow for the given task,
 * OK updates its dates and returns true, and Cancel returns false.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using static Dorvolor.Client.Globals;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Controls.ClientControls.Tasks
{
    /// <summary>
    /// Interaction logic for TaskEditorWorkflowWindow.xaml
    /// </summary>
    public partial class TaskEditorWorkflowWindow : Window
    {
        private TaskEditorWorkflow _taskEditor;

        public TaskEditorWorkflowWindow(TaskEx task)
        {
            InitializeComponent();

            _taskEditor = new TaskEditorWorkflow(task);
            mainDock.Children.Add(_taskEditor);
        }

        public TaskEx Task
        {
            get { return _taskEditor != null ? _taskEditor.Task : null; }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Dates are pushed into the task before the dialog closes, so Task reflects them when
            // ShowDialog returns true.
            _taskEditor.UpdateDates();

            DialogResult = true;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
