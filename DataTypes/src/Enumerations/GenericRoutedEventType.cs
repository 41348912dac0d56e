namespace Dorvolor.DataTypes.Enumerations
{
    /// <summary>
    /// Represents events raised within a WPF User Control or external framework in a generic manner.
    /// </summary>
    public enum GenericRoutedEventType
    {
        /// <summary>
        /// Tells the WPF grid control to stop allowing drag-drop operations.  This is required for situations
        /// where the WPF control is embedded in Windows Forms and we need to drag and drop windows forms
        /// controls onto the WPF grid.
        /// </summary>
        CancelSchedulerDragDrop
    }
}
