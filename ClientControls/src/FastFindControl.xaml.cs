using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.Server.PresentationLayer;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Searches the server (IFastFind) for records of SearchType and lists those of SelectionType,
    /// each described as FastFindHelper describes it; double-clicking one raises RecordChosen.
    /// </summary>
    public partial class FastFindControl : UserControl
    {
        public FastFindControl()
        {
            InitializeComponent();
        }

        public ReportTableType SearchType { get; set; }

        public ReportTableType SelectionType { get; set; }

        public string SearchText
        {
            get { return txtSearch.Text; }
            set { txtSearch.Text = value; }
        }

        /// <summary>The row of the selected record, or null.</summary>
        public DataRow SelectedRow
        {
            get { return lstResults.SelectedItem == null ? null : ((KeyValuePair<DataRow, string>)lstResults.SelectedItem).Key; }
        }

        public event EventHandler RecordChosen;

        public void Search()
        {
            var settings = Dorvolor.Client.Settings.DorvolorMain.Default;
            List<FastFindParameter> searchFields = SearchType == ReportTableType.Patient
                ? FastFindHelper.GetDefaultPatientSearchFields()
                : FastFindHelper.GetDefaultOutputFields(SearchType, SearchType, false, true);
            List<int> statusFilterIds = settings.IsFastFindStatusFilterEnabled ? settings.FastFindStatusFilterIds : new List<int>();

            string records = CommManager<IFastFind>.Invoke("FastFind", client => client.GetRecords4(SearchText ?? string.Empty, searchFields, SearchType, SelectionType, statusFilterIds, settings.FastFindDelimiter));

            var data = new DataSet();
            if (!string.IsNullOrEmpty(records))
            {
                data.ReadXml(new StringReader(records));
            }

            lstResults.ItemsSource = data.Tables.Count == 0
                ? null
                : data.Tables[0].Rows.Cast<DataRow>()
                    .Select(row => new KeyValuePair<DataRow, string>(row, FastFindHelper.GetFastFindDescription(SelectionType, row)))
                    .ToList();
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void Results_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (SelectedRow != null && RecordChosen != null)
                RecordChosen(this, EventArgs.Empty);
        }
    }
}
