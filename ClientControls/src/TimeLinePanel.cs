/*
 * Lays out child elements along a horizontal date axis. Each child's attached TimeLineDate is
 * mapped linearly between the earliest and latest child days to an x position. Children that would
 * collide are stacked alternately above and below a shared baseline. MeasureOverride and
 * ArrangeOverride run the same stacking pass: the first reports the height it needs, and the
 * second places children, records the baseline as BaseTimeLinePosition and fills TimeLineMarkers
 * with one connector rectangle per child. A TimeLineAdorner built with a reference to this panel
 * is recreated when the panel is initialized and on every visibility change.
 */
namespace Dorvolor.Client.Controls.ClientControls {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Documents;
    using System.ComponentModel;

    public partial class TimeLinePanel : Panel
    {
        /// <summary>
        /// The adorner this panel last added to its adorner layer; it stays null until ResetAdorner
        /// finds a layer.
        /// </summary>
        TimeLineAdorner _adorner;

        public TimeLinePanel() : base() {
            // Each instance gets its own list because the registered default is null.
            // ArrangeOverride clears and refills this same list in place rather than setting a new
            // one.
            SetTimeLineMarkers(new List<Rect>());
            // The adorner layer may not be reachable yet at initialization. In that case
            // ResetAdorner does nothing, and the visibility handlers below try again later.
            Initialized += TimeLinePanel_Initialized;

            // Catch Visibility property changes
            DependencyPropertyDescriptor.FromProperty(VisibilityProperty, typeof(TimeLinePanel)).AddValueChanged(this, TimeLinePanel_VisibilityChanged);
            // IsVisible also changes with ancestors' visibility, not only with this panel's own
            // Visibility, so both properties are watched.
            DependencyPropertyDescriptor.FromProperty(IsVisibleProperty, typeof(TimeLinePanel)).AddValueChanged(this, TimeLinePanel_VisibilityChanged);
        }

        /// <summary>
        /// Detaches the two value-changed handlers. While they are registered,
        /// DependencyPropertyDescriptor holds a reference to this panel, so the panel stays
        /// reachable until this method runs.
        /// </summary>
        public void Cleanup() {
            DependencyPropertyDescriptor.FromProperty(VisibilityProperty, typeof(TimeLinePanel)).RemoveValueChanged(this, TimeLinePanel_VisibilityChanged);
            DependencyPropertyDescriptor.FromProperty(IsVisibleProperty, typeof(TimeLinePanel)).RemoveValueChanged(this, TimeLinePanel_VisibilityChanged);
        }

        void TimeLinePanel_Initialized(object sender, EventArgs e) {
            ResetAdorner();
        }

        /// <summary>
        /// Removes the current adorner before adding a fresh one, so the layer holds one adorner
        /// for this panel. When no adorner layer is found, the method returns early and _adorner is
        /// left as it was.
        /// </summary>
        void ResetAdorner() {
            AdornerLayer aLayer = AdornerLayer.GetAdornerLayer(this);
            if (aLayer == null) return;

            // Remove the old adorner from the layer
            if (_adorner != null) {
                aLayer.Remove(_adorner);
            }

            _adorner = new TimeLineAdorner(this);
            aLayer.Add(_adorner);
        }

        void TimeLinePanel_VisibilityChanged(object sender, EventArgs args) {
            ResetAdorner();
        }


        /// <summary>
        /// Rebuilds TimeLineMarkers from scratch on every arrange pass. With no children it returns
        /// early, which also keeps Min and Max below from throwing on an empty sequence; MinDate,
        /// MaxDate and BaseTimeLinePosition then keep their previous values.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize) {
            TimeLineMarkers.Clear();

            // Find all of the year buckets for our child elements
            if (InternalChildren.Count == 0) return finalSize;
            // Children are bucketed by calendar day and ordered by date. The query is deferred, so
            // the Min call, the Max call and the foreach each run the grouping again.
            var groups =
                from child in InternalChildren.Cast<UIElement>()
                group child by GetTimeLineDate(child).Date into g
                orderby g.Key
                select g;

            // Arrange everything
            DateTime minDate = groups.Min(group => group.Key).Date;
            DateTime maxDate = groups.Max(group => group.Key).Date;

            SetMinDate(minDate);
            SetMaxDate(maxDate);

            Dictionary<UIElement, Rect> arrangedRects = new Dictionary<UIElement, Rect>();
            // The baseline is first laid out at y = 0. Top children get negative y, and the whole
            // layout is shifted down once the tallest top stack is known.
            int upperMargin = 0;

