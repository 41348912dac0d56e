using System;
using System.Net.Security;
using System.ServiceModel;

namespace Dorvolor.Server.Common
{
    public class OurNetTcpBinding : NetTcpBinding
    {
        /// <summary>
        /// Encrypted and without a reliable session, like NetTcpBinding's own defaults.
        /// </summary>
        public OurNetTcpBinding()
            : this(true, false)
        {
        }

        public OurNetTcpBinding(bool encrypted, bool reliable)
            : this(encrypted, reliable, new TimeSpan(0, 0, 30), new TimeSpan(0, 15, 0))
        {
        }

        public OurNetTcpBinding(bool encrypted, bool reliable, TimeSpan openTimeout, TimeSpan sendTimeout)
        {
            if (encrypted)
                Security.Mode = SecurityMode.Transport;
            else
                Security.Mode = SecurityMode.None;

            Security.Transport.ProtectionLevel = ProtectionLevel.EncryptAndSign;
            Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
            Security.Message.ClientCredentialType = MessageCredentialType.None;

            ReliableSession.Enabled = reliable;
            ReliableSession.Ordered = false;
            ReliableSession.InactivityTimeout = new TimeSpan(0, 5, 0);  // this indicates how long before a session that hasn't had any activity will be terminated

            ReaderQuotas.MaxArrayLength = 104857600;
            ReaderQuotas.MaxBytesPerRead = 16384;
            ReaderQuotas.MaxDepth = 1024;
            ReaderQuotas.MaxStringContentLength = 104857600;
            ReaderQuotas.MaxNameTableCharCount = 16384;

            OpenTimeout = openTimeout;
            CloseTimeout = new TimeSpan(0, 0, 30);
            SendTimeout = sendTimeout;

            if (reliable)
                ReceiveTimeout = TimeSpan.MaxValue;
            else
                ReceiveTimeout = new TimeSpan(0, 15, 0);  // this indicates how long we will wait without having received anything, so it likely needs to be long when we are expecting data

            TransactionFlow = false;

            TransferMode = TransferMode.Buffered;

            TransactionProtocol = TransactionProtocol.OleTransactions;

            HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;

            ListenBacklog = 1500;  // this indicates how many pending connections can be queued, and defaults to 10, which is way too little
            MaxConnections = 1000;  // the maximum number of connections to the service supported (defaults to 10, but we have a lot more)
            MaxBufferPoolSize = 268435456;  // 256 * 1024 * 1024
            MaxBufferSize = 104857600;  // 100 * 1024 * 1024
            MaxReceivedMessageSize = 104857600;  // 100 * 1024 * 1024
        }
    }
}
