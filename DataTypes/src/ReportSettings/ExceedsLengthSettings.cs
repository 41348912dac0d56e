/*
 * Adds two options to the doctor/office settings: whether to include upcoming items, and a month
 * count that starts at 3. Each setter stores the value and notifies only when it differs from the
 * current one.
 */
using System;
using Dorvolor.DataTypes.DataModel;
using System.Runtime.Serialization;
using System.Data.Entity;
using System.Data.Objects;

namespace Dorvolor.DataTypes.ReportSettings
{
[Serializable]
[DataContract]
public class ExceedsLengthSettings : DoctorOfficeSettings
	{
		[DataMember]
		protected bool _inlcudeUpcoming;
		[DataMember]
		protected int _numberOfMonths;

		public ExceedsLengthSettings()
			: base()
		{
			_inlcudeUpcoming = false;
			_numberOfMonths = 3;
		}

		public bool IncludeUpcoming
		{
			get
			{
                return _inlcudeUpcoming;
			}
			set
			{
                if (value != _inlcudeUpcoming)
				{
                    _inlcudeUpcoming = value;
					NotifyPropertyChanged("IncludeUpcoming");
				}
			}
		}
		/// <summary>
		/// No range check is made, so zero or negative counts are stored as given.
		/// </summary>
		public int NumberOfMonths
		{
			get
			{
                return _numberOfMonths;
			}
			set
			{
                if (value != _numberOfMonths)
				{
                    _numberOfMonths = value;
					NotifyPropertyChanged("NumberOfMonths");
				}
			}
		}
		 

	}
}