            // startingTopMargin is the right edge, plus margin, of the current column's first
            // child; starting it at -1 makes the first child open a column. topCount and
            // bottomCount are how far the next child sits above or below the baseline, starting
            // one default marker height away.
            double startingTopMargin = -1, topCount = TimeLineMarkerDefaultHeight, bottomCount = TimeLineMarkerDefaultHeight;
            double maxTopMarginHeight = 0, maxBottomMarginHeight = 0;
            foreach (var group in groups) {
                DateTime key = group.Key;
                foreach (var child in group) {
                    bool isTop = true;
                    double x = FindXCoordinate(key, minDate, maxDate, finalSize.Width, child.DesiredSize.Width), y;
                    // A child whose x lies past that edge cannot overlap the column, so it opens a
                    // new column and both stacks reset. Only a column's first child sets the edge,
                    // so later children in that column are compared against its width, not their
                    // own.
                    if (x > startingTopMargin) {
                        startingTopMargin = x + child.DesiredSize.Width + ChildMargin;
                        topCount = bottomCount = TimeLineMarkerDefaultHeight;
                    }

                    // The child goes to whichever side is shorter, with top winning a tie, so the
                    // stacks alternate. Example with default height 20 and margin 2: a 30-high
                    // child goes on top at y = -50 and topCount becomes 52. A 40-high child on the
                    // same day then goes below at y = 20, and bottomCount becomes 62.
                    isTop = (topCount <= bottomCount);

                    y = isTop ? upperMargin - child.DesiredSize.Height - topCount : upperMargin + bottomCount;

                    if (isTop) {
                        topCount += child.DesiredSize.Height + ChildMargin;
                        if (topCount > maxTopMarginHeight) {
                            maxTopMarginHeight = topCount;
                        }
                    }
                    else {
                        bottomCount += child.DesiredSize.Height + ChildMargin;
                        if (bottomCount > maxBottomMarginHeight) {
                            maxBottomMarginHeight = bottomCount;
                        }
                    }

                    // The rectangle is stored before the baseline shift. Rect is a struct, so the
                    // shift below changes only a copy, and CreateTimeLineMarker applies the same
                    // shift itself.
                    arrangedRects[child] = new Rect(x, y, child.DesiredSize.Width, child.DesiredSize.Height);
                }
            }


            // Arrange children with offset for proper time line
            foreach (UIElement child in arrangedRects.Keys) {
                Panel.SetZIndex(child, 1);

                Rect r = arrangedRects[child];
                // Shifting by the tallest top stack puts the highest child at y = ChildMargin or
                // lower on screen. In the example the top child lands at -50 + 52 = 2 and the
                // bottom child at 20 + 52 = 72.
                r.Y += maxTopMarginHeight;
                child.Arrange(r);
            }
            // The baseline ends at y = maxTopMarginHeight, which is 52 in the example.
            SetBaseTimeLinePosition(maxTopMarginHeight);

            // Create timeLineMarkers based on arranged positions
            foreach (UIElement child in arrangedRects.Keys) {
                // This passes the child's full date, not the day-only key. The whole-day
                // difference in CreateTimeLineMarker gives the same day count for any time on a
                // day at or after minDate.
                CreateTimeLineMarker(arrangedRects[child], finalSize, minDate, maxDate, GetTimeLineDate(child), maxTopMarginHeight);
            }

            return finalSize;
        }

        /// <summary>
        /// Runs the same stacking pass as ArrangeOverride, but against availableSize.Width, to find
        /// the height the panel needs. An edit to one loop must be mirrored in the other, or the
        /// reported height will not match the placement. With an unbounded width there is no span
        /// to map dates onto, so it asks for the sum of child widths and for the tallest child plus
        /// one default marker height plus 10.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize) {


            // With no children, the panel asks only for its MinWidth and MinHeight.
            double maxDesiredWidth = 0, maxDesiredHeight = 0;
            double totalChildWidth = 0;

            // No children, then its easy!
            if (InternalChildren.Count == 0) return new Size(MinWidth, MinHeight);

            // Find Max Width and Height
            foreach (UIElement child in InternalChildren) {
                // Each child is measured against the whole available size, and both layout passes
                // then work from the resulting DesiredSize.
                child.Measure(availableSize);
                if (child.DesiredSize.Width > maxDesiredWidth) {
                    maxDesiredWidth = child.DesiredSize.Width;
                }
                if (child.DesiredSize.Height > maxDesiredHeight) {
                    maxDesiredHeight = child.DesiredSize.Height;
                }

                // Get total width requirement
                totalChildWidth += child.DesiredSize.Width;
            }

