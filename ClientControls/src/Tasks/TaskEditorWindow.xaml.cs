/*
 * Shows a TaskEditor for the given Task in a dialog; after it closes, callers read SaveRequested
 * to learn whether OK was pressed and Task for the edited result.
 */
using System.Windows;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Controls.ClientControls.Tasks
{
    /// <summary>
    /// Interaction logic for TaskEditorWindow.xaml
    /// </summary>
    public partial class TaskEditorWindow
    {
        private readonly TaskEditor _taskEditor;

        public TaskEditorWindow(Task task)
        {
            InitializeComponent();

            _taskEditor = new TaskEditor(task);
            mainDock.Children.Add(_taskEditor);
        }

        public Task Task
        {
            get { return _taskEditor == null ? null : _taskEditor.Task; }
        }

        public bool SaveRequested { get; private set; }
        public Task OriginalTask { get; set; }

        #region event handlers
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing here leaves SaveRequested false, marking the edit as cancelled.
            Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // UpdateDates runs before the flag is set and the window closes, so Task reflects that
            // update when callers read it.
            _taskEditor.UpdateDates();
            SaveRequested = true;
            Close();
        }
        #endregion
    }
}
