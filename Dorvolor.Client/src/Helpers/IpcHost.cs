using System;
using System.Text;
using System.ServiceModel;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.Server;

namespace Dorvolor.Client.Helpers
{
   
    /// <summary>
    /// simple token IPC service hosting for use by activation proxies
    /// </summary>
    public class IpcHost : IDisposable
    {
        static IpcHost _default = null;
        public static IpcHost Default
        {
            get
            {
                // The outer test skips the lock once created; the inner one stops two threads each
                // creating an instance.
                if (null == _default)
                {
                    lock (_lock)
                    {
                        if (null == _default)
                            _default = new IpcHost();
                    }
                }
                return _default;
            }
        }

        public string ServiceName
        {
            get;
            private set;
        }

        Random _random = new Random();
        ServiceHost _host;

        /// <summary>
        /// Probes an address by briefly opening a throwaway host on it; true means the pipe is
        /// already held, and any other failure is rethrown.
        /// </summary>
        public static bool CheckAlreadyInUse(string pipeAddress)
        {
            try
            {
                // create a net pipe binding  with wcf
                Dorvolor.Server.OurNetNamedPipeBinding netBinding = new Dorvolor.Server.OurNetNamedPipeBinding();
                // create a uri address 
                Uri baseAddreses = new Uri(Dorvolor.Server.Common.OurEndpointAddress.BaseIpcAddress + pipeAddress);
                // create an wcf service host
                ServiceHost host = new ServiceHost(typeof(IpcBlankService), new Uri[] { });
                host.AddServiceEndpoint(typeof(IIpcBlankService), netBinding, baseAddreses);
                host.Open();
                host.Close();
                ((IDisposable)host).Dispose();
            }
            catch (AddressAlreadyInUseException)
            {
                return true;
            }
            catch (Exception)
            {
                throw;
            }
            return false;
        }

        public void CloseHost()
        {
            // Cleared first so the next OpenHost picks a new random name, even if closing throws.
            ServiceName = null;
            if (_host == null)
                return;
            try
            {
                try
                {
                    // Close is graceful but can throw, e.g. on a faulted host; Abort then tears it
                    // down without waiting.
                    _host.Close();

                }
                catch (Exception)
                {
                    _host.Abort();

                }
            }
            finally
            {
                ((IDisposable)_host).Dispose();
                // A closed ServiceHost cannot be reopened, so OpenHost must build a new one.
                _host = null;
            }


        }


        /// <summary>
        /// generate a psuido random string to be used as an endpoint name
        /// hence ensuring IPC service is unique
        /// Max of 11 chars 
        /// </summary>
        public string GenerateRandomString()
        {
            StringBuilder builder = new StringBuilder();

            // The upper bound is exclusive, so names run from 6 to 11 characters.
            int count = _random.Next(6, 12);
            // Each pass maps NextDouble in [0,1) to 65..90, the uppercase letters A to Z; e.g. 0.5
            // gives floor(26*0.5+65) = 78, 'N'.
            for (int index = 0; index < count; index++)
            {
               // shift a character to the correct range
                        char character = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * _random.NextDouble() + 65)));
                        builder.Append(character);
            }

            return builder.ToString();
        }
       

        /// <summary>
        /// Open host on a random endpoint name within a named pipe so that the 
        /// future App Library can communicate
        /// </summary>
        public void OpenHost()
        {
            if (_host != null && _host.State == CommunicationState.Opened)
                return;

            // A name kept from an earlier open is reused; only an empty name gets a new one.
            if (!ServiceName.HasContent())
                ServiceName = GenerateRandomString();

            _host = new ServiceHost(typeof(IpcService), new Uri[] { });
            Dorvolor.Server.OurNetNamedPipeBinding netBinding = new Dorvolor.Server.OurNetNamedPipeBinding();
            Uri baseAddreses = new Uri(Dorvolor.Server.Common.OurEndpointAddress.BaseIpcAddress + ServiceName);
            _host.AddServiceEndpoint(typeof(Dorvolor.Server.ClientLayer.IIpcService),netBinding, baseAddreses);


            _host.Open();
        }

        #region IDisposable Members

        public void Dispose()
        {
            CloseHost();
        }
        #endregion
        static object _lock = new object();

    }
}