            // No arrangement is possible if we don't know how much space they want!
            if (Double.IsInfinity(availableSize.Width)) return new Size((totalChildWidth), (maxDesiredHeight + TimeLineMarkerDefaultHeight + 10));

            // Figure out the total area that children need
            var groups =
                from child in InternalChildren.Cast<UIElement>()
                group child by GetTimeLineDate(child).Date into g
                orderby g.Key
                select g;


            // Determine how long the year bar will be
            DateTime minDate = groups.Min(group => group.Key).Date;
            // Children exist at this point, so Min and Max have at least one group to read.
            DateTime maxDate =  groups.Max(group => group.Key).Date;

            double upperMargin = 0;
            double startingTopMargin = -1, topCount = TimeLineMarkerDefaultHeight, bottomCount = TimeLineMarkerDefaultHeight;
            double maxTopMarginHeight = 0, maxBottomMarginHeight = 0;
            foreach (var group in groups) {
                DateTime key = group.Key;
                foreach (var child in group) {
                    bool isTop = true;
                    double x = FindXCoordinate(key, minDate, maxDate, availableSize.Width, child.DesiredSize.Width), y;
                    if (x > startingTopMargin) {
                        startingTopMargin = x + child.DesiredSize.Width + ChildMargin;
                        topCount = bottomCount = TimeLineMarkerDefaultHeight;
                    }

                    isTop = (topCount <= bottomCount);

                    y = isTop ? upperMargin - child.DesiredSize.Height - topCount : upperMargin + bottomCount;

                    if (isTop) {
                        topCount += child.DesiredSize.Height + ChildMargin;
                        if (topCount > maxTopMarginHeight) {
                            maxTopMarginHeight = topCount;
                        }
                    }
                    else {
                        bottomCount += child.DesiredSize.Height + ChildMargin;
                        if (bottomCount > maxBottomMarginHeight) {
                            maxBottomMarginHeight = bottomCount;
                        }
                    }
                }
            }

