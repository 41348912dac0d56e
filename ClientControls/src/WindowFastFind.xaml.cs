using System;
using System.Data;
using System.Windows;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.Helpers;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Finds one record (FastFindControl). After OK: SelectedId and SelectedName describe it, and
    /// SelectedObject holds it as the callers take it (a professional or a family; else its row),
    /// SelectedObject2 a professional's type name.
    /// </summary>
    public partial class WindowFastFind : Window
    {
        private readonly ReportTableType _selectionType;

        public WindowFastFind(ReportTableType searchType, ReportTableType selectionType, bool informationOnly)
        {
            InitializeComponent();
            _selectionType = selectionType;
            FastFindControl.SearchType = searchType;
            FastFindControl.SelectionType = selectionType;
        }

        public string SearchText
        {
            get { return FastFindControl.SearchText; }
            set { FastFindControl.SearchText = value; }
        }

        public int SelectedId { get; private set; }

        public string SelectedName { get; private set; }

        public object SelectedObject { get; private set; }

        public object SelectedObject2 { get; private set; }

        private void Ok_Click(object sender, EventArgs e)
        {
            DataRow row = FastFindControl.SelectedRow;
            if (row == null)
                return;

            SelectedId = Convert.ToInt32(row[IdField(_selectionType).ToFieldMapping()]);
            SelectedName = FastFindHelper.GetFastFindDescription(_selectionType, row);
            switch (_selectionType)
            {
                case ReportTableType.Professional:
                    SelectedObject = new Dorvolor.DataTypes.DataModel.Professional { Id = SelectedId, FullName = SelectedName };
                    SelectedObject2 = row[FastFindParameter.ProfessionalType.ToFieldMapping()];
                    break;
                case ReportTableType.Family:
                    SelectedObject = new Family { Id = SelectedId, Name = SelectedName };
                    break;
                default:
                    SelectedObject = row;
                    break;
            }
            DialogResult = true;
        }

        /// <summary>
        /// The id column of a selection type's rows; the patient-based types return the patient's.
        /// </summary>
        private static FastFindParameter IdField(ReportTableType selectionType)
        {
            switch (selectionType)
            {
                case ReportTableType.ResponsibleParty:
                    return FastFindParameter.ResPartyId;
                case ReportTableType.Family:
                    return FastFindParameter.FamilyId;
                case ReportTableType.Professional:
                    return FastFindParameter.ProfessionalId;
                case ReportTableType.Referral:
                    return FastFindParameter.ReferralOtherId;
                case ReportTableType.Employer:
                    return FastFindParameter.EmployerId;
                default:
                    return FastFindParameter.PatientId;
            }
        }
    }
}
