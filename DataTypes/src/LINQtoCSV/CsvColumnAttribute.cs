using System;

namespace Dorvolor.DataTypes.LINQtoCSV
{
    /// <summary>
    /// Places a property in a CSV row: its zero-based field index and, for output, a format string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CsvColumnAttribute : Attribute
    {
        public int FieldIndex { get; set; }

        public string OutputFormat { get; set; }
    }
}