            // Height is the tallest top stack plus the tallest bottom stack, which is the span
            // ArrangeOverride fills. In the example that is 52 + 62 = 114: the bottom child ends
            // at 72 + 40 = 112, plus its margin. The full available width is claimed so that dates
            // can be spread across it.
            return new Size {
                Height = maxTopMarginHeight + maxBottomMarginHeight,
                Width = availableSize.Width
            };
        }

        /// <summary>
        /// Builds the vertical connector for one child, running between the baseline at
        /// timeLineOffset and the edge of the child nearest to it. rect arrives unshifted, so it is
        /// first moved by the same offset that ArrangeOverride applied.
        /// </summary>
        void CreateTimeLineMarker(Rect rect, Size finalSize, DateTime minDate, DateTime maxDate, DateTime childDate, double timeLineOffset) {
            rect.Y += timeLineOffset;

            int actualDays = (childDate - minDate).Days;
            int totalDays = (maxDate - minDate).Days;
            // When every child shares one day, 0/0 gives NaN, and the NaN check below sets X to 0
            // before the clamp raises it to ChildMargin.
            double percentage = ((double)actualDays / (double)totalDays);

            // This X is not limited by the child's width. With a width of 1000 and a 20-day span,
            // a child 10 days after minDate gets its marker at 500.
            double X = double.IsNaN(percentage) ? 0 : finalSize.Width * percentage;

            // block it to the max size available
            X = Math.Min(X, finalSize.Width - ChildMargin - TimeLineMarkerWidth); // child margin = tiny guy size
            // Max is applied last, so when the width is less than twice ChildMargin plus
            // TimeLineMarkerWidth, the left bound wins.
            X = Math.Max(X, ChildMargin);

            double y, height;

            // A child below the baseline has rect.Y past the offset, so its marker runs from the
            // baseline down to the child's top. A child above gets a marker from its bottom down
            // to the baseline. In the example, the top child (2 to 32, baseline 52) gets y 32 and
            // height 20, and the bottom child at 72 gets y 52 and height 20.
            y = (timeLineOffset < rect.Y) ? timeLineOffset : (rect.Y + rect.Height);
            height = (timeLineOffset < rect.Y)
                ? (rect.Y - timeLineOffset)
                : (timeLineOffset - (rect.Y + rect.Height));

            // Without overlap, every marker is a stub of the default height touching the baseline,
            // which matches the gap to the nearest child on each side. With overlap, markers for
            // stacked children reach all the way out past the nearer children.
            if (!OverlapTimeLineMarkers) {
                height = TimeLineMarkerDefaultHeight;
                y = (timeLineOffset < rect.Y) ? (timeLineOffset) : (timeLineOffset - TimeLineMarkerDefaultHeight);

            }

            TimeLineMarkers.Add(new Rect(X, y, TimeLineMarkerWidth, height));
        }

        /// <summary>
        /// Maps a day linearly onto the width and returns the child's left edge. Example: with a
        /// width of 1000 and a 20-day span, a child 10 days after minDate gets 500. One on maxDate
        /// gets 1000 and is pulled back to 1000 minus its width minus ChildMargin. A single-day
        /// span gives NaN and places every child at width / 2 before clamping.
        /// </summary>
        double FindXCoordinate(DateTime childDate, DateTime minDate, DateTime maxDate, double totalWidth, double childDesiredWidth) {
            int actualDays = (childDate - minDate).Days;
            int totalDays = (maxDate - minDate).Days;
            double percentage = ((double)actualDays / (double)totalDays);

            double X = double.IsNaN(percentage) ? totalWidth / 2 : totalWidth * percentage;

            // block it to the bounds of the control
            X = Math.Max(X, ChildMargin); // child margin = tiny guy size
            // Min is applied last, so a child wider than the space left after the margins ends up
            // left of ChildMargin, even at a negative x.
            return Math.Min(X, totalWidth - childDesiredWidth - ChildMargin);
        }

        void InvalidateAdorner() {
            if (_adorner != null) {
                _adorner.InvalidateVisual();
                _adorner.InvalidateMeasure();
                _adorner.InvalidateArrange();
            }
        }

        #region Dependency Properties

        // Units: L
        public static readonly DependencyProperty TimeLineMarkerWidthProperty = DependencyProperty.Register("TimeLineMarkerWidth", typeof(double), typeof(TimeLinePanel), new FrameworkPropertyMetadata(2.0));
        /// <summary>
        /// The width of the rectangles that represent the markers on the timeline
        /// </summary>
        public double TimeLineMarkerWidth {
            // Besides setting the marker width, this is subtracted at the right edge when marker X
            // is clamped.
            get { return (double)GetValue(TimeLineMarkerWidthProperty); }
            set { SetValue(TimeLineMarkerWidthProperty, value); }
        }

        public static readonly DependencyProperty YearMarkerStyleProperty = DependencyProperty.Register("YearMarkerStyle", typeof(Style), typeof(TimeLinePanel), new FrameworkPropertyMetadata((object)null, FrameworkPropertyMetadataOptions.None, OnYearMarkerStyleChanged));
        /// <summary>
        /// The style that is applied to the TextBlocks that denote each new year on the year bar
        /// </summary>
        public Style YearMarkerStyle {
            get { return (Style)GetValue(YearMarkerStyleProperty); }
            set { SetValue(YearMarkerStyleProperty, value); }
        }

        static void OnYearMarkerStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((TimeLinePanel)d).OnYearMarkerStyleChanged(e);
        }
        /// <summary>
        /// Called when YearMarkerStyle is changed
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnYearMarkerStyleChanged(DependencyPropertyChangedEventArgs e) {
            // The getter already returns the new value here. A Style with no TargetType is
            // rejected too, because IsAssignableFrom(null) is false; a null style is allowed.
            if ((YearMarkerStyle != null) && (!typeof(TextBlock).IsAssignableFrom(YearMarkerStyle.TargetType))) {
                throw new InvalidOperationException("YearMarkerStyle target type is incorrect.  Expecting a type assignable to a TextBlock");
            }

        }

        public static readonly DependencyProperty MonthMarkerStyleProperty = DependencyProperty.Register("MonthMarkerStyle", typeof(Style), typeof(TimeLinePanel), new FrameworkPropertyMetadata((object)null, FrameworkPropertyMetadataOptions.None, OnMonthMarkerStyleChanged));
        /// <summary>
        /// The style that is applied to the text block that denotes the beginning of a new month
        /// </summary>
        public Style MonthMarkerStyle {
            get { return (Style)GetValue(MonthMarkerStyleProperty); }
            set { SetValue(MonthMarkerStyleProperty, value); }
        }

        static void OnMonthMarkerStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((TimeLinePanel)d).OnMonthMarkerStyleChanged(e);
        }
        /// <summary>
        /// Ensure the monthmarkerstyle is the proper type after being changed.
        /// Needs to be TextBlock instance
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMonthMarkerStyleChanged(DependencyPropertyChangedEventArgs e) {
            // The same rule as the year style: null passes, and any Style whose TargetType is
            // missing or not assignable to TextBlock throws.
            if ((MonthMarkerStyle != null) && (!typeof(TextBlock).IsAssignableFrom(MonthMarkerStyle.TargetType))) {
                throw new InvalidOperationException("MonthMarkerStyle target type is incorrect.  Expecting a type assignable to a TextBlock");
            }
        }

        public static readonly DependencyProperty BaseTimeLineHeightProperty = DependencyProperty.Register("BaseTimeLineHeight", typeof(double), typeof(TimeLinePanel), new FrameworkPropertyMetadata(4.0, FrameworkPropertyMetadataOptions.None));
        /// <summary>
        ///     The height of the timeline base rectangle
        /// </summary>
        public double BaseTimeLineHeight {
            get { return (double)GetValue(BaseTimeLineHeightProperty); }
            set { SetValue(BaseTimeLineHeightProperty, value); }
        }

        /// <summary>
        /// The default is null, so each instance relies on the constructor to assign its list.
        /// ArrangeOverride mutates that list in place, so the property value keeps the same
        /// reference and raises no change notification when the markers are rebuilt.
        /// </summary>
        private static readonly DependencyPropertyKey TimeLineMarkersPropertyKey = DependencyProperty.RegisterReadOnly("TimeLineMarkers", typeof(List<Rect>), typeof(TimeLinePanel), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty TimeLineMarkersProperty = TimeLineMarkersPropertyKey.DependencyProperty;
        /// <summary>
        ///     Collection of rectangles that are used to create the child markers of the timeline
        /// </summary>
        public List<Rect> TimeLineMarkers {
            get { return (List<Rect>)GetValue(TimeLineMarkersProperty); }
        }
        /// <summary>
        ///     ProvidesacceptablelevelofencapsulationforTimeLineMarkers
        /// </summary>
        protected void SetTimeLineMarkers(List<Rect> value) {
            SetValue(TimeLineMarkersPropertyKey, value);
        }

        /// <summary>
        /// Set only by ArrangeOverride, to the baseline y in panel coordinates; it is 0 until the
        /// first arrange with children.
        /// </summary>
        private static readonly DependencyPropertyKey BaseTimeLinePositionPropertyKey = DependencyProperty.RegisterReadOnly("BaseTimeLinePosition", typeof(double), typeof(TimeLinePanel), new FrameworkPropertyMetadata(0.0));
        public static readonly DependencyProperty BaseTimeLinePositionProperty = BaseTimeLinePositionPropertyKey.DependencyProperty;
        /// <summary>
        ///     Y Offset of adorner layout
        /// </summary>
        public double BaseTimeLinePosition {
            get { return (double)GetValue(BaseTimeLinePositionProperty); }
        }
        /// <summary>
        ///     ProvidesacceptablelevelofencapsulationforBaseTimeLinePosition
        /// </summary>
        protected void SetBaseTimeLinePosition(double value) {
            SetValue(BaseTimeLinePositionPropertyKey, value);
        }

        /// <summary>
        /// AffectsArrange makes any change re-run ArrangeOverride, which rebuilds the markers in
        /// the new mode.
        /// </summary>
        public static readonly DependencyProperty OverlapTimeLineMarkersProperty = DependencyProperty.Register("OverlapTimeLineMarkers", typeof(bool), typeof(TimeLinePanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange));
        /// <summary>
        /// If true, markers are layered on top of each other
        /// </summary>
        public bool OverlapTimeLineMarkers {
            get { return (bool)GetValue(OverlapTimeLineMarkersProperty); }
            set { SetValue(OverlapTimeLineMarkersProperty, value); }
        }

        /// <summary>
        /// The default is evaluated once, when the type is first initialized, so undated children
        /// all land on that day. No layout flags are set, so changing a child's date does not by
        /// itself re-run this panel's layout.
        /// </summary>
        public static readonly DependencyProperty TimeLineDateProperty = DependencyProperty.RegisterAttached("TimeLineDate", typeof(DateTime), typeof(TimeLinePanel), new FrameworkPropertyMetadata(DateTime.Now.Date));
        public static DateTime GetTimeLineDate(DependencyObject d) {
            return (DateTime)d.GetValue(TimeLineDateProperty);
        }
        public static void SetTimeLineDate(DependencyObject d, DateTime value) {
            d.SetValue(TimeLineDateProperty, value);
        }

        /// <summary>
        /// Written only by ArrangeOverride, as the earliest child day. It stays DateTime.MinValue
        /// until an arrange with children and is not reset when the children are later removed.
        /// </summary>
        private static readonly DependencyPropertyKey MinDatePropertyKey = DependencyProperty.RegisterReadOnly("MinDate", typeof(DateTime), typeof(TimeLinePanel), new FrameworkPropertyMetadata(DateTime.MinValue));
        public static readonly DependencyProperty MinDateProperty = MinDatePropertyKey.DependencyProperty;
        /// <summary>
        ///     Dependency Property
        /// </summary>
        public DateTime MinDate {
            get { return (DateTime)GetValue(MinDateProperty); }
        }
        /// <summary>
        ///     ProvidesacceptablelevelofencapsulationforMinDate
        /// </summary>
        protected void SetMinDate(DateTime value) {
            SetValue(MinDatePropertyKey, value);
        }

        /// <summary>
        /// Written only by ArrangeOverride, as the latest child day. It stays DateTime.MaxValue
        /// until an arrange with children.
        /// </summary>
        private static readonly DependencyPropertyKey MaxDatePropertyKey = DependencyProperty.RegisterReadOnly("MaxDate", typeof(DateTime), typeof(TimeLinePanel), new FrameworkPropertyMetadata(DateTime.MaxValue));
        public static readonly DependencyProperty MaxDateProperty = MaxDatePropertyKey.DependencyProperty;
        /// <summary>
        ///     Dependency Property
        /// </summary>
        public DateTime MaxDate {
            get { return (DateTime)GetValue(MaxDateProperty); }
        }
        /// <summary>
        ///     ProvidesacceptablelevelofencapsulationforMaxDate
        /// </summary>
        protected void SetMaxDate(DateTime value) {
            SetValue(MaxDatePropertyKey, value);
        }

        // Units: L
        public static readonly DependencyProperty ChildMarginProperty = DependencyProperty.Register("ChildMargin", typeof(double), typeof(TimeLinePanel), new FrameworkPropertyMetadata(2.0, FrameworkPropertyMetadataOptions.None));
        /// <summary>
        /// Buffer zone around all child markers on the timeline
        /// </summary>
        public double ChildMargin {
            // Added below each stacked child and after each column's first child, and used as the
            // left and right inset for child and marker positions. It is registered without layout
            // flags, so changing it does not by itself trigger a new measure or arrange.
            get { return (double)GetValue(ChildMarginProperty); }
            set { SetValue(ChildMarginProperty, value); }
        }


        /// <summary>
        /// Serves as the gap between the baseline and the nearest child on each side, as the stub
        /// marker height when markers do not overlap, and as part of the measure height for
        /// unbounded width. Like ChildMargin, it carries no layout flags.
        /// </summary>
        public static readonly DependencyProperty TimeLineMarkerDefaultHeightProperty = DependencyProperty.Register("TimeLineMarkerDefaultHeight", typeof(double), typeof(TimeLinePanel), new FrameworkPropertyMetadata(20.0));
        public double TimeLineMarkerDefaultHeight {
            get { return (double)GetValue(TimeLineMarkerDefaultHeightProperty); }
            set { SetValue(TimeLineMarkerDefaultHeightProperty, value); }
        }

        public static readonly DependencyProperty TimeLineMarkerBrushProperty = DependencyProperty.Register("TimeLineMarkerBrush", typeof(Brush), typeof(TimeLinePanel), new FrameworkPropertyMetadata((object)(Brushes.Gray)));
        /// <summary>
        /// The markers on the time line this panel creates will be drawn with this brush
        /// </summary>
        public Brush TimeLineMarkerBrush {
            get { return (Brush)GetValue(TimeLineMarkerBrushProperty); }
            set { SetValue(TimeLineMarkerBrushProperty, value); }
        }
        public static readonly DependencyProperty ShowTimeLineTextBarProperty = DependencyProperty.Register("ShowTimeLineTextBar", typeof(bool), typeof(TimeLinePanel), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.None));
        /// <summary>
        /// Show or hide the text displaying dates ("2012, May, etc...")
        /// </summary>
        public bool ShowTimeLineTextBar {
            get { return (bool)GetValue(ShowTimeLineTextBarProperty); }
            set { SetValue(ShowTimeLineTextBarProperty, value); }
        }
        #endregion Dependency Properties
    }
}
