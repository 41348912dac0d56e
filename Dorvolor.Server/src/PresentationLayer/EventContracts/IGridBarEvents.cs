/*
 * One-way events for the grid bar and needs-appointment lists: entries added or removed, a patient
 * scheduled or found without an appointment, grid bars created or deleted, and sooner-if-possible
 * changes. Each operation matches one in the global event contract by name and parameters.
 */
using System;
using System.ServiceModel;

using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface IGridBarEvents : IBaseEventContract
    {
        [OperationContract(IsOneWay = true)]
        void NeedsAppointmentAdded(GridBarAppointment appointment);

        [OperationContract(IsOneWay = true)]
        void NeedsAppointmentRemoved(int appointmentId);

        [OperationContract(IsOneWay = true)]
        void PatientScheduled(int patientId);

        [OperationContract(IsOneWay = true)]
        void PatientNeedsAppointment(GridBarPatient patientWithoutAppointment);

        /// <summary>
        /// RefreshNeedsAppointment and RefreshGridBar carry no data, so a receiver has to reload on
        /// its own.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RefreshNeedsAppointment();

        /// <summary>
        /// In both this contract and the global one, only GridBarCreated carries
        /// ReferencePreservingDataContractFormat, so the two declarations stay alike.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        [ReferencePreservingDataContractFormat]
        void GridBarCreated(GridBar gridBar, Guid initiatingControlId);

        [OperationContract(IsOneWay = true)]
        void GridBarDeleted(int gridBarId, Guid initiatingControlId);

        [OperationContract(IsOneWay = true)]
        void GridBarAppointmentRemoved(int gridBarId, int appointmentId);

        [OperationContract(IsOneWay = true)]
        void GridBarAppointmentAdded(GridBarAppointment appointment, int gridBarId);

        [OperationContract(IsOneWay = true)]
        void RefreshGridBar();

        [OperationContract(IsOneWay = true)]
        void SoonerIfPossibleRemoved(int appointmentId, Guid controlId);

        [OperationContract(IsOneWay = true)]
        void SoonerIfPossibleAdded(Dorvolor.DataTypes.DataClasses.GridBarAppointment appointment);
    }
}
