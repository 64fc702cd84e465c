namespace eSocialNet.eSocialConsulta {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServicoConsultarLoteEventosClient : System.ServiceModel.ClientBase<eSocialNet.eSocialConsulta.ServicoConsultarLoteEventos>, eSocialNet.eSocialConsulta.ServicoConsultarLoteEventos {
        
        public ServicoConsultarLoteEventosClient() {
        }
        
        public ServicoConsultarLoteEventosClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServicoConsultarLoteEventosClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServicoConsultarLoteEventosClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServicoConsultarLoteEventosClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        eSocialNet.eSocialConsulta.ConsultarLoteEventosResponse eSocialNet.eSocialConsulta.ServicoConsultarLoteEventos.ConsultarLoteEventos(eSocialNet.eSocialConsulta.ConsultarLoteEventosRequest request) {
            return base.Channel.ConsultarLoteEventos(request);
        }
        
        public System.Xml.Linq.XElement ConsultarLoteEventos(System.Xml.Linq.XElement consulta) {
            eSocialNet.eSocialConsulta.ConsultarLoteEventosRequest inValue = new eSocialNet.eSocialConsulta.ConsultarLoteEventosRequest();
            inValue.Body = new eSocialNet.eSocialConsulta.ConsultarLoteEventosRequestBody();
            inValue.Body.consulta = consulta;
            eSocialNet.eSocialConsulta.ConsultarLoteEventosResponse retVal = ((eSocialNet.eSocialConsulta.ServicoConsultarLoteEventos)(this)).ConsultarLoteEventos(inValue);
            return retVal.Body.ConsultarLoteEventosResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<eSocialNet.eSocialConsulta.ConsultarLoteEventosResponse> eSocialNet.eSocialConsulta.ServicoConsultarLoteEventos.ConsultarLoteEventosAsync(eSocialNet.eSocialConsulta.ConsultarLoteEventosRequest request) {
            return base.Channel.ConsultarLoteEventosAsync(request);
        }
        
        public System.Threading.Tasks.Task<eSocialNet.eSocialConsulta.ConsultarLoteEventosResponse> ConsultarLoteEventosAsync(System.Xml.Linq.XElement consulta) {
            eSocialNet.eSocialConsulta.ConsultarLoteEventosRequest inValue = new eSocialNet.eSocialConsulta.ConsultarLoteEventosRequest();
            inValue.Body = new eSocialNet.eSocialConsulta.ConsultarLoteEventosRequestBody();
            inValue.Body.consulta = consulta;
            return ((eSocialNet.eSocialConsulta.ServicoConsultarLoteEventos)(this)).ConsultarLoteEventosAsync(inValue);
        }
    }
}
