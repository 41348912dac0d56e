/*
 * Builds a standalone copy of a TextBlock. Text, font settings, margin, padding and hit-testing
 * are copied, the brushes are rebuilt, and the Canvas position is carried over so the copy lands
 * where the original sits.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dorvolor.DataTypes.ExtensionMethods
{
    public static class TextBlockExtensionMethods
    {
        public static TextBlock Clone(this TextBlock textblock)
        {
            var newText = new TextBlock()
            {
                Text = textblock.Text,
                FontSize = textblock.FontSize,
                FontFamily = textblock.FontFamily,
                FontWeight = textblock.FontWeight,
                FontStyle = textblock.FontStyle,
                Margin = new Thickness(textblock.Margin.Left, textblock.Margin.Top, textblock.Margin.Right, textblock.Margin.Bottom),
                Padding = new Thickness(textblock.Padding.Left, textblock.Padding.Top, textblock.Padding.Right, textblock.Padding.Bottom),
                IsHitTestVisible = textblock.IsHitTestVisible,
            };
            // A solid foreground is rebuilt with the same color so the two blocks never share a
            // brush. Any other foreground, including none, falls back to black, while the
            // background falls back to null.
            if (textblock.Foreground is SolidColorBrush)
            {
                newText.Foreground = new SolidColorBrush((textblock.Foreground as SolidColorBrush).Color);
            }
            else
            {
                newText.Foreground = new SolidColorBrush(Colors.Black);
            }
            if (textblock.Background is SolidColorBrush)
            {
                newText.Background = new SolidColorBrush((textblock.Background as SolidColorBrush).Color);
            }
            else
            {
                newText.Background = null;
            }
            // When the original never set a position, GetValue returns the property default, and
            // that value is then set locally on the copy.
            newText.SetValue(Canvas.LeftProperty, textblock.GetValue(Canvas.LeftProperty));
            newText.SetValue(Canvas.TopProperty, textblock.GetValue(Canvas.TopProperty));
            return newText;
        }
    }
}
