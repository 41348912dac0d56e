// Stand-ins for the vendor's layout and drawing helpers (absent from this commit), written from the
// calls in DevComponents.WpfSchedule: the time span of a laid out item, the slots of HourViewPanel
// and TimelinePanel with their overlap rules, hit testing of panel children, rounded outlines and
// the screen bounds.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevComponents.WpfSchedule
{
    /// <summary>The start and end of an AppointmentView, or of a custom item's CalendarView.StartTime/EndTime.</summary>
    public class AppointmentTime
    {
        public AppointmentTime(UIElement element)
        {
            AppointmentView view = element as AppointmentView;
            DateTime? start = view != null ? view.StartTime : CalendarView.GetStartTime(element);
            DateTime? end = view != null ? view.EndTime : CalendarView.GetEndTime(element);
            StartTime = start ?? DateTime.MinValue;
            EndTime = end ?? StartTime;
        }

        public DateTime StartTime { get; private set; }
        public DateTime EndTime { get; private set; }

        /// <summary>Whether the two spans share time; spans that only touch do not, spans starting together do.</summary>
        public bool Overlaps(AppointmentTime time)
        {
            return StartTime == time.StartTime || (StartTime < time.EndTime && time.StartTime < EndTime);
        }

        public bool Overlaps(IEnumerable<AppointmentTime> times)
        {
            foreach (AppointmentTime time in times)
                if (Overlaps(time))
                    return true;
            return false;
        }
    }

    /// <summary>A laid out item with its row (Column, 1 based) among ColumnCount overlapping rows.</summary>
    public class AppointmentSlot
    {
        public AppointmentSlot(UIElement element)
        {
            Appointment = element;
            Time = new AppointmentTime(element);
            Column = 1;
            ColumnCount = 1;
            SharedTimes = new List<AppointmentTime>();
        }

        public UIElement Appointment { get; private set; }
        public AppointmentTime Time { get; private set; }
        public int Column { get; set; }
        public int ColumnCount { get; set; }
        public int FreeColumnsCountAfter { get; set; }
        /// <summary>Times of the slots this one was stacked against.</summary>
        public List<AppointmentTime> SharedTimes { get; private set; }
    }

    /// <summary>Orders items by start time, longer items first on equal starts.</summary>
    public class StartTimeComparer : IComparer<UIElement>
    {
        public int Compare(UIElement x, UIElement y)
        {
            AppointmentTime t1 = new AppointmentTime(x), t2 = new AppointmentTime(y);
            int result = t1.StartTime.CompareTo(t2.StartTime);
            return result != 0 ? result : t2.EndTime.CompareTo(t1.EndTime);
        }
    }

    public static class TimelineHelpers
    {
        public static bool TimeOveralaps(List<AppointmentSlot> slots, AppointmentTime time)
        {
            foreach (AppointmentSlot slot in slots)
                if (slot.Time.Overlaps(time))
                    return true;
            return false;
        }

        /// <summary>Adds the slot in the lowest row no overlapping slot uses and widens the row count of the group.</summary>
        public static void SlotAppointmentIn(List<AppointmentSlot> slots, AppointmentSlot slot)
        {
            List<AppointmentSlot> overlapping = slots.FindAll(s => s.Time.Overlaps(slot.Time));
            int column = 1;
            while (overlapping.Exists(s => s.Column == column))
                column++;
            slot.Column = column;
            int count = column;
            foreach (AppointmentSlot other in overlapping)
            {
                count = Math.Max(count, other.ColumnCount);
                slot.SharedTimes.Add(other.Time);
            }
            slot.ColumnCount = count;
            foreach (AppointmentSlot other in overlapping)
                other.ColumnCount = count;
            slots.Add(slot);
        }
    }

    public static class PanelHelpers
    {
        /// <summary>The topmost child of the panel under the point given in panel coordinates.</summary>
        public static UIElement GetElementAt(Panel panel, Point point)
        {
            for (int i = panel.Children.Count - 1; i >= 0; i--)
            {
                UIElement child = panel.Children[i];
                if (child.Visibility == Visibility.Visible && new Rect(child.RenderSize).Contains(panel.TranslatePoint(point, child)))
                    return child;
            }
            return null;
        }

        public static AppointmentView GetAppointmentViewAt(Panel panel, Point point)
        {
            for (int i = panel.Children.Count - 1; i >= 0; i--)
            {
                AppointmentView view = panel.Children[i] as AppointmentView;
                if (view != null && view.Visibility == Visibility.Visible && new Rect(view.RenderSize).Contains(panel.TranslatePoint(point, view)))
                    return view;
            }
            return null;
        }
    }

    internal static class DrawingHelpers
    {
        public static bool IsZero(double value)
        {
            return Math.Abs(value) < 1e-10;
        }

        public static bool IsUniform(CornerRadius radius)
        {
            return radius.TopLeft == radius.TopRight && radius.TopLeft == radius.BottomRight && radius.TopLeft == radius.BottomLeft;
        }

        /// <summary>Writes the outline of the rectangle with the descriptor's corner radii.</summary>
        internal static void CreateCornerRadiusGeometry(StreamGeometryContext context, Rect rect, CornerRadiusDescriptor r)
        {
            context.BeginFigure(new Point(rect.Left + r.TopLeft, rect.Top), false, true);
            context.LineTo(new Point(rect.Right - r.TopRight, rect.Top), true, false);
            context.ArcTo(new Point(rect.Right, rect.Top + r.RightTop), new Size(r.TopRight, r.RightTop), 0, false, SweepDirection.Clockwise, true, false);
            context.LineTo(new Point(rect.Right, rect.Bottom - r.RightBottom), true, false);
            context.ArcTo(new Point(rect.Right - r.BottomRight, rect.Bottom), new Size(r.BottomRight, r.RightBottom), 0, false, SweepDirection.Clockwise, true, false);
            context.LineTo(new Point(rect.Left + r.BottomLeft, rect.Bottom), true, false);
            context.ArcTo(new Point(rect.Left, rect.Bottom - r.LeftBottom), new Size(r.BottomLeft, r.LeftBottom), 0, false, SweepDirection.Clockwise, true, false);
            context.LineTo(new Point(rect.Left, rect.Top + r.LeftTop), true, false);
            context.ArcTo(new Point(rect.Left + r.TopLeft, rect.Top), new Size(r.TopLeft, r.LeftTop), 0, false, SweepDirection.Clockwise, true, false);
        }
    }

    public static class WinApi
    {
        /// <summary>The bounds of the desktop that the rectangle is shown on (the virtual screen).</summary>
        public static Rect GetScreenBounds(Rect rect)
        {
            return new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop,
                SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);
        }
    }
}
