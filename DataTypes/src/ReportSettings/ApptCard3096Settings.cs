using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
	/// <summary>
	/// Settings for the 3096 card, which prints the appointment with either an excuse note or a
	/// receipt.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ApptCard3096Settings
	: ApptCardFullSheetSettings
	{
		[DataMemberAttribute]
		protected bool _isUseExcuse;

		[DataMemberAttribute]
		protected bool _isUseReceipt;


		public ApptCard3096Settings()
		{
			_isUseExcuse = true;
			_isUseReceipt = false;
			SetReportFileName(null);
		}
		public bool IsUseExcuse
		{
			get
			{
				//Call SetReportFileName here to make sure that the applicable 
				//report is chosen. This method is called if the dialog is not 
				//opened but the report need to be printed.
				SetReportFileName(null);
				// The getter recomputes ReportFileName as a side effect, so reading this property
				// can change which file prints.
				return _isUseExcuse;
			}
			set
			{
				if (value != _isUseExcuse)
				{
					_isUseExcuse = value;
					//Put it in sync with Print Receipt option
					if (_isUseExcuse)
					{
						// Excuse and receipt are exclusive. Turning one on turns the other off.
						// Turning one off does not turn the other on, so both can end up false.
						IsUseReceipt = false;
						// Runs after _isUseReceipt is cleared, so the excuse layout is chosen.
						SetReportFileName(null);
					}
					NotifyPropertyChanged("IsUseExcuse");
				}
			}
		}

		public bool IsUseReceipt
		{
			get
			{
				return _isUseReceipt;
			}
			set
			{
				if (value != _isUseReceipt)
				{
					_isUseReceipt = value;
					//Put it in sync with Print Excuse option
					if (_isUseReceipt)
					{
						// Setting IsUseExcuse to false does not recompute the file name, so it is
						// recomputed here after the excuse flag is cleared.
						IsUseExcuse = false;
						SetReportFileName(null);
					}
					NotifyPropertyChanged("IsUseReceipt");
				}
			}
		}

		//The report file name depends on the parameter
		//settings.  See UpdateSubtitle.  This may include
		//changes in the base class.
		public override void SetReportFileName(string reportName)
		{
			// Only the excuse flag is checked. When both flags are false, the receipt layout is
			// used.
			if (_isUseExcuse)
			{
				//Appointment card & excuse note
				ReportFileName = "AppointmentCardAE-3096.rdlx";
			}
			else
			{
				//Appointment card & receipt
				ReportFileName = "AppointmentCardAR-3096.rdlx";
			}
		}
	}
}
