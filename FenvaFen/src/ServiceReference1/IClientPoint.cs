namespace FenvaFen.ServiceReference1 {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.IClientPoint", CallbackContract=typeof(IClientPointCallback))]
    public interface IClientPoint {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/GetAntennas", ReplyAction="http://tempuri.org/IHub/GetAntennasResponse")]
        BraleTra.ServiceTypes.Antenna[] GetAntennas();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ModemStatusSubscribe", ReplyAction="http://tempuri.org/IHub/ModemStatusSubscribeResponse")]
        void ModemStatusSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ModemGetList", ReplyAction="http://tempuri.org/IHub/ModemGetListResponse")]
        BraleTra.ServiceTypes.Modem.ModemStaticInfo[] ModemGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ModemSendPack", ReplyAction="http://tempuri.org/IHub/ModemSendPackResponse")]
        BraleTra.ServiceTypes.ClientDataPacket ModemSendPack(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.ClientDataPacket packet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ModemPairing", ReplyAction="http://tempuri.org/IHub/ModemPairingResponse")]
        void ModemPairing(string serialPort, string bltPort, BraleTra.ServiceTypes.UUID receiverUuid, bool pair);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/TasksStatusSubscribe", ReplyAction="http://tempuri.org/IHub/TasksStatusSubscribeResponse")]
        void TasksStatusSubscribe(int lastTask, System.DateTime lastUpdate, int count);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/TasksStatusUnSubscribe", ReplyAction="http://tempuri.org/IHub/TasksStatusUnSubscribeResponse")]
        void TasksStatusUnSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/TaskExecute", ReplyAction="http://tempuri.org/IHub/TaskExecuteResponse")]
        void TaskExecute(BraleTra.ServiceTypes.GroupTaskSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/GetActiveTasks", ReplyAction="http://tempuri.org/IHub/GetActiveTasksResponse")]
        BraleTra.ServiceTypes.GroupTaskInfo[] GetActiveTasks();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/GetSubtasks", ReplyAction="http://tempuri.org/IHub/GetSubtasksResponse")]
        BraleTra.ServiceTypes.SubTaskUpdate[] GetSubtasks();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/LocaleSetCurrent", ReplyAction="http://tempuri.org/IHub/LocaleSetCurrentResponse")]
        void LocaleSetCurrent(string locale);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/LocaleGetCurrent", ReplyAction="http://tempuri.org/IHub/LocaleGetCurrentResponse")]
        string LocaleGetCurrent();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/CheckBaseName", ReplyAction="http://tempuri.org/IHub/CheckBaseNameResponse")]
        bool CheckBaseName(BraleTra.ServiceTypes.UUID uuid, string baseName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/GetLastClients", ReplyAction="http://tempuri.org/IHub/GetLastClientsResponse")]
        BraleTra.ServiceTypes.Ntrip.NtripClient[] GetLastClients(int number);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/TaskLogList", ReplyAction="http://tempuri.org/IHub/TaskLogListResponse")]
        BraleTra.ServiceTypes.TaskLogRecord[] TaskLogList(int offset, int count, BraleTra.ServiceTypes.TaskFilter filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/GetAutoTasksStatistic", ReplyAction="http://tempuri.org/IHub/GetAutoTasksStatisticResponse")]
        BraleTra.ServiceTypes.AutoTasksStatistic[] GetAutoTasksStatistic(BraleTra.ServiceTypes.TimePeriod timePeriod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/GetReportStream", ReplyAction="http://tempuri.org/IHub/GetReportStreamResponse")]
        BraleTra.ServiceTypes.UUID GetReportStream(BraleTra.ServiceTypes.TaskFilter filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/StartRealTimeLogging", ReplyAction="http://tempuri.org/IHub/StartRealTimeLoggingResponse")]
        void StartRealTimeLogging(BraleTra.ServiceTypes.UUID connection, BraleTra.ServiceTypes.ScheduleJob job);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/StopRealTimeLogging", ReplyAction="http://tempuri.org/IHub/StopRealTimeLoggingResponse")]
        void StopRealTimeLogging(BraleTra.ServiceTypes.UUID connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/CasterSubscribe", ReplyAction="http://tempuri.org/IHub/CasterSubscribeResponse")]
        void CasterSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/CasterUnSubscribe", ReplyAction="http://tempuri.org/IHub/CasterUnSubscribeResponse")]
        void CasterUnSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/CheckNtripSubcriber", ReplyAction="http://tempuri.org/IHub/CheckNtripSubcriberResponse")]
        bool CheckNtripSubcriber(string mountPoint);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/NtripClientSubscribe", ReplyAction="http://tempuri.org/IHub/NtripClientSubscribeResponse")]
        void NtripClientSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/NtripClientUnSubscribe", ReplyAction="http://tempuri.org/IHub/NtripClientUnSubscribeResponse")]
        void NtripClientUnSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/NtripClientStatistic", ReplyAction="http://tempuri.org/IHub/NtripClientStatisticResponse")]
        BraleTra.ServiceTypes.Ntrip.NtripAccountStatistic[] NtripClientStatistic(BraleTra.ServiceTypes.TimePeriod timePeriod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/GetNtripClients", ReplyAction="http://tempuri.org/IHub/GetNtripClientsResponse")]
        BraleTra.ServiceTypes.Ntrip.NtripClient[] GetNtripClients(string login, BraleTra.ServiceTypes.TimePeriod timePeriod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/BltBlockGet", ReplyAction="http://tempuri.org/IHub/BltBlockGetResponse")]
        int BltBlockGet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/BltBlockSet", ReplyAction="http://tempuri.org/IHub/BltBlockSetResponse")]
        void BltBlockSet(int size);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ClearTable", ReplyAction="http://tempuri.org/IHub/ClearTableResponse")]
        void ClearTable(string table);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/CompressDb", ReplyAction="http://tempuri.org/IHub/CompressDbResponse")]
        void CompressDb();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/LocalHubInfo", ReplyAction="http://tempuri.org/IHub/LocalHubInfoResponse")]
        BraleTra.ServiceTypes.HubInfo LocalHubInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/HubSettGet", ReplyAction="http://tempuri.org/IHub/HubSettGetResponse")]
        BraleTra.ServiceTypes.HubParams HubSettGet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/HubSettSet", ReplyAction="http://tempuri.org/IHub/HubSettSetResponse")]
        void HubSettSet(BraleTra.ServiceTypes.HubSettings sett);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/NotifGet", ReplyAction="http://tempuri.org/IHub/NotifGetResponse")]
        BraleTra.ServiceTypes.NotifSettings NotifGet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/NotifSave", ReplyAction="http://tempuri.org/IHub/NotifSaveResponse")]
        void NotifSave(BraleTra.ServiceTypes.NotifSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/NotifTest", ReplyAction="http://tempuri.org/IHub/NotifTestResponse")]
        void NotifTest(BraleTra.ServiceTypes.NotifSettings settings);
        
[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/UserGetList", ReplyAction="http://tempuri.org/IHub/UserGetListResponse")]
BraleTra.ServiceTypes.UserInfo[] UserGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/UserAdd", ReplyAction="http://tempuri.org/IHub/UserAddResponse")]
        void UserAdd(BraleTra.ServiceTypes.UserInfo user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/UserEdit", ReplyAction="http://tempuri.org/IHub/UserEditResponse")]
        void UserEdit(BraleTra.ServiceTypes.UserInfo user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/UserDelete", ReplyAction="http://tempuri.org/IHub/UserDeleteResponse")]
        void UserDelete(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcAccountGetList", ReplyAction="http://tempuri.org/IHub/RcAccountGetListResponse")]
        BraleTra.ServiceTypes.RcAccountInfo[] RcAccountGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcAccountAdd", ReplyAction="http://tempuri.org/IHub/RcAccountAddResponse")]
        void RcAccountAdd(BraleTra.ServiceTypes.RcAccountInfo account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcAccountEdit", ReplyAction="http://tempuri.org/IHub/RcAccountEditResponse")]
        void RcAccountEdit(BraleTra.ServiceTypes.RcAccountInfo account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcAccountDelete", ReplyAction="http://tempuri.org/IHub/RcAccountDeleteResponse")]
        void RcAccountDelete(BraleTra.ServiceTypes.UUID account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/FriendlyHubAdd", ReplyAction="http://tempuri.org/IHub/FriendlyHubAddResponse")]
        void FriendlyHubAdd(BraleTra.ServiceTypes.FriendlyHubInfo friendlyHubInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/EditFriendlyHub", ReplyAction="http://tempuri.org/IHub/EditFriendlyHubResponse")]
        void EditFriendlyHub(BraleTra.ServiceTypes.FriendlyHubInfo friendlyHubInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/DeleteFriendlyHub", ReplyAction="http://tempuri.org/IHub/DeleteFriendlyHubResponse")]
        void DeleteFriendlyHub(BraleTra.ServiceTypes.FriendlyHubInfo friendlyHubInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ConnectGetList", ReplyAction="http://tempuri.org/IHub/ConnectGetListResponse")]
        BraleTra.ServiceTypes.ConnectionParams ConnectGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ConnectAdd", ReplyAction="http://tempuri.org/IHub/ConnectAddResponse")]
        void ConnectAdd(BraleTra.ServiceTypes.ConnectionSet Params);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ConnectEdit", ReplyAction="http://tempuri.org/IHub/ConnectEditResponse")]
        void ConnectEdit(BraleTra.ServiceTypes.ConnectionSet Params);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ConnectDelete", ReplyAction="http://tempuri.org/IHub/ConnectDeleteResponse")]
        void ConnectDelete(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ConnectForce", ReplyAction="http://tempuri.org/IHub/ConnectForceResponse")]
        BraleTra.ServiceTypes.ForcedConnectionReply ConnectForce(BraleTra.ServiceTypes.ConnectionSet Params);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ConnectDisconnect", ReplyAction="http://tempuri.org/IHub/ConnectDisconnectResponse")]
        void ConnectDisconnect(BraleTra.ServiceTypes.UUID uuid, bool disable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/FtpGetList", ReplyAction="http://tempuri.org/IHub/FtpGetListResponse")]
        BraleTra.ServiceTypes.FtpAccount[] FtpGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/FtpAdd", ReplyAction="http://tempuri.org/IHub/FtpAddResponse")]
        void FtpAdd(BraleTra.ServiceTypes.FtpAccount account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/FtpEdit", ReplyAction="http://tempuri.org/IHub/FtpEditResponse")]
        void FtpEdit(BraleTra.ServiceTypes.FtpAccount account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/FtpDelete", ReplyAction="http://tempuri.org/IHub/FtpDeleteResponse")]
        void FtpDelete(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/NtripGetList", ReplyAction="http://tempuri.org/IHub/NtripGetListResponse")]
        BraleTra.ServiceTypes.Ntrip.NtripAccount[] NtripGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/NtripServerGetList", ReplyAction="http://tempuri.org/IHub/NtripServerGetListResponse")]
        BraleTra.ServiceTypes.Ntrip.NtripServer[] NtripServerGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/NtripAdd", ReplyAction="http://tempuri.org/IHub/NtripAddResponse")]
        bool NtripAdd(BraleTra.ServiceTypes.Ntrip.NtripAccount account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/NtripEdit", ReplyAction="http://tempuri.org/IHub/NtripEditResponse")]
        void NtripEdit(BraleTra.ServiceTypes.Ntrip.NtripAccount account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/NtripDelete", ReplyAction="http://tempuri.org/IHub/NtripDeleteResponse")]
        void NtripDelete(BraleTra.ServiceTypes.Ntrip.NtripAccount account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/FtpCheck", ReplyAction="http://tempuri.org/IHub/FtpCheckResponse")]
        string FtpCheck(BraleTra.ServiceTypes.FtpAccount account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/TaskTemplatesGetList", ReplyAction="http://tempuri.org/IHub/TaskTemplatesGetListResponse")]
        BraleTra.ServiceTypes.TaskTemplate[] TaskTemplatesGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/TaskTemplateAdd", ReplyAction="http://tempuri.org/IHub/TaskTemplateAddResponse")]
        void TaskTemplateAdd(BraleTra.ServiceTypes.TaskTemplate taskTemplate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/TaskTemplateEdit", ReplyAction="http://tempuri.org/IHub/TaskTemplateEditResponse")]
        void TaskTemplateEdit(BraleTra.ServiceTypes.TaskTemplate taskTemplate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/TaskTemplateDelete", ReplyAction="http://tempuri.org/IHub/TaskTemplateDeleteResponse")]
        void TaskTemplateDelete(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/FileDownloadCache", ReplyAction="http://tempuri.org/IHub/FileDownloadCacheResponse")]
        BraleTra.ServiceTypes.StreamReply FileDownloadCache(BraleTra.ServiceTypes.UUID fileUUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/FileDownloadCancel", ReplyAction="http://tempuri.org/IHub/FileDownloadCancelResponse")]
        void FileDownloadCancel(BraleTra.ServiceTypes.UUID fileUUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/IsProcessed", ReplyAction="http://tempuri.org/IHub/IsProcessedResponse")]
        bool IsProcessed(BraleTra.ServiceTypes.UUID fileUUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ExecuteTask", ReplyAction="http://tempuri.org/IHub/ExecuteTaskResponse")]
        void ExecuteTask(BraleTra.ServiceTypes.UUID fileUUID, BraleTra.ServiceTypes.UUID templateUUID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/FileExists", ReplyAction="http://tempuri.org/IHub/FileExistsResponse")]
        bool FileExists(BraleTra.ServiceTypes.UUID receiverUUID, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/InitFileSystem", ReplyAction="http://tempuri.org/IHub/InitFileSystemResponse")]
        void InitFileSystem(BraleTra.ServiceTypes.UUID receiverUuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverGetFiles", ReplyAction="http://tempuri.org/IHub/ReceiverGetFilesResponse")]
        BraleTra.ServiceTypes.FileElement[] ReceiverGetFiles(BraleTra.ServiceTypes.UUID receiverUUID, bool force);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverRemoveFile", ReplyAction="http://tempuri.org/IHub/ReceiverRemoveFileResponse")]
        void ReceiverRemoveFile(BraleTra.ServiceTypes.UUID receiver, string[] fileNames);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverRemoveAllFiles", ReplyAction="http://tempuri.org/IHub/ReceiverRemoveAllFilesResponse")]
        void ReceiverRemoveAllFiles(BraleTra.ServiceTypes.UUID receiver);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverStatusSubscribe", ReplyAction="http://tempuri.org/IHub/ReceiverStatusSubscribeResponse")]
        void ReceiverStatusSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ConnectionsStatusSubscribe", ReplyAction="http://tempuri.org/IHub/ConnectionsStatusSubscribeResponse")]
        void ConnectionsStatusSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ConnectionsStatusUnubscribe", ReplyAction="http://tempuri.org/IHub/ConnectionsStatusUnubscribeResponse")]
        void ConnectionsStatusUnubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverGetList", ReplyAction="http://tempuri.org/IHub/ReceiverGetListResponse")]
        BraleTra.ServiceTypes.ReceiverStaticInfo[] ReceiverGetList();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverSendPack", ReplyAction="http://tempuri.org/IHub/ReceiverSendPackResponse")]
        BraleTra.ServiceTypes.ClientDataPacket ReceiverSendPack(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.ClientDataPacket clientDataPacket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverConnectList", ReplyAction="http://tempuri.org/IHub/ReceiverConnectListResponse")]
        BraleTra.ServiceTypes.ConnectionInfo[] ReceiverConnectList(BraleTra.ServiceTypes.UUID receiverUuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverConnectLock", ReplyAction="http://tempuri.org/IHub/ReceiverConnectLockResponse")]
        void ReceiverConnectLock(BraleTra.ServiceTypes.UUID connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverConnectLockSend", ReplyAction="http://tempuri.org/IHub/ReceiverConnectLockSendResponse")]
        void ReceiverConnectLockSend(BraleTra.ServiceTypes.UUID connection, byte[] data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverConnectRelease", ReplyAction="http://tempuri.org/IHub/ReceiverConnectReleaseResponse")]
        void ReceiverConnectRelease(BraleTra.ServiceTypes.UUID connection, bool disconnect);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverSatInfoSubscribe", ReplyAction="http://tempuri.org/IHub/ReceiverSatInfoSubscribeResponse")]
        void ReceiverSatInfoSubscribe(BraleTra.ServiceTypes.UUID receiver);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverMessagesSubscribe", ReplyAction="http://tempuri.org/IHub/ReceiverMessagesSubscribeResponse")]
        BraleTra.ServiceTypes.UUID ReceiverMessagesSubscribe(BraleTra.ServiceTypes.UUID receiver, BraleTra.ServiceTypes.Messages.MessageSpecification[] messages);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverMessagesUnsubscribe", ReplyAction="http://tempuri.org/IHub/ReceiverMessagesUnsubscribeResponse")]
        void ReceiverMessagesUnsubscribe(BraleTra.ServiceTypes.UUID subscriber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverSatInfoUnsubscribe", ReplyAction="http://tempuri.org/IHub/ReceiverSatInfoUnsubscribeResponse")]
        void ReceiverSatInfoUnsubscribe(BraleTra.ServiceTypes.UUID receiver);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcUserSettingsLoad", ReplyAction="http://tempuri.org/IHub/RcUserSettingsLoadResponse")]
        BraleTra.ServiceTypes.RcUserSettings RcUserSettingsLoad(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcUserSettingsSave", ReplyAction="http://tempuri.org/IHub/RcUserSettingsSaveResponse")]
        void RcUserSettingsSave(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.RcUserSettings uSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcSiteConfigurationLoad", ReplyAction="http://tempuri.org/IHub/RcSiteConfigurationLoadResponse")]
        BraleTra.ServiceTypes.RcSiteConfiguration RcSiteConfigurationLoad(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcSiteConfigurationSave", ReplyAction="http://tempuri.org/IHub/RcSiteConfigurationSaveResponse")]
        void RcSiteConfigurationSave(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.RcSiteConfiguration scSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcSettingsBaseRoverLoad", ReplyAction="http://tempuri.org/IHub/RcSettingsBaseRoverLoadResponse")]
        BraleTra.ServiceTypes.RcSettingsBaseRover RcSettingsBaseRoverLoad(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcSettingsBaseRoverSave", ReplyAction="http://tempuri.org/IHub/RcSettingsBaseRoverSaveResponse")]
        void RcSettingsBaseRoverSave(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.RcSettingsBaseRover brSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcOtherSettingsLoad", ReplyAction="http://tempuri.org/IHub/RcOtherSettingsLoadResponse")]
        BraleTra.ServiceTypes.RcOtherSettings RcOtherSettingsLoad(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcOtherSettingsSave", ReplyAction="http://tempuri.org/IHub/RcOtherSettingsSaveResponse")]
        void RcOtherSettingsSave(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.RcOtherSettings scSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/RcParamsDelete", ReplyAction="http://tempuri.org/IHub/RcParamsDeleteResponse")]
        void RcParamsDelete(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverUpdateFW", ReplyAction="http://tempuri.org/IHub/ReceiverUpdateFWResponse")]
        void ReceiverUpdateFW(BraleTra.ServiceTypes.UUID uuid, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverUpdateFwFromFile", ReplyAction="http://tempuri.org/IHub/ReceiverUpdateFwFromFileResponse")]
        BraleTra.ServiceTypes.StreamReply ReceiverUpdateFwFromFile(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverUpdateFwCancel", ReplyAction="http://tempuri.org/IHub/ReceiverUpdateFwCancelResponse")]
        void ReceiverUpdateFwCancel(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/UploadCustomFile", ReplyAction="http://tempuri.org/IHub/UploadCustomFileResponse")]
        BraleTra.ServiceTypes.StreamReply UploadCustomFile(BraleTra.ServiceTypes.UUID uuid, string fileName, long offset, int blockSize, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/UploadCustomFileCancel", ReplyAction="http://tempuri.org/IHub/UploadCustomFileCancelResponse")]
        void UploadCustomFileCancel(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverSpectrumForce", ReplyAction="http://tempuri.org/IHub/ReceiverSpectrumForceResponse")]
        void ReceiverSpectrumForce(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.SpectrumInitParams param);
 
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ModemSpectrumForce", ReplyAction="http://tempuri.org/IHub/ModemSpectrumForceResponse")]
        void ModemSpectrumForce(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.SpectrumInitParams param);
        
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ModemSpectrumStop", ReplyAction="http://tempuri.org/IHub/ModemSpectrumStopResponse")]
        void ModemSpectrumStop(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.SpectrumInitParams spectrumInitParams);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ReceiverSpectrumCancel", ReplyAction="http://tempuri.org/IHub/ReceiverSpectrumCancelResponse")]
        void ReceiverSpectrumCancel(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/ManageTask", ReplyAction="http://tempuri.org/IHub/ManageTaskResponse")]
        void ManageTask(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.TaskOperation operation);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/LogCount", ReplyAction="http://tempuri.org/IHub/LogCountResponse")]
        int LogCount(BraleTra.ServiceTypes.LogType logType, BraleTra.ServiceTypes.TaskFilter filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/LogList", ReplyAction="http://tempuri.org/IHub/LogListResponse")]
        BraleTra.ServiceTypes.LogRecord[] LogList(BraleTra.ServiceTypes.LogType logType, int offset, int count, string order, bool asc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/LogCleanup", ReplyAction="http://tempuri.org/IHub/LogCleanupResponse")]
        void LogCleanup();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/LogUserAdd", ReplyAction="http://tempuri.org/IHub/LogUserAddResponse")]
        void LogUserAdd(BraleTra.ServiceTypes.LogRecord record);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/LogUserEdit", ReplyAction="http://tempuri.org/IHub/LogUserEditResponse")]
        void LogUserEdit(BraleTra.ServiceTypes.LogRecord record);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/LogUserDelete", ReplyAction="http://tempuri.org/IHub/LogUserDeleteResponse")]
        void LogUserDelete(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHub/GetAntennaTypes", ReplyAction="http://tempuri.org/IHub/GetAntennaTypesResponse")]
        string[] GetAntennaTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientPoint/ClientLogin", ReplyAction="http://tempuri.org/IClientPoint/ClientLoginResponse")]
        void ClientLogin(BraleTra.ServiceTypes.UUID uuid, string login, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientPoint/FriendlyHubList", ReplyAction="http://tempuri.org/IClientPoint/FriendlyHubListResponse")]
        BraleTra.ServiceTypes.FriendlyHubInfo[] FriendlyHubList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientPoint/ClientRedirect", ReplyAction="http://tempuri.org/IClientPoint/ClientRedirectResponse")]
        void ClientRedirect(BraleTra.ServiceTypes.UUID friendlyHubRecord);
    }
}
