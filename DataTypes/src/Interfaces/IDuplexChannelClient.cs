/*
 * Exposes a WCF callback InstanceContext plus methods to clear it and clean up.
 */
using System.ServiceModel;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface IDuplexChannelClient
    {
        InstanceContext Context { get; }
        void ContextClear();
        void Cleanup();
    }
}
