/*
 * Holds the input and output of an appointment slot search. AppointmentSearchCriteria describes
 * one search and can carry further criteria in ChainedSearchCriteria, which makes it a chained
 * search. AppointmentSearchResult describes one found slot: its date and time, chair, template,
 * staff and how full that day already is. A result can point at a further result through
 * ChainedSearchResult, and ChainResultDepth records its depth in that chain. Results compare equal
 * by chain depth, chair, template and time of day, and the hash code uses the same fields so
 * results can go into sets and dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Runtime.Serialization;


namespace Dorvolor.DataTypes.DataClasses
{
	[DataContract]
	public class AppointmentSearchCriteria
	{
		/// <summary>
		/// The constructor starts with an empty list, so a new criteria object is not a chain
		/// search until at least one entry is added.
		/// </summary>
		public AppointmentSearchCriteria()
		{
			ChainedSearchCriteria = new List<AppointmentSearchCriteria>();
		}

		/// <summary>
		/// True only when the list is non-null and has at least one entry, so a list set to null
		/// reads as false instead of throwing.
		/// </summary>
		public bool IsProcedureChainSearch { get { return ChainedSearchCriteria != null && ChainedSearchCriteria.Count > 0; } }
		[DataMember] public List<AppointmentSearchCriteria> ChainedSearchCriteria { get; set; }

		bool _isOpenStart = false;
		[DataMember] public bool IsOpenStart { get { return _isOpenStart; } set { _isOpenStart = value; } }

		bool _isDrTimeSearch = false;
		[DataMember] public bool IsDrTimeSearch { get { return _isDrTimeSearch; } set { _isDrTimeSearch = value; } }

		[DataMember] public int DaysOfWeek { get;set; }

		[DataMember] public int PatientId { get; set; }

		int _length = 0;
		[DataMember] public int Length { get { return _length; } set { _length = value; } }

		int _officeId = 0;
		[DataMember] public int OfficeId { get { return _officeId; } set { _officeId = value; } }

		int _orthodontistId = 0;
		[DataMember] public int OrthodontistId { get { return _orthodontistId; } set { _orthodontistId = value; } }

		int _assistantId = 0;
		[DataMember] public int AssistantId { get { return _assistantId; } set { _assistantId = value; } }

		[DataMember] public DateTime TargetDate { get; set; }

		[DataMember] public DateTime StartDate { get; set; }

		[DataMember] public DateTime EndDate { get; set; }

		[DataMember] public ExplorerProcedure Procedure { get; set; }

		[DataMember] public bool IgnoreDuplicateTimes { get; set; }

		/// <summary>
		/// Both bounds are nullable and default to null, so "no value set" can be told apart from
		/// midnight.
		/// </summary>
		TimeSpan? _startTime = null;
		[DataMember] public TimeSpan? StartTime { get { return _startTime; } set { _startTime = value; } }

		TimeSpan? _endTime = null;
		[DataMember] public TimeSpan? EndTime { get { return _endTime; } set { _endTime = value; } }
	}

	[DataContract]
	public class AppointmentSearchResult
	{
		/// <summary>
		/// Gives the booked share of the template as a fraction rounded to three decimals, not a
		/// value scaled by 100. For example, 270 booked minutes on a 450-minute template gives 0.6.
		/// </summary>
		public double CoveragePercent
		{ 
			get
			{
				// A zero or negative template length returns 0 here instead of letting the double
				// division yield infinity or NaN.
				if ( TotalMinutesOnTemplate <= 0 )
				{
					return 0;
				}

				return Math.Round((double)LengthOfAppointmentsOnDay / (double)TotalMinutesOnTemplate,3);
			}
		}

		/// <summary>
		/// Date and Time both derive from DateAndTime, so setting DateAndTime updates both.
		/// </summary>
		public DateTime Date { get { return DateAndTime.Date; } }

		public bool HasNotes { get { return ( Notes != null && Notes.Count > 0 ); } }

		[DataMember] public bool IsTemplateApplied { get; set; }
		[DataMember] public int ChainResultDepth { get;set; }
		[DataMember] public int TargetDateOffset { get; set; }

		[DataMember] public int ClassId { get; set; }
		[DataMember] public int TemplateId { get; set; }
		[DataMember] public int TemplateTimeInterval { get; set; }
		[DataMember] public int NumberOfAppointmentsOnDay { get; set; }
		[DataMember] public int LengthOfAppointmentsOnDay { get; set; }
		[DataMember] public int TotalMinutesOnTemplate { get; set; }
		[DataMember] public AppointmentSearchResult ChainedSearchResult { get; set; }
		[DataMember] public DateTime DateAndTime { get; set; }

		public TimeSpan Time
		{
			get { return DateAndTime.TimeOfDay; }
		}

		[DataMember] public GenericDbItem Chair { get; set; }
		[DataMember] public GenericDbItem Office { get; set; }
		[DataMember] public GenericDbItem Assistant { get; set; }
		[DataMember] public GenericDbItem Orthodontist { get; set; }

		[DataMember] public ExplorerClass ClassInfo { get; set; }
		/// <summary>
		/// Notes has no DataMember attribute, so it is not carried by the data contract. HasNotes
		/// treats null and empty alike.
		/// </summary>
		public List<GridNote> Notes { get; set; }


		/// <summary>
		/// The date, office and staff are not compared, so two results at the same time of day on
		/// different days still count as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if ( obj == null || !( obj is AppointmentSearchResult ) )
			{
				return false;
			}

			AppointmentSearchResult aResult = obj as AppointmentSearchResult;
			return ( aResult.ChainResultDepth == this.ChainResultDepth &&
					 aResult.Chair.Id == this.Chair.Id &&
					 aResult.TemplateId == this.TemplateId &&
					 aResult.Time == this.Time );
		}

		/// <summary>
		/// Built from the same fields as Equals, so equal results share a hash code.
		/// </summary>
		public override int GetHashCode()
		{
			// Unchecked lets the multiply-and-add wrap on overflow instead of throwing under
			// checked arithmetic.
			unchecked
			{
				int hash = ChainResultDepth;
				// A null Chair adds 0 to the hash.
				hash = hash * 31 + ( Chair == null ? 0 : Chair.Id.GetHashCode() );
				hash = hash * 31 + TemplateId;
				hash = hash * 31 + Time.GetHashCode();
				return hash;
			}
		}
	}
}
