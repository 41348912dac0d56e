/*
 * Variant of the Canadian insurance settings that maps each form type to a 3077-suffixed layout
 * instead of the base files. It reuses the inherited FormTypeCanada setter, which calls this
 * override, so choosing a form immediately picks the 3077 layout.
 */
using System;
using Dorvolor.DataTypes.Enumerations;



namespace Dorvolor.DataTypes.ReportSettings
{
	public class CanadianInsuranceSettings3077 : CanadianInsuranceSettings
	{
		#region Constructors

		public CanadianInsuranceSettings3077()
		{
		}

		#endregion
		public override void SetReportFileName(string fileName)
		{
			switch (FormTypeCanada)
			{
				case CanadianInsFormType.StatementOfActualServices:
					ReportFileName = "CanadianInsurance-3077.rdlx";
					break;
				case CanadianInsFormType.PreTreatmentStatement:
					// Pre-treatment statements share the main 3077 layout with statements of
					// actual services, matching how the base mapping pairs them.
					ReportFileName = "CanadianInsurance-3077.rdlx";
					break;
				case CanadianInsFormType.PartialForm:
					ReportFileName = "CanadianInsurance-Partial-3077.rdlx";
					break;
				case CanadianInsFormType.ScheduledForms:
					ReportFileName = "CanadianInsurance-Scheduled-3077.rdlx";
					break;
				case CanadianInsFormType.MiscCharges:
					ReportFileName = "CanadianInsurance-MiscCharge-3077.rdlx";
					break;
				case CanadianInsFormType.InitialClaimSingleLine:
					ReportFileName = "CanadianInsurance-InitialClaimSingleLine-3077.rdlx";
					break;
				case CanadianInsFormType.ScheduledFormSingleLine:
					ReportFileName = "CanadianInsurance-ScheduledSingleLine-3077.rdlx";
					break;
				case CanadianInsFormType.PreAuthorization:
					ReportFileName = "CanadianInsurance-PreAuthorization-3077.rdlx";
					break;
				case CanadianInsFormType.AllScheduled:
					ReportFileName = "CanadianInsurance-AllScheduled-3077.rdlx";
					break;
				// Unhandled form types throw here, after the inherited setter has already stored
				// the value.
				default:
					throw new NotImplementedException(
						"This report type has not been implemented: "
						+ FormTypeCanada.ToString());
			}
		}
	}
}
