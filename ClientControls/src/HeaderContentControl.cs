/*
 * A ContentControl that cannot take focus itself and adds a Header property alongside its Content,
 * styled by the default style keyed to this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class HeaderContentControl : ContentControl
    {
        public static readonly DependencyProperty HeaderProperty;

        static HeaderContentControl()
        {
            // Defaults to null and accepts any object, as Content does.
            HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(HeaderContentControl), 
                                                        new FrameworkPropertyMetadata(null));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(HeaderContentControl), 
                                                    new FrameworkPropertyMetadata(typeof(HeaderContentControl)));
        }

        public HeaderContentControl()
        {
            // Only the control itself is excluded from focus; its header and content elements keep
            // their own Focusable settings.
            Focusable = false;
        }

        public object Header
        {
            get
            {
                return GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }
    }
}
