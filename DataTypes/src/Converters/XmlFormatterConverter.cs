namespace Dorvolor.DataTypes.Converters
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows.Data;
    using System.Xml;

    /// <summary>
    /// Xml Converter intended for formatting xml in text box
    /// </summary>
    public class XmlFormatterConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The formatted xml, or the value as is when it is not valid xml.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Format the xml string
            var text = value == null ? null : value.ToString();
            // Any failure in parsing or writing falls back to the unformatted value, so invalid
            // xml still shows as typed.
            try
            {
                // Load the string into an XMl document
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                doc.XmlResolver = null;
                doc.LoadXml(text);

                // Now get it back as the string in a formatted way
                using (MemoryStream mStream = new MemoryStream(text.Length))
                using (XmlTextWriter writer = new XmlTextWriter(mStream, System.Text.Encoding.Unicode))
                using (StreamReader sReader = new StreamReader(mStream))
                {
                    // Indented output puts each element on its own line for the text box.
                    writer.Formatting = Formatting.Indented;
                    doc.WriteTo(writer);
                    // The writer has to be flushed before rewinding, or the reader would miss
                    // buffered output.
                    writer.Flush();
                    mStream.Flush();
                    // Reading starts at the beginning of the stream; after writing, the position
                    // is at the end.
                    mStream.Position = 0;

                    // The stream was written as UTF-16, and StreamReader detects that from the
                    // byte order mark.
                    return sReader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                // If there is error in Xml return string as is
                return value;
            }
        }

        /// <summary>
        /// ConvertBack is not supported
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The value as is.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Edited text is passed back unchanged, so indentation added by Convert is kept in the
            // bound value.
            return value;
        }
        #endregion
    }
}
