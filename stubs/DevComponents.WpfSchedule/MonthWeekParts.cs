// Stand-ins for the vendor's month view parts (absent from this commit), written from the calls in
// DevComponents.WpfSchedule's MonthCalendarView and MonthWeekPart: the header with the seven day
// captions, the side bar with the week's dates, and the child collection that makes appointment
// views logical children.
using System.Windows;
using System.Windows.Controls;

namespace DevComponents.WpfSchedule
{
    public class MonthWeekPartHeader : Control
    {
        public static readonly DependencyProperty Day1ContentProperty = RegisterDay(1);
        public static readonly DependencyProperty Day2ContentProperty = RegisterDay(2);
        public static readonly DependencyProperty Day3ContentProperty = RegisterDay(3);
        public static readonly DependencyProperty Day4ContentProperty = RegisterDay(4);
        public static readonly DependencyProperty Day5ContentProperty = RegisterDay(5);
        public static readonly DependencyProperty Day6ContentProperty = RegisterDay(6);
        public static readonly DependencyProperty Day7ContentProperty = RegisterDay(7);
        public static readonly DependencyProperty IsWeekHeaderProperty =
            DependencyProperty.Register("IsWeekHeader", typeof(bool), typeof(MonthWeekPartHeader), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty TodayDayProperty =
            DependencyProperty.Register("TodayDay", typeof(int), typeof(MonthWeekPartHeader), new FrameworkPropertyMetadata(0));

        static MonthWeekPartHeader()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthWeekPartHeader), new FrameworkPropertyMetadata(typeof(MonthWeekPartHeader)));
        }

        private static DependencyProperty RegisterDay(int day)
        {
            return DependencyProperty.Register("Day" + day + "Content", typeof(object), typeof(MonthWeekPartHeader), new FrameworkPropertyMetadata(null));
        }

        public object Day1Content { get { return GetValue(Day1ContentProperty); } set { SetValue(Day1ContentProperty, value); } }
        public object Day2Content { get { return GetValue(Day2ContentProperty); } set { SetValue(Day2ContentProperty, value); } }
        public object Day3Content { get { return GetValue(Day3ContentProperty); } set { SetValue(Day3ContentProperty, value); } }
        public object Day4Content { get { return GetValue(Day4ContentProperty); } set { SetValue(Day4ContentProperty, value); } }
        public object Day5Content { get { return GetValue(Day5ContentProperty); } set { SetValue(Day5ContentProperty, value); } }
        public object Day6Content { get { return GetValue(Day6ContentProperty); } set { SetValue(Day6ContentProperty, value); } }
        public object Day7Content { get { return GetValue(Day7ContentProperty); } set { SetValue(Day7ContentProperty, value); } }

        /// <summary>True in the header of a week part, false in the month view's weekday names.</summary>
        public bool IsWeekHeader
        {
            get { return (bool)GetValue(IsWeekHeaderProperty); }
            set { SetValue(IsWeekHeaderProperty, value); }
        }

        /// <summary>The day (1 to 7) marked as today, or 0.</summary>
        public int TodayDay
        {
            get { return (int)GetValue(TodayDayProperty); }
            set { SetValue(TodayDayProperty, value); }
        }

        /// <summary>The template's panel of the seven day captions, in day order.</summary>
        public Panel DaysPanel { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            DaysPanel = GetTemplateChild("PART_DaysPanel") as Panel;
        }
    }

    public class MonthWeekPartSideBar : ContentControl
    {
        static MonthWeekPartSideBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthWeekPartSideBar), new FrameworkPropertyMetadata(typeof(MonthWeekPartSideBar)));
        }
    }

    public class MonthWeekPartUIElementCollection : UIElementCollection
    {
        private readonly MonthWeekPart _LogicalParent;

        public MonthWeekPartUIElementCollection(UIElement visualParent, FrameworkElement logicalParent)
            : base(visualParent, null)
        {
            _LogicalParent = logicalParent as MonthWeekPart;
        }

        public override int Add(UIElement element)
        {
            if (_LogicalParent != null && element is AppointmentView)
                _LogicalParent.SetLogicalParent(element);
            return base.Add(element);
        }

        public override void Remove(UIElement element)
        {
            base.Remove(element);
            if (_LogicalParent != null && element is AppointmentView)
                _LogicalParent.ClearLogicalParent(element);
        }
    }
}
