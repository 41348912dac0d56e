/*
 * Configures a streamed NetTcpBinding with fixed security, quota, timeout and connection settings,
 * where the constructor flag only switches transport security on or off.
 */
using System;
using System.Net.Security;
using System.ServiceModel;

namespace Dorvolor.Server.Common
{
	public class OurNetTcpBindingStreamed : NetTcpBinding
	{
		public OurNetTcpBindingStreamed(bool encrypted)
		{
			if (encrypted)
				Security.Mode = SecurityMode.Transport;
			else
				Security.Mode = SecurityMode.None;

			// These transport credential settings only matter when the mode above is Transport.
			Security.Transport.ProtectionLevel = ProtectionLevel.EncryptAndSign;
			Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
			Security.Message.ClientCredentialType = MessageCredentialType.None;

			ReliableSession.Enabled = false;
			ReliableSession.Ordered = false;
			ReliableSession.InactivityTimeout = new TimeSpan( 0, 5, 0 ); //5 Min

			ReaderQuotas.MaxArrayLength = 33554432; //32 megs
			ReaderQuotas.MaxBytesPerRead = 16384; //16 kb
			ReaderQuotas.MaxDepth = 1024;
			ReaderQuotas.MaxStringContentLength = 33554432; //32 megs
			ReaderQuotas.MaxNameTableCharCount = 16384; //16kb

			OpenTimeout = new TimeSpan( 0, 0, 30 ); //30 sec
			CloseTimeout = new TimeSpan( 0, 0, 30 ); //30 sec
			SendTimeout = new TimeSpan( 0, 2, 0, 0 ); //2 hr
			ReceiveTimeout = new TimeSpan( 0, 2, 0, 0 ); //2 hr

			TransactionFlow = false;
			TransferMode = TransferMode.Streamed;
			TransactionProtocol = TransactionProtocol.OleTransactions;
			HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
			ListenBacklog = 1500;
			MaxConnections = 1000;
			MaxBufferPoolSize = 268435456; //256 MB
			MaxBufferSize = 65536; //64 KB
			// 146800640 bytes is 140 MB (140 × 1048576); in streamed mode this caps the whole
			// message, while MaxBufferSize above limits only what is buffered.
			MaxReceivedMessageSize = 146800640; 
		}
	}
}
