/*
 * Shared constants and static helpers for the application's data folder, an embedded placeholder
 * image, report data and property copying. MigrateApplicationDataDirectory moves the application's
 * folder from Documents to the ApplicationData location given by ApplicationDataPath, rewrites one
 * path in a copied XML config, then deletes the old folder. Both ProcessReportData overloads end
 * in FixDateColumns, which fills typed date columns from companion text columns. The string
 * overload round-trips XML through a DataSet so callers can work on serialized report data.
 */
namespace Dorvolor.DataTypes
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Dorvolor.DataTypes;
    using Dorvolor.DataTypes.Enumerations;
    using Microsoft.VisualBasic.Devices;

    public class Globals
    {
        #region Properties

        /// <summary>
        /// Marks a text column whose values are parsed into the column named without the suffix,
        /// e.g. "Due_string" fills "Due".
        /// </summary>
        public const string ReportDateColumnAppendString = "_string";
        public const string EmptyDataSetString = "<NewDataSet />";
        public static string ApplicationDataPath
        {
            // Built fresh on each access under the roaming ApplicationData folder, so
            // MigrateApplicationDataDirectory compares against the same location it copies into.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Selvinor Edge"); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the image through a WPF pack URI, so it needs the DataTypes assembly's resource
        /// and a WPF application context, and sizes the array from the stream length.
        /// </summary>
        public static byte[] GetNoImageBitmap()
        {
            byte[] result;
            var uri = new Uri("pack://application:,,,/DataTypes;component/Resources/NoImage.jpg");

            var stream = System.Windows.Application.GetResourceStream(uri);
            result = new byte[stream.Stream.Length];
            stream.Stream.Read(result, 0, (int)stream.Stream.Length);
            return result;
        }

        public static void IntegrationAccessed(EdgeIntegration edgeIntegration)
        {
        }

        [Obsolete("This is just needed to move the Selvinor Edge folder from My Documents to App Data, done on 3/10/12 Ver 390.  Remove this method after that version become obsolete")]
        public static void MigrateApplicationDataDirectory()
        {
            try
            {
                var appDataDir = ApplicationDataPath;
                // Gives the same "Selvinor Edge" folder under Documents by swapping the
                // ApplicationData root for the Personal folder.
                var appDataDocsDir = ApplicationDataPath.Replace(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                                                 Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                // Returns when there is nothing to move or the new folder already exists, so once
                // the folder has been migrated, later calls do nothing.
                if ((!System.IO.Directory.Exists(appDataDocsDir)) || (System.IO.Directory.Exists(appDataDir)))
                    return;

                //Copy contents from My Documents -> Application Data
                var computer = new Computer();
                // The false argument means existing files at the destination are not overwritten.
                computer.FileSystem.CopyDirectory(appDataDocsDir, appDataDir, false);

                // Points at the copied config under the new folder, so the rewrite below edits
                // that copy.
                var smartConfigFilePath = Path.Combine(ApplicationDataPath, "MelsaFen", "MelsaFen.xml");
                if ((File.Exists(smartConfigFilePath)) && (System.IO.Directory.Exists(appDataDocsDir)))
                {
                    //Update MelsaFen configuration location paths
                    try
                    {
                        var melsaFenDoc = new System.Xml.XmlDocument();
                        melsaFenDoc.LoadXml(System.IO.File.ReadAllText(smartConfigFilePath));

                        //CustomAnalysisPath
                        var analysisPathNode = melsaFenDoc.SelectSingleNode("MelsaFen/CustomAnalysisPath");
                        if (analysisPathNode != null)
                        {
                            // Swaps the old Documents prefix for the new path inside
                            // CustomAnalysisPath; the file is rewritten only when that node
                            // exists, and any XML or IO error leaves it unchanged.
                            analysisPathNode.InnerText = analysisPathNode.InnerText.Replace(appDataDocsDir, appDataDir);
                            File.WriteAllText(smartConfigFilePath, melsaFenDoc.OuterXml);
                        }
                    }
                    catch {} // Don't do anything if there is a problem
                }

                System.Threading.Thread.Sleep(500);
                // Deletes recursively, so the old folder is removed with all its contents; any
                // failure here is swallowed by the outer catch.
                System.IO.Directory.Delete(appDataDocsDir, true); // Remove the Selvinor Edge folder from My Documents as we are now using the Application Data folder
            }
            catch (Exception) { }
        }

        public static void ProcessReportData(DataSet dataset)
        {
            FixDateColumns(dataset);
        }

        public static string ProcessReportData(string xml)
        {
            // Null, empty or whitespace input comes back unchanged rather than being parsed.
            if (string.IsNullOrWhiteSpace(xml)) return xml;
            
            using (var dataset = new DataSet())
            {
                using (var sr = new StringReader(xml))
                    dataset.ReadXml(sr);

                ProcessReportData(dataset);

                using (var sw = new StringWriter())
                {
                    // Writing the schema inline keeps the column types, so date columns reload as
                    // dates rather than text.
                    dataset.WriteXml(sw, XmlWriteMode.WriteSchema);
                    return sw.ToString();
                }
            }
        }

        /// <summary>
        /// Uses reflection over typeof(T), not the runtime type, so only public properties declared
        /// on T that have a setter are copied. A null clone is returned at once, and an exception
        /// stops the copy midway while still returning the partly filled clone.
        /// </summary>
        public static T PropertyClone<T>(T source, T clone)
        {
            if (clone == null)
                return clone;

            try
            {
                var props = typeof(T).GetProperties();
                foreach (var pi in props)
                {
                    if (pi.CanWrite)
                        pi.SetValue(clone, pi.GetValue(source, null), null);
                }
            }
            catch (Exception){}
            return clone;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Finds columns that end in _string and parses their text as dates
        /// into the matching column without that suffix.
        /// </summary>
        private static void FixDateColumns(DataSet dataset)
        {
            // A null DataSet or one with no tables is left alone.
            if (dataset == null || dataset.Tables.Count == 0) return;

            foreach (DataTable table in dataset.Tables)
            {
                var columns = table.Columns.OfType<DataColumn>().Where(col => col.ColumnName.EndsWith(ReportDateColumnAppendString));
                foreach (var dateStringColumn in columns)
                {
                    var dateColumn = table.Columns.OfType<DataColumn>().FirstOrDefault(col => col.ColumnName == dateStringColumn.ColumnName.Replace(ReportDateColumnAppendString, ""));
                    if (dateColumn != null)
                    {
                        CultureInfo en = new CultureInfo("en-US");
                        foreach (DataRow row in table.Rows)
                        {
                            var val = row[dateStringColumn];
                            // Values that are not non-blank strings, such as DBNull, are skipped
                            // and keep the date column's existing value.
                            if (!string.IsNullOrWhiteSpace(val as string))
                            {
                                // Parsed with en-US rules, so "3/4/2012" becomes March 4; an
                                // unparseable value throws and ends the whole call.
                                row[dateColumn] = DateTime.SpecifyKind(DateTime.Parse(row[dateStringColumn].ToString(), en), DateTimeKind.Unspecified);
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
