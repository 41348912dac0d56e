/*
 * Declares the integration-layer contract for animations, and WebInvoke also exposes both
 * operations as JSON POST endpoints.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.Server.FaultExceptions;
using System.ServiceModel.Web;

namespace Dorvolor.Server.IntegrationLayer
{
    /// <summary>
    /// Contract for the Animation Layer.
    /// </summary>
    [ServiceContract]
    public interface IAnimation : IBaseIntegrationLayerContract
    {
        /// <summary>
        /// Posts integrationToken as the JSON body to the GetAnimations/ URI and receives a JSON
        /// list of EdgeAnimationAsset.
        /// </summary>
        [OperationContract,WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,ResponseFormat = WebMessageFormat.Json,UriTemplate = "GetAnimations/")]
        List<EdgeAnimationAsset> GetAnimations(IntegrationToken integrationToken);

        /// <summary>
        /// BodyStyle is set to Wrapped because this operation takes two parameters, and each one is
        /// carried in the JSON body under its own name. Unlike GetAnimations, it takes an
        /// integrationIdentifier rather than a token.
        /// </summary>
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped, UriTemplate = "RegisterEdgeAnimationsMobile/")]
        [OperationContract]
        void RegisterEdgeAnimationsMobile(string integrationIdentifier, EdgeAnimationsMobileCredentials credentials);
    }

}
