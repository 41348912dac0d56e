using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Dorvolor.DataTypes.Helpers.DragDropManager
{
    /// <summary>
    /// Draws the insertion line before (first half) or after the target element: along its top or
    /// bottom edge for a horizontal separator, its left or right edge otherwise, inset by the
    /// margin. It adds itself to the layer and Detach removes it.
    /// </summary>
    public class InsertionAdorner : Adorner
    {
        private readonly bool _isSeparatorHorizontal;
        private readonly AdornerLayer _adornerLayer;
        private readonly Thickness _margin;
        private readonly Pen _pen;
        private bool _isInFirstHalf;

        public InsertionAdorner(bool isSeparatorHorizontal, bool isInFirstHalf, UIElement adornedElement, AdornerLayer adornerLayer, Thickness margin)
            : base(adornedElement)
        {
            _isSeparatorHorizontal = isSeparatorHorizontal;
            _isInFirstHalf = isInFirstHalf;
            _adornerLayer = adornerLayer;
            _margin = margin;
            _pen = new Pen(SystemColors.HighlightBrush, 2);
            _pen.Freeze();
            IsHitTestVisible = false;

            if (_adornerLayer != null)
            {
                _adornerLayer.Add(this);
            }
        }

        public bool IsInFirstHalf
        {
            get { return _isInFirstHalf; }
            set
            {
                if (_isInFirstHalf == value) return;
                _isInFirstHalf = value;
                InvalidateVisual();
            }
        }

        public void Detach()
        {
            if (_adornerLayer != null)
            {
                _adornerLayer.Remove(this);
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var size = AdornedElement.RenderSize;
            Point start;
            Point end;

            if (_isSeparatorHorizontal)
            {
                double y = _isInFirstHalf ? _margin.Top : size.Height - _margin.Bottom;
                start = new Point(_margin.Left, y);
                end = new Point(size.Width - _margin.Right, y);
            }
            else
            {
                double x = _isInFirstHalf ? _margin.Left : size.Width - _margin.Right;
                start = new Point(x, _margin.Top);
                end = new Point(x, size.Height - _margin.Bottom);
            }

            drawingContext.DrawLine(_pen, start, end);
        }
    }
}
