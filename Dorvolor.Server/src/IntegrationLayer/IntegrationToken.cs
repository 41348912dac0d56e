using System.Runtime.Serialization;

namespace Dorvolor.Server.IntegrationLayer
{
    /// <summary>
    /// The token an integration presents with each call to the integration layer.
    /// </summary>
    [DataContract]
    public class IntegrationToken
    {
    }
}
