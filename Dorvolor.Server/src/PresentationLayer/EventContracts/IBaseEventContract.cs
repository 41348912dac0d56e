using System.ServiceModel;

namespace Dorvolor.Server.PresentationLayer.EventContracts
{
    /// <summary>
    /// The base of every callback contract that the server pushes events through.
    /// </summary>
    [ServiceContract]
    public interface IBaseEventContract
    {
    }
}
