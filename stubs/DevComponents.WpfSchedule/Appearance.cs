// Stand-ins for the vendor's view display customizations (absent from this commit), written from
// the calls in DevComponents.WpfSchedule: per date or weekday appearances of day view time slots,
// per date appearances of month view days, and the appearance a month week part keeps for each of
// its days.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    public class ViewDisplayCustomizations
    {
        private readonly DaySlotAppearances _DaySlotAppearances = new DaySlotAppearances();
        private readonly MonthDayAppearances _MonthDayAppearances = new MonthDayAppearances();

        public ViewDisplayCustomizations()
        {
            _DaySlotAppearances.CollectionChanged += (s, e) => OnCustomizationsChanged();
            _MonthDayAppearances.CollectionChanged += (s, e) => OnCustomizationsChanged();
        }

        public DaySlotAppearances DaySlotAppearances
        {
            get { return _DaySlotAppearances; }
        }

        public MonthDayAppearances MonthDayAppearances
        {
            get { return _MonthDayAppearances; }
        }

        public event EventHandler CustomizationsChanged;

        private void OnCustomizationsChanged()
        {
            EventHandler handler = CustomizationsChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>Background and line of the day view time slots from StartTime to EndTime of a date or a weekday.</summary>
    public class DaySlotAppearance
    {
        public DaySlotAppearance(DateTime date, WorkTime startTime, WorkTime endTime, Brush background, Pen pen)
            : this(startTime, endTime, background, pen)
        {
            Date = date.Date;
            DayOfWeek = date.DayOfWeek;
        }

        public DaySlotAppearance(DayOfWeek dayOfWeek, WorkTime startTime, WorkTime endTime, Brush background, Pen pen)
            : this(startTime, endTime, background, pen)
        {
            DayOfWeek = dayOfWeek;
        }

        private DaySlotAppearance(WorkTime startTime, WorkTime endTime, Brush background, Pen pen)
        {
            StartTime = startTime;
            EndTime = endTime;
            Background = background;
            Pen = pen;
        }

        /// <summary>The date it applies to, or null when it applies to every DayOfWeek.</summary>
        public DateTime? Date { get; private set; }
        public DayOfWeek DayOfWeek { get; private set; }
        public WorkTime StartTime { get; private set; }
        public WorkTime EndTime { get; private set; }
        public Brush Background { get; private set; }
        public Pen Pen { get; private set; }
    }

    public class DaySlotAppearances : ObservableCollection<DaySlotAppearance>
    {
        /// <summary>The appearances set for the date.</summary>
        public ReadOnlyCollection<DaySlotAppearance> this[DateTime date]
        {
            get { return Select(a => a.Date == date.Date); }
        }

        /// <summary>The appearances set for every such weekday.</summary>
        public ReadOnlyCollection<DaySlotAppearance> this[DayOfWeek dayOfWeek]
        {
            get { return Select(a => a.Date == null && a.DayOfWeek == dayOfWeek); }
        }

        private ReadOnlyCollection<DaySlotAppearance> Select(Predicate<DaySlotAppearance> match)
        {
            return new ReadOnlyCollection<DaySlotAppearance>(new List<DaySlotAppearance>(this).FindAll(match));
        }
    }

    /// <summary>Appearance of one date in the month view, for every owner or for one.</summary>
    public class MonthDayAppearance
    {
        public DateTime Date { get; set; }
        /// <summary>The owner it applies to; null or empty applies to every owner.</summary>
        public string OwnerKey { get; set; }
        /// <summary>Content shown in the day's header in place of its number.</summary>
        public object HeaderTemplate { get; set; }
        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
        public double BorderThickness { get; set; }
    }

    public class MonthDayAppearances : ObservableCollection<MonthDayAppearance>
    {
        public MonthDayAppearance GetAppearanceFor(DateTime date, string ownerKey)
        {
            foreach (MonthDayAppearance appearance in this)
            {
                if (appearance.Date.Date == date.Date && (String.IsNullOrEmpty(appearance.OwnerKey) || appearance.OwnerKey == ownerKey))
                    return appearance;
            }
            return null;
        }
    }

    /// <summary>The appearance a MonthWeekPart draws one of its days with.</summary>
    public class SingleDayAppearance : DependencyObject
    {
        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.Register("Background", typeof(Brush), typeof(SingleDayAppearance), new PropertyMetadata(null));
        public static readonly DependencyProperty BorderBrushProperty =
            DependencyProperty.Register("BorderBrush", typeof(Brush), typeof(SingleDayAppearance), new PropertyMetadata(null));
        public static readonly DependencyProperty BorderThicknessProperty =
            DependencyProperty.Register("BorderThickness", typeof(double), typeof(SingleDayAppearance), new PropertyMetadata(0d));

        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        public Brush BorderBrush
        {
            get { return (Brush)GetValue(BorderBrushProperty); }
            set { SetValue(BorderBrushProperty, value); }
        }

        public double BorderThickness
        {
            get { return (double)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }
    }
}
