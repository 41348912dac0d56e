using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.WidgetSettings
{
    /// <summary>
    /// Saved settings for a tasks widget.
    /// </summary>
    [DataContract]
    public class TasksWidgetSettings : WidgetSettings
    {
        public TasksWidgetSettings()
        {
        }

        public TasksWidgetSettings(string widgetId)
            : base(widgetId)
        {
        }
    }
}
