using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
	/// <summary>
	/// Settings for the 3362 card, which is locked to the one-third sheet type.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ApptCard3362
	: ApptCardFullSheetSettings
	{
		public ApptCard3362()
		{
			SetReportFileName(null);
			// This sets the backing field directly, so no change notification is raised during
			// construction.
			base._apptCardReportType = Enumerations.AppointmentCardType.ThirdHeight;
		}

		public override Enumerations.AppointmentCardType? ApptCardReportType
		{
			get
			{
				return Enumerations.AppointmentCardType.ThirdHeight;
			}
			// Any assigned value is ignored and the type is forced back to one-third sheet.
			set
			{
				//Appointment Card - 3362 only use One third sheet option 
				//for Card type.
				base._apptCardReportType =
				Enumerations.AppointmentCardType.ThirdHeight;
			}
		}

		public override void SetReportFileName(string reportName)
		{
			//This class only use One third sheet option for Card type.
			ReportFileName = "ApptCard-3362.rdlx";
		}
	}
}
