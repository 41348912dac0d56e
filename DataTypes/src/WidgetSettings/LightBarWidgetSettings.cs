using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.WidgetSettings
{
    /// <summary>
    /// Saved settings for a light bar widget.
    /// </summary>
    [DataContract]
    public class LightBarWidgetSettings : WidgetSettings
    {
        public LightBarWidgetSettings()
        {
        }

        public LightBarWidgetSettings(string widgetId)
            : base(widgetId)
        {
        }
    }
}
