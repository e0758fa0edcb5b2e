namespace FenvaFen.ServiceReference1 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IClientPointCallback {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientPoint/ConnectForceRead", ReplyAction="http://tempuri.org/IClientPoint/ConnectForceReadResponse")]
        void ConnectForceRead(BraleTra.ServiceTypes.UUID connection, byte[] data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientPoint/ConnectionKey", ReplyAction="http://tempuri.org/IClientPoint/ConnectionKeyResponse")]
        void ConnectionKey(BraleTra.ServiceTypes.UUID key);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/ReceiverInfoUpdate")]
        void ReceiverInfoUpdate(BraleTra.ServiceTypes.ReceiverStatusInfo[] infoList);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/ReceiverSatInfoUpdate")]
        void ReceiverSatInfoUpdate(BraleTra.ServiceTypes.EpochInfo infoList);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/FileTaskInfoAdd")]
        void FileTaskInfoAdd(BraleTra.ServiceTypes.GroupTaskInfo fileTasks);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/FileTaskInfoUpdate")]
        void FileTaskInfoUpdate(BraleTra.ServiceTypes.FileElement[] updatedInfo);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/SubTaskInfoAdd")]
        void SubTaskInfoAdd(BraleTra.ServiceTypes.SubTaskUpdate subTask);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/SubTaskInfoUpdate")]
        void SubTaskInfoUpdate(BraleTra.ServiceTypes.SubTaskUpdate[] updatedInfo);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/ModemInfoUpdate")]
        void ModemInfoUpdate(BraleTra.ServiceTypes.Modem.ModemStatusInfo[] infoList);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/ReceiverEventUpdate")]
        void ReceiverEventUpdate(BraleTra.ServiceTypes.ReceiverEventInfo[] events);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/ReceiverEpochData")]
        void ReceiverEpochData(BraleTra.ServiceTypes.Messages.EpochData[] epochDataList);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/RealTimeStatisticUpdate")]
        void RealTimeStatisticUpdate(string statistic, BraleTra.ServiceTypes.UUID connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientPoint/RealTimeExited", ReplyAction="http://tempuri.org/IClientPoint/RealTimeExitedResponse")]
        void RealTimeExited(BraleTra.ServiceTypes.UUID connection);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/RealTimeStatusUpdate")]
        void RealTimeStatusUpdate(string status, int counter, BraleTra.ServiceTypes.UUID connectionUuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/ReceiverSpectrumUpdate")]
        void ReceiverSpectrumUpdate(BraleTra.ServiceTypes.SpectrumUpdate[] spectrumUpdates);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/NtripClientStatusUpdate")]
        void NtripClientStatusUpdate(BraleTra.ServiceTypes.Ntrip.NtripClientUpdate[] ntripClientUpdate);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/NtripClientsAdded")]
        void NtripClientsAdded(BraleTra.ServiceTypes.Ntrip.NtripClient[] ntripClients);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/CasterEventUpdate")]
        void CasterEventUpdate(BraleTra.ServiceTypes.Ntrip.CasterEventInfo[] events);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/ConnectionsStatusUpdate")]
        void ConnectionsStatusUpdate(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.ConnectionsState state, string message, System.DateTime time);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientPoint/ModemSpectrumUpdate")]
        void ModemSpectrumUpdate(BraleTra.ServiceTypes.ModemSpectrumUpdate[] modemSpectrumUpdates);
    }
}
