/*
 * Holds revenue-analysis options: phase ids, a single patient that competes with the inherited
 * subgroup selection, and financial and time calculation choices with their display strings. It
 * also holds a graph interval and three graph toggles that start on. The patient and subgroup push
 * each other out through the PatientId setter and the notification override. UpdateSubtitle adds
 * the doctor, the office and the two calculation strings after the base subtitle.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes.DataModel;
using System.Runtime.Serialization;
using System.Data.Objects;
using System.Data.Entity;

namespace Dorvolor.DataTypes.ReportSettings
{
[Serializable]
[DataContract]
public class RevenueAnalysisSettings : DoctorOfficeTwoDatesSettings
	{
        [DataMember]
        protected List<int> _phase;
		[DataMember]
        protected int _patientId;
		[DataMember]
		protected string _patientDescription;
		[DataMember]
		protected int _financialType;
		[DataMember]
		protected string _financialTypeString;
		[DataMember]
		protected int _timeType;
		[DataMember]
		protected string _timeTypeString;
		[DataMember]
		protected int _graphInterval;
		[DataMember]
		protected bool _isIncludeAllGraph;
		[DataMember]
		protected bool _isIncludeTotalGraph;
		[DataMember]
		protected bool _isIncludeIndividualGraph;

        /// <summary>
        /// All three graphs default to included. The ints default to 0 and the strings to null.
        /// </summary>
        public RevenueAnalysisSettings()
            : base()
        {
            _phase = new List<int>();
			_isIncludeIndividualGraph = true;
			_isIncludeTotalGraph = true;
			_isIncludeAllGraph = true;
        }
        public List<int> Phase
		{
            get
            {
                // Replaces a null list on read, as deserialization that bypasses the constructor
                // can leave the field unset.
                if( _phase == null )
                {
                    _phase = new List<int>();
                }
                return _phase;
            }
			set
			{
                if (value != _phase)
				{
                    _phase = value;
					NotifyPropertyChanged("Phase");
				}
			}
		}
		public int PatientId
		{
			get
			{
                return _patientId;
			}
			set
			{
                if (value != _patientId)
				{
                    _patientId = value;
                    // A positive patient wipes the subgroup id, name and responses. Setting 0
                    // keeps them, which lets the override below clear the patient without touching
                    // the subgroup that was just chosen.
                    if ( _patientId > 0 )
                    {
						SubgroupId = 0;
						SubgroupName = "";
						SubgroupResponses = new Dictionary<int, string>();
                    }
					NotifyPropertyChanged("PatientId");
				}
			}
		}
		public string PatientDescription
		{
			get
			{
                return _patientDescription;
			}
			set
			{
                if (value != _patientDescription)
				{
                    _patientDescription = value;
					NotifyPropertyChanged("PatientDescription");
				}
			}
		}
        protected override void NotifyPropertyChanged(String propertyName)
        {
            // When a positive SubgroupId notice passes through here, the patient is cleared before
            // the base raises the event. Setting PatientId to 0 does not re-enter the subgroup
            // reset. If the subgroup's reset to 0 comes back through here, the positive check
            // fails, so neither side loops.
            if (propertyName == "SubgroupId" && SubgroupId > 0)
            {
                PatientId = 0;
                PatientDescription = "";
            }
            base.NotifyPropertyChanged(propertyName);
        }

		/// <summary>
		/// Stored as a plain number. Nothing here links it to FinancialTypeString, which is the
		/// value the subtitle shows; TimeType and TimeTypeString are likewise unlinked.
		/// </summary>
		public int FinancialType
		{
			get
			{
                return _financialType;
			}
			set
			{
                if (value != _financialType)
				{
                    _financialType = value;
					NotifyPropertyChanged("FinancialType");
				}
			}
		}
		public string FinancialTypeString
		{
			get
			{
                return _financialTypeString;
			}
			set
			{
                if (value != _financialTypeString)
				{
                    _financialTypeString = value;
					NotifyPropertyChanged("FinancialTypeString");
				}
			}
		}
		public int TimeType
		{
			get
			{
                return _timeType;
			}
			set
			{
                if (value != _timeType)
				{
                    _timeType = value;
					NotifyPropertyChanged("TimeType");
				}
			}
		}
		public string TimeTypeString
		{
			get
			{
                return _timeTypeString;
			}
			set
			{
                if (value != _timeTypeString)
				{
                    _timeTypeString = value;
					NotifyPropertyChanged("TimeTypeString");
				}
			}
		}
        public int GraphInterval
		{
			get
			{
                return _graphInterval;
			}
			set
			{
                if (value != _graphInterval)
				{
                    _graphInterval = value;
					NotifyPropertyChanged("GraphInterval");
				}
			}
		}
        public bool IsIncludeAllGraph
		{
			get
			{
                return _isIncludeAllGraph;
			}
			set
			{
                if (value != _isIncludeAllGraph)
				{
                    _isIncludeAllGraph = value;
					NotifyPropertyChanged("IsIncludeAllGraph");
				}
			}
		}
        public bool IsIncludeTotalGraph
		{
			get
			{
                return _isIncludeTotalGraph;
			}
			set
			{
                if (value != _isIncludeTotalGraph)
				{
                    _isIncludeTotalGraph = value;
					NotifyPropertyChanged("IsIncludeTotalGraph");
				}
			}
		}
        public bool IsIncludeIndividualGraph
		{
			get
			{
                return _isIncludeIndividualGraph;
			}
			set
			{
                if (value != _isIncludeIndividualGraph)
				{
                    _isIncludeIndividualGraph = value;
					NotifyPropertyChanged("IsIncludeIndividualGraph");
				}
			}
		}
        
        public override void UpdateSubtitle()
        {
			base.UpdateSubtitle();

            // Appends to whatever base.UpdateSubtitle left. With doctor DR, office OF, time T and
            // financial F, the added text is a new line "Doctor: DR  Office: OF" followed by a new
            // line "Time Calculation: T  Financial Calculation: F". Null strings concatenate as
            // empty.
            Subtitle += "\nDoctor: " + OrthodontistAbbr + "  Office: " + OfficeAbbr;
			Subtitle += "\nTime Calculation: " + TimeTypeString;
			Subtitle += "  Financial Calculation: " + FinancialTypeString;
        }
	}
}
