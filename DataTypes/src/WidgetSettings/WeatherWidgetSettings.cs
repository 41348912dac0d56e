using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.WidgetSettings
{
    /// <summary>
    /// Saved settings for a weather widget.
    /// </summary>
    [DataContract]
    public class WeatherWidgetSettings : WidgetSettings
    {
        public WeatherWidgetSettings()
        {
        }

        public WeatherWidgetSettings(string widgetId)
            : base(widgetId)
        {
        }
    }
}
