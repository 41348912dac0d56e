/*
 * Draws a red Label over an adorned FrameworkElement, sized to that element's actual width and
 * height. The constructor adds the label as both a visual and a logical child, and the overrides
 * expose the one-item list to layout and to the tree. When the element is not a FrameworkElement,
 * the list stays empty, so nothing is drawn and layout falls back to the base Adorner.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Dorvolor.Client.Controls.ClientControls.Helpers
{
    public class ShadeAdorner : Adorner
    {
        // used to keep track of the controls we are adorning
        private readonly System.Collections.Generic.List<FrameworkElement> _visuals;
        private readonly FrameworkElement _adornedElement;

        public ShadeAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            _visuals = new System.Collections.Generic.List<FrameworkElement>();

            if (!(adornedElement is FrameworkElement)) return;

            var label = new Label() { Background = Brushes.Red };
            _visuals.Add(label);
            AddVisualChild(label);
            AddLogicalChild(label);

            _adornedElement = adornedElement as FrameworkElement;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (_visuals.Count == 0 || _adornedElement == null) return base.ArrangeOverride(finalSize);

            _visuals[0].Arrange(new Rect(finalSize));

            return finalSize;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (_visuals.Count == 0 || _adornedElement == null) return base.MeasureOverride(constraint);

            // Uses the element's last rendered ActualWidth and ActualHeight rather than the
            // incoming constraint, so before the first layout pass both are 0.
            var results = new Size(_adornedElement.ActualWidth, _adornedElement.ActualHeight);

            _visuals[0].Measure(results);

            return results;
        }



        protected override int VisualChildrenCount
        {
            get { return _visuals.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            // The index must be below VisualChildrenCount, so only 0 is valid, and only when the
            // label was added.
            return _visuals[index];
        }

        protected override IEnumerator LogicalChildren
        {
            get { return _visuals.GetEnumerator(); }
        }
    }
}
