namespace FenvaFen.ServiceReference2 {
    
    
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference2.IHubReversePoint", CallbackContract=typeof(IHubReversePointCallback))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IHubReversePoint {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientCallback/ConnectionKey", ReplyAction="http://tempuri.org/IClientCallback/ConnectionKeyResponse")]
        void ConnectionKey(BraleTra.ServiceTypes.UUID key);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientCallback/ConnectForceRead", ReplyAction="http://tempuri.org/IClientCallback/ConnectForceReadResponse")]
        void ConnectForceRead(BraleTra.ServiceTypes.UUID connection, byte[] data);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/ReceiverInfoUpdate")]
        void ReceiverInfoUpdate(BraleTra.ServiceTypes.ReceiverStatusInfo[] infoList);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/ReceiverSatInfoUpdate")]
        void ReceiverSatInfoUpdate(BraleTra.ServiceTypes.EpochInfo infoList);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/FileTaskInfoAdd")]
        void FileTaskInfoAdd(BraleTra.ServiceTypes.GroupTaskInfo fileTasks);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/FileTaskInfoUpdate")]
        void FileTaskInfoUpdate(BraleTra.ServiceTypes.FileElement[] updatedInfo);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/SubTaskInfoAdd")]
        void SubTaskInfoAdd(BraleTra.ServiceTypes.SubTaskUpdate subTask);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/SubTaskInfoUpdate")]
        void SubTaskInfoUpdate(BraleTra.ServiceTypes.SubTaskUpdate[] updatedInfo);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/ModemInfoUpdate")]
        void ModemInfoUpdate(BraleTra.ServiceTypes.Modem.ModemStatusInfo[] infoList);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/ReceiverEventUpdate")]
        void ReceiverEventUpdate(BraleTra.ServiceTypes.ReceiverEventInfo[] events);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/ReceiverEpochData")]
        void ReceiverEpochData(BraleTra.ServiceTypes.Messages.EpochData[] epochDataList);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/RealTimeStatisticUpdate")]
        void RealTimeStatisticUpdate(string statistic, BraleTra.ServiceTypes.UUID connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientCallback/RealTimeExited", ReplyAction="http://tempuri.org/IClientCallback/RealTimeExitedResponse")]
        void RealTimeExited(BraleTra.ServiceTypes.UUID connection);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/RealTimeStatusUpdate")]
        void RealTimeStatusUpdate(string status, int counter, BraleTra.ServiceTypes.UUID connectionUuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/ReceiverSpectrumUpdate")]
        void ReceiverSpectrumUpdate(BraleTra.ServiceTypes.SpectrumUpdate[] spectrumUpdates);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/NtripClientStatusUpdate")]
        void NtripClientStatusUpdate(BraleTra.ServiceTypes.Ntrip.NtripClientUpdate[] ntripClientUpdate);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/NtripClientsAdded")]
        void NtripClientsAdded(BraleTra.ServiceTypes.Ntrip.NtripClient[] ntripClients);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/CasterEventUpdate")]
        void CasterEventUpdate(BraleTra.ServiceTypes.Ntrip.CasterEventInfo[] events);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/ConnectionsStatusUpdate")]
        void ConnectionsStatusUpdate(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.ConnectionsState state, string message, System.DateTime time);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientCallback/ModemSpectrumUpdate")]
        void ModemSpectrumUpdate(BraleTra.ServiceTypes.ModemSpectrumUpdate[] modemSpectrumUpdates);
    }
}
