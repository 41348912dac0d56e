/*
 * Holds one patient's scheduling summary for data binding and for transfer through data contract
 * serialization: appointment lists, visit counts and percentages, ids, and dental-visit and
 * progress-evaluation dates. The appointment and chair-time lists are serialized through private
 * fields and exposed as read-only properties that create an empty list on first read, so callers
 * never see null even when a payload lacked them. Most scalar properties write a field and then
 * raise PropertyChanged, while the auto-properties raise nothing. The Has and IsOverdue flags are
 * computed on each read from the lists and the next-visit dates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
	/// <summary>
	/// KnownType lists types the data contract serializer may meet in this object graph, which it
	/// must be told about ahead of time to read or write them.
	/// </summary>
	[DataContract]
	[KnownType(typeof(ExplorerProcedure))]
	[KnownType(typeof(ProfessionalSmall))]
	[KnownType(typeof(ExplorerMadeAppointment))]
	public class ExplorerPatient : INotifyPropertyChanged
	{
		#region Backing Fields
		/// <summary>
		/// The attribute sits on the field rather than the property because the property has no
		/// setter, so deserialization writes the list straight into this field.
		/// </summary>
		[DataMember]
		List<ExplorerMadeAppointment> _madeAppointments;

		[DataMember]
		List<ExplorerMadeAppointment> _recallAppointments;

		[DataMember]
		List<ExplorerNeedsAppointment> _gridBarAppointments;

		[DataMember]
		List<ProcedureChairTimeAverage> _averageChairTimes;

		/// <summary>
		/// These scalar fields are not serialized themselves; their public properties carry
		/// DataMember, so deserialization goes through the setters.
		/// </summary>
		string _fullName, _nickName, _primaryCode;
		double _keptAppointmentPercentage;
		int _appointmentHistoryCount, _assistantId, _familyMadeAppointmentCount, _keptSequenceDetailCount, _lateEarlyMinutes, _nextSequenceProcedureId, _officeId, _orthodontistId, _treatmentSequenceCount, _dentalVisitCycle, _progressEvaluationCycle;
		DateTime _nextSequenceProcedureDate;
		DateTime? _lastDentalVisitDate, _lastProgressEvaluationDate, _nextDentalVisitDate, _nextProgressEvaluationDate;
		#endregion

		#region Properties
		public List<ProcedureChairTimeAverage> AverageChairTimes
		{
			get
			{
				// Data contract deserialization does not run constructors or field initializers,
				// and a payload may lack the list, so the getter creates an empty list on demand
				// instead.
				if ( _averageChairTimes == null )
					_averageChairTimes = new List<ProcedureChairTimeAverage>();
				return _averageChairTimes;
			}
		}

		public List<ExplorerNeedsAppointment> GridBarAppointments
		{
			get
			{
				if ( _gridBarAppointments == null )
					_gridBarAppointments = new List<ExplorerNeedsAppointment>();
				return _gridBarAppointments;
			}
		}

		/// <summary>
		/// Whether or not this instance has any appointments which have been created on the Appointment Scheduling sheet but not sent to the Case Presentation (GridBar)
		/// </summary>
		public bool HasScheduledAppointments
		{
			get
			{
				// Reading both properties creates their empty lists if absent, so this check can
				// fill both fields as a side effect. Recall appointments are not counted here;
				// HasScheduledRecalls covers them.
				return MadeAppointments.Count > 0 || GridBarAppointments.Count > 0;
			}
		}

		/// <summary>
		/// Whether or not this instance has any appointments on the recall tab
		/// </summary>
		public bool HasScheduledRecalls
		{
			get
			{
				return RecallAppointments.Count > 0;
			}
		}

		/// <summary>
		/// Tells whether or not the next dental visit date is overdue
		/// </summary>
		public bool IsDentalVisitOverdue
		{
			get
			{
				// Compares against local midnight today, so only dates before today count: a value
				// of today at 09:00 is not less than today at 00:00 and gives false, while any
				// time yesterday gives true. A null date reads as not overdue.
				return NextDentalVisitDate == null
					? false
					: NextDentalVisitDate.GetValueOrDefault() < DateTime.Today;
			}
		}

		/// <summary>
		/// Tells whether or not the next progress evaluation date is overdue
		/// </summary>
		public bool IsProgressEvaluationOverdue
		{
			get
			{
				// Same rule as IsDentalVisitOverdue: null gives false, and only dates before
				// today's midnight are overdue.
				return NextProgressEvaluationDate == null
					? false
					: NextProgressEvaluationDate.GetValueOrDefault() < DateTime.Today;
			}
		}

		/// <summary>
		/// List of 'made' appointments
		/// </summary>
		public List<ExplorerMadeAppointment> MadeAppointments
		{
			get
			{
				if ( _madeAppointments == null )
					_madeAppointments = new List<ExplorerMadeAppointment>();
				return _madeAppointments;
			}
		}

		/// <summary>
		/// List of 'recall' appointments
		/// </summary>
		public List<ExplorerMadeAppointment> RecallAppointments
		{
			get
			{
				if ( _recallAppointments == null )
					_recallAppointments = new List<ExplorerMadeAppointment>();
				return _recallAppointments;
			}
		}
		#endregion

		#region Data Members
		/// <summary>
		/// Auto-properties such as this one, PatientId, LastKeptAppointmentId, the
		/// NextPendingGridBar values and Dentist raise no PropertyChanged, so bound views do not
		/// refresh when they change.
		/// </summary>
		[DataMember]
		public List<DateTime> KeptAppointmentTimes { get; set; }

		[DataMember]
		public string FullName
		{
			get { return _fullName; }
			set
			{
				// Setters of this kind assign and raise PropertyChanged on every call, even when
				// the value is unchanged, so repeated identical assignments still notify
				// listeners.
				_fullName = value;
				RaisePropertyChanged( "FullName" );
			}
		}

		[DataMember]
		public string NickName
		{
			get { return _nickName; }
			set
			{
				_nickName = value;
				RaisePropertyChanged( "NickName" );
			}
		}

		[DataMember]
		public string PrimaryCode
		{
			get { return _primaryCode; }
			set
			{
				_primaryCode = value;
				RaisePropertyChanged( "PrimaryCode" );
			}
		}

		[DataMember]
		public bool HasPendingGroupedAppointments { get; set; }

		[DataMember]
		public double KeptAppointmentPercentage
		{
			get { return _keptAppointmentPercentage; }
			set
			{
				_keptAppointmentPercentage = value;
				RaisePropertyChanged( "KeptAppointmentPercentage" );
			}
		}

		[DataMember]
		public int AppointmentHistoryCount
		{
			get { return _appointmentHistoryCount; }
			set
			{
				_appointmentHistoryCount = value;
				RaisePropertyChanged( "AppointmentHistoryCount" );
			}
		}

		[DataMember]
		public int AssistantId
		{
			get { return _assistantId; }
			set
			{
				_assistantId = value;
				RaisePropertyChanged( "AssistantId" );
			}
		}

		[DataMember]
		public int DentalVisitCycle
		{
			get { return _dentalVisitCycle; }
			set
			{
				_dentalVisitCycle = value;
				RaisePropertyChanged( "DentalVisitCycle" );
			}
		}

		[DataMember]
		public int FamilyMadeAppointmentCount
		{
			get { return _familyMadeAppointmentCount; }
			set
			{
				_familyMadeAppointmentCount = value;
				RaisePropertyChanged( "FamilyMadeAppointmentCount" );
			}
		}

		[DataMember]
		public int KeptSequenceDetailCount
		{
			get { return _keptSequenceDetailCount; }
			set
			{
				_keptSequenceDetailCount = value;
				RaisePropertyChanged( "KeptSequenceDetailCount" );
			}
		}

		[DataMember]
		public int LastKeptAppointmentId { get; set; }

		/// <summary>
		/// The property name differs from its field; the event carries the property name, which is
		/// what bindings match on.
		/// </summary>
		[DataMember]
		public int LateEarlyAverageMinutes
		{
			get { return _lateEarlyMinutes; }
			set
			{
				_lateEarlyMinutes = value;
				RaisePropertyChanged( "LateEarlyAverageMinutes" );
			}
		}

		[DataMember]
		public int NextPendingGridBarProcedureId { get; set; }

		[DataMember]
		public int NextSequenceProcedureId
		{
			get { return _nextSequenceProcedureId; }
			set
			{
				_nextSequenceProcedureId = value;
				RaisePropertyChanged( "NextSequenceProcedureId" );
			}
		}

		[DataMember]
		public int OfficeId
		{
			get { return _officeId; }
			set
			{
				_officeId = value;
				RaisePropertyChanged( "OfficeId" );
			}
		}

		[DataMember]
		public int OrthodontistId
		{
			get { return _orthodontistId; }
			set
			{
				_orthodontistId = value;
				RaisePropertyChanged( "OrthodontistId" );
			}
		}

		[DataMember]
		public int PatientId { get; set; }

		[DataMember]
		public int ProgressEvaluationCycle
		{
			get { return _progressEvaluationCycle; }
			set
			{
				_progressEvaluationCycle = value;
				RaisePropertyChanged( "ProgressEvaluationCycle" );
			}
		}

		[DataMember]
		public int TreatmentSequenceCount
		{
			get { return _treatmentSequenceCount; }
			set
			{
				_treatmentSequenceCount = value;
				RaisePropertyChanged( "TreatmentSequenceCount" );
			}
		}

		[DataMember]
		public int NextPendingGridBarTxChartRow { get; set; }

		[DataMember]
		public System.DateTime NextSequenceProcedureDate
		{
			get { return _nextSequenceProcedureDate; }
			set
			{
				_nextSequenceProcedureDate = value;
				RaisePropertyChanged( "NextSequenceProcedureDate" );
			}
		}

		[DataMember]
		public DateTime NextPendingGridBarProcedureDate { get; set; }

		[DataMember]
		public DateTime? LastDentalVisitDate
		{
			get { return _lastDentalVisitDate; }
			set
			{
				_lastDentalVisitDate = value;
				RaisePropertyChanged( "LastDentalVisitDate" );
			}
		}

		[DataMember]
		public DateTime? LastProgressEvaluationDate
		{
			get { return _lastProgressEvaluationDate; }
			set
			{
				_lastProgressEvaluationDate = value;
				RaisePropertyChanged( "LastProgressEvaluationDate" );
			}
		}

		[DataMember]
		public DateTime? NextDentalVisitDate
		{
			get { return _nextDentalVisitDate; }
			set
			{
				_nextDentalVisitDate = value;
				RaisePropertyChanged( "NextDentalVisitDate" );
			}
		}

		[DataMember]
		public DateTime? NextProgressEvaluationDate
		{
			get { return _nextProgressEvaluationDate; }
			set
			{
				_nextProgressEvaluationDate = value;
				RaisePropertyChanged( "NextProgressEvaluationDate" );
			}
		}

		[DataMember]
		public ProfessionalSmall Dentist { get; set; }
		#endregion
		
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the event only when at least one handler is attached; with none the call does
		/// nothing. Being protected, it lets subclasses notify under their own property names.
		/// </summary>
		protected void RaisePropertyChanged( string name )
		{
			if ( PropertyChanged != null )
				PropertyChanged( this, new PropertyChangedEventArgs( name ) );
		}
	}
}
