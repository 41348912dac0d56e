using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Globalization;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Provides an element which renders the time ruler for the WpfTimeline control and allows for interacting
    /// with slots rendered on it.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class TimelineRuler : Control
    {
        #region Static variables
        // Specifies format for the major ruler labels when one major tick cell is used for day.
        public static string MajorLabelDayFormat = "d";
        // Specifies format for the major ruler labels when one major tick cell is used for month.
        public static string MajorLabelMonthFormat = "MMMM";
        // Specifies format for the month label when it is rendered with year.
        public static string MajorLabelMonthYearFormat = "MMMM yyyy";

        /// <summary>
        /// Specifies format used for the ruler slot labels when period is less than one day.
        /// By default it is set to the DateTimeFormatInfo.ShortTimePattern property of the current culture.
        /// </summary>
        public static string SlotLabelShortTimeFormat = null;
        /// <summary>
        /// Specifies format used for the tuler slot labels when period is more than one day.
        ///  By default it is set to the DateTimeFormatInfo.ShortDatePattern  property of the current culture.
        /// </summary>
        public static string SlotLabelShortDateFormat = null;
        #endregion

        #region CurrentTime
        public static readonly DependencyProperty CurrentTimeProperty =
            DependencyProperty.Register("CurrentTime", typeof(DateTime), typeof(TimelineRuler),
            new UIPropertyMetadata(DateTime.MinValue, new PropertyChangedCallback(OnCurrentTimeChanged)));

        private static void OnCurrentTimeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimelineRuler ruler = o as TimelineRuler;
            if (ruler != null)
                ruler.OnCurrentTimeChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
        }
        protected virtual void OnCurrentTimeChanged(DateTime oldValue, DateTime newValue)
        {
            // A redraw is needed only when a marker brush is set, since without one the marker is
            // never drawn.
            if (CurrentTimeMarkerBackground != null)
                InvalidateVisual();
        }

        public DateTime CurrentTime
        {
            get { return (DateTime)GetValue(CurrentTimeProperty); }
            set { SetValue(CurrentTimeProperty, value); }
        }
        #endregion


        #region CurrentTimeMarkerBackground
        public static readonly DependencyProperty CurrentTimeMarkerBackgroundProperty =
            DependencyProperty.Register("CurrentTimeMarkerBackground", typeof(Brush), typeof(TimelineRuler),
            new UIPropertyMetadata(null));

        public Brush CurrentTimeMarkerBackground
        {
            get { return (Brush)GetValue(CurrentTimeMarkerBackgroundProperty); }
            set { SetValue(CurrentTimeMarkerBackgroundProperty, value); }
        }
        #endregion

        #region DisplayMajorLabels
        public static readonly DependencyProperty DisplayMajorLabelsProperty =
            DependencyProperty.Register("DisplayMajorLabels", typeof(bool), typeof(TimelineRuler),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets or sets whether to display second 'Day' row with defined major slot intervals. By default it is set to True.
        /// </summary>
        public bool DisplayMajorLabels
        {
            get { return (bool)GetValue(DisplayMajorLabelsProperty); }
            set { SetValue(DisplayMajorLabelsProperty, value); }
        }
        #endregion

        #region RulerBrush
        public static readonly DependencyProperty RulerBrushProperty =
            DependencyProperty.Register("RulerBrush", typeof(Brush), typeof(TimelineRuler),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets or sets ruler Brush. By default Brush value is not set and Ruler will use Foreground brush as its
        /// Brush.
        /// </summary>
        public Brush RulerBrush
        {
            get { return (Brush)GetValue(RulerBrushProperty); }
            set { SetValue(RulerBrushProperty, value); }
        }
        #endregion

        #region ViewStartDate
        public static readonly DependencyProperty ViewStartDateProperty =
            DependencyProperty.Register("ViewStartDate", typeof(DateTime), typeof(TimelineRuler),
                new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender, OnViewStartDateChanged));

        private static void OnViewStartDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimelineRuler b = o as TimelineRuler;
            if (b != null)
                b.OnViewStartDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
        }

        protected virtual void OnViewStartDateChanged(DateTime oldValue, DateTime newValue)
        {
        }


        public DateTime ViewStartDate
        {
            get { return (DateTime)GetValue(ViewStartDateProperty); }
            set { SetValue(ViewStartDateProperty, value); }
        }
        #endregion
        #region PeriodDurationMinutes
        public static readonly DependencyProperty PeriodDurationMinutesProperty =
            DependencyProperty.Register("PeriodDurationMinutes", typeof(int), typeof(TimelineRuler),
                    new FrameworkPropertyMetadata(30, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                        OnPeriodDurationMinutesChanged, OnCoercePeriodDurationMinutes));

        private static object OnCoercePeriodDurationMinutes(DependencyObject o, object value)
        {
            TimelineRuler ruler = o as TimelineRuler;
            if (ruler != null)
                return ruler.OnCoercePeriodDurationMinutes((int)value);
            return value;
        }
        private static void OnPeriodDurationMinutesChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimelineRuler b = o as TimelineRuler;
            if (b != null)
                b.OnPeriodDurationMinutesChanged((int)e.OldValue, (int)e.NewValue);
        }

        protected virtual int OnCoercePeriodDurationMinutes(int value)
        {
            // Zero or negative durations fall back to the 30-minute default; every
            // minutes-to-pixels conversion divides by this value.
            if (value <= 0)
                value = 30;
            return value;
        }
        protected virtual void OnPeriodDurationMinutesChanged(int oldValue, int newValue)
        {
        }


        /// <summary>
        /// Gets or sets the timeslot duration in minutes. Default is 30 minutes. Minimum value is 1 minute.
        /// </summary>
        public int PeriodDurationMinutes
        {
            get { return (int)GetValue(PeriodDurationMinutesProperty); }
            set { SetValue(PeriodDurationMinutesProperty, value); }
        }
        #endregion

        #region PeriodWidth
        public static readonly DependencyProperty PeriodWidthProperty =
            DependencyProperty.Register("PeriodWidth", typeof(double), typeof(TimelineRuler),
                    new FrameworkPropertyMetadata(22.0, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                        OnPeriodWidthChanged, OnCoercePeriodWidth));

        private static object OnCoercePeriodWidth(DependencyObject o, object value)
        {
            TimelineRuler ruler = o as TimelineRuler;
            if (ruler != null)
                return ruler.OnCoercePeriodWidth((double)value);
            return value;
        }
        private static void OnPeriodWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimelineRuler b = o as TimelineRuler;
            if (b != null)
                b.OnPeriodWidthChanged((double)e.OldValue, (double)e.NewValue);
        }

        protected virtual double OnCoercePeriodWidth(double value)
        {
            // Zero or negative widths fall back to 22; slot counts and pixel-to-time conversion
            // divide by this value.
            if (value <= 0)
                value = 22;
            return value;
        }
        protected virtual void OnPeriodWidthChanged(double oldValue, double newValue)
        {
        }


        /// <summary>
        /// Gets set the width of Timeline period defined by PeriodDurationMinutes in UI units. Default value is 22px.
        /// </summary>
        public double PeriodWidth
        {
            get { return (double)GetValue(PeriodWidthProperty); }
            set { SetValue(PeriodWidthProperty, value); }
        }

        #endregion

        static TimelineRuler()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimelineRuler), new FrameworkPropertyMetadata(typeof(TimelineRuler)));
        }

        // Measure override for cases where height is not set
        protected override Size MeasureOverride(Size constraint)
        {
            // If height is not set by the user and minimum height is not defined.
            if (double.IsNaN(Height) && (double.IsNaN(MinHeight) || MinHeight == 0))
            {
                Size size = new Size();

                // Width (Measure may be called if part of theauto-grid
                if (double.IsPositiveInfinity(constraint.Width))
                {
                    // Under an unbounded width a fixed default width is reported instead of
                    // infinity, which a measure pass may not return.
                    size.Width = TimelinePanel.DefaultTimelinePanelWidth;
                }

                // Height comes from measuring one sample slot label in the current font, so the
                // row follows font size and culture format.
                FormattedText textDimension = new FormattedText(this.GetSlotTimeLabel(0, false), CultureInfo.CurrentCulture,
                            FlowDirection.LeftToRight, new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, Brushes.Maroon);

                size.Height = (textDimension.Height + Padding.Top + Padding.Bottom);

                // Two lines when major labels are displayed
                if (DisplayMajorLabels)
                    size.Height *= 2;

                // The measured height covers one label row plus padding, doubled when the group
                // row is shown.
                return size;
            }

            return base.MeasureOverride(constraint);
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            bool displayMajorSlots = DisplayMajorLabels;

            // Render stuff
            Size renderSize = RenderSize;
            DateTime startViewDate = ViewStartDate;

            Brush backgroundBrush = Background;

            #region Background render
            if (backgroundBrush != null)
            {
                if (displayMajorSlots)
                {
                    dc.DrawRectangle(backgroundBrush, null, new Rect(0, 0, renderSize.Width, renderSize.Height / 2));
                    dc.DrawRectangle(backgroundBrush, null, new Rect(0, renderSize.Height / 2, renderSize.Width, renderSize.Height / 2));
                }
                else
                    dc.DrawRectangle(backgroundBrush, null, new Rect(renderSize));
            }
            #endregion

            // Prepare drawing variables

            Brush rulerBrush = RulerBrush;
            Brush foregroundBrush = Foreground;
            if (foregroundBrush == null)
                foregroundBrush = SystemColors.ControlTextBrush;
            if (rulerBrush == null)
                rulerBrush = foregroundBrush;

            double periodDuration = PeriodDurationMinutes;
            double periodWidth = PeriodWidth;
            // Rounding up also labels the last, partly visible slot; PeriodWidth is coerced above
            // zero, so this division is defined.
            int numPeriods = (int)Math.Ceiling((renderSize.Width) / periodWidth);

            #region Current Time
            // DateTime.MinValue stands for no current time being set, so no marker is drawn.
            if (CurrentTimeMarkerBackground != null && CurrentTime != DateTime.MinValue)
            {
                // View end is the width expressed in minutes: e.g. 440px wide, 22px periods of 30
                // minutes gives 440 / 22 * 30 = 600 minutes after the start.
                DateTime viewEndTime = startViewDate.AddMinutes(this.RenderSize.Width / periodWidth * periodDuration);

                if (CurrentTime >= startViewDate && CurrentTime <= viewEndTime)
                {
                    // Calculate position of current time range
                    double minutesOffset = CurrentTime.Subtract(startViewDate).TotalMinutes;
                    // Minutes map to pixels at PeriodWidth per PeriodDurationMinutes; 45 minutes
                    // past the start with 30-minute, 22px periods lands at 45 / 30 * 22 = 33px.
                    double xLocation = (minutesOffset / periodDuration) * periodWidth;

                    // The marker is a fixed 3px bar spanning the full height, both label rows
                    // included.
                    Rect rect = new Rect(xLocation, 0, 3, renderSize.Height);
                    dc.DrawRectangle(CurrentTimeMarkerBackground, null, rect);
                }
            }
            #endregion

            // Draw major ruler
            Pen rulerPen = new Pen(rulerBrush, 1);
            double currentY = 0; // Top of the minor label row
            double bottom = renderSize.Height;
            double left;
            double top = 0;
            double offset = periodWidth;
            // For day-or-longer periods the first slot line sits where the next period boundary
            // after midnight of the start day falls, not one period width from the left edge.
            // Starting at 12:00 with 1440-minute, 22px periods, that boundary is 12 hours ahead,
            // so offset = 720 / 1440 * 22 = 11px.
            if (periodDuration >= 1440)
            {
                DateTime date = startViewDate.Date;
                DateTime next = date.AddMinutes(periodDuration);
                TimeSpan elapsedFromView = next.Subtract(startViewDate);
                offset = elapsedFromView.TotalMinutes / periodDuration * periodWidth;
            }

            // Guidelines on the half-pixel snap the 1px ruler lines to device pixels, so they do
            // not blur across two pixels.
            GuidelineSet guidelines = new GuidelineSet();
            for (int i = 0; i < numPeriods; i++)
                guidelines.GuidelinesX.Add(i * periodWidth + 0.5);
            guidelines.GuidelinesY.Add(0.5);
            guidelines.GuidelinesY.Add(renderSize.Height - 0.5);
            if (displayMajorSlots)
                guidelines.GuidelinesY.Add(renderSize.Height / 2 - 0.5);
            dc.PushGuidelineSet(guidelines);

            // Draw two components when major slots
            dc.DrawLine(rulerPen, new Point(0, renderSize.Height - 1), new Point(renderSize.Width, renderSize.Height - 1));
            if (displayMajorSlots)
            {
                CultureInfo culture = ScheduleSettings.GetActiveCulture();

                dc.DrawLine(rulerPen, new Point(0, renderSize.Height / 2 - 1), new Point(renderSize.Width, renderSize.Height / 2 - 1));

                // Draw month/day group row here as this stage
                double groupSize = 0;
                string labelFormat = MajorLabelDayFormat;
                double height = (renderSize.Height / 2);
                double position = 0;
                int numUnits = 0;
                DateTime currentDate = ViewStartDate.Date;
                if (periodDuration < 1440)
                {
                    // A day group is 1440 minutes of slots, capped at the control width; with
                    // 30-minute, 22px periods that is 48 * 22 = 1056px.
                    groupSize = Math.Min(renderSize.Width, 1440 / periodDuration * periodWidth); // 24 hours of day
                    DateTime today = startViewDate.Date;
                    DateTime next = today.AddDays(1);
                    TimeSpan elapsedFromView = next.Subtract(startViewDate);
                    // The first day divider sits at the next midnight after the view start.
                    // Starting at 18:00 with 30-minute, 22px periods gives 360 / 30 * 22 = 264px.
                    position = elapsedFromView.TotalMinutes / periodDuration * periodWidth;

                    // A divider past the right edge is pinned to it, so the first label still gets
                    // an area inside the control.
                    if (position > renderSize.Width)
                        position = renderSize.Width;

                    // One group ends at the first divider; rounding up the rest adds a group for
                    // the partly visible day at the right edge.
                    numUnits = (int)Math.Ceiling((renderSize.Width - position) / groupSize) + 1;
                }
                else
                {
                    // Moves back to the first day of the start month, so the first label names the
                    // month the view starts in.
                    currentDate = ViewStartDate.Date.AddDays(-(ViewStartDate.Date.Day - 1));
                    labelFormat = MajorLabelMonthFormat;
                    // The first month group is only the part of the month left after the view
                    // start, and at least 1px. Without that floor, numUnits below would divide by
                    // zero when that remainder is empty.
                    groupSize = Math.Min(renderSize.Width, Math.Max(currentDate.AddMonths(1).Subtract(startViewDate).TotalMinutes / periodDuration * periodWidth, 1));
                    {
                        DateTime next = currentDate.AddMonths(1);
                        TimeSpan elapsedFromView = next.Subtract(startViewDate);
                        position = elapsedFromView.TotalMinutes / periodDuration * periodWidth;

                        if (position > renderSize.Width)
                            position = renderSize.Width;

                        // The unit count comes from the first, possibly shortened, month. When
                        // that month is short, this can be more than the months actually visible;
                        // the extra labels fall past the edge and are clipped.
                        numUnits = (int)Math.Ceiling((renderSize.Width) / groupSize);
                    }
                }

                for (int i = 0; i < numUnits; i++)
                {
                    dc.DrawLine(rulerPen, new Point(position, top), new Point(position, top + height));
                    string lText = currentDate.ToString(labelFormat, culture);
                    // The year is added to the first label and to each January, so a year change
                    // can be seen on the ruler.
                    if (labelFormat == MajorLabelMonthFormat)
                    {
                        if (i == 0 || currentDate.Month == 1)
                            lText = currentDate.ToString(MajorLabelMonthYearFormat, culture);
                    }
                    FormattedText fText = new FormattedText(lText, CultureInfo.CurrentCulture,
                            FlowDirection.LeftToRight, new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, foregroundBrush);

                    // Each divider closes the group to its left, so the label area runs from
                    // position - groupSize up to the divider.
                    Rect groupLabelRect = new Rect(position - groupSize, top, groupSize, height);
                    // The area is clamped to the control on both sides and kept at least 1px wide,
                    // so the clip geometry is never empty or negative.
                    if (groupLabelRect.Right > renderSize.Width)
                        groupLabelRect.Width = Math.Max(1, renderSize.Width - groupLabelRect.X);
                    if (groupLabelRect.X < 0)
                    {
                        groupLabelRect.Width = Math.Max(1, groupLabelRect.Width + groupLabelRect.X);
                        groupLabelRect.X = 0;
                    }
                    if (groupLabelRect.Right > renderSize.Width)
                        groupLabelRect.Width = Math.Max(1, groupLabelRect.Width - (groupLabelRect.Right - renderSize.Width));

                    // Only when the text fits is it centred, and the clip narrowed to the text.
                    // Wider text keeps the group-wide clip and is cut off at the group edges.
                    if (fText.Width < groupLabelRect.Width)
                    {
                        groupLabelRect.X += (groupLabelRect.Width - fText.Width) / 2;
                        groupLabelRect.Width = Math.Ceiling(fText.WidthIncludingTrailingWhitespace) + 1;
                    }
                    if (fText.Height < groupLabelRect.Height)
                    {
                        groupLabelRect.Y += (groupLabelRect.Height - fText.Height) / 2;
                    }

                    dc.PushClip(new RectangleGeometry(groupLabelRect));
                    dc.DrawText(fText, groupLabelRect.Location);
                    dc.Pop();

                    if (labelFormat == MajorLabelDayFormat)
                        currentDate = currentDate.AddDays(1);
                    else if (labelFormat == MajorLabelMonthFormat)
                    {
                        currentDate = currentDate.AddMonths(1);
                        // Later month groups use the full length of each month, so 28 to 31 day
                        // months get different widths.
                        groupSize = Math.Min(renderSize.Width, currentDate.AddMonths(1).Subtract(currentDate).TotalMinutes / periodDuration * periodWidth);
                    }
                    position += groupSize;
                }

                // Slot lines and labels below are confined to the lower half, and
                // renderSize.Height now stands for that row's height.
                currentY = renderSize.Height / 2;
                // Recalculate size as it will be made smaller
                renderSize.Height *= 0.5;
            }

            // Draw Period rulers below
            for (int i = 1; i <= numPeriods; i++)
            {
                left = offset;
                dc.DrawLine(rulerPen, new Point(left, currentY), new Point(left, bottom));

                // Draw label horizontal centered
                FormattedText fText = new FormattedText(this.GetSlotTimeLabel(i - 1, false), CultureInfo.CurrentCulture,
                            FlowDirection.LeftToRight, new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, foregroundBrush);
                // The label sits in the slot left of the line just drawn and is centred only when
                // it is narrower than the slot. Wider labels start at the slot's left edge and are
                // clipped to it.
                Rect rect = new Rect(left - periodWidth + (periodWidth > fText.Width ? (periodWidth - fText.Width) / 2 : 0), currentY + (renderSize.Height - fText.Height) / 2, periodWidth, renderSize.Height);
                dc.PushClip(new RectangleGeometry(rect));
                dc.DrawText(fText, rect.Location);
                dc.Pop();

                offset += periodWidth;
            }

            // Removes the guideline set pushed before the lines were drawn; every PushClip in the
            // loops above is matched by its own Pop.
            dc.Pop();
        }

        /// <summary>
        /// Returns the time label for the slot index.
        /// </summary>
        /// <param name="slotIndex">Slot index to to return time label for</param>
        /// <param name="condensedDisplay">Set to true if time is shown with short pattern (hours only, for example)</param>
        /// <returns>Text label for the specified slot</returns>
        private string GetSlotTimeLabel(int slotIndex, bool condensedDisplay)
        {
            CultureInfo culture = ScheduleSettings.GetActiveCulture();
            // Slot times are whole multiples of the duration from the view start, matching the
            // slot lines drawn in OnRender.
            DateTime time = ViewStartDate.AddMinutes(slotIndex * PeriodDurationMinutes);

            if (PeriodDurationMinutes < 1440)
            {
                // Less than day - show time information
                if (condensedDisplay)
                    return time.Hour.ToString();

                return time.ToString(SlotLabelShortTimeFormat ?? culture.DateTimeFormat.ShortTimePattern, culture);
            }
            // For exactly one-day periods under a group row, only the day number is shown, because
            // the group row already names the month. The leading '%' makes "d" read as a custom
            // day specifier rather than the standard short-date format.
            if (PeriodDurationMinutes == 1440 && DisplayMajorLabels)
            {
                return time.ToString("%d");
            }

            if (condensedDisplay)
                return time.Day.ToString();

            // Day or more - show date information
            return time.ToString(SlotLabelShortDateFormat ?? culture.DateTimeFormat.ShortDatePattern, culture);
        }

        /// <summary>
        /// Gets the DateTime at coordinates defined relative to ruler element.
        /// </summary>
        /// <param name="clientPoint">Coordinate point</param>
        /// <returns>Date time or DateTime.MinValue if coordinates are out of ruler element space</returns>
        public DateTime GetDateAt(Point clientPoint)
        {
            Rect bounds = new Rect(this.RenderSize);
            // Points outside the rendered area give DateTime.MinValue rather than a time
            // extrapolated past the view.
            if (!bounds.Contains(clientPoint))
                return DateTime.MinValue;

            // Inverse of the rendering mapping; with 30-minute, 22px periods, x = 33 gives the
            // start + 45 minutes. Y is checked only for being inside the bounds.
            return ViewStartDate.AddMinutes(clientPoint.X / PeriodWidth * PeriodDurationMinutes);
        }
    }
}
