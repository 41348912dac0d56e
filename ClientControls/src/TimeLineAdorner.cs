using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Draws a TimeLinePanel's base bar and the stems from the bar to its children, and, while
    /// ShowTimeLineTextBar is set, a TextBlock under the bar at each new month (MonthMarkerStyle) or
    /// new year (YearMarkerStyle) between the panel's MinDate and MaxDate.
    /// </summary>
    public class TimeLineAdorner : Adorner
    {
        private readonly TimeLinePanel _panel;
        private readonly VisualCollection _labels;

        public TimeLineAdorner(TimeLinePanel panel)
            : base(panel)
        {
            _panel = panel;
            _labels = new VisualCollection(this);
            IsHitTestVisible = false;
        }

        protected override int VisualChildrenCount
        {
            get { return _labels.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _labels[index];
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _labels.Clear();
            double totalDays = (_panel.MaxDate - _panel.MinDate).Days;
            if (_panel.ShowTimeLineTextBar && totalDays > 0)
            {
                double y = _panel.BaseTimeLinePosition + _panel.BaseTimeLineHeight;
                for (DateTime month = new DateTime(_panel.MinDate.Year, _panel.MinDate.Month, 1).AddMonths(1); month <= _panel.MaxDate; month = month.AddMonths(1))
                {
                    bool isNewYear = month.Month == 1;
                    var label = new TextBlock { Text = isNewYear ? month.Year.ToString() : month.ToString("MMM"), Style = isNewYear ? _panel.YearMarkerStyle : _panel.MonthMarkerStyle };
                    _labels.Add(label);
                    label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    label.Arrange(new Rect(new Point(_panel.ActualWidth * (month - _panel.MinDate).Days / totalDays, y), label.DesiredSize));
                }
            }

            return finalSize;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(_panel.TimeLineMarkerBrush, null, new Rect(0, _panel.BaseTimeLinePosition, _panel.ActualWidth, _panel.BaseTimeLineHeight));
            foreach (Rect marker in _panel.TimeLineMarkers)
            {
                drawingContext.DrawRectangle(_panel.TimeLineMarkerBrush, null, marker);
            }
        }
    }
}
