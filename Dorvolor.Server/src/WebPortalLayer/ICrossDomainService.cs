/*
 * Answers an HTTP GET on ClientAccessPolicy.xml with a raw Message, bypassing data-contract
 * serialization of the body.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;

namespace Dorvolor.Server.WebPortalLayer
{
    [ServiceContract]
    public interface ICrossDomainService
    {
        [OperationContract]
        [WebGet(UriTemplate = "ClientAccessPolicy.xml")]
        Message ProvidePolicyFile();

    }
}
