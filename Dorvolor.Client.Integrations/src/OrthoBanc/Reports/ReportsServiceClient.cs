namespace Dorvolor.Client.Integrations.OrthoBanc.Reports {
    
    
    // The operations of this service are not called anywhere in the tree, so the contract lists none.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/", ConfigurationName="OrthoBanc.Reports.IReportsService")]
    public interface IReportsService {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ReportsServiceClient : System.ServiceModel.ClientBase<Dorvolor.Client.Integrations.OrthoBanc.Reports.IReportsService>, Dorvolor.Client.Integrations.OrthoBanc.Reports.IReportsService {
        
        public ReportsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    }
}
