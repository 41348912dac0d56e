/*
 * Declares the WCF contract that returns the doctor time for a procedure id as a string.
 */
using System.ServiceModel;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IDoctorTime : IBaseDataLayerContract
    {
        [OperationContract]
        string GetDoctorTime(int procedureId);
    }
}
