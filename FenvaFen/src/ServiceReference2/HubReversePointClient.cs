namespace FenvaFen.ServiceReference2 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class HubReversePointClient : System.ServiceModel.DuplexClientBase<FenvaFen.ServiceReference2.IHubReversePoint>, FenvaFen.ServiceReference2.IHubReversePoint {
        
        public HubReversePointClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public HubReversePointClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public HubReversePointClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public HubReversePointClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public HubReversePointClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public void ConnectionKey(BraleTra.ServiceTypes.UUID key) {
            base.Channel.ConnectionKey(key);
        }
        
        public void ConnectForceRead(BraleTra.ServiceTypes.UUID connection, byte[] data) {
            base.Channel.ConnectForceRead(connection, data);
        }
        
        public void ReceiverInfoUpdate(BraleTra.ServiceTypes.ReceiverStatusInfo[] infoList) {
            base.Channel.ReceiverInfoUpdate(infoList);
        }
        
        public void ReceiverSatInfoUpdate(BraleTra.ServiceTypes.EpochInfo infoList) {
            base.Channel.ReceiverSatInfoUpdate(infoList);
        }
        
        public void FileTaskInfoAdd(BraleTra.ServiceTypes.GroupTaskInfo fileTasks) {
            base.Channel.FileTaskInfoAdd(fileTasks);
        }
        
        public void FileTaskInfoUpdate(BraleTra.ServiceTypes.FileElement[] updatedInfo) {
            base.Channel.FileTaskInfoUpdate(updatedInfo);
        }
        
        public void SubTaskInfoAdd(BraleTra.ServiceTypes.SubTaskUpdate subTask) {
            base.Channel.SubTaskInfoAdd(subTask);
        }
        
        public void SubTaskInfoUpdate(BraleTra.ServiceTypes.SubTaskUpdate[] updatedInfo) {
            base.Channel.SubTaskInfoUpdate(updatedInfo);
        }
        
        public void ModemInfoUpdate(BraleTra.ServiceTypes.Modem.ModemStatusInfo[] infoList) {
            base.Channel.ModemInfoUpdate(infoList);
        }
        
        public void ReceiverEventUpdate(BraleTra.ServiceTypes.ReceiverEventInfo[] events) {
            base.Channel.ReceiverEventUpdate(events);
        }
        
        public void ReceiverEpochData(BraleTra.ServiceTypes.Messages.EpochData[] epochDataList) {
            base.Channel.ReceiverEpochData(epochDataList);
        }
        
        public void RealTimeStatisticUpdate(string statistic, BraleTra.ServiceTypes.UUID connection) {
            base.Channel.RealTimeStatisticUpdate(statistic, connection);
        }
        
        public void RealTimeExited(BraleTra.ServiceTypes.UUID connection) {
            base.Channel.RealTimeExited(connection);
        }
        
        public void RealTimeStatusUpdate(string status, int counter, BraleTra.ServiceTypes.UUID connectionUuid) {
            base.Channel.RealTimeStatusUpdate(status, counter, connectionUuid);
        }
        
        public void ReceiverSpectrumUpdate(BraleTra.ServiceTypes.SpectrumUpdate[] spectrumUpdates) {
            base.Channel.ReceiverSpectrumUpdate(spectrumUpdates);
        }
        
        public void NtripClientStatusUpdate(BraleTra.ServiceTypes.Ntrip.NtripClientUpdate[] ntripClientUpdate) {
            base.Channel.NtripClientStatusUpdate(ntripClientUpdate);
        }
        
        public void NtripClientsAdded(BraleTra.ServiceTypes.Ntrip.NtripClient[] ntripClients) {
            base.Channel.NtripClientsAdded(ntripClients);
        }
        
        public void CasterEventUpdate(BraleTra.ServiceTypes.Ntrip.CasterEventInfo[] events) {
            base.Channel.CasterEventUpdate(events);
        }
        
        public void ConnectionsStatusUpdate(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.ConnectionsState state, string message, System.DateTime time) {
            base.Channel.ConnectionsStatusUpdate(uuid, state, message, time);
        }
        
        public void ModemSpectrumUpdate(BraleTra.ServiceTypes.ModemSpectrumUpdate[] modemSpectrumUpdates) {
            base.Channel.ModemSpectrumUpdate(modemSpectrumUpdates);
        }
    }
}
