using Dorvolor.DataTypes.Converters;
using System;
using System.Globalization;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;

namespace ImagingLibrary
{
    /// <summary>
    /// Provides a label with border for ease of visibility.
    /// </summary>
    public partial class AnnotationLabel : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationLabel"/> class.
        /// </summary>
        public AnnotationLabel()
        {
            Id = Guid.NewGuid();
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationLabel"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="size">The size.</param>
        /// <param name="color">The color.</param>
        public AnnotationLabel(string text, int size, Color color)
            : this()
        {
            Text = text;
            Size = size;
            Color = color;

            // Font size and corner radius scale with size. For example, size 40 gives a font of 12
            // and a radius of 6.
            label.FontSize = 0.3 * size;
            label.Text = text;
            ColorToInverseForegroundBrushConverter converter = new ColorToInverseForegroundBrushConverter();
            // The text colour comes from the background colour through the converter, so it stays
            // readable on any label colour.
            label.Foreground = converter.Convert(color, null, null, CultureInfo.CurrentCulture) as Brush;
            border.Background = new SolidColorBrush(color);
            border.CornerRadius = new CornerRadius(0.15 * size);
        }

        /// <summary>
        /// Occurs when the <see cref="AnnotationLabel"/> has been moved.
        /// </summary>
        public event RoutedEventHandler Moved
        {
            add { AddHandler(MovedEvent, value); }
            remove { RemoveHandler(MovedEvent, value); }
        }

        /// <summary>
        /// Defines the <see cref="AnnotationLabel.Moved"/> routed event.
        /// </summary>
        public static readonly RoutedEvent MovedEvent = EventManager.RegisterRoutedEvent("Moved", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AnnotationLabel));

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Gets or sets the size of the text.
        /// </summary>
        public int Size { get; set; }
        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Gets the id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public AnnotationLabel Clone()
        {
            AnnotationLabel clonedLabel = new AnnotationLabel(this.Text, this.Size, this.Color);
            // Keeps the same Id rather than the fresh one assigned by the constructor.
            clonedLabel.Id = new Guid(this.Id.ToString());

            // The position is copied from the attached Canvas properties. It may be unset (NaN) if
            // the source label was never placed.
            clonedLabel.SetValue(Canvas.LeftProperty, this.GetValue(Canvas.LeftProperty));
            clonedLabel.SetValue(Canvas.TopProperty, this.GetValue(Canvas.TopProperty));

            return clonedLabel;
        }

        private bool _isDragging;
        private Point _dragOffset;

        private void annotationLabel_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                _isDragging = true;
                Mouse.Capture(this);
                // Records where inside the label the press happened, so the label keeps that
                // offset under the cursor while dragging.
                this._dragOffset = e.GetPosition(this);
                // Preview is used and marked handled so that the parent canvas does not also begin
                // its own drawing or selection on this press.
                e.Handled = true;
            }
        }

        private void annotationLabel_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isDragging)
            {
                // Positions are taken relative to the parent panel, and the result is written to
                // Canvas.Left and Canvas.Top. This only moves the label when that parent is a
                // Canvas.
                Point currentPosition = e.GetPosition(this.Parent as Panel);
                this.SetValue(Canvas.LeftProperty, currentPosition.X - _dragOffset.X);
                this.SetValue(Canvas.TopProperty, currentPosition.Y - _dragOffset.Y);
                e.Handled = true;
            }
        }

        private void annotationLabel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_isDragging)
            {
                _isDragging = false;
                Mouse.Capture(null);
                // Moved is raised only once, when the drag ends, not on every mouse move.
                RaiseEvent(new RoutedEventArgs(MovedEvent));
                e.Handled = true;
            }
        }
    }
}
