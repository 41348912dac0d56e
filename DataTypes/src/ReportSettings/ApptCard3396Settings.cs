/*
 * Selects the layout file for this card variant, where third-height cards use unsuffixed layouts
 * and only the business card type gets a 3396-specific file. Unlike the other card settings
 * classes here, it has no 3208 check, so every call recomputes the name from the current card type
 * and flags. The constructor calls it once so that a name is set right after base initialization.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
	[Serializable]
	[DataContract]
	public class ApptCard3396Settings
	: ApptCardFullSheetSettings
	{
		/// <summary>
		/// SetReportFileName is virtual and runs here after the base constructor; if the card type
		/// left by the base is null or unhandled, construction throws NotImplementedException.
		/// </summary>
		public ApptCard3396Settings()
		{
			//base constructor takes care of all initializations.
			SetReportFileName(null);
		}


		//The report file name depends on the parameter
		//settings.  See UpdateSubtitle.  This may include
		//changes in the base class.
		override public void SetReportFileName(string reportName)
		{
			switch (ApptCardReportType)
			{
				case Enumerations.AppointmentCardType.ThirdHeight:
					// Most specific combination first, then pairs, then single flags; for example,
					// receipt and excuse on with appointment off selects RE.
					if (_showExcuse && _showReceipt && _showAppointment)
					{
						ReportFileName = "AppointmentCardThirdHeight.rdlx";
						break;
					}
					else if (_showAppointment && _showReceipt)
					{
						ReportFileName = "AppointmentCardThirdHeightAR.rdlx";
						break;
					}
					else if (_showReceipt && _showExcuse)
					{
						ReportFileName = "AppointmentCardThirdHeightRE.rdlx";
						break;
					}
					else if (_showAppointment && _showExcuse)
					{
						ReportFileName = "AppointmentCardThirdHeightAE.rdlx";
						break;
					}
					else if (_showAppointment)
					{
						ReportFileName = "AppointmentCardThirdHeightA.rdlx";
						break;
					}
					else if (_showReceipt)
					{
						ReportFileName = "AppointmentCardThirdHeightR.rdlx";
						break;
					}
					else if (_showExcuse)
					{
						ReportFileName = "AppointmentCardThirdHeightE.rdlx";
						break;
					}
					// With every flag off, nothing is assigned and ReportFileName keeps its prior
					// value.
					break;
				case Enumerations.AppointmentCardType.Portrait:
					if (_showExcuse && _showReceipt && _showAppointment)
					{
						ReportFileName =
						"AppointmentCardThirdHeight-Portrait.rdlx";
						break;
					}
					else if (_showAppointment && _showReceipt)
					{
						ReportFileName =
						"AppointmentCardThirdHeightAR-Portrait.rdlx";
						break;
					}
					else if (_showReceipt && _showExcuse)
					{
						ReportFileName =
						"AppointmentCardThirdHeightRE-Portrait.rdlx";
						break;
					}
					else if (_showAppointment && _showExcuse)
					{
						ReportFileName =
						"AppointmentCardThirdHeightAE-Portrait.rdlx";
						break;
					}
					else if (_showAppointment)
					{
						ReportFileName =
						"AppointmentCardThirdHeightA-Portrait.rdlx";
						break;
					}
					else if (_showReceipt)
					{
						ReportFileName =
						"AppointmentCardThirdHeightR-Portrait.rdlx";
						break;
					}
					else if (_showExcuse)
					{
						ReportFileName =
						"AppointmentCardThirdHeightE-Portrait.rdlx";
						break;
					}
					break;
				case Enumerations.AppointmentCardType.FullSheet:
					ReportFileName = "AppointmentCardFullSheet.rdlx";
					break;
				case Enumerations.AppointmentCardType.BusinessCard:
					ReportFileName = "AppointmentCardBusinessCard-3396.rdlx";
					break;
				case Enumerations.AppointmentCardType.VipSlip:
					ReportFileName = "VIPSlip.rdlx";
					break;
				// Types without a case here, such as VipSlipPortrait, throw.
				default:
					throw new NotImplementedException(
					"This report type has not been implemented: "
					+ ApptCardReportType.ToString());
			}
		}
	}
}
