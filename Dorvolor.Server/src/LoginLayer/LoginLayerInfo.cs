/*
 * A serializable description of a login endpoint whose property setters all raise PropertyChanged.
 * Setting ServerDnsName or Port also rebuilds LoginLayerBaseAddress as a net.tcp address.
 * Identifier creates a Guid the first time it is read while empty.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Dorvolor.DataTypes.ExtensionMethods;


namespace Dorvolor.Server.LoginLayer
{
    [DataContract]
    public class LoginLayerInfo : INotifyPropertyChanged
    {
        #region fields

        private string _serverDnsName;
        private string _description;
        private bool _useReliable;
        private int _port;
        /// <summary>
        /// Set directly or derived by CreateEndpointAddress; a later ServerDnsName or Port change
        /// overwrites a manually assigned value.
        /// </summary>
        private string _loginLayerBaseAddress;
        private Guid _identifier;

        public event PropertyChangedEventHandler PropertyChanged;
        private string _certificateName;

        #endregion

        #region properties

        [DataMember]
        public string LoginLayerBaseAddress
        {
            get
            { return _loginLayerBaseAddress; }
            set
            {
                _loginLayerBaseAddress = value;
                RaisePropertyChanged("LoginLayerBaseAddress");
            }
        }

        [DataMember]
        public string ServerDnsName
        {
            get
            { return _serverDnsName; }
            set
            {
                _serverDnsName = value;
                RaisePropertyChanged("ServerDnsName");
                // Runs after this property's notification; because CreateEndpointAddress assigns
                // through the LoginLayerBaseAddress setter, a second PropertyChanged for that
                // property can follow.
                CreateEndpointAddress();
            }
        }

        [DataMember]
        public string Description
        {
            get
            { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }

        [DataMember]
        public bool UseReliable
        {
            get
            { return _useReliable; }
            set
            {
                _useReliable = value;
                RaisePropertyChanged("UseReliable");
            }
        }
        [DataMember]
        public int Port
        {
            get
            { return _port; }
            set
            {
                _port = value;
                RaisePropertyChanged("Port");
                CreateEndpointAddress();
            }
        }
        [DataMember]
        public Guid Identifier
        {
            get
            {
                // Reading an empty identifier generates and stores a new Guid without raising
                // PropertyChanged, so serializing an instance with no identifier writes a freshly
                // generated one.
                if (_identifier == Guid.Empty)
                {
                    _identifier = Guid.NewGuid();
                }

                return _identifier;
            }
            set
            {
                _identifier = value;
                RaisePropertyChanged("Identifier");
            }
        }

        private void CreateEndpointAddress()
        {
            if (Port > 0 && ServerDnsName.HasContent())
            {
                LoginLayerBaseAddress = String.Format("net.tcp://{0}:{1}/", ServerDnsName, Port);
            }
        }
        /// <summary>
        /// Protected, so derived classes can raise notifications; with no subscribers the event is
        /// null and nothing is raised.
        /// </summary>
        protected void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        [DataMember]
        public string CertificateName
        {
            get
            {
                return _certificateName;
            }
            set
            {
                _certificateName = value;
                RaisePropertyChanged("CertificateName");
            }
        }

        #endregion
    }
}
