using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.WidgetSettings
{
    /// <summary>
    /// Saved settings for a RSS reader widget.
    /// </summary>
    [DataContract]
    public class RssReaderWidgetSettings : WidgetSettings
    {
        public RssReaderWidgetSettings()
        {
        }

        public RssReaderWidgetSettings(string widgetId)
            : base(widgetId)
        {
        }
    }
}
