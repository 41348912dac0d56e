/*
 * Holds the options for a doctor-time report and keeps the report layout name in step with the
 * grouping choice. Turning assistant grouping on or off raises its change notice and then
 * reselects the layout. The detail flag raises only its own notice and has no effect on the
 * layout.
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
public class DoctorTimeSettings : DoctorOfficeTwoDatesSettings
	{
		[DataMember]
        protected bool _isGroupByAssistant;
		[DataMember]
		protected bool _isShowDetail;

		public DoctorTimeSettings() :
			base()
		{
			_isShowDetail = false;
		}

		public bool IsGroupByAssistant
		{
			get 
			{
                return _isGroupByAssistant;
			}
			set
			{
                if (value != _isGroupByAssistant)
				{
                    _isGroupByAssistant = value;
					NotifyPropertyChanged("IsGroupByAssistant");
					SetReportFileName(null);
				}
			}
		}
		
        public bool IsShowDetail
		{
			get 
			{
                return _isShowDetail;
			}
			set
			{
                if (value != _isShowDetail)
				{
                    _isShowDetail = value;
					NotifyPropertyChanged("IsShowDetail");
				}
			}
		}
		
		/// <summary>
		/// The argument is ignored. The name comes only from the grouping flag: true picks the
		/// assistant layout and false the plain one.
		/// </summary>
		public override void SetReportFileName(string reportFileName)
		{
            if (_isGroupByAssistant)
			{
			    ReportFileName = "DoctorTime-Asst.rdlx";
			}
			else
			{
				ReportFileName = "DoctorTime.rdlx";
			}
		}
	}
}
