/*
 * Declares the hub's WCF service contract, the single interface through which callers read and
 * change hub settings, users, accounts, connections and task templates, move files and firmware,
 * drive spectra, logs, modems and group tasks, and manage subscriptions; the UserAccess and
 * Periods enums follow it. Each method is its own operation with no IsOneWay set, so even a void
 * call is request-reply: the caller waits until the service returns or a fault comes back. Every
 * parameter and result type crosses the wire, so each must stay serializable by the data contract
 * serializer, as ClientDataPacket is.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using BraleTra.ServiceTypes.Modem;
using BraleTra.ServiceTypes.Ntrip;
using LocalResources;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// The contract sets no Name or Namespace, so WCF derives them from the interface name and its
    /// default namespace; renaming the interface changes what every client must match.
    /// </summary>
    [ServiceContract]
    public interface IHub
    {
        #region Простая замена сервиса
        
        /// <summary>
        /// No OperationContract here sets Name, so each operation is named after its method, and
        /// WCF refuses two operations with one name; an overload added here needs its own Name to
        /// be accepted.
        /// </summary>
        [OperationContract]
        HubInfo LocalHubInfo();

        #endregion

        #region Get/Set methods

        /// <summary>
        /// The getter returns HubParams while HubSettSet takes HubSettings, so reading and writing
        /// settings use two different types.
        /// </summary>
        [OperationContract]
        HubParams HubSettGet();

        [OperationContract]
        void HubSettSet(HubSettings sett);

        [OperationContract]
        NotifSettings NotifGet();

        [OperationContract]
        void NotifSave(NotifSettings settings);

        [OperationContract]
        void NotifTest(NotifSettings settings);

        [OperationContract]
        UserInfo[] UserGetList();

        [OperationContract]
        void UserAdd(UserInfo user);

        [OperationContract]
        void UserEdit(UserInfo user);

        /// <summary>
        /// Users, receiver accounts, connections, FTP accounts and task templates are removed by
        /// UUID alone, while friendly hubs and NTRIP accounts are removed by passing the whole
        /// object.
        /// </summary>
        [OperationContract]
        void UserDelete(UUID uuid);

        [OperationContract]
        RcAccountInfo[] RcAccountGetList();

        [OperationContract]
        void RcAccountAdd(RcAccountInfo account);

        [OperationContract]
        void RcAccountEdit(RcAccountInfo account);

        [OperationContract]
        void RcAccountDelete(UUID account);

        [OperationContract]
        void FriendlyHubAdd(FriendlyHubInfo friendlyHubInfo);

        [OperationContract]
        void EditFriendlyHub(FriendlyHubInfo friendlyHubInfo);

        [OperationContract]
        void DeleteFriendlyHub(FriendlyHubInfo friendlyHubInfo);

        /// <summary>
        /// Unlike the other list getters, this returns a single ConnectionParams, not an array.
        /// </summary>
        [OperationContract]
        ConnectionParams ConnectGetList();

        [OperationContract]
        void ConnectAdd(ConnectionSet Params);

        [OperationContract]
        void ConnectEdit(ConnectionSet Params);

        [OperationContract]
        void ConnectDelete(UUID uuid);

        /// <summary>
        /// Returns a ForcedConnectionReply, whereas ConnectAdd and ConnectEdit return nothing for
        /// the same ConnectionSet argument.
        /// </summary>
        [OperationContract]
        ForcedConnectionReply ConnectForce(ConnectionSet Params);

        [OperationContract]
        void ConnectDisconnect(UUID uuid, bool disable);

        [OperationContract]
        FtpAccount[] FtpGetList();

        [OperationContract]
        void FtpAdd(FtpAccount account);

        [OperationContract]
        void FtpEdit(FtpAccount account);

        [OperationContract]
        void FtpDelete(UUID uuid);

        [OperationContract]
        NtripAccount[] NtripGetList();

        [OperationContract]
        NtripServer[] NtripServerGetList();

        /// <summary>
        /// The only Add operation in the contract that returns a value, a bool; the others return
        /// void.
        /// </summary>
        [OperationContract]
        bool NtripAdd(NtripAccount account);

        [OperationContract]
        void NtripEdit(NtripAccount account);

        [OperationContract]
        void NtripDelete(NtripAccount account);

        /// <summary>
        /// Takes the whole FtpAccount rather than a UUID, and returns a string.
        /// </summary>
        [OperationContract]
        string FtpCheck(FtpAccount account);

        [OperationContract]
        TaskTemplate[] TaskTemplatesGetList();

        [OperationContract]
        void TaskTemplateAdd(TaskTemplate taskTemplate);

        [OperationContract]
        void TaskTemplateEdit(TaskTemplate taskTemplate);

        [OperationContract]
        void TaskTemplateDelete(UUID uuid);
        #endregion

        #region File methods

        /// <summary>
        /// FileDownloadCache, ReceiverUpdateFwFromFile and UploadCustomFile each return a
        /// StreamReply, and each has a Cancel operation taking a single UUID: FileDownloadCancel,
        /// ReceiverUpdateFwCancel and UploadCustomFileCancel.
        /// </summary>
        [OperationContract]
        StreamReply FileDownloadCache(UUID fileUUID);

        [OperationContract]
        void FileDownloadCancel(UUID fileUUID);

        [OperationContract]
        bool IsProcessed(UUID fileUUID);

        [OperationContract]
        void ExecuteTask(UUID fileUUID, UUID templateUUID);
        
        [OperationContract]
        bool FileExists(UUID receiverUUID, string fileName);

        /// <summary>
        /// инициализировать файловую систему
        /// </summary>
        /// <param name="receiverUuid"></param>
        [OperationContract]
        void InitFileSystem(UUID receiverUuid);

        [OperationContract]
        FileElement[] ReceiverGetFiles(UUID receiverUUID, bool force);

        /// <summary>
        /// Removes a batch of files by name on the receiver given by UUID; ReceiverRemoveAllFiles
        /// needs only that UUID.
        /// </summary>
        [OperationContract]
        void ReceiverRemoveFile(UUID receiver, string[] fileNames);

        [OperationContract]
        void ReceiverRemoveAllFiles(UUID receiver);

        #endregion

        #region Operation contracts

        /// <summary>
        /// подписать hub на получение событий
        /// </summary>
        [OperationContract]
        void ReceiverStatusSubscribe();

        /// <summary>
        /// подписаться на получение обновлений по существующим подключениям
        /// </summary>
        [OperationContract]
        void ConnectionsStatusSubscribe();

        /// <summary>
        /// отписаться от получения обновлений по существующим подключениям
        /// </summary>
        [OperationContract]
        void ConnectionsStatusUnubscribe();
        
        [OperationContract]
        ReceiverStaticInfo[] ReceiverGetList();

        /// <summary>
        /// Same signature as IReceiverClient.ReceiverSendPack; a ClientDataPacket goes in and
        /// another comes back as the call's result.
        /// </summary>
        [OperationContract]
        ClientDataPacket ReceiverSendPack(UUID uuid, ClientDataPacket clientDataPacket);

        [OperationContract]
        ConnectionInfo[] ReceiverConnectList(UUID receiverUuid);

        /// <summary>
        /// ReceiverConnectLock, ReceiverConnectLockSend and ReceiverConnectRelease all take a
        /// connection UUID; only LockSend carries data, as raw bytes, and only Release takes a
        /// disconnect flag.
        /// </summary>
        [OperationContract]
        void ReceiverConnectLock(UUID connection);

        [OperationContract]
        void ReceiverConnectLockSend(UUID connection, byte[] data);

        [OperationContract]
        void ReceiverConnectRelease(UUID connection, bool disconnect);

        [OperationContract]
        void ReceiverSatInfoSubscribe(UUID receiver);

        /// <summary>
        /// Returns a UUID, whereas ReceiverSatInfoSubscribe returns nothing;
        /// ReceiverMessagesUnsubscribe takes a UUID parameter named subscriber, not receiver.
        /// </summary>
        [OperationContract]
        UUID ReceiverMessagesSubscribe(UUID receiver, Messages.MessageSpecification[] messages);

        [OperationContract]
        void ReceiverMessagesUnsubscribe(UUID subscriber);

        [OperationContract]
        void ReceiverSatInfoUnsubscribe(UUID receiver);
        #endregion

        #region Load/Save receiver params methods

        /// <summary>
        /// Each of the four receiver settings groups has a Load that returns its type for a UUID
        /// and a Save that takes the same UUID and type; RcParamsDelete takes the UUID alone.
        /// </summary>
        [OperationContract]
        RcUserSettings RcUserSettingsLoad(UUID uuid);

        [OperationContract]
        void RcUserSettingsSave(UUID uuid, RcUserSettings uSet);

        [OperationContract]
        RcSiteConfiguration RcSiteConfigurationLoad(UUID uuid);

        [OperationContract]
        void RcSiteConfigurationSave(UUID uuid, RcSiteConfiguration scSet);

        [OperationContract]
        RcSettingsBaseRover RcSettingsBaseRoverLoad(UUID uuid);

        [OperationContract]
        void RcSettingsBaseRoverSave(UUID uuid, RcSettingsBaseRover brSet);

        [OperationContract]
        RcOtherSettings RcOtherSettingsLoad(UUID uuid);

        [OperationContract]
        void RcOtherSettingsSave(UUID uuid, RcOtherSettings scSet);

        [OperationContract]
        void RcParamsDelete(UUID uuid);

        #endregion

        #region Misc commands

        [OperationContract]
        void ReceiverUpdateFW(UUID uuid, string version);

        [OperationContract]
        StreamReply ReceiverUpdateFwFromFile(UUID uuid);

        [OperationContract]
        void ReceiverUpdateFwCancel(UUID uuid);

        /// <summary>
        /// offset is a long while blockSize and timeout are int; the contract does not fix their
        /// units.
        /// </summary>
        [OperationContract]
        StreamReply UploadCustomFile(UUID uuid, string fileName, long offset, int blockSize, int timeout);

        [OperationContract]
        void UploadCustomFileCancel(UUID uuid);

        [OperationContract]
        void ReceiverSpectrumForce(UUID uuid, SpectrumInitParams param);

        [OperationContract]
        void ModemSpectrumForce(UUID uuid, SpectrumInitParams param);

        /// <summary>
        /// Stopping the modem spectrum also takes SpectrumInitParams, unlike
        /// ReceiverSpectrumCancel, which takes only a UUID.
        /// </summary>
        [OperationContract]
        void ModemSpectrumStop(UUID uuid, SpectrumInitParams spectrumInitParams);

        [OperationContract]
        void ReceiverSpectrumCancel(UUID uuid);

        [OperationContract]
        void ManageTask(UUID uuid, TaskOperation operation);

        #endregion

        #region Log methods

        [OperationContract]
        int LogCount(LogType logType, TaskFilter filter);

        /// <summary>
        /// LogCount takes a TaskFilter but LogList does not; LogList pages by offset and count and
        /// sorts by a key passed as text, with asc choosing the direction.
        /// </summary>
        [OperationContract]
        LogRecord[] LogList(LogType logType, int offset, int count, string order, bool asc);

        [OperationContract]
        void LogCleanup();

        [OperationContract]
        void LogUserAdd(LogRecord record);

        [OperationContract]
        void LogUserEdit(LogRecord record);

        [OperationContract]
        void LogUserDelete(UUID uuid);

        #endregion

        #region Antenna methods

        [OperationContract]
        string[] GetAntennaTypes();

        [OperationContract]
        Antenna[] GetAntennas();

        #endregion

        #region ModemMethods
        [OperationContract]
        void ModemStatusSubscribe();

        [OperationContract]
        ModemStaticInfo[] ModemGetList();

        [OperationContract]
        ClientDataPacket ModemSendPack(UUID uuid, ClientDataPacket packet);

        /// <summary>
        /// Same signature as IModemClient.ModemPairing, with pair passed through as a bool flag.
        /// </summary>
        [OperationContract]
        void ModemPairing(string serialPort, string bltPort, UUID receiverUuid, bool pair);

        #endregion

        #region Group Task Methods

        /// <summary>
        /// Takes an int lastTask, a DateTime lastUpdate and an int count; TasksStatusUnSubscribe
        /// takes no arguments.
        /// </summary>
        [OperationContract]
        void TasksStatusSubscribe(int lastTask, DateTime lastUpdate, int count);

        [OperationContract]
        void TasksStatusUnSubscribe();

        [OperationContract]
        void TaskExecute(GroupTaskSettings settings);

        [OperationContract]
        GroupTaskInfo[] GetActiveTasks();

        [OperationContract]
        SubTaskUpdate[] GetSubtasks();

        #endregion

        #region Locale methods

        [OperationContract]
        void LocaleSetCurrent(string locale);

        [OperationContract]
        string LocaleGetCurrent();

        #endregion

        #region Misc methods

        [OperationContract]
        bool CheckBaseName(UUID uuid, string baseName);

        [OperationContract]
        NtripClient[] GetLastClients(int number);

        [OperationContract]
        TaskLogRecord[] TaskLogList(int offset, int count, TaskFilter filter);

        [OperationContract]
        AutoTasksStatistic[] GetAutoTasksStatistic(TimePeriod timePeriod);

        /// <summary>
        /// Returns a UUID rather than the report itself.
        /// </summary>
        [OperationContract]
        UUID GetReportStream(TaskFilter filter);

        [OperationContract]
        void StartRealTimeLogging(UUID connection, ScheduleJob job);

        [OperationContract]
        void StopRealTimeLogging(UUID connection);
        #endregion

        #region Ntrip

        /// <summary>
        /// подписаться на статистику кастера
        /// </summary>
        [OperationContract]
        void CasterSubscribe();

        /// <summary>
        /// отписаться от статистики кастера
        /// </summary>
        [OperationContract]
        void CasterUnSubscribe();

        [OperationContract]
        bool CheckNtripSubcriber(string mountPoint);

        [OperationContract]
        void NtripClientSubscribe();

        [OperationContract]
        void NtripClientUnSubscribe();

        [OperationContract]
        NtripAccountStatistic[] NtripClientStatistic(TimePeriod timePeriod);

        [OperationContract]
        NtripClient[] GetNtripClients(string login, TimePeriod timePeriod);

        #endregion

        #region BLT

        [OperationContract]
        int BltBlockGet();

        [OperationContract]
        void BltBlockSet(int size);

        #endregion

        #region Database

        [OperationContract]
        void ClearTable(string table);

        [OperationContract]
        void CompressDb();

        #endregion
    }

    /// <summary>
    /// Declared in order, so Admin is 0, Operetor 1 and User 2; an unset UserAccess reads as Admin.
    /// </summary>
    public enum UserAccess
    {
        Admin,
        Operetor,
        User
    }

    /// <summary>
    /// Min15 through Other number 0 to 5, and each member carries a resource key spelled the same
    /// as its name.
    /// </summary>
    public enum Periods
    {
        [LocalizedEnum("Min15", NameResourceType = typeof (LocalResources.Properties.Resources))] Min15,
        [LocalizedEnum("Min30", NameResourceType = typeof (LocalResources.Properties.Resources))] Min30,
        [LocalizedEnum("Hour1", NameResourceType = typeof (LocalResources.Properties.Resources))] Hour1,
        [LocalizedEnum("Hours3", NameResourceType = typeof (LocalResources.Properties.Resources))] Hours3,
        [LocalizedEnum("Hours24", NameResourceType = typeof (LocalResources.Properties.Resources))] Hours24,
        [LocalizedEnum("Other", NameResourceType = typeof (LocalResources.Properties.Resources))] Other,
    }
}
