/*
 * One-way events for patient sign-in, for operatory and light bar actions given as enums, and for
 * a refresh of one operatory control identified by Guid. The global event contract repeats all
 * four with the same parameters.
 */
using System;
using System.ServiceModel;

using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface IOperatoryEvents : IBaseEventContract
    {
        [OperationContract(IsOneWay = true)]
        void PatientSignedIn(int appointmentId);

        [OperationContract(IsOneWay = true)]
        void OperatoryEvent(int patientId, int appointmentId, OperatoryAction operatoryAction, Guid operatoryControlIdentifier);

        [OperationContract(IsOneWay = true)]
        void LightBarEvent(int patientId, int appointmentId, LightBarAction lightBarAction, Guid operatoryControlIdentifier);

        [OperationContract(IsOneWay = true)]
        void RefreshOperatoryControl(Guid operatoryControlIdentifier);
    }
}
