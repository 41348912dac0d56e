/*
 * Yields the Hand cursor when the notification's runtime type has a public property named
 * ClickAction whose value is non-null. In every other case it returns null, so the cursor is not
 * overridden. ConvertBack throws.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Reflection;
using System.Windows.Input;

namespace Dorvolor.Client.Controls.ClientControls
{
    class NotificationToCursorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Notification notification = value as Notification;
            if (notification == null)
                return null;

            Type notificationType = notification.GetType();

            // The lookup uses the runtime type, so subclasses that declare ClickAction qualify.
            PropertyInfo clickActionProperty = notificationType.GetProperties().FirstOrDefault(prop => prop.Name == "ClickAction");
            if (clickActionProperty == null || clickActionProperty.GetValue(notification, null) == null)
                return null;

            return Cursors.Hand;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
