/*
 * One-way SMS events giving the SMS id and foreign number for each message received or sent; the
 * global contract repeats both.
 */
using System.ServiceModel;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    [ServiceContract]
    public interface ISmsEvents : IBaseEventContract
    {
        [OperationContract(IsOneWay = true)]
        void OnSmsReceived(int smsId, string foreignNumber);

        [OperationContract(IsOneWay = true)]
        void OnSmsSent(int smsId, string foreignNumber);
    }
}
