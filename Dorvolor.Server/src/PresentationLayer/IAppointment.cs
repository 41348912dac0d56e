using System.ServiceModel;
using System.Collections.Generic;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.ImagingClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Dorvolor.Server.PresentationLayer {

	/// <summary>
	/// The IAppointment service contract
	/// </summary>
	[ServiceContract]
	public interface IAppointment : IBasePresentationLayerContract {

		#region Appointment Reminder

		/// <summary>
		/// Updates the record of an appointment.  This method should be sent a OneWay Async message.  No results or expectation of
		/// success
		/// </summary>
		/// <param name="appointmentId">The id of the appointment whose reminder status is to be updated</param>
		/// <param name="reminderStatus">Value of the reminder status codes</param>
		/// <param name="initializingControlId">The control id of the editor/control (Scheduler) firing this method.  If this is not null or empty, the editor is notified with a datachange and refresh if it is open.  This is to keep the clients in sync</param>
		[OperationContract( IsOneWay = true )]
		void AppointmentReminderUpdate( int appointmentId, AppointmentReminderStatus reminderStatus, Guid initializingControlId );

		/// <summary>
		/// Updates the record of the appointment from the scheduler
		/// </summary>
		/// <param name="appointmentId">The id of the appointment whose reminder status is to be updated</param>
		/// <param name="reminderStatus">Value of the reminder status codes</param>
		/// <param name="initializingControlId">The control id of the editor/control (Scheduler) firing this method.  If this is not null or empty, the editor is notified with a datachange and refresh if it is open.  This is to keep the clients in sync</param>
		/// <param name="disableRewardPoints">if true this will disable reward points from being changed from default</param>
		/// <remarks>If the reminder status moves to "Sent", the reward rules will be triggered.</remarks>
		[OperationContract( IsOneWay = true )]
		void AppointmentReminderUpdateFromScheduler( int appointmentId, AppointmentReminderStatus reminderStatus, Guid initializingControlId, bool disableRewardPoints );

		/// <summary>
		/// Gets the appointment reminder part of the most recently scheduled future appointment
		/// </summary>
		/// <param name="patientId">The patient id</param>
		/// <returns>
		/// The Appointment info
		/// </returns>
		[OperationContract]
		int GetMostRecentlyScheduledAppointmentId( int patientId );

		#endregion
		#region Appointment General

		/// <summary>
		/// Gets the appointment data
		/// </summary>
		/// <param name="appointmentId">the appointment id</param>
		/// <returns>the appointment data</returns>
		/// <remarks>
		/// This replaces GetSharedSchedulerData
		/// </remarks>
		[OperationContract]
		AppointmentWrapper GetAppointmentData( int appointmentId );

		/// <summary>
		/// Gets the appointment
		/// </summary>
		/// <param name="appointmentId">the appointment id</param>
		/// <returns>the appointment</returns>
		[OperationContract]
		Appointment GetAppointment( int appointmentId );

		/// <summary>
		/// Gets the appointment history items
		/// </summary>
		/// <param name="patientId">the patient to retrieve appointments for</param>
		/// <returns>the appointments</returns>
		[OperationContract]
		List<Appointment> GetAppointmentHistory( int patientId );

		/// <summary>
		/// Gets the appointment history before a given start date.  The task 'shows' starting 3 days prior the Exact
		/// start time.  It is sent from the appointment's start time minus 3 days.  The points to retrieve from are 
		/// from now minus 3 days.
		/// </summary>
		/// <param name="firstDate">The starting time</param>
		/// <returns>
		/// point string separated by semi-colons: 
		/// 2003-01-05 11:34:35PM;2005-06-30 12:00:00AM;2008-09-12 2:20:32PM;
		/// These may be sent to strings if you need cast to datetime.
		/// </returns>
		[OperationContract]
		[SuppressMessage( "Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "string" )]
		string GetFutureAppointmentInfo( DateTime firstDate );

		/// <summary>
		/// Gets appointments after a certain time
		/// </summary>
		/// <param name="filter">The appointment filter</param>
		/// <returns>the appointment bundle</returns>
		[OperationContract]
		byte[] GetIntegratorAppointmentInfo( AppointmentFilter filter );

		#endregion
		#region Scheduler

		/// <summary>
		/// Gets the total number of grid appointments between the dates.  Includes all appointments
		/// </summary>
		/// <param name="firstDate">the start date</param>
		/// <param name="endDate">the end date</param>
		[OperationContract]
		int GetGridAppointmentCount( DateTime firstDate, DateTime endDate );

		/// <summary>
		/// Records information surrounding the overview of the appointment.  These are intended as benchmarks to help determine
		/// behavior or production information.
		/// </summary>
		/// <param name="appointmentId">the appointment to audit</param>
		/// <returns>ID of a database record containing the audit data</returns>
		[OperationContract]
		AppointmentAudit AuditAppointment( int appointmentId );

		/// <summary>
		/// Saves new the appointment status from a queue
		/// </summary>
		/// <param name="appointmentId">Id of the appointment to be updated</param>
		/// <param name="status">The new status</param>
		/// <param name="initializingControlId">The clientId (id of the control or editor firing the event that is asking for the update. 
		/// This is needed to return the information to the sender. Can pass clientId.GetNone()</param>
		/// <remarks>
		/// Obsolete - Parameter needs to be added to consume.  Also makes calls not blocking in order to prevent clients from 
		/// beating the result.  Use <see cref="ProcessAppointment_Ex(int,AppointmentStatusValue,Guid)"/> instead.
		/// </remarks>
		[Obsolete( "This was replaced by ProcessAppointment_Ex to make the call blocking to account for client side timing issues" )]
		[OperationContract( IsOneWay = true )]
		void ProcessAppointment( int appointmentId, AppointmentStatusValue status, Guid initializingControlId );

		/// <summary>
		/// Saves new the appointment status from a queue
		/// </summary>
		/// <param name="appointmentId">Id of the appointment to be updated</param>
		/// <param name="status">The new status</param>
		/// <param name="initializingControlId">The clientId (id of the control or editor firing the event that is asking for the update. 
		/// This is needed to return the information to the sender. Can pass clientId.GetNone()</param>
		[OperationContract]
		void ProcessAppointment_Ex( int appointmentId, AppointmentStatusValue status, Guid initializingControlId );

		/// <summary>
		/// Update appointment.
		/// </summary>
		/// <param name="appointments">List of appointment objects representing the appointment(s) whose record we are updating</param>
		/// <param name="controlId">The control id of the scheduler firing this method.</param>
		/// <remarks>
		/// This is automatically send via the SchedulerClient wrapper.  It will synchronize all clients.
		/// </remarks>
		[OperationContract]
		void UpdateAppointments( List<Appointment> appointments, Guid controlId );

		/// <summary>
		/// Saves an appointment update
		/// </summary>
		/// <param name="appointment">the appointment</param>
		/// <param name="recordChange">if the change should be recorded in the system log</param>
		/// <param name="controlId">The clientId (id of the control or editor firing the event that is asking for the update. 
		/// This is needed to return the information to the sender. Can pass clientId.GetNone()</param>
		[OperationContract]
		void UpdateScheduledAppointment( Appointment appointment, bool recordChange, Guid controlId );

		#endregion
	}
}
