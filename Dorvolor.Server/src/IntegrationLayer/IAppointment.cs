/*
 * Declares the integration-layer contract for appointments. Every operation takes an
 * IntegrationToken first, and data comes back as byte arrays or a string.
 */
using System;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.FaultExceptions;

namespace Dorvolor.Server.IntegrationLayer
{
    /// <summary>
    /// Contract
    /// </summary>
    [ServiceContract]
    public interface IAppointment : IBaseIntegrationLayerContract
    {

        [OperationContract]
        void SetAppointmentReminderStatus(IntegrationToken integrationToken, int appointmentId, AppointmentReminderStatus reminderStatus);

        /// <summary>
        /// GetAppointmentInfo and GetAppointmentInfoEx take the same token and AppointmentFilter,
        /// and both return a byte array.
        /// </summary>
        [OperationContract]
        byte[] GetAppointmentInfo(IntegrationToken integrationToken, AppointmentFilter filter);

        [OperationContract]
        byte[] GetAppointmentInfoEx(IntegrationToken integrationToken, AppointmentFilter filter);

        [OperationContract]
        string GetProcedures(IntegrationToken integrationToken);

        /// <summary>
        /// The grid image is requested by screenDensity, imageWidth, imageHeight and date, and it
        /// is returned as a byte array.
        /// </summary>
        [OperationContract]
        byte[] GetGridImage(IntegrationToken integrationToken, float screenDensity, int imageWidth, int imageHeight, DateTime date);

        [OperationContract]
        void SetOperatoryAction(IntegrationToken integrationToken, int appointmentId, int patientId);
    }
}
