using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

using Dorvolor.Client;
using Dorvolor.Client.Login;
using Dorvolor.Server.Common;
using Dorvolor.Server.Common.Encryption;
using Dorvolor.Server.PresentationLayer;

namespace OurDataAccess
{
    /// <summary>
    /// This application class will be used when Dorvolor is NOT the primary thread.
    /// This application will NOT provide access to the Dorvolor {Office} object that Dorvolor
    /// provides when being the primary thread.
    /// </summary>
    public class DorvolorChildApplication : Application
    {
        private bool _isLoggedIn = false;

        public static DorvolorChildApplication Current { get; private set; }

        public DorvolorChildApplication()
            : base()
        {
            DorvolorChildApplication.Current = this;
            Globals.MainApplication = this; //We need to send the Application out to Dorvolor!
            Globals.PublishVersion = Global.GetPublishVersion(); //This also sends the Publish Suffix to Dorvolor (See Globals)
        }

        public bool IsLoggedIn
        {
            get { return _isLoggedIn; }
            set
            {
                _isLoggedIn = value;
                Globals.IsLoggedIn = _isLoggedIn;
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
        }

        private bool GetTokenAndSetupGlobals(string address)
        {
            Globals.Token = Global.GetIpcClientToken(address);
            Globals.UseReliableSessions = Global.IsPresentationLayerReliable(address);
            OurEndpointAddress.LoginLayerBaseAddress = Global.GetLoginLayerAddress(address);
            OurEndpointAddress.LoginLayerCertificateName = Global.GetLoginLayerCertificateName(address);
            OurEndpointAddress.PresentationLayerBaseAddress = Global.GetPresentationLayerAddress(address);
            OurEndpointAddress.PresentationLayerCertificateName = Global.GetPresentationLayerCertificateName(address);

            Globals.EncryptionKey = Encryption.MD5Hash(Globals.CustomerId);
            Globals.SelectEndpointAddressAndSetupServiceBinding(new List<string> { OurEndpointAddress.PresentationLayerBaseAddress });
            LoadOperatorPassword(address); //Needs to be sent from Dorvolor!
            LoadDatabaseAndLoginInfo(address);
            IsLoggedIn = true;
            return IsLoggedIn;
        }

        public void LoadDatabaseAndLoginInfo(string address)
        {
            if (Global.TryToConnectToIpcHost(address))
            {
                Globals.DatabaseInfo = Global.GetDatabaseInfo(address);
                Globals.LoginServerInfo = Global.GetLoginServerInfo(address);
            }
        }

        //These are the brushes, styles, etc. that Dorvolor uses.
        //This can be sent out to all other applications to provide a similar look & feel.
        public void LoadDefaultResources()
        {
            System.Windows.ResourceDictionary defaultResources = new System.Windows.ResourceDictionary() 
            { Source = new System.Uri("/OurDataAccess;component/DefaultDictionary.xaml", System.UriKind.RelativeOrAbsolute) };
            this.Resources.MergedDictionaries.Add(defaultResources);
        }

        public void LoadOperatorPassword(string address)
        {
            if (Global.TryToConnectToIpcHost(address))
            {
                byte[] encPasswordBytes = Global.GetOperatorPassword(address);
                byte[] decryptedPassword = Encryption.Encrypt(Globals.EncryptionKey, encPasswordBytes);
                Globals.OperatorPassword = System.Text.Encoding.Default.GetString(decryptedPassword);
            }
        }

        public bool LogIntoDorvolor()
        {
            bool? dialogResult = WindowLogin.Login();
            IsLoggedIn = ((null != dialogResult) && dialogResult.Value);
            if (IsLoggedIn) //Setup the Upload Manager but Don't want to Enable it
                Globals.UploadManager.Setup(Globals.OperatorId);
            return IsLoggedIn;
        }

        /// <summary>
        /// Used to login to Dorvolor and populate the Globals Class. Then if
        /// the login is successful, assigns other needed globals.
        /// </summary>
        /// <returns>If Dorvolor is running, returns if Login was successful.</returns>
        public bool ProcessLogin(string address)
        {
            if (Global.TryToConnectToIpcHost(address))
            {
                return GetTokenAndSetupGlobals(address);
            }
            IsLoggedIn = false;
            return IsLoggedIn;
        }

        /// <summary>
        /// Check for Login Information when not as the main UI Thread.
        /// </summary>
        /// <returns>bool - True if anyone of the Host Addresses connects and Logins.</returns>
        public bool ProcessLoginCommandLineArgs(string[] args)
        {
            if (args != null && args.Count() > 0)
            {
                foreach (string address in args)
                {
                    if (Global.TryToConnectToIpcHost(address))
                    {
                        return GetTokenAndSetupGlobals(address);
                    }
                }
            }
            IsLoggedIn = false;
            return IsLoggedIn;
        }
    }
}
