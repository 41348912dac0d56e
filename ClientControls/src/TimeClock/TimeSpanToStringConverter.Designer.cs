namespace Dorvolor.Client.Controls.ClientControls.TimeClock
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using DataTypes.DataClasses;
    using DataTypes;
    using Dorvolor.Server.PresentationLayer.EventContracts;
    using Dorvolor.Server.PresentationLayer;
    using System.Windows.Data;
    using System.Globalization;

    #region TimeSpanToStringConverter

    public class TimeSpanToStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            if (value == null)
                return string.Empty;

            TimeSpan timeSpan = (TimeSpan)value;
            int hours = timeSpan.Hours + (timeSpan.Days * 24);
            return hours.ToString("00") + ":" + timeSpan.Minutes.ToString("00") + " (" + Math.Round(timeSpan.TotalHours, 2).ToString("0.00") + ")";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    #endregion
}
