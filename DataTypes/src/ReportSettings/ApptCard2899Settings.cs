/*
 * Card variant whose layout never depends on card type or flags: SetReportFileName always assigns
 * the single 2899 business card file.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
	[Serializable]
	[DataContract]
	public class ApptCard2899Settings
	: ApptCardFullSheetSettings
	{
		public ApptCard2899Settings()
		{
			//base constructor takes care of all initializations.
		}

		override public void SetReportFileName(string reportName)
		{
			ReportFileName = "AppointmentCardBusinessCard-2899.rdlx";
		}
	}
}
