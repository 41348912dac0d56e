namespace Dorvolor.Client.Integrations.OrthoBanc.Patients {
    
    
    // The operations of this service are not called anywhere in the tree, so the contract lists none.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/", ConfigurationName="OrthoBanc.Patients.IPatientsService")]
    public interface IPatientsService {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class PatientsServiceClient : System.ServiceModel.ClientBase<Dorvolor.Client.Integrations.OrthoBanc.Patients.IPatientsService>, Dorvolor.Client.Integrations.OrthoBanc.Patients.IPatientsService {
        
        public PatientsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    }
}
