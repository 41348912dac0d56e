/*
 * Holds a browser widget's address. Url is marked for serialization and notifies on change, while
 * CurrentUrl is a plain auto-property with no notification.
 */
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.WidgetSettings
{
    public class BrowserWidgetSettings : WidgetSettings
    {
        #region Serialized Fields

        [DataMember]
        protected string _url;

        #endregion

        /// <summary>
        /// _url stays null here; only the widgetId constructor sets the default address.
        /// </summary>
        public BrowserWidgetSettings()
        {
        }

        public BrowserWidgetSettings(string widgetId)
            : base(widgetId)
        {
            _url = "http://www.practice-vendor.example/";
        }

        public string Url
        {
            get { return _url; }
            set
            {
                // Assigning the current string again is a no-op and raises no notification.
                if (value != _url)
                {
                    _url = value;
                    NotifyPropertyChanged("Url");
                }
            }
        }

        public string CurrentUrl { get; set; }
    }
}
