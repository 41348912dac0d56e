using System.Text;

namespace Dorvolor.DataTypes.ExtensionMethods {
    /// <summary>
    /// Provides a set of static methods for extending the StringBuilder class.
    /// </summary>
    public static class StringBuilderExtensionMethods {
        /// <summary>
        /// Ensures that the end of a string builder instance is one link constructio of a comma separated value file.
        /// </summary>
        /// <param name="stringBuilder">The StringBuilder instance being worked with.</param>
        /// <remarks>
        /// 	<para>Added: 05-06-2012</para>
        /// </remarks>
        public static void AddCsvLineTermination(this StringBuilder stringBuilder) {
            // Exactly one trailing comma is removed before the line break, so the last field
            // carries no separator. An empty builder still gets a newline.
            if (stringBuilder.Length > 0 && stringBuilder[stringBuilder.Length - 1] == ',') {
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            }
            stringBuilder.AppendLine();
        }
    }
}
