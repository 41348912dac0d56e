/*
 * Receipt report settings that add an optional date range to the office and doctor settings. The
 * subtitle reflects only the range and replaces the office and doctor subtitle built by the base
 * class.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
	public class AutoReceiptSettings
			: DoctorOfficeSettings
	{

		#region Property Backers

		[DataMemberAttribute]
		protected bool _useDateRange;
		
		[DataMemberAttribute]
		protected DateTime _date;
		[DataMemberAttribute]
		protected DateTime _enddate;
		#endregion
		#region Constructors

		public AutoReceiptSettings()
		{
			// The default range runs from one month before now up to now, both including the
			// current time of day.
			_date = DateTime.Now.AddMonths(-1);
			_enddate = DateTime.Now;
		}

		#endregion
		#region Properties
		public bool UseDateRange
		{
			get
			{
				return _useDateRange;
			}
			set
			{
				if (value != _useDateRange)
				{
					_useDateRange = value;
					NotifyPropertyChanged("UseDateRange");
				}
			}
		}

		public DateTime Date
		{
			get
			{
				return _date;
			}
			set
			{
				if (value != _date)
				{
					_date = value;
					NotifyPropertyChanged("Date");
				}
			}
		}

		public DateTime endDate
		{
			get
			{
				return _enddate;
			}
			set
			{
				if (value != _enddate)
				{
					_enddate = value;
					NotifyPropertyChanged("endDate");
				}
			}
		}
		#endregion

		public override void UpdateSubtitle()
		{
			// With the range on, an end after the start gives start and end joined by a dash in
			// long date format, while an end on or before the start shows the start alone; with
			// the range off the subtitle is empty.
			if (this.UseDateRange)
				this.Subtitle = (this.endDate > this.Date)
					? (this.Date.ToString("D") + " - " + this.endDate.ToString("D"))
					: this.Date.ToString("D");
			else
				this.Subtitle = "";
		}
	}
}
