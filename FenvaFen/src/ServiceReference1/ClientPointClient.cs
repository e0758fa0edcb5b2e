namespace FenvaFen.ServiceReference1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ClientPointClient : System.ServiceModel.DuplexClientBase<FenvaFen.ServiceReference1.IClientPoint>, FenvaFen.ServiceReference1.IClientPoint {
        
        public ClientPointClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public ClientPointClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public ClientPointClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public ClientPointClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public ClientPointClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public BraleTra.ServiceTypes.Antenna[] GetAntennas() {
            return base.Channel.GetAntennas();
        }
        
        public void ModemStatusSubscribe() {
            base.Channel.ModemStatusSubscribe();
        }
        
        public BraleTra.ServiceTypes.Modem.ModemStaticInfo[] ModemGetList() {
            return base.Channel.ModemGetList();
        }
        
        public BraleTra.ServiceTypes.ClientDataPacket ModemSendPack(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.ClientDataPacket packet) {
            return base.Channel.ModemSendPack(uuid, packet);
        }
        
        public void ModemPairing(string serialPort, string bltPort, BraleTra.ServiceTypes.UUID receiverUuid, bool pair) {
            base.Channel.ModemPairing(serialPort, bltPort, receiverUuid, pair);
        }
        
        public void TasksStatusSubscribe(int lastTask, System.DateTime lastUpdate, int count) {
            base.Channel.TasksStatusSubscribe(lastTask, lastUpdate, count);
        }
        
        public void TasksStatusUnSubscribe() {
            base.Channel.TasksStatusUnSubscribe();
        }
        
        public void TaskExecute(BraleTra.ServiceTypes.GroupTaskSettings settings) {
            base.Channel.TaskExecute(settings);
        }
        
        public BraleTra.ServiceTypes.GroupTaskInfo[] GetActiveTasks() {
            return base.Channel.GetActiveTasks();
        }
        
        public BraleTra.ServiceTypes.SubTaskUpdate[] GetSubtasks() {
            return base.Channel.GetSubtasks();
        }
        
        public void LocaleSetCurrent(string locale) {
            base.Channel.LocaleSetCurrent(locale);
        }
        
        public string LocaleGetCurrent() {
            return base.Channel.LocaleGetCurrent();
        }
        
        public bool CheckBaseName(BraleTra.ServiceTypes.UUID uuid, string baseName) {
            return base.Channel.CheckBaseName(uuid, baseName);
        }
        
        public BraleTra.ServiceTypes.Ntrip.NtripClient[] GetLastClients(int number) {
            return base.Channel.GetLastClients(number);
        }
        
        public BraleTra.ServiceTypes.TaskLogRecord[] TaskLogList(int offset, int count, BraleTra.ServiceTypes.TaskFilter filter) {
            return base.Channel.TaskLogList(offset, count, filter);
        }
        
        public BraleTra.ServiceTypes.AutoTasksStatistic[] GetAutoTasksStatistic(BraleTra.ServiceTypes.TimePeriod timePeriod) {
            return base.Channel.GetAutoTasksStatistic(timePeriod);
        }
        
        public BraleTra.ServiceTypes.UUID GetReportStream(BraleTra.ServiceTypes.TaskFilter filter) {
            return base.Channel.GetReportStream(filter);
        }
        
        public void StartRealTimeLogging(BraleTra.ServiceTypes.UUID connection, BraleTra.ServiceTypes.ScheduleJob job) {
            base.Channel.StartRealTimeLogging(connection, job);
        }
        
        public void StopRealTimeLogging(BraleTra.ServiceTypes.UUID connection) {
            base.Channel.StopRealTimeLogging(connection);
        }
        
        public void CasterSubscribe() {
            base.Channel.CasterSubscribe();
        }
        
        public void CasterUnSubscribe() {
            base.Channel.CasterUnSubscribe();
        }
        
        public bool CheckNtripSubcriber(string mountPoint) {
            return base.Channel.CheckNtripSubcriber(mountPoint);
        }
        
        public void NtripClientSubscribe() {
            base.Channel.NtripClientSubscribe();
        }
        
        public void NtripClientUnSubscribe() {
            base.Channel.NtripClientUnSubscribe();
        }
        
        public BraleTra.ServiceTypes.Ntrip.NtripAccountStatistic[] NtripClientStatistic(BraleTra.ServiceTypes.TimePeriod timePeriod) {
            return base.Channel.NtripClientStatistic(timePeriod);
        }
        
        public BraleTra.ServiceTypes.Ntrip.NtripClient[] GetNtripClients(string login, BraleTra.ServiceTypes.TimePeriod timePeriod) {
            return base.Channel.GetNtripClients(login, timePeriod);
        }
        
        public int BltBlockGet() {
            return base.Channel.BltBlockGet();
        }
        
        public void BltBlockSet(int size) {
            base.Channel.BltBlockSet(size);
        }
        
        public void ClearTable(string table) {
            base.Channel.ClearTable(table);
        }
        
        public void CompressDb() {
            base.Channel.CompressDb();
        }
        
        public BraleTra.ServiceTypes.HubInfo LocalHubInfo() {
            return base.Channel.LocalHubInfo();
        }
        
        public BraleTra.ServiceTypes.HubParams HubSettGet() {
            return base.Channel.HubSettGet();
        }
        
        public void HubSettSet(BraleTra.ServiceTypes.HubSettings sett) {
            base.Channel.HubSettSet(sett);
        }
        
        public BraleTra.ServiceTypes.NotifSettings NotifGet() {
            return base.Channel.NotifGet();
        }
        
        public void NotifSave(BraleTra.ServiceTypes.NotifSettings settings) {
            base.Channel.NotifSave(settings);
        }
        
        public void NotifTest(BraleTra.ServiceTypes.NotifSettings settings) {
            base.Channel.NotifTest(settings);
        }
        
        public BraleTra.ServiceTypes.UserInfo[] UserGetList() {
            return base.Channel.UserGetList();
        }
        
        public void UserAdd(BraleTra.ServiceTypes.UserInfo user) {
            base.Channel.UserAdd(user);
        }
        
        public void UserEdit(BraleTra.ServiceTypes.UserInfo user) {
            base.Channel.UserEdit(user);
        }
        
        public void UserDelete(BraleTra.ServiceTypes.UUID uuid) {
            base.Channel.UserDelete(uuid);
        }
        
        public BraleTra.ServiceTypes.RcAccountInfo[] RcAccountGetList() {
            return base.Channel.RcAccountGetList();
        }
        
        public void RcAccountAdd(BraleTra.ServiceTypes.RcAccountInfo account) {
            base.Channel.RcAccountAdd(account);
        }
        
        public void RcAccountEdit(BraleTra.ServiceTypes.RcAccountInfo account) {
            base.Channel.RcAccountEdit(account);
        }
        
        public void RcAccountDelete(BraleTra.ServiceTypes.UUID account) {
            base.Channel.RcAccountDelete(account);
        }
        
        public void FriendlyHubAdd(BraleTra.ServiceTypes.FriendlyHubInfo friendlyHubInfo) {
            base.Channel.FriendlyHubAdd(friendlyHubInfo);
        }
        
        public void EditFriendlyHub(BraleTra.ServiceTypes.FriendlyHubInfo friendlyHubInfo) {
            base.Channel.EditFriendlyHub(friendlyHubInfo);
        }
        
        public void DeleteFriendlyHub(BraleTra.ServiceTypes.FriendlyHubInfo friendlyHubInfo) {
            base.Channel.DeleteFriendlyHub(friendlyHubInfo);
        }
        
        public BraleTra.ServiceTypes.ConnectionParams ConnectGetList() {
            return base.Channel.ConnectGetList();
        }
        
        public void ConnectAdd(BraleTra.ServiceTypes.ConnectionSet Params) {
            base.Channel.ConnectAdd(Params);
        }
        
        public void ConnectEdit(BraleTra.ServiceTypes.ConnectionSet Params) {
            base.Channel.ConnectEdit(Params);
        }
        
        public void ConnectDelete(BraleTra.ServiceTypes.UUID uuid) {
            base.Channel.ConnectDelete(uuid);
        }
        
        public BraleTra.ServiceTypes.ForcedConnectionReply ConnectForce(BraleTra.ServiceTypes.ConnectionSet Params) {
            return base.Channel.ConnectForce(Params);
        }
        
        public void ConnectDisconnect(BraleTra.ServiceTypes.UUID uuid, bool disable) {
            base.Channel.ConnectDisconnect(uuid, disable);
        }
        
        public BraleTra.ServiceTypes.FtpAccount[] FtpGetList() {
            return base.Channel.FtpGetList();
        }
        
        public void FtpAdd(BraleTra.ServiceTypes.FtpAccount account) {
            base.Channel.FtpAdd(account);
        }
        
        public void FtpEdit(BraleTra.ServiceTypes.FtpAccount account) {
            base.Channel.FtpEdit(account);
        }
        
        public void FtpDelete(BraleTra.ServiceTypes.UUID uuid) {
            base.Channel.FtpDelete(uuid);
        }
        
        public BraleTra.ServiceTypes.Ntrip.NtripAccount[] NtripGetList() {
            return base.Channel.NtripGetList();
        }
        
        public BraleTra.ServiceTypes.Ntrip.NtripServer[] NtripServerGetList() {
            return base.Channel.NtripServerGetList();
        }
        
        public bool NtripAdd(BraleTra.ServiceTypes.Ntrip.NtripAccount account) {
            return base.Channel.NtripAdd(account);
        }
        
        public void NtripEdit(BraleTra.ServiceTypes.Ntrip.NtripAccount account) {
            base.Channel.NtripEdit(account);
        }
        
        public void NtripDelete(BraleTra.ServiceTypes.Ntrip.NtripAccount account) {
            base.Channel.NtripDelete(account);
        }
        
        public string FtpCheck(BraleTra.ServiceTypes.FtpAccount account) {
            return base.Channel.FtpCheck(account);
        }
        
        public BraleTra.ServiceTypes.TaskTemplate[] TaskTemplatesGetList() {
            return base.Channel.TaskTemplatesGetList();
        }
        
        public void TaskTemplateAdd(BraleTra.ServiceTypes.TaskTemplate taskTemplate) {
            base.Channel.TaskTemplateAdd(taskTemplate);
        }
        
        public void TaskTemplateEdit(BraleTra.ServiceTypes.TaskTemplate taskTemplate) {
            base.Channel.TaskTemplateEdit(taskTemplate);
        }
        
        public void TaskTemplateDelete(BraleTra.ServiceTypes.UUID uuid) {
            base.Channel.TaskTemplateDelete(uuid);
        }
        
        public BraleTra.ServiceTypes.StreamReply FileDownloadCache(BraleTra.ServiceTypes.UUID fileUUID) {
            return base.Channel.FileDownloadCache(fileUUID);
        }
        
        public void FileDownloadCancel(BraleTra.ServiceTypes.UUID fileUUID) {
            base.Channel.FileDownloadCancel(fileUUID);
        }
        
        public bool IsProcessed(BraleTra.ServiceTypes.UUID fileUUID) {
            return base.Channel.IsProcessed(fileUUID);
        }
        
        public void ExecuteTask(BraleTra.ServiceTypes.UUID fileUUID, BraleTra.ServiceTypes.UUID templateUUID) {
            base.Channel.ExecuteTask(fileUUID, templateUUID);
        }
        
        public bool FileExists(BraleTra.ServiceTypes.UUID receiverUUID, string fileName) {
            return base.Channel.FileExists(receiverUUID, fileName);
        }
        
        public void InitFileSystem(BraleTra.ServiceTypes.UUID receiverUuid) {
            base.Channel.InitFileSystem(receiverUuid);
        }
        
        public BraleTra.ServiceTypes.FileElement[] ReceiverGetFiles(BraleTra.ServiceTypes.UUID receiverUUID, bool force) {
            return base.Channel.ReceiverGetFiles(receiverUUID, force);
        }
        
        public void ReceiverRemoveFile(BraleTra.ServiceTypes.UUID receiver, string[] fileNames) {
            base.Channel.ReceiverRemoveFile(receiver, fileNames);
        }
        
        public void ReceiverRemoveAllFiles(BraleTra.ServiceTypes.UUID receiver) {
            base.Channel.ReceiverRemoveAllFiles(receiver);
        }
        
        public void ReceiverStatusSubscribe() {
            base.Channel.ReceiverStatusSubscribe();
        }
        
        public void ConnectionsStatusSubscribe() {
            base.Channel.ConnectionsStatusSubscribe();
        }
        
        public void ConnectionsStatusUnubscribe() {
            base.Channel.ConnectionsStatusUnubscribe();
        }
        
        public BraleTra.ServiceTypes.ReceiverStaticInfo[] ReceiverGetList() {
            return base.Channel.ReceiverGetList();
        }
        
        public BraleTra.ServiceTypes.ClientDataPacket ReceiverSendPack(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.ClientDataPacket clientDataPacket) {
            return base.Channel.ReceiverSendPack(uuid, clientDataPacket);
        }
        
        public BraleTra.ServiceTypes.ConnectionInfo[] ReceiverConnectList(BraleTra.ServiceTypes.UUID receiverUuid) {
            return base.Channel.ReceiverConnectList(receiverUuid);
        }
        
        public void ReceiverConnectLock(BraleTra.ServiceTypes.UUID connection) {
            base.Channel.ReceiverConnectLock(connection);
        }
        
        public void ReceiverConnectLockSend(BraleTra.ServiceTypes.UUID connection, byte[] data) {
            base.Channel.ReceiverConnectLockSend(connection, data);
        }
        
        public void ReceiverConnectRelease(BraleTra.ServiceTypes.UUID connection, bool disconnect) {
            base.Channel.ReceiverConnectRelease(connection, disconnect);
        }
        
        public void ReceiverSatInfoSubscribe(BraleTra.ServiceTypes.UUID receiver) {
            base.Channel.ReceiverSatInfoSubscribe(receiver);
        }
        
        public BraleTra.ServiceTypes.UUID ReceiverMessagesSubscribe(BraleTra.ServiceTypes.UUID receiver, BraleTra.ServiceTypes.Messages.MessageSpecification[] messages) {
            return base.Channel.ReceiverMessagesSubscribe(receiver, messages);
        }
        
        public void ReceiverMessagesUnsubscribe(BraleTra.ServiceTypes.UUID subscriber) {
            base.Channel.ReceiverMessagesUnsubscribe(subscriber);
        }
        
        public void ReceiverSatInfoUnsubscribe(BraleTra.ServiceTypes.UUID receiver) {
            base.Channel.ReceiverSatInfoUnsubscribe(receiver);
        }
        
        public BraleTra.ServiceTypes.RcUserSettings RcUserSettingsLoad(BraleTra.ServiceTypes.UUID uuid) {
            return base.Channel.RcUserSettingsLoad(uuid);
        }
        
        public void RcUserSettingsSave(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.RcUserSettings uSet) {
            base.Channel.RcUserSettingsSave(uuid, uSet);
        }
        
        public BraleTra.ServiceTypes.RcSiteConfiguration RcSiteConfigurationLoad(BraleTra.ServiceTypes.UUID uuid) {
            return base.Channel.RcSiteConfigurationLoad(uuid);
        }
        
        public void RcSiteConfigurationSave(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.RcSiteConfiguration scSet) {
            base.Channel.RcSiteConfigurationSave(uuid, scSet);
        }
        
        public BraleTra.ServiceTypes.RcSettingsBaseRover RcSettingsBaseRoverLoad(BraleTra.ServiceTypes.UUID uuid) {
            return base.Channel.RcSettingsBaseRoverLoad(uuid);
        }
        
        public void RcSettingsBaseRoverSave(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.RcSettingsBaseRover brSet) {
            base.Channel.RcSettingsBaseRoverSave(uuid, brSet);
        }
        
        public BraleTra.ServiceTypes.RcOtherSettings RcOtherSettingsLoad(BraleTra.ServiceTypes.UUID uuid) {
            return base.Channel.RcOtherSettingsLoad(uuid);
        }
        
        public void RcOtherSettingsSave(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.RcOtherSettings scSet) {
            base.Channel.RcOtherSettingsSave(uuid, scSet);
        }
        
        public void RcParamsDelete(BraleTra.ServiceTypes.UUID uuid) {
            base.Channel.RcParamsDelete(uuid);
        }
        
        public void ReceiverUpdateFW(BraleTra.ServiceTypes.UUID uuid, string version) {
            base.Channel.ReceiverUpdateFW(uuid, version);
        }
        
        public BraleTra.ServiceTypes.StreamReply ReceiverUpdateFwFromFile(BraleTra.ServiceTypes.UUID uuid) {
            return base.Channel.ReceiverUpdateFwFromFile(uuid);
        }
        
        public void ReceiverUpdateFwCancel(BraleTra.ServiceTypes.UUID uuid) {
            base.Channel.ReceiverUpdateFwCancel(uuid);
        }
        
        public BraleTra.ServiceTypes.StreamReply UploadCustomFile(BraleTra.ServiceTypes.UUID uuid, string fileName, long offset, int blockSize, int timeout) {
            return base.Channel.UploadCustomFile(uuid, fileName, offset, blockSize, timeout);
        }
        
        public void UploadCustomFileCancel(BraleTra.ServiceTypes.UUID uuid) {
            base.Channel.UploadCustomFileCancel(uuid);
        }
        
        public void ReceiverSpectrumForce(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.SpectrumInitParams param) {
            base.Channel.ReceiverSpectrumForce(uuid, param);
        }
        
        public void ModemSpectrumForce(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.SpectrumInitParams param) {
            base.Channel.ModemSpectrumForce(uuid, param);
        }
        
        public void ModemSpectrumStop(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.SpectrumInitParams spectrumInitParams) {
            base.Channel.ModemSpectrumStop(uuid, spectrumInitParams);
        }
        
        public void ReceiverSpectrumCancel(BraleTra.ServiceTypes.UUID uuid) {
            base.Channel.ReceiverSpectrumCancel(uuid);
        }
        
        public void ManageTask(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.TaskOperation operation) {
            base.Channel.ManageTask(uuid, operation);
        }
        
        public int LogCount(BraleTra.ServiceTypes.LogType logType, BraleTra.ServiceTypes.TaskFilter filter) {
            return base.Channel.LogCount(logType, filter);
        }
        
        public BraleTra.ServiceTypes.LogRecord[] LogList(BraleTra.ServiceTypes.LogType logType, int offset, int count, string order, bool asc) {
            return base.Channel.LogList(logType, offset, count, order, asc);
        }
        
        public void LogCleanup() {
            base.Channel.LogCleanup();
        }
        
        public void LogUserAdd(BraleTra.ServiceTypes.LogRecord record) {
            base.Channel.LogUserAdd(record);
        }
        
        public void LogUserEdit(BraleTra.ServiceTypes.LogRecord record) {
            base.Channel.LogUserEdit(record);
        }
        
        public void LogUserDelete(BraleTra.ServiceTypes.UUID uuid) {
            base.Channel.LogUserDelete(uuid);
        }
        
        public string[] GetAntennaTypes() {
            return base.Channel.GetAntennaTypes();
        }
        
        public void ClientLogin(BraleTra.ServiceTypes.UUID uuid, string login, string password) {
            base.Channel.ClientLogin(uuid, login, password);
        }
        
        public BraleTra.ServiceTypes.FriendlyHubInfo[] FriendlyHubList() {
            return base.Channel.FriendlyHubList();
        }
        
        public void ClientRedirect(BraleTra.ServiceTypes.UUID friendlyHubRecord) {
            base.Channel.ClientRedirect(friendlyHubRecord);
        }
    }
}
