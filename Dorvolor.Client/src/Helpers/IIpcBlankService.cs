/*
 * WCF service contract whose single operation takes nothing and returns nothing.
 */
using System.ServiceModel;

namespace Dorvolor.Client.Helpers
{
    [ServiceContract]
    interface IIpcBlankService
    {
        [OperationContract]
        void DoNothing();
    }
}
