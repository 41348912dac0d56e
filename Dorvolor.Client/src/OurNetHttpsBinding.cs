using System;
using System.ServiceModel;

namespace Dorvolor.Client
{
    /// <summary>
    /// The HTTP counterpart of OurNetTcpBinding for a presentation layer reached by an http: or
    /// https: address: transport security when secure, an optional unordered reliable session,
    /// and the same quotas and timeouts.
    /// </summary>
    public class OurNetHttpsBinding : WSHttpBinding
    {
        public OurNetHttpsBinding(bool secure, bool reliable)
            : base(secure ? SecurityMode.Transport : SecurityMode.None, reliable)
        {
            Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            Security.Message.ClientCredentialType = MessageCredentialType.None;

            ReliableSession.Ordered = false;
            ReliableSession.InactivityTimeout = new TimeSpan(0, 5, 0);

            ReaderQuotas.MaxArrayLength = 104857600;
            ReaderQuotas.MaxBytesPerRead = 16384;
            ReaderQuotas.MaxDepth = 1024;
            ReaderQuotas.MaxStringContentLength = 104857600;
            ReaderQuotas.MaxNameTableCharCount = 16384;

            OpenTimeout = new TimeSpan(0, 0, 30);
            CloseTimeout = new TimeSpan(0, 0, 30);
            SendTimeout = new TimeSpan(0, 15, 0);
            ReceiveTimeout = reliable ? TimeSpan.MaxValue : new TimeSpan(0, 15, 0);

            MaxBufferPoolSize = 268435456;
            MaxReceivedMessageSize = 104857600;
        }
    }

    /// <summary>
    /// The HTTP counterpart of OurNetTcpBindingStreamed, for uploads by stream.
    /// </summary>
    public class OurNetHttpsBindingStreamed : BasicHttpBinding
    {
        public OurNetHttpsBindingStreamed(bool secure)
            : base(secure ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None)
        {
            Security.Transport.ClientCredentialType = HttpClientCredentialType.None;

            ReaderQuotas.MaxArrayLength = 33554432;
            ReaderQuotas.MaxBytesPerRead = 16384;
            ReaderQuotas.MaxDepth = 1024;
            ReaderQuotas.MaxStringContentLength = 33554432;
            ReaderQuotas.MaxNameTableCharCount = 16384;

            OpenTimeout = new TimeSpan(0, 0, 30);
            CloseTimeout = new TimeSpan(0, 0, 30);
            SendTimeout = new TimeSpan(2, 0, 0);
            ReceiveTimeout = new TimeSpan(2, 0, 0);

            TransferMode = TransferMode.Streamed;
            MaxBufferPoolSize = 268435456;
            MaxBufferSize = 65536;
            MaxReceivedMessageSize = 146800640;
        }
    }
}
