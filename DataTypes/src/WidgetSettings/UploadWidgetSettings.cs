using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.WidgetSettings
{
    /// <summary>
    /// Saved settings for a upload widget.
    /// </summary>
    [DataContract]
    public class UploadWidgetSettings : WidgetSettings
    {
        public UploadWidgetSettings()
        {
        }

        public UploadWidgetSettings(string widgetId)
            : base(widgetId)
        {
        }
    }
}
