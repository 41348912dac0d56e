namespace Dorvolor.Client.Integrations.OrthoBanc.Forms {
    
    
    // The operations of this service are not called anywhere in the tree, so the contract lists none.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://gatewayservice.orthobanc.com/OB/", ConfigurationName="OrthoBanc.Forms.IFormsService")]
    public interface IFormsService {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class FormsServiceClient : System.ServiceModel.ClientBase<Dorvolor.Client.Integrations.OrthoBanc.Forms.IFormsService>, Dorvolor.Client.Integrations.OrthoBanc.Forms.IFormsService {
        
        public FormsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    }
}
