/*
 * The WCF service that clients call, one instance per session. ClientLogin and ClientRedirect go
 * straight to ClientManager, which ties the session to a client and then that client to a hub, and
 * FriendlyHubList needs only the login. Every other operation reaches that hub through the Hub
 * property, which is looked up afresh on each call from the session id. Until both steps are done,
 * those operations fail with the WrongLoginPassw message. Calls of one session may run at the same
 * time, and operations do not run on a synchronization context.
 */
namespace BraleTra
{
    using System;
    using System.ServiceModel;

    using BraleTra.Core;
    using BraleTra.Core.Users;
    using BraleTra.ServiceTypes;
    using BraleTra.ServiceTypes.Interfaces;
    using BraleTra.ServiceTypes.Messages;
    using BraleTra.ServiceTypes.Modem;
    using BraleTra.ServiceTypes.Ntrip;
    using LocalResources.Properties;

    /// <summary>
    /// The hub's WCF service, one instance a client session. The client logs in first; then every
    /// operation goes to the hub its session is redirected to.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class ClientPoint : IClientPoint
    {
        /// <summary>
        /// Because it is looked up on each access, a ClientRedirect changes where the session's
        /// next operation goes. With no logged-in client, or one not yet redirected, it throws
        /// ClientPointException, so each forwarding operation below throws before any hub sees it.
        /// </summary>
        private static IHub Hub
        {
            get
            {
                var client = ClientManager.Instance.GetClientBySessionId(OperationContext.Current.SessionId);
                if (client == null || client.RedirectedHub == null) throw new ClientPointException(Resources.WrongLoginPassw);
                return client.RedirectedHub;
            }
        }

        /// <summary>
        /// Needs no earlier step: ClientManager ties the session to a client by the login and
        /// password, which every other operation here then requires.
        /// </summary>
        public void ClientLogin(UUID uuid, string login, string password)
        {
            ClientManager.Instance.ClientLogin(uuid, login, password);
        }

        public FriendlyHubInfo[] FriendlyHubList()
        {
            // Only the login is checked, not a redirect, so a client can pick a hub from this list
            // before calling ClientRedirect.
            if (ClientManager.Instance.GetClientBySessionId(OperationContext.Current.SessionId) == null)
                throw new ClientPointException(Resources.WrongLoginPassw);
            // Fully qualified because Hub inside this class is the redirected-hub property; the
            // list always comes from this process's hub instance.
            return BraleTra.Hub.Instance.FriendlyHubList();
        }

        /// <summary>
        /// Takes a record uuid from the friendly hub list; from then on the Hub property returns
        /// the hub that ClientManager keeps for this client.
        /// </summary>
        public void ClientRedirect(UUID friendlyHubRecord)
        {
            ClientManager.Instance.ClientRedirect(friendlyHubRecord);
        }

        /// <summary>
        /// The hub's uuid, its machine name and the version it recorded when it started.
        /// </summary>
        public HubInfo LocalHubInfo()
        {
            return Hub.LocalHubInfo();
        }

        /// <summary>
        /// Returns the hub's own params object, with the host's addresses read again on each call.
        /// </summary>
        public HubParams HubSettGet()
        {
            return Hub.HubSettGet();
        }

        /// <summary>
        /// Saves the settings and, while the listeners run, stops and starts them so that services
        /// switched on or off take effect.
        /// </summary>
        public void HubSettSet(HubSettings sett)
        {
            Hub.HubSettSet(sett);
        }

        public NotifSettings NotifGet()
        {
            return Hub.NotifGet();
        }

        public void NotifSave(NotifSettings settings)
        {
            Hub.NotifSave(settings);
        }

        /// <summary>
        /// The settings need not be saved first; any failure comes back as ClientPointException
        /// carrying its message.
        /// </summary>
        public void NotifTest(NotifSettings settings)
        {
            Hub.NotifTest(settings);
        }

        public UserInfo[] UserGetList()
        {
            return Hub.UserGetList();
        }

        /// <summary>
        /// Users are kept by UserManager, apart from the hub's other stores.
        /// </summary>
        public void UserAdd(UserInfo user)
        {
            Hub.UserAdd(user);
        }

        public void UserEdit(UserInfo user)
        {
            Hub.UserEdit(user);
        }

        public void UserDelete(UUID uuid)
        {
            Hub.UserDelete(uuid);
        }

        public RcAccountInfo[] RcAccountGetList()
        {
            return Hub.RcAccountGetList();
        }

        /// <summary>
        /// Throws when another account already has the login; the same check runs on edit.
        /// </summary>
        public void RcAccountAdd(RcAccountInfo account)
        {
            Hub.RcAccountAdd(account);
        }

        public void RcAccountEdit(RcAccountInfo account)
        {
            Hub.RcAccountEdit(account);
        }

        public void RcAccountDelete(UUID account)
        {
            Hub.RcAccountDelete(account);
        }

        public void FriendlyHubAdd(FriendlyHubInfo friendlyHubInfo)
        {
            Hub.FriendlyHubAdd(friendlyHubInfo);
        }

        public void EditFriendlyHub(FriendlyHubInfo friendlyHubInfo)
        {
            Hub.EditFriendlyHub(friendlyHubInfo);
        }

        public void DeleteFriendlyHub(FriendlyHubInfo friendlyHubInfo)
        {
            Hub.DeleteFriendlyHub(friendlyHubInfo);
        }

        /// <summary>
        /// The ports that can be used now, together with the stored connection sets.
        /// </summary>
        public ConnectionParams ConnectGetList()
        {
            return Hub.ConnectGetList();
        }

        /// <summary>
        /// Stores the set and, when it is enabled, opens its channel at once.
        /// </summary>
        public void ConnectAdd(ConnectionSet Params)
        {
            Hub.ConnectAdd(Params);
        }

        public void ConnectEdit(ConnectionSet Params)
        {
            Hub.ConnectEdit(Params);
        }

        /// <summary>
        /// Removes the set and closes its channel, which detaches the receiver on it.
        /// </summary>
        public void ConnectDelete(UUID uuid)
        {
            Hub.ConnectDelete(uuid);
        }

        /// <summary>
        /// Blocks while the hub waits up to ForceTimeout for a receiver to answer; with no answer
        /// it throws with the connection's message.
        /// </summary>
        public ForcedConnectionReply ConnectForce(ConnectionSet Params)
        {
            return Hub.ConnectForce(Params);
        }

        /// <summary>
        /// The uuid may be the set's or one of its channels'; with disable set, the set stays off
        /// when the hub starts again.
        /// </summary>
        public void ConnectDisconnect(UUID uuid, bool disable)
        {
            Hub.ConnectDisconnect(uuid, disable);
        }

        public FtpAccount[] FtpGetList()
        {
            return Hub.FtpGetList();
        }

        public void FtpAdd(FtpAccount account)
        {
            Hub.FtpAdd(account);
        }

        public void FtpEdit(FtpAccount account)
        {
            Hub.FtpEdit(account);
        }

        public void FtpDelete(UUID uuid)
        {
            Hub.FtpDelete(uuid);
        }

        public NtripAccount[] NtripGetList()
        {
            return Hub.NtripGetList();
        }

        public NtripServer[] NtripServerGetList()
        {
            return Hub.NtripServerGetList();
        }

        /// <summary>
        /// Returns false instead of throwing when the login is taken; NTRIP accounts and servers
        /// share one login key.
        /// </summary>
        public bool NtripAdd(NtripAccount account)
        {
            return Hub.NtripAdd(account);
        }

        public void NtripEdit(NtripAccount account)
        {
            Hub.NtripEdit(account);
        }

        /// <summary>
        /// The account is deleted by its login, not by a uuid.
        /// </summary>
        public void NtripDelete(NtripAccount account)
        {
            Hub.NtripDelete(account);
        }

        /// <summary>
        /// Tries the account on its server and returns the outcome as text.
        /// </summary>
        public string FtpCheck(FtpAccount account)
        {
            return Hub.FtpCheck(account);
        }

        public TaskTemplate[] TaskTemplatesGetList()
        {
            return Hub.TaskTemplatesGetList();
        }

        public void TaskTemplateAdd(TaskTemplate taskTemplate)
        {
            Hub.TaskTemplateAdd(taskTemplate);
        }

        public void TaskTemplateEdit(TaskTemplate taskTemplate)
        {
            Hub.TaskTemplateEdit(taskTemplate);
        }

        public void TaskTemplateDelete(UUID uuid)
        {
            Hub.TaskTemplateDelete(uuid);
        }

        public StreamReply FileDownloadCache(UUID fileUUID)
        {
            return Hub.FileDownloadCache(fileUUID);
        }

        public void FileDownloadCancel(UUID fileUUID)
        {
            Hub.FileDownloadCancel(fileUUID);
        }

        public bool IsProcessed(UUID fileUUID)
        {
            return Hub.IsProcessed(fileUUID);
        }

        public void ExecuteTask(UUID fileUUID, UUID templateUUID)
        {
            Hub.ExecuteTask(fileUUID, templateUUID);
        }

        /// <summary>
        /// Reads the receiver's file list with force set and matches names exactly.
        /// </summary>
        public bool FileExists(UUID receiverUUID, string fileName)
        {
            return Hub.FileExists(receiverUUID, fileName);
        }

        /// <summary>
        /// Throws, with the receiver's reply, when the receiver does not accept the command.
        /// </summary>
        public void InitFileSystem(UUID receiverUuid)
        {
            Hub.InitFileSystem(receiverUuid);
        }

        public FileElement[] ReceiverGetFiles(UUID receiverUUID, bool force)
        {
            return Hub.ReceiverGetFiles(receiverUUID, force);
        }

        /// <summary>
        /// Stops at the first name the receiver refuses; names removed before it stay removed.
        /// </summary>
        public void ReceiverRemoveFile(UUID receiver, string[] fileNames)
        {
            Hub.ReceiverRemoveFile(receiver, fileNames);
        }

        public void ReceiverRemoveAllFiles(UUID receiver)
        {
            Hub.ReceiverRemoveAllFiles(receiver);
        }

        /// <summary>
        /// Flags the client and sends it the statuses of the receivers attached now; later changes
        /// follow as they come.
        /// </summary>
        public void ReceiverStatusSubscribe()
        {
            Hub.ReceiverStatusSubscribe();
        }

        public void ConnectionsStatusSubscribe()
        {
            Hub.ConnectionsStatusSubscribe();
        }

        public void ConnectionsStatusUnubscribe()
        {
            Hub.ConnectionsStatusUnubscribe();
        }

        public ReceiverStaticInfo[] ReceiverGetList()
        {
            return Hub.ReceiverGetList();
        }

        public ClientDataPacket ReceiverSendPack(UUID uuid, ClientDataPacket clientDataPacket)
        {
            return Hub.ReceiverSendPack(uuid, clientDataPacket);
        }

        public ConnectionInfo[] ReceiverConnectList(UUID receiverUuid)
        {
            return Hub.ReceiverConnectList(receiverUuid);
        }

        /// <summary>
        /// Connection is a channel uuid, not a set uuid; only the locking client gets the raw data
        /// read on it.
        /// </summary>
        public void ReceiverConnectLock(UUID connection)
        {
            Hub.ReceiverConnectLock(connection);
        }

        public void ReceiverConnectLockSend(UUID connection, byte[] data)
        {
            Hub.ReceiverConnectLockSend(connection, data);
        }

        /// <summary>
        /// Clears the lock; with disconnect set, the whole connection set that the channel belongs
        /// to is stopped.
        /// </summary>
        public void ReceiverConnectRelease(UUID connection, bool disconnect)
        {
            Hub.ReceiverConnectRelease(connection, disconnect);
        }

        /// <summary>
        /// One feed per receiver serves every client that follows it; the feed ends on the first
        /// epoch that finds no follower left.
        /// </summary>
        public void ReceiverSatInfoSubscribe(UUID receiver)
        {
            Hub.ReceiverSatInfoSubscribe(receiver);
        }

        /// <summary>
        /// Returns the subscriber id that marks each epoch sent, and that
        /// ReceiverMessagesUnsubscribe takes.
        /// </summary>
        public UUID ReceiverMessagesSubscribe(UUID receiver, MessageSpecification[] messages)
        {
            return Hub.ReceiverMessagesSubscribe(receiver, messages);
        }

        public void ReceiverMessagesUnsubscribe(UUID subscriber)
        {
            Hub.ReceiverMessagesUnsubscribe(subscriber);
        }

        /// <summary>
        /// The receiver's feed stops once no client follows the receiver any more.
        /// </summary>
        public void ReceiverSatInfoUnsubscribe(UUID receiver)
        {
            Hub.ReceiverSatInfoUnsubscribe(receiver);
        }

        /// <summary>
        /// Lists that were never saved come back empty rather than null.
        /// </summary>
        public RcUserSettings RcUserSettingsLoad(UUID uuid)
        {
            return Hub.RcUserSettingsLoad(uuid);
        }

        /// <summary>
        /// A non-empty name also renames the receiver while it is connected, and subscribers get
        /// the new list.
        /// </summary>
        public void RcUserSettingsSave(UUID uuid, RcUserSettings uSet)
        {
            Hub.RcUserSettingsSave(uuid, uSet);
        }

        public RcSiteConfiguration RcSiteConfigurationLoad(UUID uuid)
        {
            return Hub.RcSiteConfigurationLoad(uuid);
        }

        public void RcSiteConfigurationSave(UUID uuid, RcSiteConfiguration scSet)
        {
            Hub.RcSiteConfigurationSave(uuid, scSet);
        }

        /// <summary>
        /// Also lists the other receivers saved as bases, whether connected or not.
        /// </summary>
        public RcSettingsBaseRover RcSettingsBaseRoverLoad(UUID uuid)
        {
            return Hub.RcSettingsBaseRoverLoad(uuid);
        }

        public void RcSettingsBaseRoverSave(UUID uuid, RcSettingsBaseRover brSet)
        {
            Hub.RcSettingsBaseRoverSave(uuid, brSet);
        }

        public RcOtherSettings RcOtherSettingsLoad(UUID uuid)
        {
            return Hub.RcOtherSettingsLoad(uuid);
        }

        public void RcOtherSettingsSave(UUID uuid, RcOtherSettings scSet)
        {
            Hub.RcOtherSettingsSave(uuid, scSet);
        }

        /// <summary>
        /// A receiver that is connected now keeps its uuid.
        /// </summary>
        public void RcParamsDelete(UUID uuid)
        {
            Hub.RcParamsDelete(uuid);
        }

        /// <summary>
        /// Always throws: firmware reaches a receiver only through ReceiverUpdateFwFromFile.
        /// </summary>
        public void ReceiverUpdateFW(UUID uuid, string version)
        {
            Hub.ReceiverUpdateFW(uuid, version);
        }

        /// <summary>
        /// Returns the stream to upload the firmware file to; the update starts once the file has
        /// arrived, and its steps come as receiver events.
        /// </summary>
        public StreamReply ReceiverUpdateFwFromFile(UUID uuid)
        {
            return Hub.ReceiverUpdateFwFromFile(uuid);
        }

        /// <summary>
        /// Cancels whatever upload the receiver runs, firmware or custom file alike.
        /// </summary>
        public void ReceiverUpdateFwCancel(UUID uuid)
        {
            Hub.ReceiverUpdateFwCancel(uuid);
        }

        public StreamReply UploadCustomFile(UUID uuid, string fileName, long offset, int blockSize, int timeout)
        {
            return Hub.UploadCustomFile(uuid, fileName, offset, blockSize, timeout);
        }

        public void UploadCustomFileCancel(UUID uuid)
        {
            Hub.UploadCustomFileCancel(uuid);
        }

        /// <summary>
        /// Spectrum updates go only to the client that started the run.
        /// </summary>
        public void ReceiverSpectrumForce(UUID uuid, SpectrumInitParams param)
        {
            Hub.ReceiverSpectrumForce(uuid, param);
        }

        public void ModemSpectrumForce(UUID uuid, SpectrumInitParams param)
        {
            Hub.ModemSpectrumForce(uuid, param);
        }

        public void ModemSpectrumStop(UUID uuid, SpectrumInitParams spectrumInitParams)
        {
            Hub.ModemSpectrumStop(uuid, spectrumInitParams);
        }

        public void ReceiverSpectrumCancel(UUID uuid)
        {
            Hub.ReceiverSpectrumCancel(uuid);
        }

        /// <summary>
        /// The uuid is the file's, under which the hub keeps the group task.
        /// </summary>
        public void ManageTask(UUID uuid, TaskOperation operation)
        {
            Hub.ManageTask(uuid, operation);
        }

        /// <summary>
        /// A log type other than System or User counts 0.
        /// </summary>
        public int LogCount(LogType logType, TaskFilter filter)
        {
            return Hub.LogCount(logType, filter);
        }

        /// <summary>
        /// A page taken by offset and count, ordered by the LogRecord property that order names, or
        /// in stored order when no property has that name.
        /// </summary>
        public LogRecord[] LogList(LogType logType, int offset, int count, string order, bool asc)
        {
            return Hub.LogList(logType, offset, count, order, asc);
        }

        /// <summary>
        /// Clears the system log only.
        /// </summary>
        public void LogCleanup()
        {
            Hub.LogCleanup();
        }

        /// <summary>
        /// The hub sets the record's uuid and times itself.
        /// </summary>
        public void LogUserAdd(LogRecord record)
        {
            Hub.LogUserAdd(record);
        }

        public void LogUserEdit(LogRecord record)
        {
            Hub.LogUserEdit(record);
        }

        public void LogUserDelete(UUID uuid)
        {
            Hub.LogUserDelete(uuid);
        }

        public string[] GetAntennaTypes()
        {
            return Hub.GetAntennaTypes();
        }

        public Antenna[] GetAntennas()
        {
            return Hub.GetAntennas();
        }

        public void ModemStatusSubscribe()
        {
            Hub.ModemStatusSubscribe();
        }

        public ModemStaticInfo[] ModemGetList()
        {
            return Hub.ModemGetList();
        }

        public ClientDataPacket ModemSendPack(UUID uuid, ClientDataPacket packet)
        {
            return Hub.ModemSendPack(uuid, packet);
        }

        public void ModemPairing(string serialPort, string bltPort, UUID receiverUuid, bool pair)
        {
            Hub.ModemPairing(serialPort, bltPort, receiverUuid, pair);
        }

        public void TasksStatusSubscribe(int lastTask, DateTime lastUpdate, int count)
        {
            Hub.TasksStatusSubscribe(lastTask, lastUpdate, count);
        }

        public void TasksStatusUnSubscribe()
        {
            Hub.TasksStatusUnSubscribe();
        }

        /// <summary>
        /// Throws when the receiver is not attached or its file is not found.
        /// </summary>
        public void TaskExecute(GroupTaskSettings settings)
        {
            Hub.TaskExecute(settings);
        }

        public GroupTaskInfo[] GetActiveTasks()
        {
            return Hub.GetActiveTasks();
        }

        public SubTaskUpdate[] GetSubtasks()
        {
            return Hub.GetSubtasks();
        }

        public void LocaleSetCurrent(string locale)
        {
            Hub.LocaleSetCurrent(locale);
        }

        public string LocaleGetCurrent()
        {
            return Hub.LocaleGetCurrent();
        }

        public bool CheckBaseName(UUID uuid, string baseName)
        {
            return Hub.CheckBaseName(uuid, baseName);
        }

        /// <summary>
        /// The last number records in stored order.
        /// </summary>
        public NtripClient[] GetLastClients(int number)
        {
            return Hub.GetLastClients(number);
        }

        /// <summary>
        /// A count of 0 or less takes every record after offset.
        /// </summary>
        public TaskLogRecord[] TaskLogList(int offset, int count, TaskFilter filter)
        {
            return Hub.TaskLogList(offset, count, filter);
        }

        public AutoTasksStatistic[] GetAutoTasksStatistic(TimePeriod timePeriod)
        {
            return Hub.GetAutoTasksStatistic(timePeriod);
        }

        /// <summary>
        /// Returns a stream id for a report file written from the whole filtered task log.
        /// </summary>
        public UUID GetReportStream(TaskFilter filter)
        {
            return Hub.GetReportStream(filter);
        }

        /// <summary>
        /// Connection is a set uuid; only one logging run per connection may run at a time.
        /// </summary>
        public void StartRealTimeLogging(UUID connection, ScheduleJob job)
        {
            Hub.StartRealTimeLogging(connection, job);
        }

        public void StopRealTimeLogging(UUID connection)
        {
            Hub.StopRealTimeLogging(connection);
        }

        public void CasterSubscribe()
        {
            Hub.CasterSubscribe();
        }

        public void CasterUnSubscribe()
        {
            Hub.CasterUnSubscribe();
        }

        public bool CheckNtripSubcriber(string mountPoint)
        {
            return Hub.CheckNtripSubcriber(mountPoint);
        }

        public void NtripClientSubscribe()
        {
            Hub.NtripClientSubscribe();
        }

        public void NtripClientUnSubscribe()
        {
            Hub.NtripClientUnSubscribe();
        }

        public NtripAccountStatistic[] NtripClientStatistic(TimePeriod timePeriod)
        {
            return Hub.NtripClientStatistic(timePeriod);
        }

        public NtripClient[] GetNtripClients(string login, TimePeriod timePeriod)
        {
            return Hub.GetNtripClients(login, timePeriod);
        }

        public int BltBlockGet()
        {
            return Hub.BltBlockGet();
        }

        public void BltBlockSet(int size)
        {
            Hub.BltBlockSet(size);
        }

        /// <summary>
        /// Only "SystemLog", "Tasks" and "NtripClients" empty anything; other names do nothing.
        /// </summary>
        public void ClearTable(string table)
        {
            Hub.ClearTable(table);
        }

        /// <summary>
        /// Compacts the hub's database file.
        /// </summary>
        public void CompressDb()
        {
            Hub.CompressDb();
        }
    }
}
