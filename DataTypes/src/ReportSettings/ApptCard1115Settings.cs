/*
 * Picks the report layout file for this appointment card variant from the inherited card type and
 * the appointment, receipt and excuse show flags. SetReportFileName ignores its argument and
 * writes ReportFileName directly. It never replaces a 3208 layout that is already set, and it
 * throws for a card type it has no case for.
 */
using System;
using System.Runtime.Serialization;
namespace Dorvolor.DataTypes.ReportSettings
{
	[Serializable]
	[DataContract]
	public class ApptCard1115Settings
	: ApptCardFullSheetSettings
	{
		public ApptCard1115Settings()
		{
			//base constructor takes care of all initializations.
		}


		//The report file name depends on the parameter
		//settings.  See UpdateSubtitle.  This may include
		//changes in the base class.
		public override void SetReportFileName(string reportName)
		{
			// An already assigned 3208 layout is sticky: once ReportFileName holds it, no card
			// type or flag change can replace it through this method.
			if (ReportFileName == "AppointmentCard-3208.rdlx")
			{
				//don't need to change anything
			}
			else
			{
				// A null card type matches no case and lands in default, where the message ends
				// with an empty string because a null nullable's ToString returns empty.
				switch (ApptCardReportType)
				{
					case Enumerations.AppointmentCardType.ThirdHeight:
						// The triple test must come first; once it fails, at most one pair can be
						// fully true, so the pair tests cannot overlap, and single-flag tests run
						// only when no pair matched. Example: appointment and excuse on, receipt
						// off gives the AE layout.
						if (_showExcuse && _showReceipt && _showAppointment)
						{
							ReportFileName = "AppointmentCardThirdHeight-1115.rdlx";
							break;
						}
						else if (_showAppointment && _showReceipt)
						{
							ReportFileName = "AppointmentCardThirdHeightAR-1115.rdlx";
							break;
						}
						else if (_showReceipt && _showExcuse)
						{
							ReportFileName = "AppointmentCardThirdHeightRE-1115.rdlx";
							break;
						}
						else if (_showAppointment && _showExcuse)
						{
							ReportFileName = "AppointmentCardThirdHeightAE-1115.rdlx";
							break;
						}
						else if (_showAppointment)
						{
							ReportFileName = "AppointmentCardThirdHeightA-1115.rdlx";
							break;
						}
						else if (_showReceipt)
						{
							ReportFileName = "AppointmentCardThirdHeightR-1115.rdlx";
							break;
						}
						else if (_showExcuse)
						{
							ReportFileName = "AppointmentCardThirdHeightE-1115.rdlx";
							break;
						}
						// Reached only when all three flags are off; ReportFileName then keeps
						// whatever it held before.
						break;
					// Portrait layouts use shared names with no variant suffix, the same names
					// every card settings class here assigns.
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
						ReportFileName = "AppointmentCardBusinessCard.rdlx";
						break;
					case Enumerations.AppointmentCardType.VipSlip:
						ReportFileName = "VIPSlip.rdlx";
						break;
					default:
						throw new NotImplementedException(
						"This report type has not been implemented: "
						+ ApptCardReportType.ToString());
				}
			}
		}
	}
}
