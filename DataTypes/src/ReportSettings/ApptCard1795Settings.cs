/*
 * Chooses the report layout file for this internal appointment card variant from the inherited
 * card type and show flags. Beyond the third-height, portrait, full sheet, business card and VIP
 * slip cases, it also maps the portrait VIP slip and the 4.25 type; any other type, including
 * null, throws. The reportName argument is ignored, and an existing 3208 layout is never replaced.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
	[Serializable]
	[DataContract]
	internal class ApptCard1795Settings : ApptCardFullSheetSettings
	{
		//The report file name depends on the parameter
		//settings.  See UpdateSubtitle.  This may include
		//changes in the base class.
		public override void SetReportFileName(string reportName)
		{
			// Once ReportFileName holds the 3208 layout, this method leaves it alone whatever the
			// card type or flags.
			if (ReportFileName == "AppointmentCard-3208.rdlx")
			{
				//don't need to change anything
			}
			else
			{
				switch (ApptCardReportType)
				{
					case Enumerations.AppointmentCardType.ThirdHeight:
						// Most flags first: the triple test, then the mutually exclusive pairs,
						// then single flags. Example: only receipt on falls through every pair and
						// picks the R layout.
						if (_showExcuse && _showReceipt && _showAppointment)
						{
							ReportFileName = "AppointmentCardThirdHeight-1795.rdlx";
							break;
						}
						else if (_showAppointment && _showReceipt)
						{
							ReportFileName = "AppointmentCardThirdHeightAR-1795.rdlx";
							break;
						}
						else if (_showReceipt && _showExcuse)
						{
							ReportFileName = "AppointmentCardThirdHeightRE-1795.rdlx";
							break;
						}
						else if (_showAppointment && _showExcuse)
						{
							ReportFileName = "AppointmentCardThirdHeightAE-1795.rdlx";
							break;
						}
						else if (_showAppointment)
						{
							ReportFileName = "AppointmentCardThirdHeightA-1795.rdlx";
							break;
						}
						else if (_showReceipt)
						{
							ReportFileName = "AppointmentCardThirdHeightR-1795.rdlx";
							break;
						}
						else if (_showExcuse)
						{
							ReportFileName = "AppointmentCardThirdHeightE-1795.rdlx";
							break;
						}
						// All three flags off: no assignment is made and the previous file name
						// stays.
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
						ReportFileName = "AppointmentCardBusinessCard.rdlx";
						break;
					case Enumerations.AppointmentCardType.VipSlip:
						ReportFileName = "VIPSlip.rdlx";
						break;
					// These two types have layouts only in this class's mapping; the other card
					// settings classes here send them to their default case and throw.
					case Enumerations.AppointmentCardType.VipSlipPortrait:
						ReportFileName = "VIPSlip-Portrait.rdlx";
						break;
					case Enumerations.AppointmentCardType.FourTwoFive:
						ReportFileName = "AppointmentCard4.25.rdlx";
						break;
					// A null type also lands here, and the message then shows an empty type name.
					default:
						throw new NotImplementedException(
						"This report type has not been implemented: "
						+ ApptCardReportType.ToString());
				}
			}
		}
	}
}
