using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.WidgetSettings
{
    /// <summary>
    /// Saved settings for a UserVoice feedback widget.
    /// </summary>
    [DataContract]
    public class UserVoiceWidgetSettings : WidgetSettings
    {
        public UserVoiceWidgetSettings()
        {
        }

        public UserVoiceWidgetSettings(string widgetId)
            : base(widgetId)
        {
        }
    }
}
