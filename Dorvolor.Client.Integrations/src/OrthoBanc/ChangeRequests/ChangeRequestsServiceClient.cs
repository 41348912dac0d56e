namespace Dorvolor.Client.Integrations.OrthoBanc.ChangeRequests {
    
    
    // The operations of this service are not called anywhere in the tree, so the contract lists none.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/", ConfigurationName="OrthoBanc.ChangeRequests.IChangeRequestsService")]
    public interface IChangeRequestsService {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ChangeRequestsServiceClient : System.ServiceModel.ClientBase<Dorvolor.Client.Integrations.OrthoBanc.ChangeRequests.IChangeRequestsService>, Dorvolor.Client.Integrations.OrthoBanc.ChangeRequests.IChangeRequestsService {
        
        public ChangeRequestsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    }
}
