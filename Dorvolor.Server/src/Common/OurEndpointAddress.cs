/*
 * Holds process-wide service addresses and certificate identity names, and builds WCF
 * EndpointAddress objects from them for each service layer. The static constructor fixes the pipe
 * and edge-information bases, then LoadDefaults fills the rest from per-user local XML settings,
 * so every later factory call reads that shared state. Each factory appends "namespace.name.svc"
 * to a base address and, when the matching certificate name is non-blank, attaches a
 * DnsEndpointIdentity. The duplex presentation address is derived lazily from the presentation
 * address and cached until that address is set again.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.Common;

namespace Dorvolor.Server.Common
{
    public static class OurEndpointAddress
    {
        /// <summary>
        /// Runs once, before first use of any member; every caller therefore sees settings already
        /// loaded unless design mode short-circuited LoadDefaults.
        /// </summary>
        static OurEndpointAddress()
        {
            // Both backing fields must be set before LoadDefaults, because LoadDefaults assigns
            // through the PresentationLayerBaseAddress setter, which resets the duplex cache.
            _presentationLayerBaseAddress = string.Empty;
            _presentationLayerDuplexBaseAddress = string.Empty;

            BaseIpcAddress = "net.pipe://localhost/";
            EdgeInformationBaseAddress = "net.tcp://edgeinformation.vendor.example:59005/";

            // The pipe and edge-information bases above are not settings and stay fixed; only the
            // members below are read from XML.
            LoadDefaults();
        }

        /// <summary>
        /// Public so callers can re-read settings later; each assignment replaces the current
        /// value, and assigning the presentation address also discards the cached duplex address.
        /// </summary>
        public static void LoadDefaults()
        {
            // Under a designer no settings are read, so the presentation address stays empty and
            // the other addresses and certificate names stay null.
            if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                return;

            // Each read names a setting key, passes a literal fallback string and uses the current
            // user's settings; empty fallbacks leave certificate checks below blank, so no
            // identity is attached.
            PresentationLayerBaseAddress = SettingsHelper.LoadSettingFromLocalXml("PresentationLayerUri", "https://localhost:29002/", LocalSettingsType.CurrentUser);
            PresentationLayerCertificateName = SettingsHelper.LoadSettingFromLocalXml("PresentationLayerCertificateName", "edgedatacenter.vendor.example", LocalSettingsType.CurrentUser);
            PresentationLayerCertificateSubjectName = SettingsHelper.LoadSettingFromLocalXml("PresentationLayerCertificateSubjectName", string.Empty, LocalSettingsType.CurrentUser);

            LoginLayerBaseAddress = SettingsHelper.LoadSettingFromLocalXml("LoginLayerUri", "net.tcp://localhost:59000/", LocalSettingsType.CurrentUser);
            LoginLayerCertificateName = SettingsHelper.LoadSettingFromLocalXml("LoginLayerCertificateName", "edgedatacenter.vendor.example", LocalSettingsType.CurrentUser);
            LoginLayerCertificateSubjectName = SettingsHelper.LoadSettingFromLocalXml("LoginLayerCertificateSubjectName", string.Empty, LocalSettingsType.CurrentUser);

            DataLayerBaseAddress = SettingsHelper.LoadSettingFromLocalXml("DataLayerUri", "net.tcp://localhost:59003/", LocalSettingsType.CurrentUser);
            // Data and business layers default to a blank certificate name, so by default their
            // endpoints carry no DNS identity, unlike login, presentation and web portal.
            DataLayerCertificateName = SettingsHelper.LoadSettingFromLocalXml("DataLayerCertificateName", string.Empty, LocalSettingsType.CurrentUser);
            DataLayerCertificateSubjectName = SettingsHelper.LoadSettingFromLocalXml("DataLayerCertificateSubjectName", string.Empty, LocalSettingsType.CurrentUser);

            BusinessLayerBaseAddress = SettingsHelper.LoadSettingFromLocalXml("BusinessLayerUri", "net.tcp://localhost:59001/", LocalSettingsType.CurrentUser);
            BusinessLayerCertificateName = SettingsHelper.LoadSettingFromLocalXml("BusinessLayerCertificateName", string.Empty, LocalSettingsType.CurrentUser);
            BusinessLayerCertificateSubjectName = SettingsHelper.LoadSettingFromLocalXml("BusinessLayerCertificateSubjectName", string.Empty, LocalSettingsType.CurrentUser);

            WebPortalBaseAddress = SettingsHelper.LoadSettingFromLocalXml("WebPortalUri", "https://localhost:59004/", LocalSettingsType.CurrentUser);
            WebPortalCertificateName = SettingsHelper.LoadSettingFromLocalXml("WebPortalCertificateName", "edgedatacenter.vendor.example", LocalSettingsType.CurrentUser);
            WebPortalCertificateSubjectName = SettingsHelper.LoadSettingFromLocalXml("WebPortalCertificateSubjectName", string.Empty, LocalSettingsType.CurrentUser);

            // The integration-layer names are loaded here but no factory in this class reads them.
            IntegrationLayerCertificateName = SettingsHelper.LoadSettingFromLocalXml("IntegrationLayerCertificateName", "edgedatacenter.vendor.example", LocalSettingsType.CurrentUser);
            IntegrationLayerCertificateSubjectName = SettingsHelper.LoadSettingFromLocalXml("IntegrationLayerCertificateSubjectName", string.Empty, LocalSettingsType.CurrentUser);

            WebPortalAddress = SettingsHelper.LoadSettingFromLocalXml("WebPortalAddress", "edgedatacenter.vendor.example", LocalSettingsType.CurrentUser);
        }

        /// <summary>
        /// Setting a new value clears the derived duplex address so the next read of
        /// PresentationLayerDuplexBaseAddress recomputes it from this value.
        /// </summary>
        public static string PresentationLayerBaseAddress
        {
            get { return _presentationLayerBaseAddress; }
            set
            {
                _presentationLayerBaseAddress = value;
                _presentationLayerDuplexBaseAddress = string.Empty;
            }
        }

        /// <summary>
        /// Derived and cached; recomputed whenever the cache is blank, including after the
        /// presentation address is reassigned.
        /// </summary>
        public static string PresentationLayerDuplexBaseAddress
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_presentationLayerDuplexBaseAddress))
                {
                    _presentationLayerDuplexBaseAddress = PresentationLayerBaseAddress;
                    _presentationLayerDuplexBaseAddress = _presentationLayerDuplexBaseAddress.Replace("https", "net.tcp");
                    _presentationLayerDuplexBaseAddress = _presentationLayerDuplexBaseAddress.Replace("http", "net.tcp");
                    _presentationLayerDuplexBaseAddress = _presentationLayerDuplexBaseAddress.Replace("290", "590");
                    _presentationLayerDuplexBaseAddress = _presentationLayerDuplexBaseAddress.Replace("190", "490");
                }

                return _presentationLayerDuplexBaseAddress;
            }

        }



        /// <summary>
        /// These base addresses are concatenated directly with the service name, so they need a
        /// trailing slash to form a valid path.
        /// </summary>
        public static string BusinessLayerBaseAddress { get; set; }

        public static string DataLayerBaseAddress { get; set; }

        public static string LoginLayerBaseAddress { get; set; }

        public static string WebPortalBaseAddress { get; set; }

        /// <summary>
        /// Only the static constructor assigns these two.
        /// </summary>
        public static string BaseIpcAddress { get; private set; }

        public static string EdgeInformationBaseAddress { get; private set; }

        /// <summary>
        /// Backing fields for the presentation address and its derived duplex form; no other member
        /// writes them.
        /// </summary>
        private static string _presentationLayerBaseAddress;

        private static string _presentationLayerDuplexBaseAddress;

        public static string PresentationLayerCertificateName { get; set; }

        public static string PresentationLayerCertificateSubjectName { get; set; }

        public static string BusinessLayerCertificateName { get; set; }

        public static string BusinessLayerCertificateSubjectName { get; set; }

        public static string DataLayerCertificateName { get; set; }

        public static string DataLayerCertificateSubjectName { get; set; }

        public static string LoginLayerCertificateName { get; set; }

        public static string LoginLayerCertificateSubjectName { get; set; }

        public static string WebPortalCertificateName { get; set; }

        public static string WebPortalCertificateSubjectName { get; set; }

        public static string IntegrationLayerCertificateName { get; set; }

        public static string IntegrationLayerCertificateSubjectName { get; set; }

        public static string WebPortalAddress { get; set; }

        public static EndpointAddress CreateBusinessLayerEndpointAddress(string serviceNamespace, string serviceName)
        {
            if (!string.IsNullOrWhiteSpace(BusinessLayerCertificateName))
                return new EndpointAddress(new Uri(BusinessLayerBaseAddress + serviceNamespace + "." + serviceName + ".svc"), new DnsEndpointIdentity(BusinessLayerCertificateName));

            return new EndpointAddress(new Uri(BusinessLayerBaseAddress + serviceNamespace + "." + serviceName + ".svc"));
        }

        public static EndpointAddress CreateDataLayerEndpointAddress(string serviceNamespace, string serviceName)
        {
            if (!string.IsNullOrWhiteSpace(DataLayerCertificateName))
                return new EndpointAddress(new Uri(DataLayerBaseAddress + serviceNamespace + "." + serviceName + ".svc"), new DnsEndpointIdentity(DataLayerCertificateName));

            return new EndpointAddress(new Uri(DataLayerBaseAddress + serviceNamespace + "." + serviceName + ".svc"));
        }

        /// <summary>
        /// Takes the base address from the caller and never attaches an identity, whatever the
        /// certificate settings.
        /// </summary>
        public static EndpointAddress CreateEdgeInformationEndpointAddress(string baseAddress, string serviceNamespace, string serviceName)
        {
            return new EndpointAddress(new Uri(baseAddress + serviceNamespace + "." + serviceName + ".svc"));
        }

        /// <summary>
        /// Takes the base from the caller but always checks the presentation-layer certificate name
        /// for the identity.
        /// </summary>
        public static EndpointAddress CreateGenericEndpointAddress(string baseAddress, string serviceNamespace, string serviceName)
        {
            if (!string.IsNullOrWhiteSpace(PresentationLayerCertificateName))
                return new EndpointAddress(new Uri(baseAddress + serviceNamespace + "." + serviceName + ".svc"), new DnsEndpointIdentity(PresentationLayerCertificateName));


            return new EndpointAddress(new Uri(baseAddress + serviceNamespace + "." + serviceName + ".svc"));
        }

        public static EndpointAddress CreateLoginLayerEndpointAddress(string serviceNamespace, string serviceName)
        {
            if (!string.IsNullOrWhiteSpace(LoginLayerCertificateName))
                return new EndpointAddress(new Uri(LoginLayerBaseAddress + serviceNamespace + "." + serviceName + ".svc"), new DnsEndpointIdentity(LoginLayerCertificateName));


            return new EndpointAddress(new Uri(LoginLayerBaseAddress + serviceNamespace + "." + serviceName + ".svc"));
        }

        /// <summary>
        /// Returns null instead of an address when the presentation base is blank, as happens in
        /// design mode; callers must handle that.
        /// </summary>
        public static EndpointAddress CreatePresentationLayerEndpointAddress(string serviceNamespace, string serviceName)
        {
            if (!string.IsNullOrWhiteSpace(PresentationLayerBaseAddress))
            {
                if (!string.IsNullOrWhiteSpace(PresentationLayerCertificateName))
                    return new EndpointAddress(new Uri(PresentationLayerBaseAddress + serviceNamespace + "." + serviceName + ".svc"), new DnsEndpointIdentity(PresentationLayerCertificateName));

                return new EndpointAddress(new Uri(PresentationLayerBaseAddress + serviceNamespace + "." + serviceName + ".svc"));
            }

            return null;
        }

        /// <summary>
        /// Builds the same address and identity as CreatePresentationLayerEndpointAddress; only the
        /// method name differs.
        /// </summary>
        public static EndpointAddress CreatePresentationLayerStreamedEndpointAddress(string serviceNamespace, string serviceName)
        {
            if (!string.IsNullOrWhiteSpace(PresentationLayerBaseAddress))
            {
                if (!string.IsNullOrWhiteSpace(PresentationLayerCertificateName))
                    return new EndpointAddress(new Uri(PresentationLayerBaseAddress + serviceNamespace + "." + serviceName + ".svc"), new DnsEndpointIdentity(PresentationLayerCertificateName));

                return new EndpointAddress(new Uri(PresentationLayerBaseAddress + serviceNamespace + "." + serviceName + ".svc"));
            }

            return null;
        }

        /// <summary>
        /// Reading PresentationLayerDuplexBaseAddress here may compute and cache the derived
        /// address; the identity still comes from the presentation certificate name.
        /// </summary>
        public static EndpointAddress CreatePresentationLayerDuplexEndpointAddress(string serviceNamespace, string serviceName)
        {
            if (!string.IsNullOrWhiteSpace(PresentationLayerDuplexBaseAddress))
            {
                if (!string.IsNullOrWhiteSpace(PresentationLayerCertificateName))
                    return new EndpointAddress(new Uri(PresentationLayerDuplexBaseAddress + serviceNamespace + "." + serviceName + ".svc"), new DnsEndpointIdentity(PresentationLayerCertificateName));

                return new EndpointAddress(new Uri(PresentationLayerDuplexBaseAddress + serviceNamespace + "." + serviceName + ".svc"));
            }

            return null;

        }

        public static EndpointAddress CreateWebPortalEndpointAddress(string serviceNamespace, string serviceName)
        {
            // Called on every invocation and before the blank check, so a blank certificate name
            // passes just "CN=".
            PermissiveCertificatePolicy.Enact("CN=" + WebPortalCertificateName);

            if (!string.IsNullOrWhiteSpace(WebPortalCertificateName))
                return new EndpointAddress(new Uri(WebPortalBaseAddress + serviceNamespace + "." + serviceName + ".svc"), new DnsEndpointIdentity(WebPortalCertificateName));


            return new EndpointAddress(new Uri(WebPortalBaseAddress + serviceNamespace + "." + serviceName + ".svc"));
        }

        /// <summary>
        /// Only forwards the flag to PermissiveCertificatePolicy; what the flag changes is decided
        /// there.
        /// </summary>
        public static void SetAllowAllCertificates(bool allow)
        {
            PermissiveCertificatePolicy.AllowAllCertificates = allow;
        }

    }
}
