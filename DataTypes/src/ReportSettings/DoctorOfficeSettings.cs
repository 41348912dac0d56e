/*
 * Base report settings that hold an office and a doctor, each by id and abbreviation, and raise
 * change notification on each property. The auto receipt settings extend it.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
	[Serializable]
	[DataContract]
	public class DoctorOfficeSettings
			: ReportSettings
	{
		#region Property Backers
		[DataMemberAttribute]
		protected int _officeId;
		[DataMemberAttribute]
		protected int _orthodontistId;
		[DataMemberAttribute]
		protected string _officeAbbr;
		[DataMemberAttribute]
		protected string _orthodontistAbbr;
		#endregion
		#region Constructors

		public DoctorOfficeSettings()
		{
		}

		#endregion
		#region Properties

		public int OfficeId
		{
			get
			{
				return _officeId;
			}
			set
			{
				if (value != _officeId)
				{
					_officeId = value;
					NotifyPropertyChanged("OfficeId");
				}
			}
		}

		public int OrthodontistId
		{
			get
			{
				return _orthodontistId;
			}
			set
			{
				if (value != _orthodontistId)
				{
					_orthodontistId = value;
					NotifyPropertyChanged("OrthodontistId");
				}
			}
		}

		public string OfficeAbbr
		{
			get
			{
				return _officeAbbr;
			}
			set
			{
				if (value != _officeAbbr)
				{
					_officeAbbr = value;
					NotifyPropertyChanged("OfficeAbbr");
				}
			}
		}

		public string OrthodontistAbbr
		{
			get
			{
				return _orthodontistAbbr;
			}
			set
			{
				if (value != _orthodontistAbbr)
				{
					_orthodontistAbbr = value;
					NotifyPropertyChanged("OrthodontistAbbr");
				}
			}
		}

		#endregion

		/// <summary>
		/// Builds the subtitle in four appends, so Subtitle is assigned four times, and a null
		/// abbreviation adds nothing. Example: office N and doctor K give "Office: N,  Doctor: K",
		/// with two spaces before Doctor.
		/// </summary>
		public override void UpdateSubtitle()
		{
			this.Subtitle = "Office: ";
			this.Subtitle += this._officeAbbr;
			this.Subtitle += ",  Doctor: ";
			this.Subtitle += this._orthodontistAbbr;
		}
	}
}
