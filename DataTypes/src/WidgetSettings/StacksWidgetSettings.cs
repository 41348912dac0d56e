using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.WidgetSettings
{
    /// <summary>
    /// Saved settings for a stacks widget.
    /// </summary>
    [DataContract]
    public class StacksWidgetSettings : WidgetSettings
    {
        public StacksWidgetSettings()
        {
        }

        public StacksWidgetSettings(string widgetId)
            : base(widgetId)
        {
        }

        private bool _isEntryRemovedOnOpen;
        private bool _isAllOperatorsVisible;

        /// <summary>
        /// Opening a patient from a stack takes the entry off the stack.
        /// </summary>
        [DataMember]
        public bool IsEntryRemovedOnOpen
        {
            get { return _isEntryRemovedOnOpen; }
            set { _isEntryRemovedOnOpen = value; NotifyPropertyChanged("IsEntryRemovedOnOpen"); }
        }

        /// <summary>
        /// Shows every operator's stack, not only the signed-in operator's.
        /// </summary>
        [DataMember]
        public bool IsAllOperatorsVisible
        {
            get { return _isAllOperatorsVisible; }
            set { _isAllOperatorsVisible = value; NotifyPropertyChanged("IsAllOperatorsVisible"); }
        }
    }
}
