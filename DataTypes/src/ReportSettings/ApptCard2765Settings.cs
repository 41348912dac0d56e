/*
 * Settings for a card variant that always prints as a business card with one fixed layout. It adds
 * start and end time strings, which start empty and raise change notifications only when the value
 * actually differs.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
	[Serializable]
	[DataContract]
	public class ApptCard2765Settings
	: ApptCardFullSheetSettings
	{
		[DataMemberAttribute]
		private string _startTime;

		[DataMemberAttribute]
		private string _endTime;

		public ApptCard2765Settings()
		{
			_startTime = string.Empty;
			_endTime = string.Empty;
		}

		public string StartTime
		{
			get
			{
				return _startTime;
			}
			set
			{
				if (value != _startTime)
				{
					_startTime = value;
					NotifyPropertyChanged("StartTime");
				}
			}
		}
		public string EndTime
		{
			get
			{
				return _endTime;
			}
			set
			{
				if (value != _endTime)
				{
					_endTime = value;
					NotifyPropertyChanged("EndTime");
				}
			}
		}


		/// <summary>
		/// Only the getter is overridden, so reads return BusinessCard no matter what was stored
		/// through the inherited setter.
		/// </summary>
		public override Enumerations.AppointmentCardType? ApptCardReportType
		{
			get
			{
				return Enumerations.AppointmentCardType.BusinessCard;
			}
		}

		public override void SetReportFileName(string reportName)
		{
			//No other options.  We only have one report.
			ReportFileName = "AppointmentCard-2765.rdlx";
		}
	}
}
