using System;
using System.Net.Security;
using System.ServiceModel;

namespace Dorvolor.Server
{
    /// <summary>
    /// Named pipe binding with enlarged quotas and long send and receive timeouts.
    /// </summary>
    public class OurNetNamedPipeBinding : NetNamedPipeBinding
    {
        public OurNetNamedPipeBinding()
        {
            // 32 MiB, which matches MaxReceivedMessageSize so a full-size array still fits in one
            // message.
            ReaderQuotas.MaxArrayLength = 33554432;
            ReaderQuotas.MaxBytesPerRead = 16384;
            ReaderQuotas.MaxDepth = 1024;
            ReaderQuotas.MaxStringContentLength = 33554432;
            ReaderQuotas.MaxNameTableCharCount = 16384;

            OpenTimeout = new TimeSpan(0, 0, 30);
            CloseTimeout = new TimeSpan(0, 0, 30);
            // Fifteen minutes, so large buffered transfers can complete.
            SendTimeout = new TimeSpan(0, 15, 0);
            ReceiveTimeout = new TimeSpan(0, 15, 0);  // this indicates how long we will wait without having received anything, so it likely needs to be long when we are expecting data

            TransactionFlow = false;

            TransferMode = TransferMode.Buffered;

            TransactionProtocol = TransactionProtocol.OleTransactions;

            HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;

            MaxBufferPoolSize = 268435456;  // 256 * 1024 * 1024
            // In buffered mode WCF requires MaxBufferSize to equal MaxReceivedMessageSize, so
            // these two must change together.
            MaxBufferSize = 33554432;  // 32 * 1024 * 1024
            MaxReceivedMessageSize = 33554432;  // 32 * 1024 * 1024
        }
    }
}
