namespace RalvaLio.DataServices {
    using System.Data;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DataServicesClient : System.ServiceModel.ClientBase<RalvaLio.DataServices.IDataServices>, RalvaLio.DataServices.IDataServices {
        
        public DataServicesClient() {
        }
        
        public DataServicesClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DataServicesClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataServicesClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataServicesClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool TestConnection() {
            return base.Channel.TestConnection();
        }
        
        public System.Data.DataSet RequestData(System.Guid ApplicationID, string UserName, string Context, string Criteria) {
            return base.Channel.RequestData(ApplicationID, UserName, Context, Criteria);
        }
        
        public string[] RequestOperation(System.Guid ApplicationID, string UserName, string Context, string[] Parameters) {
            return base.Channel.RequestOperation(ApplicationID, UserName, Context, Parameters);
        }
        
        public int StoreData(System.Guid ApplicationID, string UserName, string Context, System.Data.DataSet Data) {
            return base.Channel.StoreData(ApplicationID, UserName, Context, Data);
        }
        
        public string StoreImage(string FileName, byte[] Img) {
            return base.Channel.StoreImage(FileName, Img);
        }
        
        public byte[] GetImage(string FileName) {
            return base.Channel.GetImage(FileName);
        }
    }
}
