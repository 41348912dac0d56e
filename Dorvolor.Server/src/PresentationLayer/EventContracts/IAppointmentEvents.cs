/*
 * Declares appointment notifications as a WCF service contract in which every operation is
 * one-way, so the sender gets no return value and no fault back once the message is sent. Several
 * events carry a Guid control id next to the record ids. Two older operations stay in the
 * contract, marked obsolete, beside their wider forms.
 */
using System;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
	[ServiceContract]
	public interface IAppointmentEvents : IBaseEventContract
	{
		[OperationContract(IsOneWay = true)]
		void AppointmentProcessedKept(int patientId, int appointmentId, DateTime appointmentDate, Guid initiatingControlId);

		[OperationContract(IsOneWay = true)]
		void TemplateChanged(DateTime dateOfTemplateChange);

		[OperationContract(IsOneWay = true)]
		[Obsolete("Was replaced by OnAppointmentScheduled")]
		void AppointmentScheduled(DateTime dateTime);

		/// <summary>
		/// Sends the patient id as well as the time that the obsolete AppointmentScheduled sends,
		/// and it is a separate operation with its own name.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void OnAppointmentScheduled(DateTime dateTime, int patientId);

		[OperationContract(IsOneWay = true)]
		void AppointmentUpdated(ScheduleAppointmentHelper updatedAppointment, Guid initiatingControlId);

		[OperationContract(IsOneWay = true)]
		[Obsolete("Was replaced by OnAppointmentProcessed")]
		void AppointmentProcessed(int appointmentId, Guid initializingControlId);

		/// <summary>
		/// WCF builds message parts from parameter names, so renaming initializingControlId here
		/// changes the contract that existing callers send.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void OnAppointmentProcessed(int appointmentId, int patientId, Guid initializingControlId);
		
		[OperationContract(IsOneWay = true)]
		void GridNotesChanged(int templateId, Guid initiatingControlId);

		[OperationContract(IsOneWay = true)]
		void ReminderStatusChanged(int appointmentId, AppointmentReminderStatus reminderStatus, Guid controlId);
	}
}
