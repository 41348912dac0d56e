using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.WidgetSettings
{
    /// <summary>
    /// Saved settings for a referral widget.
    /// </summary>
    [DataContract]
    public class ReferralWidgetSettings : WidgetSettings
    {
        public ReferralWidgetSettings()
        {
        }

        public ReferralWidgetSettings(string widgetId)
            : base(widgetId)
        {
        }
    }
}
