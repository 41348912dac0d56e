namespace Dorvolor.DataTypes.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows;

    /// <summary>
    /// This value converter wraps a TextBlock around a string and highlights this text from string with 
    /// hyperlink if such a string contains a link
    /// </summary>
    public class StringToTextBlockWithLinksConverter : IValueConverter
    {

        #region IValueConverter Members

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>A text block showing the value, as a hyperlink when it is an absolute URI.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A new TextBlock is built on every call, so the result is never shared between
            // bindings and can be placed in the visual tree directly.
            TextBlock link = new TextBlock
            {
                TextTrimming = TextTrimming.CharacterEllipsis
            };

            // Null becomes an empty string so the URI check below has something to test; an empty
            // string never parses as an absolute URI.
            string input = value == null ? string.Empty : value.ToString();
            Uri uriResult;
            if (Uri.TryCreate(input, UriKind.Absolute, out uriResult))
            {
                link.Inlines.Clear();
                // The run shows the input exactly as typed, while NavigateUri holds the parsed
                // form.
                link.Inlines.Add(new Hyperlink(new Run(input))
                {
                    NavigateUri = uriResult
                });
            }
            else
            {

                // A null value leaves the TextBlock empty rather than setting Text.
                if (value != null)
                {
                    link.Text = input;
                }


            }


            return link;
        }

        /// <summary>
        /// ConvertBack is not supported
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <exception cref="System.NotSupportedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The TextBlock is display only, so it cannot be turned back into the source value.
            throw new NotSupportedException();
        }

        #endregion
    }
}
