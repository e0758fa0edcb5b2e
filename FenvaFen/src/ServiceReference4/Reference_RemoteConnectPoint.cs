namespace FenvaFen.ServiceReference4 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference4.IRemoteConnectPoint", CallbackContract=typeof(IRemoteConnectPointCallback))]
    public interface IRemoteConnectPoint {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteConnectPoint/Ping", ReplyAction="http://tempuri.org/IRemoteConnectPoint/PingResponse")]
        void Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteConnectPoint/Login", ReplyAction="http://tempuri.org/IRemoteConnectPoint/LoginResponse")]
        void Login(BraleTra.ServiceTypes.UUID uuid, [System.ServiceModel.MessageParameterAttribute(Name="login")] string login1, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteConnectPoint/UpdateConnectionList", ReplyAction="http://tempuri.org/IRemoteConnectPoint/UpdateConnectionListResponse")]
        void UpdateConnectionList(BraleTra.ServiceTypes.RemotePort Set);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteConnectPoint/RemoveConnection", ReplyAction="http://tempuri.org/IRemoteConnectPoint/RemoveConnectionResponse")]
        void RemoveConnection(BraleTra.ServiceTypes.RemotePort Set);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteConnectPoint/onConnect", ReplyAction="http://tempuri.org/IRemoteConnectPoint/onConnectResponse")]
        bool onConnect(BraleTra.ServiceTypes.UUID parent, BraleTra.ServiceTypes.UUID connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteConnectPoint/onData", ReplyAction="http://tempuri.org/IRemoteConnectPoint/onDataResponse")]
        void onData(BraleTra.ServiceTypes.UUID connection, byte[] data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteConnectPoint/onClose", ReplyAction="http://tempuri.org/IRemoteConnectPoint/onCloseResponse")]
        void onClose(BraleTra.ServiceTypes.UUID connection);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IRemoteConnectPointCallback {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteConnectPoint/Open", ReplyAction="http://tempuri.org/IRemoteConnectPoint/OpenResponse")]
        void Open(BraleTra.ServiceTypes.UUID connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteConnectPoint/Send", ReplyAction="http://tempuri.org/IRemoteConnectPoint/SendResponse")]
        void Send(BraleTra.ServiceTypes.UUID connection, byte[] data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteConnectPoint/Close", ReplyAction="http://tempuri.org/IRemoteConnectPoint/CloseResponse")]
        void Close(BraleTra.ServiceTypes.UUID connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteConnectPoint/Status", ReplyAction="http://tempuri.org/IRemoteConnectPoint/StatusResponse")]
        void Status(BraleTra.ServiceTypes.UUID connection, [System.ServiceModel.MessageParameterAttribute(Name="status")] string status1);
    }
}
