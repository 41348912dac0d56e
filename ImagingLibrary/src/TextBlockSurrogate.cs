using Dorvolor.DataTypes.Helpers;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ImagingLibrary
{
    /// <summary>
    /// TextBlock Surrogate for serialization.
    /// </summary>
    public class TextBlockSurrogate : IUISurrogate
    {
        /// <summary>
        /// Gets or sets the canvas left.
        /// </summary>
        public double CanvasLeft { get; set; }
        /// <summary>
        /// Gets or sets the canvas top.
        /// </summary>
        public double CanvasTop { get; set; }
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        public double FontSize { get; set; }
        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        public string FontFamily { get; set; }
        /// <summary>
        /// Gets or sets the font weight.
        /// </summary>
        public FontWeight FontWeight { get; set; }
        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        public FontStyle FontStyle { get; set; }
        /// <summary>
        /// Gets or sets the margin.
        /// </summary>
        public Thickness Margin { get; set; }
        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        public Thickness Padding { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is hit test visible.
        /// </summary>
        public bool IsHitTestVisible { get; set; }
        /// <summary>
        /// Gets or sets the foreground.
        /// </summary>
        public Color Foreground { get; set; }
        /// <summary>
        /// Gets or sets the background.
        /// </summary>
        public Color Background { get; set; }

         /// <summary>
        /// Initializes a new instance of the <see cref="TextBlockSurrogate"/> class.
        /// </summary>
        public TextBlockSurrogate()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBlockSurrogate"/> class.
        /// </summary>
        /// <param name="textBlock">The text block.</param>
        public TextBlockSurrogate(TextBlock textBlock)
        {
            // Unset Canvas.Left and Canvas.Top read as NaN, and that NaN is saved as the position.
            this.CanvasLeft = (double)textBlock.GetValue(Canvas.LeftProperty);
            this.CanvasTop = (double)textBlock.GetValue(Canvas.TopProperty);
            this.Text = textBlock.Text;
            this.FontSize = textBlock.FontSize;
            // Only the first family name is kept. Fallback families in a list such as "Arial,
            // Segoe UI" are lost.
            if (textBlock.FontFamily != null && textBlock.FontFamily.FamilyNames.Count > 0)
                this.FontFamily = textBlock.FontFamily.FamilyNames.First().Value;
            this.FontWeight = textBlock.FontWeight;
            this.FontStyle = textBlock.FontStyle;
            this.Margin = textBlock.Margin;
            this.Padding = textBlock.Padding;
            this.IsHitTestVisible = textBlock.IsHitTestVisible;
            // Brushes that are not solid colours fall back to black text and a transparent
            // background.
            if (textBlock.Foreground is SolidColorBrush)
                this.Foreground = (textBlock.Foreground as SolidColorBrush).Color;
            else
                this.Foreground = Colors.Black;
            if (textBlock.Background is SolidColorBrush)
                this.Background = (textBlock.Background as SolidColorBrush).Color;
            else
                this.Background = Colors.Transparent;
        }

        /// <summary>
        /// Converts the TextBlock Surrogate to UIElement.
        /// </summary>
        /// <returns>The UIElement.</returns>
        public UIElement ToUIElement()
        {
            // The background is always restored as a brush, transparent if there was none before,
            // not as null.
            TextBlock textBlock = new TextBlock()
            {
                Text = this.Text,
                FontSize = this.FontSize,
                FontWeight = this.FontWeight,
                FontStyle = this.FontStyle,
                Margin = this.Margin,
                Padding = this.Padding,
                IsHitTestVisible = this.IsHitTestVisible,
                Foreground = new SolidColorBrush(this.Foreground),
                Background = new SolidColorBrush(this.Background)
            };
            textBlock.SetValue(Canvas.LeftProperty, this.CanvasLeft);
            textBlock.SetValue(Canvas.TopProperty, this.CanvasTop);
            // With no saved family name, the TextBlock keeps its default or inherited font.
            if (FontFamily != null && FontFamily != "")
                textBlock.FontFamily = new FontFamily(this.FontFamily);
            return textBlock;
        }
    }
}
