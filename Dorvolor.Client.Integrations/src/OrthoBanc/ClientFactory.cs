/*
 * Builds WCF clients for the six OrthoBanc gateway services, with a production and a test factory
 * method for each. Every factory pairs a fixed endpoint URL from the constants below with a
 * binding from GetBinding, so all twelve clients share the same security mode, message size limits
 * and reader quotas. Each call constructs a new client and nothing is cached, so the caller owns
 * the returned instance and its lifetime.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using Dorvolor.Client.Integrations.OrthoBanc.Accounts;
using Dorvolor.Client.Integrations.OrthoBanc.ChangeRequests;
using Dorvolor.Client.Integrations.OrthoBanc.Forms;
using Dorvolor.Client.Integrations.OrthoBanc.Patients;
using Dorvolor.Client.Integrations.OrthoBanc.Reports;
using Dorvolor.Client.Integrations.OrthoBanc.Responsibles;

namespace Dorvolor.Client.Integrations.OrthoBanc
{
    public static class ClientFactory
    {
        #region Properties

        /// <summary>
        /// Production endpoints: each address names one service's .svc file over https, which the
        /// Transport security set in GetBinding requires.
        /// </summary>
        private const string ProductionAccountsServiceUrl = @"https://gatewayservice.orthobanc.com/OB/Services/Accounts.svc";
        private const string ProductionChangeRequestsServiceUrl = @"https://gatewayservice.orthobanc.com/OB/Services/ChangeRequests.svc";
        private const string ProductionFormsServiceUrl = @"https://gatewayservice.orthobanc.com/OB/Services/Forms.svc";
        private const string ProductionPatientsServiceUrl = @"https://gatewayservice.orthobanc.com/OB/Services/Patients.svc";
        private const string ProductionReportsServiceUrl = @"https://gatewayservice.orthobanc.com/OB/Services/Reports.svc";
        private const string ProductionResponsiblesServiceUrl = @"https://gatewayservice.orthobanc.com/OB/Services/Responsibles.svc";

        /// <summary>
        /// Test endpoints use the same paths on a separate host and are also https, so they work
        /// with the same Transport-mode binding.
        /// </summary>
        private const string TestAccountsServiceUrl = @"https://testservice.orthobanc.com/OB/Services/Accounts.svc";
        private const string TestChangeRequestsServiceUrl = @"https://testservice.orthobanc.com/OB/Services/ChangeRequests.svc";
        private const string TestFormsServiceUrl = @"https://testservice.orthobanc.com/OB/Services/Forms.svc";
        private const string TestPatientsServiceUrl = @"https://testservice.orthobanc.com/OB/Services/Patients.svc";
        private const string TestReportsServiceUrl = @"https://testservice.orthobanc.com/OB/Services/Reports.svc";
        private const string TestResponsiblesServiceUrl = @"https://testservice.orthobanc.com/OB/Services/Responsibles.svc";

        #endregion

        /// <summary>
        /// Builds a new BasicHttpBinding on every call, so changing one client's binding does not
        /// affect the others.
        /// </summary>
        internal static Binding GetBinding(BasicHttpSecurityMode securityMode=BasicHttpSecurityMode.None)
        {
            var retVal = new BasicHttpBinding();
            // The incoming argument is overwritten here, so every binding uses Transport security
            // whatever the caller passes, including the test factories that pass None.
            securityMode = BasicHttpSecurityMode.Transport; //Literally impossible without SSL

            retVal.Security.Mode = securityMode;
            // 52428800 bytes is 50 MiB. In the default buffered transfer mode WCF requires
            // MaxBufferSize to equal MaxReceivedMessageSize, so change both together.
            retVal.MaxBufferSize = 52428800;
            // 268435456 bytes is 256 MiB, the limit for the pool that message buffers are drawn
            // from.
            retVal.MaxBufferPoolSize = 268435456;
            retVal.MaxReceivedMessageSize = 52428800;
            // These quotas limit how the XML reader parses each message: nesting up to 102
            // elements deep, strings and arrays up to the same 50 MiB as the whole message, and
            // 16384 bytes (16 KiB) per read and for the name table. A response that exceeds any of
            // them fails to deserialize.
            retVal.ReaderQuotas.MaxDepth = 102;
            retVal.ReaderQuotas.MaxStringContentLength = 52428800;
            retVal.ReaderQuotas.MaxArrayLength = 52428800;
            retVal.ReaderQuotas.MaxBytesPerRead = 16384;
            retVal.ReaderQuotas.MaxNameTableCharCount = 16384;

            return retVal;
        }

        public static AccountsServiceClient GetAccountsClientProduction()
        {
            return new AccountsServiceClient(GetBinding(BasicHttpSecurityMode.Transport), new EndpointAddress(ProductionAccountsServiceUrl));
        }

        public static AccountsServiceClient GetAccountsClientTest()
        {
            // The None passed here has no effect, because GetBinding replaces it with Transport.
            return new AccountsServiceClient(GetBinding(BasicHttpSecurityMode.None), new EndpointAddress(TestAccountsServiceUrl));
        }

        public static ChangeRequestsServiceClient GetChangeRequestsClientProduction()
        {
            return new ChangeRequestsServiceClient(GetBinding(BasicHttpSecurityMode.Transport), new EndpointAddress(ProductionChangeRequestsServiceUrl));
        }

        public static ChangeRequestsServiceClient GetChangeRequestsClientTest()
        {
            return new ChangeRequestsServiceClient(GetBinding(BasicHttpSecurityMode.None), new EndpointAddress(TestChangeRequestsServiceUrl));
        }

        public static FormsServiceClient GetFormsClientProduction()
        {
            return new FormsServiceClient(GetBinding(BasicHttpSecurityMode.Transport), new EndpointAddress(ProductionFormsServiceUrl));
        }

        public static FormsServiceClient GetFormsClientTest()
        {
            return new FormsServiceClient(GetBinding(BasicHttpSecurityMode.None), new EndpointAddress(TestFormsServiceUrl));
        }

        public static PatientsServiceClient GetPatientsClientProduction()
        {
            return new PatientsServiceClient(GetBinding(BasicHttpSecurityMode.Transport), new EndpointAddress(ProductionPatientsServiceUrl));
        }

        public static PatientsServiceClient GetPatientsClientTest()
        {
            return new PatientsServiceClient(GetBinding(BasicHttpSecurityMode.None), new EndpointAddress(TestPatientsServiceUrl));
        }

        public static ReportsServiceClient GetReportsClientProduction()
        {
            return new ReportsServiceClient(GetBinding(BasicHttpSecurityMode.Transport), new EndpointAddress(ProductionReportsServiceUrl));
        }

        public static ReportsServiceClient GetReportsClientTest()
        {
            return new ReportsServiceClient(GetBinding(BasicHttpSecurityMode.None), new EndpointAddress(TestReportsServiceUrl));
        }

        public static ResponsiblesServiceClient GetResponsiblesClientProduction()
        {
            return new ResponsiblesServiceClient(GetBinding(BasicHttpSecurityMode.Transport), new EndpointAddress(ProductionResponsiblesServiceUrl));
        }

        public static ResponsiblesServiceClient GetResponsiblesClientTest()
        {
            return new ResponsiblesServiceClient(GetBinding(BasicHttpSecurityMode.None), new EndpointAddress(TestResponsiblesServiceUrl));
        }
    }
}
