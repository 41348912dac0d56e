/*
 * Holds a procedure-length summary's date-range options plus an assistant-grouping flag that picks
 * the report layout. Changing the flag notifies first and then reselects the layout.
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
public class ProcedureLengthSummarySettings : DoctorOfficeTwoDatesSettings
	{
		[DataMember]
        protected bool _groupByAssistant;
		public ProcedureLengthSummarySettings():base()
		{
			_groupByAssistant = false;
		}

		public bool GroupByAssistant
		{
			get 
			{
                return _groupByAssistant;
			}
			set
			{
                if (value != _groupByAssistant)
				{
                    _groupByAssistant = value;
					NotifyPropertyChanged("GroupByAssistant");
					SetReportFileName(null);
				}
			}
		}
		
		/// <summary>
		/// The argument is ignored: true selects the by-assistant layout and false the plain
		/// summary.
		/// </summary>
		public override void SetReportFileName(string reportFileName)
		{
			if (_groupByAssistant)
			{
				ReportFileName = "ProcedureLengthSummary-ByAssistant.rdlx";
			}
			else
			{
				ReportFileName = "ProcedureLengthSummary.rdlx";
			}
		}
	}
}
