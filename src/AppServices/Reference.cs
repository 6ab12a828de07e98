namespace RalvaLio.AppServices {
    using System.Data;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AppsClient : System.ServiceModel.ClientBase<RalvaLio.AppServices.IApps>, RalvaLio.AppServices.IApps {
        
        public AppsClient() {
        }
        
        public AppsClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AppsClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AppsClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AppsClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool TestConnection() {
            return base.Channel.TestConnection();
        }
        
        public System.Threading.Tasks.Task<bool> TestConnectionAsync() {
            return base.Channel.TestConnectionAsync();
        }
        
        public System.Data.DataSet GetApps(string UserName, string Language) {
            return base.Channel.GetApps(UserName, Language);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> GetAppsAsync(string UserName, string Language) {
            return base.Channel.GetAppsAsync(UserName, Language);
        }
        
        public System.Data.DataSet GetAppProfile(string UserName, string Language, string AppID) {
            return base.Channel.GetAppProfile(UserName, Language, AppID);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> GetAppProfileAsync(string UserName, string Language, string AppID) {
            return base.Channel.GetAppProfileAsync(UserName, Language, AppID);
        }
    }
}
namespace RalvaLio.AppServices {
    using System.Data;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AppServices.IApps")]
    public interface IApps {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApps/TestConnection", ReplyAction="http://tempuri.org/IApps/TestConnectionResponse")]
        bool TestConnection();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApps/TestConnection", ReplyAction="http://tempuri.org/IApps/TestConnectionResponse")]
        System.Threading.Tasks.Task<bool> TestConnectionAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApps/GetApps", ReplyAction="http://tempuri.org/IApps/GetAppsResponse")]
        System.Data.DataSet GetApps(string UserName, string Language);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApps/GetApps", ReplyAction="http://tempuri.org/IApps/GetAppsResponse")]
        System.Threading.Tasks.Task<System.Data.DataSet> GetAppsAsync(string UserName, string Language);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApps/GetAppProfile", ReplyAction="http://tempuri.org/IApps/GetAppProfileResponse")]
        System.Data.DataSet GetAppProfile(string UserName, string Language, string AppID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IApps/GetAppProfile", ReplyAction="http://tempuri.org/IApps/GetAppProfileResponse")]
        System.Threading.Tasks.Task<System.Data.DataSet> GetAppProfileAsync(string UserName, string Language, string AppID);
    }
}
namespace RalvaLio.DataServices {
    using System.Data;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DataServices.IDataServices")]
    public interface IDataServices {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataServices/TestConnection", ReplyAction="http://tempuri.org/IDataServices/TestConnectionResponse")]
        bool TestConnection();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataServices/RequestData", ReplyAction="http://tempuri.org/IDataServices/RequestDataResponse")]
        System.Data.DataSet RequestData(System.Guid ApplicationID, string UserName, string Context, string Criteria);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataServices/RequestOperation", ReplyAction="http://tempuri.org/IDataServices/RequestOperationResponse")]
        string[] RequestOperation(System.Guid ApplicationID, string UserName, string Context, string[] Parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataServices/StoreData", ReplyAction="http://tempuri.org/IDataServices/StoreDataResponse")]
        int StoreData(System.Guid ApplicationID, string UserName, string Context, System.Data.DataSet Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataServices/StoreImage", ReplyAction="http://tempuri.org/IDataServices/StoreImageResponse")]
        string StoreImage(string FileName, byte[] Img);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataServices/GetImage", ReplyAction="http://tempuri.org/IDataServices/GetImageResponse")]
        byte[] GetImage(string FileName);
    }
}
