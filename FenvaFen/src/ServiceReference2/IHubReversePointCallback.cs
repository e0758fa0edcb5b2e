namespace FenvaFen.ServiceReference2
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IHubReversePointCallback
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/LocalHubInfo", ReplyAction="http://tempuri.org/IHubReversePoint/LocalHubInfoResponse")]
        BraleTra.ServiceTypes.HubInfo LocalHubInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/HubSettGet", ReplyAction="http://tempuri.org/IHubReversePoint/HubSettGetResponse")]
        BraleTra.ServiceTypes.HubParams HubSettGet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/HubSettSet", ReplyAction="http://tempuri.org/IHubReversePoint/HubSettSetResponse")]
        void HubSettSet(BraleTra.ServiceTypes.HubSettings sett);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/NotifGet", ReplyAction="http://tempuri.org/IHubReversePoint/NotifGetResponse")]
        BraleTra.ServiceTypes.NotifSettings NotifGet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/NotifSave", ReplyAction="http://tempuri.org/IHubReversePoint/NotifSaveResponse")]
        void NotifSave(BraleTra.ServiceTypes.NotifSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/NotifTest", ReplyAction="http://tempuri.org/IHubReversePoint/NotifTestResponse")]
        void NotifTest(BraleTra.ServiceTypes.NotifSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/UserGetList", ReplyAction="http://tempuri.org/IHubReversePoint/UserGetListResponse")]
        BraleTra.ServiceTypes.UserInfo[] UserGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/UserAdd", ReplyAction="http://tempuri.org/IHubReversePoint/UserAddResponse")]
        void UserAdd(BraleTra.ServiceTypes.UserInfo user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/UserEdit", ReplyAction="http://tempuri.org/IHubReversePoint/UserEditResponse")]
        void UserEdit(BraleTra.ServiceTypes.UserInfo user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/UserDelete", ReplyAction="http://tempuri.org/IHubReversePoint/UserDeleteResponse")]
        void UserDelete(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcAccountGetList", ReplyAction="http://tempuri.org/IHubReversePoint/RcAccountGetListResponse")]
        BraleTra.ServiceTypes.RcAccountInfo[] RcAccountGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcAccountAdd", ReplyAction="http://tempuri.org/IHubReversePoint/RcAccountAddResponse")]
        void RcAccountAdd(BraleTra.ServiceTypes.RcAccountInfo account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcAccountEdit", ReplyAction="http://tempuri.org/IHubReversePoint/RcAccountEditResponse")]
        void RcAccountEdit(BraleTra.ServiceTypes.RcAccountInfo account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcAccountDelete", ReplyAction="http://tempuri.org/IHubReversePoint/RcAccountDeleteResponse")]
        void RcAccountDelete(BraleTra.ServiceTypes.UUID account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/FriendlyHubAdd", ReplyAction="http://tempuri.org/IHubReversePoint/FriendlyHubAddResponse")]
        void FriendlyHubAdd(BraleTra.ServiceTypes.FriendlyHubInfo friendlyHubInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/EditFriendlyHub", ReplyAction="http://tempuri.org/IHubReversePoint/EditFriendlyHubResponse")]
        void EditFriendlyHub(BraleTra.ServiceTypes.FriendlyHubInfo friendlyHubInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/DeleteFriendlyHub", ReplyAction="http://tempuri.org/IHubReversePoint/DeleteFriendlyHubResponse")]
        void DeleteFriendlyHub(BraleTra.ServiceTypes.FriendlyHubInfo friendlyHubInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ConnectGetList", ReplyAction="http://tempuri.org/IHubReversePoint/ConnectGetListResponse")]
        BraleTra.ServiceTypes.ConnectionParams ConnectGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ConnectAdd", ReplyAction="http://tempuri.org/IHubReversePoint/ConnectAddResponse")]
        void ConnectAdd(BraleTra.ServiceTypes.ConnectionSet Params);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ConnectEdit", ReplyAction="http://tempuri.org/IHubReversePoint/ConnectEditResponse")]
        void ConnectEdit(BraleTra.ServiceTypes.ConnectionSet Params);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ConnectDelete", ReplyAction="http://tempuri.org/IHubReversePoint/ConnectDeleteResponse")]
        void ConnectDelete(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ConnectForce", ReplyAction="http://tempuri.org/IHubReversePoint/ConnectForceResponse")]
        BraleTra.ServiceTypes.ForcedConnectionReply ConnectForce(BraleTra.ServiceTypes.ConnectionSet Params);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ConnectDisconnect", ReplyAction="http://tempuri.org/IHubReversePoint/ConnectDisconnectResponse")]
        void ConnectDisconnect(BraleTra.ServiceTypes.UUID uuid, bool disable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/FtpGetList", ReplyAction="http://tempuri.org/IHubReversePoint/FtpGetListResponse")]
        BraleTra.ServiceTypes.FtpAccount[] FtpGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/FtpAdd", ReplyAction="http://tempuri.org/IHubReversePoint/FtpAddResponse")]
        void FtpAdd(BraleTra.ServiceTypes.FtpAccount account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/FtpEdit", ReplyAction="http://tempuri.org/IHubReversePoint/FtpEditResponse")]
        void FtpEdit(BraleTra.ServiceTypes.FtpAccount account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/FtpDelete", ReplyAction="http://tempuri.org/IHubReversePoint/FtpDeleteResponse")]
        void FtpDelete(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/NtripGetList", ReplyAction="http://tempuri.org/IHubReversePoint/NtripGetListResponse")]
        BraleTra.ServiceTypes.Ntrip.NtripAccount[] NtripGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/NtripAdd", ReplyAction="http://tempuri.org/IHubReversePoint/NtripAddResponse")]
        bool NtripAdd(BraleTra.ServiceTypes.Ntrip.NtripAccount account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/NtripEdit", ReplyAction="http://tempuri.org/IHubReversePoint/NtripEditResponse")]
        void NtripEdit(BraleTra.ServiceTypes.Ntrip.NtripAccount account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/NtripDelete", ReplyAction="http://tempuri.org/IHubReversePoint/NtripDeleteResponse")]
        void NtripDelete(BraleTra.ServiceTypes.Ntrip.NtripAccount account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/FtpCheck", ReplyAction="http://tempuri.org/IHubReversePoint/FtpCheckResponse")]
        string FtpCheck(BraleTra.ServiceTypes.FtpAccount account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/TaskTemplatesGetList", ReplyAction="http://tempuri.org/IHubReversePoint/TaskTemplatesGetListResponse")]
        BraleTra.ServiceTypes.TaskTemplate[] TaskTemplatesGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/TaskTemplateAdd", ReplyAction="http://tempuri.org/IHubReversePoint/TaskTemplateAddResponse")]
        void TaskTemplateAdd(BraleTra.ServiceTypes.TaskTemplate taskTemplate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/TaskTemplateEdit", ReplyAction="http://tempuri.org/IHubReversePoint/TaskTemplateEditResponse")]
        void TaskTemplateEdit(BraleTra.ServiceTypes.TaskTemplate taskTemplate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/TaskTemplateDelete", ReplyAction="http://tempuri.org/IHubReversePoint/TaskTemplateDeleteResponse")]
        void TaskTemplateDelete(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/FileDownloadCache", ReplyAction="http://tempuri.org/IHubReversePoint/FileDownloadCacheResponse")]
        BraleTra.ServiceTypes.StreamReply FileDownloadCache(BraleTra.ServiceTypes.UUID fileUUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/FileDownloadCancel", ReplyAction="http://tempuri.org/IHubReversePoint/FileDownloadCancelResponse")]
        void FileDownloadCancel(BraleTra.ServiceTypes.UUID fileUUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/IsProcessed", ReplyAction="http://tempuri.org/IHubReversePoint/IsProcessedResponse")]
        bool IsProcessed(BraleTra.ServiceTypes.UUID fileUUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ExecuteTask", ReplyAction="http://tempuri.org/IHubReversePoint/ExecuteTaskResponse")]
        void ExecuteTask(BraleTra.ServiceTypes.UUID fileUUID, BraleTra.ServiceTypes.UUID templateUUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/FileExists", ReplyAction="http://tempuri.org/IHubReversePoint/FileExistsResponse")]
        bool FileExists(BraleTra.ServiceTypes.UUID receiverUUID, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/InitFileSystem", ReplyAction="http://tempuri.org/IHubReversePoint/InitFileSystemResponse")]
        void InitFileSystem(BraleTra.ServiceTypes.UUID receiverUuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverGetFiles", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverGetFilesResponse")]
        BraleTra.ServiceTypes.FileElement[] ReceiverGetFiles(BraleTra.ServiceTypes.UUID receiverUUID, bool force);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverRemoveFile", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverRemoveFileResponse")]
        void ReceiverRemoveFile(BraleTra.ServiceTypes.UUID receiver, string[] fileNames);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverRemoveAllFiles", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverRemoveAllFilesResponse")]
        void ReceiverRemoveAllFiles(BraleTra.ServiceTypes.UUID receiver);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverStatusSubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverStatusSubscribeResponse")]
        void ReceiverStatusSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ConnectionsStatusSubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/ConnectionsStatusSubscribeResponse")]
        void ConnectionsStatusSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ConnectionsStatusUnubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/ConnectionsStatusUnubscribeResponse")]
        void ConnectionsStatusUnubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverGetList", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverGetListResponse")]
        BraleTra.ServiceTypes.ReceiverStaticInfo[] ReceiverGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverSendPack", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverSendPackResponse")]
        BraleTra.ServiceTypes.ClientDataPacket ReceiverSendPack(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.ClientDataPacket clientDataPacket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverConnectList", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverConnectListResponse")]
        BraleTra.ServiceTypes.ConnectionInfo[] ReceiverConnectList(BraleTra.ServiceTypes.UUID receiverUuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverConnectLock", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverConnectLockResponse")]
        void ReceiverConnectLock(BraleTra.ServiceTypes.UUID connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverConnectLockSend", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverConnectLockSendResponse")]
        void ReceiverConnectLockSend(BraleTra.ServiceTypes.UUID connection, byte[] data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverConnectRelease", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverConnectReleaseResponse")]
        void ReceiverConnectRelease(BraleTra.ServiceTypes.UUID connection, bool disconnect);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverSatInfoSubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverSatInfoSubscribeResponse")]
        void ReceiverSatInfoSubscribe(BraleTra.ServiceTypes.UUID receiver);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverMessagesSubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverMessagesSubscribeResponse")]
        BraleTra.ServiceTypes.UUID ReceiverMessagesSubscribe(BraleTra.ServiceTypes.UUID receiver, BraleTra.ServiceTypes.Messages.MessageSpecification[] messages);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverMessagesUnsubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverMessagesUnsubscribeResponse")]
        void ReceiverMessagesUnsubscribe(BraleTra.ServiceTypes.UUID subscriber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverSatInfoUnsubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverSatInfoUnsubscribeResponse")]
        void ReceiverSatInfoUnsubscribe(BraleTra.ServiceTypes.UUID receiver);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcUserSettingsLoad", ReplyAction="http://tempuri.org/IHubReversePoint/RcUserSettingsLoadResponse")]
        BraleTra.ServiceTypes.RcUserSettings RcUserSettingsLoad(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcUserSettingsSave", ReplyAction="http://tempuri.org/IHubReversePoint/RcUserSettingsSaveResponse")]
        void RcUserSettingsSave(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.RcUserSettings uSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcSiteConfigurationLoad", ReplyAction="http://tempuri.org/IHubReversePoint/RcSiteConfigurationLoadResponse")]
        BraleTra.ServiceTypes.RcSiteConfiguration RcSiteConfigurationLoad(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcSiteConfigurationSave", ReplyAction="http://tempuri.org/IHubReversePoint/RcSiteConfigurationSaveResponse")]
        void RcSiteConfigurationSave(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.RcSiteConfiguration scSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcSettingsBaseRoverLoad", ReplyAction="http://tempuri.org/IHubReversePoint/RcSettingsBaseRoverLoadResponse")]
        BraleTra.ServiceTypes.RcSettingsBaseRover RcSettingsBaseRoverLoad(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcSettingsBaseRoverSave", ReplyAction="http://tempuri.org/IHubReversePoint/RcSettingsBaseRoverSaveResponse")]
        void RcSettingsBaseRoverSave(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.RcSettingsBaseRover brSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcOtherSettingsLoad", ReplyAction="http://tempuri.org/IHubReversePoint/RcOtherSettingsLoadResponse")]
        BraleTra.ServiceTypes.RcOtherSettings RcOtherSettingsLoad(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcOtherSettingsSave", ReplyAction="http://tempuri.org/IHubReversePoint/RcOtherSettingsSaveResponse")]
        void RcOtherSettingsSave(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.RcOtherSettings scSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/RcParamsDelete", ReplyAction="http://tempuri.org/IHubReversePoint/RcParamsDeleteResponse")]
        void RcParamsDelete(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverUpdateFW", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverUpdateFWResponse")]
        void ReceiverUpdateFW(BraleTra.ServiceTypes.UUID uuid, string version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverUpdateFwFromFile", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverUpdateFwFromFileResponse")]
        BraleTra.ServiceTypes.StreamReply ReceiverUpdateFwFromFile(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverUpdateFwCancel", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverUpdateFwCancelResponse")]
        void ReceiverUpdateFwCancel(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/UploadCustomFile", ReplyAction="http://tempuri.org/IHubReversePoint/UploadCustomFileResponse")]
        BraleTra.ServiceTypes.StreamReply UploadCustomFile(BraleTra.ServiceTypes.UUID uuid, string fileName, long offset, int blockSize, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/UploadCustomFileCancel", ReplyAction="http://tempuri.org/IHubReversePoint/UploadCustomFileCancelResponse")]
        void UploadCustomFileCancel(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverSpectrumForce", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverSpectrumForceResponse")]
        void ReceiverSpectrumForce(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.SpectrumInitParams param);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ModemSpectrumForce", ReplyAction="http://tempuri.org/IHubReversePoint/ModemSpectrumForceResponse")]
        void ModemSpectrumForce(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.SpectrumInitParams param);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ModemSpectrumStop", ReplyAction="http://tempuri.org/IHubReversePoint/ModemSpectrumStopResponse")]
        void ModemSpectrumStop(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.SpectrumInitParams spectrumInitParams);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ReceiverSpectrumCancel", ReplyAction="http://tempuri.org/IHubReversePoint/ReceiverSpectrumCancelResponse")]
        void ReceiverSpectrumCancel(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ManageTask", ReplyAction="http://tempuri.org/IHubReversePoint/ManageTaskResponse")]
        void ManageTask(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.TaskOperation operation);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/LogCount", ReplyAction="http://tempuri.org/IHubReversePoint/LogCountResponse")]
        int LogCount(BraleTra.ServiceTypes.LogType logType, BraleTra.ServiceTypes.TaskFilter filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/LogList", ReplyAction="http://tempuri.org/IHubReversePoint/LogListResponse")]
        BraleTra.ServiceTypes.LogRecord[] LogList(BraleTra.ServiceTypes.LogType logType, int offset, int count, string order, bool asc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/LogCleanup", ReplyAction="http://tempuri.org/IHubReversePoint/LogCleanupResponse")]
        void LogCleanup();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/LogUserAdd", ReplyAction="http://tempuri.org/IHubReversePoint/LogUserAddResponse")]
        void LogUserAdd(BraleTra.ServiceTypes.LogRecord record);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/LogUserEdit", ReplyAction="http://tempuri.org/IHubReversePoint/LogUserEditResponse")]
        void LogUserEdit(BraleTra.ServiceTypes.LogRecord record);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/LogUserDelete", ReplyAction="http://tempuri.org/IHubReversePoint/LogUserDeleteResponse")]
        void LogUserDelete(BraleTra.ServiceTypes.UUID uuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/GetAntennaTypes", ReplyAction="http://tempuri.org/IHubReversePoint/GetAntennaTypesResponse")]
        string[] GetAntennaTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/GetAntennas", ReplyAction="http://tempuri.org/IHubReversePoint/GetAntennasResponse")]
        BraleTra.ServiceTypes.Antenna[] GetAntennas();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ModemStatusSubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/ModemStatusSubscribeResponse")]
        void ModemStatusSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ModemGetList", ReplyAction="http://tempuri.org/IHubReversePoint/ModemGetListResponse")]
        BraleTra.ServiceTypes.Modem.ModemStaticInfo[] ModemGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ModemSendPack", ReplyAction="http://tempuri.org/IHubReversePoint/ModemSendPackResponse")]
        BraleTra.ServiceTypes.ClientDataPacket ModemSendPack(BraleTra.ServiceTypes.UUID uuid, BraleTra.ServiceTypes.ClientDataPacket packet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/ModemPairing", ReplyAction="http://tempuri.org/IHubReversePoint/ModemPairingResponse")]
        void ModemPairing(string serialPort, string bltPort, BraleTra.ServiceTypes.UUID receiverUuid, bool pair);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/TasksStatusSubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/TasksStatusSubscribeResponse")]
        void TasksStatusSubscribe(int lastTask, System.DateTime lastUpdate, int count);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/TasksStatusUnSubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/TasksStatusUnSubscribeResponse")]
        void TasksStatusUnSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/TaskExecute", ReplyAction="http://tempuri.org/IHubReversePoint/TaskExecuteResponse")]
        void TaskExecute(BraleTra.ServiceTypes.GroupTaskSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/GetActiveTasks", ReplyAction="http://tempuri.org/IHubReversePoint/GetActiveTasksResponse")]
        BraleTra.ServiceTypes.GroupTaskInfo[] GetActiveTasks();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/GetSubtasks", ReplyAction="http://tempuri.org/IHubReversePoint/GetSubtasksResponse")]
        BraleTra.ServiceTypes.SubTaskUpdate[] GetSubtasks();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/LocaleSetCurrent", ReplyAction="http://tempuri.org/IHubReversePoint/LocaleSetCurrentResponse")]
        void LocaleSetCurrent(string locale);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/LocaleGetCurrent", ReplyAction="http://tempuri.org/IHubReversePoint/LocaleGetCurrentResponse")]
        string LocaleGetCurrent();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/CheckBaseName", ReplyAction="http://tempuri.org/IHubReversePoint/CheckBaseNameResponse")]
        bool CheckBaseName(BraleTra.ServiceTypes.UUID uuid, string baseName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/GetLastClients", ReplyAction="http://tempuri.org/IHubReversePoint/GetLastClientsResponse")]
        BraleTra.ServiceTypes.Ntrip.NtripClient[] GetLastClients(int number);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/TaskLogList", ReplyAction="http://tempuri.org/IHubReversePoint/TaskLogListResponse")]
        BraleTra.ServiceTypes.TaskLogRecord[] TaskLogList(int offset, int count, BraleTra.ServiceTypes.TaskFilter filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/GetAutoTasksStatistic", ReplyAction="http://tempuri.org/IHubReversePoint/GetAutoTasksStatisticResponse")]
        BraleTra.ServiceTypes.AutoTasksStatistic[] GetAutoTasksStatistic(BraleTra.ServiceTypes.TimePeriod timePeriod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/GetReportStream", ReplyAction="http://tempuri.org/IHubReversePoint/GetReportStreamResponse")]
        BraleTra.ServiceTypes.UUID GetReportStream(BraleTra.ServiceTypes.TaskFilter filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/StartRealTimeLogging", ReplyAction="http://tempuri.org/IHubReversePoint/StartRealTimeLoggingResponse")]
        void StartRealTimeLogging(BraleTra.ServiceTypes.UUID connection, BraleTra.ServiceTypes.ScheduleJob job);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/StopRealTimeLogging", ReplyAction="http://tempuri.org/IHubReversePoint/StopRealTimeLoggingResponse")]
        void StopRealTimeLogging(BraleTra.ServiceTypes.UUID connection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/CasterSubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/CasterSubscribeResponse")]
        void CasterSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/CasterUnSubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/CasterUnSubscribeResponse")]
        void CasterUnSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/CheckNtripSubcriber", ReplyAction="http://tempuri.org/IHubReversePoint/CheckNtripSubcriberResponse")]
        bool CheckNtripSubcriber(string mountPoint);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/NtripClientSubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/NtripClientSubscribeResponse")]
        void NtripClientSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/NtripClientUnSubscribe", ReplyAction="http://tempuri.org/IHubReversePoint/NtripClientUnSubscribeResponse")]
        void NtripClientUnSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/NtripClientStatistic", ReplyAction="http://tempuri.org/IHubReversePoint/NtripClientStatisticResponse")]
        BraleTra.ServiceTypes.Ntrip.NtripAccountStatistic[] NtripClientStatistic(BraleTra.ServiceTypes.TimePeriod timePeriod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/GetNtripClients", ReplyAction="http://tempuri.org/IHubReversePoint/GetNtripClientsResponse")]
        BraleTra.ServiceTypes.Ntrip.NtripClient[] GetNtripClients(string login, BraleTra.ServiceTypes.TimePeriod timePeriod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/BltBlockGet", ReplyAction="http://tempuri.org/IHubReversePoint/BltBlockGetResponse")]
        int BltBlockGet();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHubReversePoint/BltBlockSet", ReplyAction="http://tempuri.org/IHubReversePoint/BltBlockSetResponse")]
        void BltBlockSet(int size);
    }
}
