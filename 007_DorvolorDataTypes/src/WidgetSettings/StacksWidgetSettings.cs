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
    }
}
