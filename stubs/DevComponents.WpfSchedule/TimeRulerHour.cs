// Stand-in for the vendor's hour item of the time ruler (absent from this commit), written from
// DevComponents.WpfSchedule's TimeRuler: it shows its hour as "08:00", or in 12-hour format as "8"
// with the am/pm designator on the first hour and on the hour the ruler marks.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace DevComponents.WpfSchedule
{
    public class TimeRulerHour : Control
    {
        public static readonly DependencyProperty AbsoluteHourProperty =
            DependencyProperty.Register("AbsoluteHour", typeof(int), typeof(TimeRulerHour), new FrameworkPropertyMetadata(0, OnLabelChanged));
        public static readonly DependencyProperty IsFirstHourProperty =
            DependencyProperty.Register("IsFirstHour", typeof(bool), typeof(TimeRulerHour), new FrameworkPropertyMetadata(false, OnLabelChanged));
        public static readonly DependencyProperty DisplayDesignatorProperty =
            DependencyProperty.Register("DisplayDesignator", typeof(bool), typeof(TimeRulerHour), new FrameworkPropertyMetadata(false, OnLabelChanged));
        public static readonly DependencyProperty Is24HourFormatProperty =
            CalendarView.Is24HourFormatProperty.AddOwner(typeof(TimeRulerHour), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits, OnLabelChanged));
        private static readonly DependencyPropertyKey LabelPropertyKey =
            DependencyProperty.RegisterReadOnly("Label", typeof(string), typeof(TimeRulerHour), new FrameworkPropertyMetadata("00:00"));
        public static readonly DependencyProperty LabelProperty = LabelPropertyKey.DependencyProperty;

        static TimeRulerHour()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeRulerHour), new FrameworkPropertyMetadata(typeof(TimeRulerHour)));
        }

        public int AbsoluteHour
        {
            get { return (int)GetValue(AbsoluteHourProperty); }
            set { SetValue(AbsoluteHourProperty, value); }
        }

        public bool IsFirstHour
        {
            get { return (bool)GetValue(IsFirstHourProperty); }
            set { SetValue(IsFirstHourProperty, value); }
        }

        public bool DisplayDesignator
        {
            get { return (bool)GetValue(DisplayDesignatorProperty); }
            set { SetValue(DisplayDesignatorProperty, value); }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
        }

        private static void OnLabelChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeRulerHour item = (TimeRulerHour)o;
            int hour = item.AbsoluteHour;
            string label;
            if ((bool)item.GetValue(Is24HourFormatProperty))
                label = hour.ToString("00") + ":00";
            else
            {
                DateTimeFormatInfo info = ScheduleSettings.GetActiveCulture().DateTimeFormat;
                label = (hour % 12 == 0 ? 12 : hour % 12).ToString();
                if (item.IsFirstHour || item.DisplayDesignator)
                    label += " " + (hour < 12 ? info.AMDesignator : info.PMDesignator).ToLower();
            }
            item.SetValue(LabelPropertyKey, label);
        }
    }
}
