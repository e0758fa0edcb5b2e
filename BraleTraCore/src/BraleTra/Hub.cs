/*
 * The hub runs as a single shared instance. It keeps the records that clients edit in Stores,
 * which Init loads from the database, and runs a channel for each enabled connection set. It turns
 * the receivers that answer on those channels into Receivers keyed by receiver ID. Init must come
 * before Start, which opens the channels and arms the status timer; StartServices and StopServices
 * open and close the incoming listeners. Notify passes news to each client on pool threads, one
 * item after another. CallBack calls in the caller's own thread and tells whether any client
 * listened, which lets feeds and runs end once their client is gone.
 */
namespace BraleTra
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.ServiceModel;
    using System.Threading;

    using BraleTra.Core;
    using BraleTra.Core.Channels;
    using BraleTra.Core.Files;
    using BraleTra.Core.Modems;
    using BraleTra.Core.Rc;
    using BraleTra.Core.Rc.Caster;
    using BraleTra.Core.Tasks;
    using BraleTra.Core.Stream;
    using BraleTra.Core.Users;
    using BraleTra.ServiceTypes;
    using BraleTra.ServiceTypes.Helpers;
    using BraleTra.ServiceTypes.Messages;
    using BraleTra.ServiceTypes.Modem;
    using BraleTra.ServiceTypes.Ntrip;
    using LocalResources.Properties;

    /// <summary>
    /// The hub: its settings, accounts and logs, the connection slots and the receivers found on
    /// them, and the clients that follow them. Its records are kept in memory, with the hub's
    /// database behind them (Db), so that they survive a restart.
    /// </summary>
    public class Hub : IHub
    {
        /// <summary>
        /// Passed to WaitAttempt by ConnectForce as the wait for a receiver to answer.
        /// </summary>
        private const int ForceTimeout = 30000;
        /// <summary>
        /// Milliseconds between status reads: 10000 is 10 seconds, counted from the end of one read
        /// to the start of the next.
        /// </summary>
        private const int StatusInterval = 10000;

        /// <summary>
        /// Set once by the static constructor; the constructor is private, so the whole program
        /// shares this hub.
        /// </summary>
        public static Hub Instance { get; private set; }

        static Hub()
        {
            Instance = new Hub();
        }

        /// <summary>
        /// Raised when the hub's services stop.
        /// </summary>
        public event EventHandler Stop;

        /// <summary>
        /// The uuid is new on every run of the program; Init replaces HubSettings with the saved
        /// settings.
        /// </summary>
        private readonly HubParams _params = new HubParams { uuid = UUID.Random(), HubSettings = new HubSettings() };
        private int _bltBlock;
        /// <summary>
        /// True between StartServices and StopServices; HubSettSet restarts the listeners only
        /// while it is set.
        /// </summary>
        private bool _servicesStarted;
        /// <summary>
        /// Kept so that Terminate can close it, which ends the echo thread.
        /// </summary>
        private UdpClient _udpEcho;
        /// <summary>
        /// Fires once each time it is armed; UpdateReceiversStatus arms it again when done, so two
        /// reads never overlap.
        /// </summary>
        private Timer _statusTimer;

        /// <summary>
        /// Running channels keyed by connection set uuid, dial-in sets included; guarded by locking
        /// the dictionary itself.
        /// </summary>
        private readonly Dictionary<UUID, RcConnection> _running = new Dictionary<UUID, RcConnection>();
        /// <summary>
        /// Receivers attached now, keyed by receiver ID; its lock also guards _receiverUuids.
        /// </summary>
        private readonly Dictionary<string, Receiver> _receivers = new Dictionary<string, Receiver>();
        /// <summary>
        /// Maps receiver ID to hub uuid and is saved as a settings record, so a receiver keeps its
        /// uuid across detaches and restarts.
        /// </summary>
        private Dictionary<string, UUID> _receiverUuids = new Dictionary<string, UUID>();

        /// <summary>
        /// The hub's settings records (HubSettings, NotifSettings, the receivers' uuids by id), one
        /// of each type.
        /// </summary>
        private readonly Store<object> _settings = new Store<object>(s => s.GetType(), Resources.EditRecordError, "Settings");
        /// <summary>
        /// Each Store gets how to key a record, a message and a table name; connection sets are
        /// keyed by uuid.
        /// </summary>
        private readonly Store<ConnectionSet> _connections = new Store<ConnectionSet>(c => c.uuid, Resources.ConnectionNotFoundError, "Connections");
        private readonly Store<RcAccountInfo> _rcAccounts = new Store<RcAccountInfo>(a => a.uuid, Resources.RcAccountNotFoundError, "RcAccounts");
        private readonly Store<FtpAccount> _ftpAccounts = new Store<FtpAccount>(a => a.Uuid, Resources.EditRecordError, "FtpAccounts");
        /// <summary>
        /// Keyed by login, so logins are unique, and NtripServer records share the same keys.
        /// </summary>
        private readonly Store<NtripAccount> _ntripAccounts = new Store<NtripAccount>(a => a.Login, Resources.EditRecordError, "NtripAccounts");
        /// <summary>
        /// Templates are keyed by a UUID built from TemplateId.
        /// </summary>
        private readonly Store<TaskTemplate> _templates = new Store<TaskTemplate>(t => new UUID(t.TemplateId), Resources.TaskTemplateError, "TaskTemplates");
        private readonly Store<FriendlyHubInfo> _friendlyHubs = new Store<FriendlyHubInfo>(h => h.recordUuid, Resources.HubNotFound, "FriendlyHubs");
        private readonly Store<LogRecord> _userLog = new Store<LogRecord>(r => r.uuid, Resources.EditRecordError, "UserLog");
        private readonly Store<NtripClient> _ntripClients = new Store<NtripClient>(c => c.Uuid, Resources.EditRecordError, "NtripClients");
        /// <summary>
        /// Each task log record is its own key, so Update and Delete go by the record object.
        /// </summary>
        private readonly Store<TaskLogRecord> _taskLog = new Store<TaskLogRecord>(r => r, Resources.EditRecordError, "Tasks");
        /// <summary>
        /// These two stores get no table name, unlike the stores above; active tasks are keyed by
        /// their file's uuid.
        /// </summary>
        private readonly Store<GroupTaskInfo> _activeTasks = new Store<GroupTaskInfo>(t => t.FileInfo.Uuid, Resources.EditRecordError);
        private readonly Store<SubTaskUpdate> _subtasks = new Store<SubTaskUpdate>(s => s, Resources.EditRecordError);

        private Hub()
        {
        }

        #region Start and stop

        /// <summary>
        /// Makes the folders the hub keeps its log, database and copies of receiver files in, and
        /// takes its records from the database.
        /// </summary>
        public void Init()
        {
            // Creates the cache folder, leaving an existing one as it is.
            Directory.CreateDirectory(Config.CacheDirectoryName);
            // The database opens before the loads, which read from it.
            Db.Open();
            // The stores, the system log, the users and the receivers' settings load in this
            // order; a load that throws stops Init there.
            foreach (var load in new Action[] { _settings.Load, _connections.Load, _rcAccounts.Load, _ftpAccounts.Load, _ntripAccounts.Load, _templates.Load,
                                                _friendlyHubs.Load, _userLog.Load, _ntripClients.Load, _taskLog.Load, SystemLog.Load, UserManager.Instance.Load, RcDb.Load })
                load();
            // Read only after _settings has loaded; with none saved, a new HubSettings is used and
            // stays unsaved until HubSettSet.
            _params.HubSettings = Setting<HubSettings>();
            // A hub never set up keeps the files its tasks save in its data folder, a folder per
            // receiver ID, until the general settings choose another.
            if (_params.HubSettings.DefaultRawPath == null)
            {
                _params.HubSettings.DefaultRawPath = Path.Combine(Config.AppDataPath, "Raw");
                _params.HubSettings.DefaultRawPaths = new[] { _params.HubSettings.DefaultRawPath };
                _params.HubSettings.SeparateBy = "%RECEIVER_ID%";
            }
            // Assigned under the _receivers lock because ReceiverAttach and RcParamsDelete use it
            // under that lock.
            lock (_receivers) _receiverUuids = Setting<Dictionary<string, UUID>>();
        }

        /// <summary>
        /// The hub's settings record of the type; a new one when none is kept.
        /// </summary>
        private T Setting<T>() where T : class, new()
        {
            // SaveSetting keeps at most one record per type, so the first record of the type is
            // the only one.
            return _settings.List().OfType<T>().FirstOrDefault() ?? new T();
        }

        private void SaveSetting(object setting)
        {
            // Edits the kept record of the same type, or adds one when there is none; an edit
            // replaces the record whole.
            if (_settings.Any(s => s.GetType() == setting.GetType())) _settings.Edit(setting);
            else _settings.Add(setting);
        }

        public void Start(AssemblyName asm)
        {
            // The version parts are kept as text for LocalHubInfo.
            _params.AssemblyName = asm.Name;
            _params.VerMaj = asm.Version.Major.ToString();
            _params.VerMin = asm.Version.Minor.ToString();
            _params.VerBuild = asm.Version.Build.ToString();
            _params.VerRevision = asm.Version.Revision.ToString();
            SystemLog.Write(LogRecordType.Info, asm.Name + " " + asm.Version);
            // Each saved set is restarted; Restart skips disabled sets, so only enabled ones open
            // a channel.
            foreach (var set in _connections.List()) Restart(set);
            // The first read comes after StatusInterval; a period of Timeout.Infinite makes the
            // timer fire once until it is armed again.
            _statusTimer = new Timer(_ => UpdateReceiversStatus(), null, StatusInterval, Timeout.Infinite);
        }

        /// <summary>
        /// Reads the receivers' status again and tells the clients of a change.
        /// </summary>
        private void UpdateReceiversStatus()
        {
            Receiver[] receivers;
            // Copied under the lock, so the slow status reads run without holding it while
            // receivers attach or detach.
            lock (_receivers) receivers = _receivers.Values.ToArray();
            var changed = false;
            foreach (var receiver in receivers)
            {
                try
                {
                    // The |= keeps changed true once any receiver reports a change; a receiver
                    // that throws is logged and the others are still read.
                    changed |= receiver.UpdateStatus();
                }
                catch (Exception ex)
                {
                    Log.Write(ex.Message);
                }
            }
            // One notice covers every change of this round.
            if (changed) ReceiversChanged();
            // Armed again only at the end, so each read finishes before the next one starts.
            _statusTimer.Change(StatusInterval, Timeout.Infinite);
        }

        /// <summary>
        /// Starts the services that take incoming connections, those the hub's settings switch on.
        /// </summary>
        public void StartServices()
        {
            // HubSettSet reads this flag to decide whether new settings restart the listeners.
            _servicesStarted = true;
            var settings = _params.HubSettings;
            // Each service switched on gets a listener on its configured port, with a handler
            // creator of its own.
            if (settings.EnTcpIncoming) Listen(Config.TcpIncomingPort, new LoginHandleCreator());
            if (settings.EnNtripCaster) Listen(Config.NtripCasterPort, new NtripClientHandleCreator());
            if (settings.EnMobileIncoming) Listen(Config.MobileIncomingPort, new MobileInHandleCreator());
        }

        private static void Listen(int port, TcpClientHandleCreator creator)
        {
            // The wrapper is not kept here; the Stop event is what reaches it later.
            new TcpListenerWrapper(IPAddress.Any, port, creator).StartTcpClientAccept();
        }

        /// <summary>
        /// Stops the listeners (each stops on the Stop event) and closes the mobile clients.
        /// </summary>
        public void StopServices()
        {
            _servicesStarted = false;
            // Copied first, so a handler removed between the check and the call cannot leave a
            // null to invoke.
            var stop = Stop;
            if (stop != null) stop(this, EventArgs.Empty);
            // The mobile clients are closed apart from the listeners.
            JmtClientManager.Instance.CloseHandles();
        }

        /// <summary>
        /// Compacts the hub's database file.
        /// </summary>
        public void CompressDb()
        {
            Db.Execute("VACUUM");
        }

        /// <summary>
        /// Sends every datagram that comes to the port back to its sender, so that a client can
        /// find the hub.
        /// </summary>
        public void UdpEchoStart(int port)
        {
            // Binds the port here, so a port already in use throws to the caller rather than
            // inside the thread.
            _udpEcho = new UdpClient(port);
            // The thread keeps its own reference, which stays valid even if _udpEcho is replaced.
            var echo = _udpEcho;
            // A background thread, so it does not keep the process alive; closing the client makes
            // Receive throw, and both caught exceptions end the loop quietly.
            new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            // Any address with port 0 accepts a datagram from anyone; Receive then
                            // fills in the sender.
                            var from = new IPEndPoint(IPAddress.Any, 0);
                            var data = echo.Receive(ref from);
                            // The same bytes go back to the sender's address and port.
                            echo.Send(data, data.Length, from);
                        }
                    }
                    catch (SocketException)
                    {
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }) { IsBackground = true, Name = "UDP echo" }.Start();
        }

        public void Terminate()
        {
            // The listeners stop first, so no new client arrives while the rest shuts down.
            StopServices();
            if (_udpEcho != null) _udpEcho.Close();
            if (_statusTimer != null) _statusTimer.Dispose();
            lock (_running)
            {
                // Every running channel, dial-ins included, stops while the lock is held.
                foreach (var connection in _running.Values) connection.Stop();
                _running.Clear();
            }
        }

        #endregion

        #region Clients

        /// <summary>
        /// The client of the operation that runs now, if any.
        /// </summary>
        private static Client Caller
        {
            get
            {
                var context = OperationContext.Current;
                // Null outside a WCF operation, as on the timer or pool threads, and for a session
                // with no logged-in client.
                return context == null ? null : ClientManager.Instance.GetClientBySessionId(context.SessionId);
            }
        }

        private static void Subscribe(Action<Client> subscribe)
        {
            var client = Caller;
            // With no caller, no client's flag is set.
            if (client != null) subscribe(client);
        }

        /// <summary>
        /// Calls back every client that subscribed, each on its own, so that a slow or lost client
        /// holds up nobody; a client gets its news in the order they come, one after the other.
        /// </summary>
        private static void Notify(Func<Client, bool> subscribed, Action<IClientCallback> call)
        {
            // Clients returns a list copied under the client list's lock, so calling back does not
            // hold that lock.
            foreach (var client in Clients(subscribed))
            {
                var callback = client.Callback;
                var news = client.News;
                // The queue is the client's own: its head is the item being delivered, and a
                // non-empty queue means one pool thread is delivering.
                lock (news)
                {
                    news.Enqueue(call);
                    // A pool thread still calls back the news before this one; it takes this one after them.
                    if (news.Count > 1) continue;
                }
                // Only an item that found the queue empty starts a deliverer. For example: A is
                // queued at count 1 and a thread starts; B is queued while A runs, at count 2, and
                // starts no thread; after A the thread dequeues A, peeks B and sends it; after B
                // the count is 0 and the thread ends.
                ThreadPool.QueueUserWorkItem(_ =>
                    {
                        for (var next = call; next != null; )
                        {
                            try
                            {
                                // A failing callback is logged and the next item still goes out.
                                next(callback);
                            }
                            catch (Exception ex)
                            {
                                Log.Write(ex.Message);
                            }
                            lock (news)
                            {
                                // Dequeues the item just sent, which is still the head, and peeks
                                // the next under the same lock, so an item queued meanwhile is
                                // never left behind.
                                news.Dequeue();
                                next = news.Count > 0 ? news.Peek() : null;
                            }
                        }
                    });
            }
        }

        private static List<Client> Clients(Func<Client, bool> subscribed)
        {
            var all = ClientManager.Instance.GetAllClients();
            // Filters under a lock on the list ClientManager returns, and copies the matches out.
            lock (all) return all.Where(subscribed).ToList();
        }

        /// <summary>
        /// Calls back the clients one after the other, so that they get a run's parts in order;
        /// false when none of them is logged in.
        /// </summary>
        private static bool CallBack(Func<Client, bool> subscribed, Action<IClientCallback> call)
        {
            var clients = Clients(subscribed);
            foreach (var client in clients)
            {
                try
                {
                    // Runs in the caller's thread; a failing client is logged and the rest are
                    // still called.
                    call(client.Callback);
                }
                catch (Exception ex)
                {
                    Log.Write(ex.Message);
                }
            }
            // True when any client matched, even if its call failed; callers end a feed or run
            // when this is false.
            return clients.Count > 0;
        }

        public FriendlyHubInfo[] FriendlyHubList()
        {
            return _friendlyHubs.List();
        }

        /// <summary>
        /// The subscriber gets the statuses of the receivers attached now, then their changes.
        /// </summary>
        public void ReceiverStatusSubscribe()
        {
            Subscribe(c => c.ReceiverStatusSubscribed = true);
            var caller = Caller;
            // The snapshot goes only to the caller, through its own queue like the changes that
            // follow.
            var list = ReceiverStatusList();
            Notify(c => c == caller, callback => callback.ReceiverInfoUpdate(list));
        }

        public void ConnectionsStatusSubscribe()
        {
            Subscribe(c => c.ConnectionsStatusSubscribed = true);
        }

        public void ConnectionsStatusUnubscribe()
        {
            Subscribe(c => c.ConnectionsStatusSubscribed = false);
        }

        /// <summary>
        /// The messages the satellite feed asks of a receiver, each at Rate 1.
        /// </summary>
        private static readonly MessageSpecification[] SatInfoMessages = new[] { "RT", "RD", "PG", "DP", "SI", "NN", "EL", "AZ", "EC", "E1", "E2" }
            .Select(id => new MessageSpecification { MessageId = id, Rate = 1 }).ToArray();

        /// <summary>
        /// The receiver's epochs go as EpochInfo to the clients that follow it, while one does.
        /// </summary>
        public void ReceiverSatInfoSubscribe(UUID receiver)
        {
            // Throws before the client is flagged when no receiver has the uuid.
            var rc = GetReceiver(receiver);
            Subscribe(c => c.SatInfoReceivers.Add(receiver));
            // One feed per receiver serves all its followers, subscribed under the receiver's own
            // uuid.
            if (rc.Feed.Has(receiver)) return;
            rc.Feed.Subscribe(receiver, SatInfoMessages, messages =>
                {
                    var epoch = new Dictionary<string, DecoderBuffElement>();
                    // Only messages that decode as Telneren count; a later message with the same
                    // header replaces an earlier one.
                    foreach (var message in messages.Select(NetTelnerenDecoder.Decode).Where(m => m.DataCode == DecoderDataCode.Telneren))
                        epoch[message.Header] = message;
                    var info = RcInfoParseMsg.Parse(epoch);
                    info.RcUUID = receiver;
                    // With no follower left, the feed stops itself at this epoch.
                    if (!CallBack(c => c.SatInfoReceivers.Contains(receiver), callback => callback.ReceiverSatInfoUpdate(info)))
                        rc.Feed.Unsubscribe(receiver);
                });
        }

        public void ReceiverSatInfoUnsubscribe(UUID receiver)
        {
            Subscribe(c => c.SatInfoReceivers.Remove(receiver));
            // The feed was subscribed under the receiver's uuid, so unsubscribing that id from
            // every feed ends it.
            if (Clients(c => c.SatInfoReceivers.Contains(receiver)).Count == 0) ReceiverMessagesUnsubscribe(receiver);
        }

        public void CasterSubscribe()
        {
            Subscribe(c => c.CasterSubscribed = true);
        }

        public void CasterUnSubscribe()
        {
            Subscribe(c => c.CasterSubscribed = false);
        }

        public void NtripClientSubscribe()
        {
            Subscribe(c => c.NtripClientSubscribed = true);
        }

        public void NtripClientUnSubscribe()
        {
            Subscribe(c => c.NtripClientSubscribed = false);
        }

        public void ModemStatusSubscribe()
        {
            Subscribe(c => c.ModemStatusSubscribed = true);
        }

        public void TasksStatusSubscribe(int lastTask, DateTime lastUpdate, int count)
        {
            Subscribe(c => c.TasksStatusSubscribed = true);
        }

        public void TasksStatusUnSubscribe()
        {
            Subscribe(c => c.TasksStatusSubscribed = false);
        }

        #endregion

        #region Settings

        public HubInfo LocalHubInfo()
        {
            // The version joins the four parts with dots: major 2, minor 1, build 0 and revision 7
            // give 2.1.0.7.
            return new HubInfo
                {
                    uuid = _params.uuid,
                    Name = Environment.MachineName,
                    version = string.Join(".", _params.VerMaj, _params.VerMin, _params.VerBuild, _params.VerRevision)
                };
        }

        public HubParams HubSettGet()
        {
            try
            {
                // The addresses of the host name, read again on each call; a DNS failure gives an
                // empty list.
                _params.TcpIncomingAddresses = Dns.GetHostAddresses(Dns.GetHostName()).Select(a => a.ToString()).ToArray();
            }
            catch (SocketException)
            {
                _params.TcpIncomingAddresses = new string[0];
            }
            // Returns the shared params object itself, not a copy.
            return _params;
        }

        /// <summary>
        /// Takes the settings; running services start again with them.
        /// </summary>
        public void HubSettSet(HubSettings sett)
        {
            // Taken and saved before the restart, so StartServices reads the new switches.
            _params.HubSettings = sett;
            SaveSetting(sett);
            // Services that were never started stay stopped; StartServices will read these
            // settings when it runs.
            if (!_servicesStarted) return;
            StopServices();
            StartServices();
        }

        public NotifSettings NotifGet()
        {
            return Setting<NotifSettings>();
        }

        public void NotifSave(NotifSettings settings)
        {
            SaveSetting(settings);
        }

        /// <summary>
        /// Sends a test mail with the settings, saved or not; the SMTP server's error goes to the
        /// client.
        /// </summary>
        public void NotifTest(NotifSettings settings)
        {
            try
            {
                Mailer.Send(settings, Resources.NotifEvent, Resources.SuccessfullyString);
            }
            catch (Exception ex)
            {
                // Every exception is wrapped, not only mail errors, so the client always gets the
                // message.
                throw new ClientPointException(ex.Message);
            }
        }

        public void LocaleSetCurrent(string locale)
        {
            Config.Instance.CurrentLocale = locale;
        }

        public string LocaleGetCurrent()
        {
            return Config.Instance.CurrentLocale;
        }

        public int BltBlockGet()
        {
            return _bltBlock;
        }

        public void BltBlockSet(int size)
        {
            _bltBlock = size;
        }

        #endregion

        #region Accounts

        public UserInfo[] UserGetList()
        {
            // Users belong to UserManager, not to one of the hub's stores.
            return UserManager.Instance.GetList();
        }

        public void UserAdd(UserInfo user)
        {
            UserManager.Instance.Add(user);
        }

        public void UserEdit(UserInfo user)
        {
            UserManager.Instance.Edit(user);
        }

        public void UserDelete(UUID uuid)
        {
            UserManager.Instance.Delete(uuid);
        }

        public RcAccountInfo[] RcAccountGetList()
        {
            return _rcAccounts.List();
        }

        public void RcAccountAdd(RcAccountInfo account)
        {
            CheckUniqueRcAccount(account);
            _rcAccounts.Add(account);
        }

        public void RcAccountEdit(RcAccountInfo account)
        {
            CheckUniqueRcAccount(account);
            _rcAccounts.Edit(account);
        }

        private void CheckUniqueRcAccount(RcAccountInfo account)
        {
            // Another record with the same login fails; the same record keeping its login passes.
            // For example, editing uuid A with login x passes when only A has x, and fails when B
            // also has x.
            if (_rcAccounts.Any(a => a.Login == account.Login && a.uuid != account.uuid))
                throw new ClientPointException(Resources.NotUniqueRcAccountError);
        }

        public void RcAccountDelete(UUID account)
        {
            _rcAccounts.Delete(account);
        }

        public void FriendlyHubAdd(FriendlyHubInfo friendlyHubInfo)
        {
            _friendlyHubs.Add(friendlyHubInfo);
        }

        public void EditFriendlyHub(FriendlyHubInfo friendlyHubInfo)
        {
            _friendlyHubs.Edit(friendlyHubInfo);
        }

        public void DeleteFriendlyHub(FriendlyHubInfo friendlyHubInfo)
        {
            // Deleted by the record uuid held in the info.
            _friendlyHubs.Delete(friendlyHubInfo.recordUuid);
        }

        public FtpAccount[] FtpGetList()
        {
            return _ftpAccounts.List();
        }

        public void FtpAdd(FtpAccount account)
        {
            _ftpAccounts.Add(account);
        }

        public void FtpEdit(FtpAccount account)
        {
            _ftpAccounts.Edit(account);
        }

        public void FtpDelete(UUID uuid)
        {
            _ftpAccounts.Delete(uuid);
        }

        /// <summary>
        /// Tries the account on its server; the result as text.
        /// </summary>
        public string FtpCheck(FtpAccount account)
        {
            return FtpClient.Check(account);
        }

        public NtripAccount[] NtripGetList()
        {
            // NtripServer records are NtripAccounts too: this list leaves them out, and
            // NtripServerGetList keeps only them.
            return _ntripAccounts.List().Where(a => !(a is NtripServer)).ToArray();
        }

        public NtripServer[] NtripServerGetList()
        {
            return _ntripAccounts.List().OfType<NtripServer>().ToArray();
        }

        /// <summary>
        /// False when the login is taken.
        /// </summary>
        public bool NtripAdd(NtripAccount account)
        {
            // Login is the store's key, so a taken login returns false instead of adding.
            if (_ntripAccounts.Any(a => a.Login == account.Login)) return false;
            _ntripAccounts.Add(account);
            return true;
        }

        public void NtripEdit(NtripAccount account)
        {
            _ntripAccounts.Edit(account);
        }

        public void NtripDelete(NtripAccount account)
        {
            // Deleted by login, the store's key.
            _ntripAccounts.Delete(account.Login);
        }

        public TaskTemplate[] TaskTemplatesGetList()
        {
            return _templates.List();
        }

        public void TaskTemplateAdd(TaskTemplate taskTemplate)
        {
            _templates.Add(taskTemplate);
        }

        public void TaskTemplateEdit(TaskTemplate taskTemplate)
        {
            _templates.Edit(taskTemplate);
        }

        public void TaskTemplateDelete(UUID uuid)
        {
            _templates.Delete(uuid);
        }

        #endregion

        #region Connections

        public ConnectionParams ConnectGetList()
        {
            // The ports Channeler finds now, with the stored sets placed in the same reply.
            var list = Channeler.Instance.UpdateAvailablePorts();
            list.ConnectionSet = _connections.List();
            return list;
        }

        public void ConnectAdd(ConnectionSet Params)
        {
            _connections.Add(Params);
            // Restart opens a channel only for an enabled set.
            Restart(Params);
        }

        public void ConnectEdit(ConnectionSet Params)
        {
            _connections.Edit(Params);
            // The old channel stops first, then the edited set opens again.
            Restart(Params);
        }

        public void ConnectDelete(UUID uuid)
        {
            // Removed from the store first, then its channel stops and its receiver detaches.
            _connections.Delete(uuid);
            StopConnection(uuid);
        }

        /// <summary>
        /// Connects the set now and tells what answers on it; it then stays connected. A slot of
        /// the same uuid takes the set; any other set (NetView connects a copy of a slot under a
        /// uuid of its own) is connected without becoming a slot.
        /// </summary>
        public ForcedConnectionReply ConnectForce(ConnectionSet Params)
        {
            // A forced set is always enabled, so Restart never returns null here.
            Params.Enabled = true;
            bool slot = _connections.Any(c => c.uuid == Params.uuid);
            // A slot with the same uuid is stored as enabled; other sets are not stored.
            if (slot) _connections.Edit(Params);
            var connection = Restart(Params);
            // A receiver counts only if the attempt ended within ForceTimeout and an attached
            // receiver owns the connection.
            var receiver = connection.WaitAttempt(ForceTimeout) ? ReceiverOf(connection) : null;
            if (receiver == null)
            {
                // A slot keeps trying; a set that is no slot is not tried again.
                if (!slot) StopConnection(Params.uuid);
                // Uses the connection's own message, or the timeout message when it has none.
                throw new ClientPointException(connection.Message ?? Resources.ConnectionTimeout);
            }
            // This channel's status is picked from the receiver's channel statuses by the channel
            // uuid.
            return new ForcedConnectionReply
                {
                    ReceiverStaticInfo = receiver.StaticInfo,
                    ReceiverStatusInfo = receiver.StatusInfo,
                    ConnectionStatus = receiver.StatusInfo.ConnectionStatus.First(s => s.Uuid == connection.Uuid)
                };
        }

        /// <summary>
        /// Closes the set's channel; a disabled set stays closed when the hub starts again. The
        /// uuid is the set's or its channel's (the receiver's status lists its channels).
        /// </summary>
        public void ConnectDisconnect(UUID uuid, bool disable)
        {
            // A channel uuid is turned into its set's uuid; a uuid that matches no running channel
            // is kept as a set uuid.
            lock (_running)
                foreach (var channel in _running.Values.Where(c => c.Uuid == uuid).ToList())
                    uuid = channel.Settings.uuid;
            if (disable)
                foreach (var set in _connections.List().Where(c => c.uuid == uuid))
                {
                    // Each stored set with the uuid is marked disabled, so Start and Restart skip
                    // it.
                    set.Enabled = false;
                    _connections.Update(set);
                }
            // Stops by set uuid; nothing happens when no channel runs for it.
            StopConnection(uuid);
        }

        /// <summary>
        /// Opens the set's channel again with its new settings, when it is enabled.
        /// </summary>
        private RcConnection Restart(ConnectionSet set)
        {
            // Stopping first keeps at most one channel per set.
            StopConnection(set.uuid);
            if (!set.Enabled) return null;
            var connection = new RcConnection(set);
            // Registered before Start, so ReceiverAttach, which checks _running, accepts the
            // receiver this channel finds.
            lock (_running) _running[set.uuid] = connection;
            connection.Start();
            return connection;
        }

        private void StopConnection(UUID set)
        {
            RcConnection connection;
            lock (_running)
            {
                // Removed under the lock, so no one else stops or replaces it; it is stopped and
                // detached outside the lock.
                if (!_running.TryGetValue(set, out connection)) return;
                _running.Remove(set);
            }
            connection.Stop();
            ReceiverDetach(connection);
        }

        /// <summary>
        /// A receiver that dialed in and logged in with the account: a receiver of the hub while
        /// its connection lasts.
        /// </summary>
        public void ReceiverDialIn(TcpClient client, string account)
        {
            // Each dial-in gets a new random set uuid that is never stored, so Start does not
            // restart it and it is gone once stopped.
            var set = new ConnectionSet { uuid = UUID.Random(), Name = account, Enabled = true, Properties = ConnectionSet.GetTcpDictionary() };
            // The channel uses the TcpClient already accepted instead of opening one.
            var connection = new RcConnection(set, new DriverTcp(set, client));
            lock (_running) _running[set.uuid] = connection;
            connection.Start();
        }

        public ConnectionInfo[] ReceiverConnectList(UUID receiverUuid)
        {
            return GetReceiver(receiverUuid).Connections.Select(c => c.Info).ToArray();
        }

        #endregion

        #region Receivers

        /// <summary>
        /// Makes the receiver that answered on the connection one of the hub's; false when the
        /// connection was closed meanwhile.
        /// </summary>
        public bool ReceiverAttach(RcConnection connection)
        {
            // The Protocol's info names the receiver by its ID.
            var info = connection.Protocol.Info;
            // A channel replaced by Restart, or removed by StopConnection, while the receiver was
            // answering is refused.
            lock (_running)
                if (!_running.ContainsKey(connection.Settings.uuid) || _running[connection.Settings.uuid] != connection)
                    return false;
            Receiver receiver;
            lock (_receivers)
            {
                // A second channel to the same receiver ID joins the existing Receiver.
                if (!_receivers.TryGetValue(info.ID, out receiver))
                {
                    UUID uuid;
                    // A receiver seen before gets its uuid back; a new one gets a random uuid,
                    // saved in the settings at once.
                    if (!_receiverUuids.TryGetValue(info.ID, out uuid))
                    {
                        _receiverUuids[info.ID] = uuid = UUID.Random();
                        SaveSetting(_receiverUuids);
                    }
                    receiver = new Receiver(uuid, info);
                    // A name saved in the receiver's user settings replaces the name it reports.
                    var name = RcDb.Load<RcUserSettings>(uuid).Name;
                    if (!string.IsNullOrEmpty(name)) receiver.StaticInfo.Name = name;
                    _receivers[info.ID] = receiver;
                }
                receiver.AddConnection(connection);
            }
            // The status is read outside the lock; the log entry, the receiver list and the
            // connection notice follow.
            receiver.UpdateStatus();
            SystemLog.Write(LogRecordType.Info, Resources.ReceiverId + " " + info.ID);
            ReceiversChanged();
            ConnectionChanged(connection, ConnectionsState.Connected);
            // Each channel that attaches reads the position anew, on its own epoch; the wait for it
            // has a thread of its own.
            new Thread(receiver.ReadPosition) { IsBackground = true, Name = "Position " + info.ID }.Start();
            return true;
        }

        public void ReceiverDetach(RcConnection connection)
        {
            lock (_receivers)
            {
                // A connection that no receiver owns is ignored, and no notice goes out.
                var receiver = ReceiverOf(connection);
                if (receiver == null) return;
                // When RemoveConnection returns true, the receiver leaves the table and its Filer
                // unregisters; its uuid stays in _receiverUuids for when it comes back.
                if (receiver.RemoveConnection(connection))
                {
                    _receivers.Remove(receiver.StaticInfo.RcSettings.ID);
                    receiver.Filer.Unregister();
                }
            }
            ReceiversChanged();
            ConnectionChanged(connection, ConnectionsState.Disconnected);
        }

        private Receiver ReceiverOf(RcConnection connection)
        {
            // Searched by connection, since the table is keyed by receiver ID.
            lock (_receivers) return _receivers.Values.FirstOrDefault(r => r.Connections.Contains(connection));
        }

        private Receiver GetReceiver(UUID uuid)
        {
            lock (_receivers)
            {
                var receiver = _receivers.Values.FirstOrDefault(r => r.Uuid == uuid);
                if (receiver == null) throw new ClientPointException(Resources.ReceiverNotFound);
                return receiver;
            }
        }

        private Receiver GetReceiverByConnection(UUID connection)
        {
            lock (_receivers)
            {
                // Connection here is a channel uuid, RcConnection.Uuid, not a set uuid.
                var receiver = _receivers.Values.FirstOrDefault(r => r.Connections.Any(c => c.Uuid == connection));
                if (receiver == null) throw new ClientPointException(Resources.ConnectionNotFoundError);
                return receiver;
            }
        }

        private void ReceiversChanged()
        {
            // The list is taken once, and the same array goes to every subscriber.
            var list = ReceiverStatusList();
            Notify(c => c.ReceiverStatusSubscribed, callback => callback.ReceiverInfoUpdate(list));
        }

        private void ConnectionChanged(RcConnection connection, ConnectionsState state)
        {
            // The time is taken now, so an item queued behind others still carries when the change
            // happened; the set uuid names the connection.
            var now = DateTime.Now;
            Notify(c => c.ConnectionsStatusSubscribed, callback => callback.ConnectionsStatusUpdate(connection.Settings.uuid, state, connection.Message, now));
        }

        private ReceiverStatusInfo[] ReceiverStatusList()
        {
            lock (_receivers) return _receivers.Values.Select(r => r.StatusInfo).ToArray();
        }

        public ReceiverStaticInfo[] ReceiverGetList()
        {
            lock (_receivers) return _receivers.Values.Select(r => r.StaticInfo).ToArray();
        }

        public ClientDataPacket ReceiverSendPack(UUID uuid, ClientDataPacket clientDataPacket)
        {
            return GetReceiver(uuid).SendPack(clientDataPacket);
        }

        /// <summary>
        /// Gives the connection to the calling client's terminal: what the receiver sends on it
        /// goes to the client as it comes, and the receiver's commands take its other connections.
        /// </summary>
        public void ReceiverConnectLock(UUID connection)
        {
            var receiver = GetReceiverByConnection(connection);
            var client = Caller;
            // Without a calling client, nothing is locked.
            if (client == null) return;
            // The callback is captured now, so the data keeps going to this client.
            var callback = client.Callback;
            receiver.LockedConnection = connection;
            // Each chunk read is queued to the pool as it comes, and a failed send is logged.
            receiver.Connections.First(c => c.Uuid == connection).Protocol.RawSink = data =>
                ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try
                        {
                            callback.ConnectForceRead(connection, data);
                        }
                        catch (Exception ex)
                        {
                            Log.Write(ex.Message);
                        }
                    });
            // The receivers' statuses, now showing LockedConnection, go out again.
            ReceiversChanged();
        }

        public void ReceiverConnectLockSend(UUID connection, byte[] data)
        {
            // The bytes go out on that channel as given.
            GetReceiverByConnection(connection).Connections.First(c => c.Uuid == connection).Protocol.SendRaw(data);
        }

        public void ReceiverConnectRelease(UUID connection, bool disconnect)
        {
            var receiver = GetReceiverByConnection(connection);
            var rcConnection = receiver.Connections.First(c => c.Uuid == connection);
            rcConnection.Protocol.RawSink = null;
            receiver.LockedConnection = null;
            ReceiversChanged();
            // The lock is cleared before any disconnect; disconnect stops the whole set, which
            // detaches the receiver from the channel.
            if (disconnect) StopConnection(rcConnection.Settings.uuid);
        }

        /// <summary>
        /// The messages go to the calling client an epoch at a time, marked with the id returned.
        /// </summary>
        public UUID ReceiverMessagesSubscribe(UUID receiver, MessageSpecification[] messages)
        {
            var rc = GetReceiver(receiver);
            // The caller is captured, so epochs go to that client; once CallBack finds it gone,
            // the feed drops the subscriber.
            var client = Caller;
            // A fresh random id for each subscription, so one client can hold several.
            var subscriber = UUID.Random();
            rc.Feed.Subscribe(subscriber, messages, data =>
                {
                    if (!CallBack(c => c == client, callback => callback.ReceiverEpochData(new[] { new EpochData { Subscriber = subscriber, Messages = data } })))
                        rc.Feed.Unsubscribe(subscriber);
                });
            return subscriber;
        }

        public void ReceiverMessagesUnsubscribe(UUID subscriber)
        {
            Receiver[] receivers;
            lock (_receivers) receivers = _receivers.Values.ToArray();
            // The id is not tied to one receiver here, so every attached receiver's feed is asked
            // to drop it.
            foreach (var receiver in receivers) receiver.Feed.Unsubscribe(subscriber);
        }

        #endregion

        #region Receiver files

        public FileElement[] ReceiverGetFiles(UUID receiverUUID, bool force)
        {
            return GetReceiver(receiverUUID).Filer.GetFiles(force);
        }

        public bool FileExists(UUID receiverUUID, string fileName)
        {
            // The list is read with force set, and names must match exactly.
            return GetReceiver(receiverUUID).Filer.GetFiles(true).Any(f => f.Name == fileName);
        }

        /// <summary>
        /// Clears the receiver's file system.
        /// </summary>
        public void InitFileSystem(UUID receiverUuid)
        {
            var reply = GetReceiver(receiverUuid).Command("init,/dev/blk/a");
            // Anything other than a GreisProtocol reply becomes the error, with the reply text
            // appended.
            if (!GreisProtocol.IsReply(reply)) throw new ClientPointException(Resources.FileSystemInitErrorString + " " + reply);
        }

        public void ReceiverRemoveFile(UUID receiver, string[] fileNames)
        {
            var rc = GetReceiver(receiver);
            foreach (var name in fileNames)
            {
                // One command per name, under /log/; the first refusal throws, and removals before
                // it stay done.
                var reply = rc.Command("remove,/log/" + name);
                if (!GreisProtocol.IsReply(reply)) throw new ClientPointException(Resources.DeleteRecordError + " " + name + " " + reply);
            }
        }

        public void ReceiverRemoveAllFiles(UUID receiver)
        {
            // With force set, this is the current list; an empty list removes nothing.
            ReceiverRemoveFile(receiver, ReceiverGetFiles(receiver, true).Select(f => f.Name).ToArray());
        }

        public StreamReply FileDownloadCache(UUID fileUUID)
        {
            return FileCore.Instance.FileDownloadCache(fileUUID);
        }

        public void FileDownloadCancel(UUID fileUUID)
        {
            FileCore.Instance.FileDownloadCancel(fileUUID);
        }

        public bool IsProcessed(UUID fileUUID)
        {
            return FileCore.Instance.IsProcessed(fileUUID);
        }

        public void ExecuteTask(UUID fileUUID, UUID templateUUID)
        {
            FileCore.Instance.ExecuteTask(fileUUID, templateUUID);
        }

        #endregion

        #region Receiver settings

        /// <summary>
        /// A receiver without saved settings gets empty lists (no protected ports, no auto-run
        /// templates), which the settings screen fills in.
        /// </summary>
        public RcUserSettings RcUserSettingsLoad(UUID uuid)
        {
            var settings = RcDb.Load<RcUserSettings>(uuid);
            settings.ProtectedChannels = settings.ProtectedChannels ?? new string[0];
            settings.AutoRunTemplates = settings.AutoRunTemplates ?? new UUID[0];
            settings.AutoRunTemplates_b = settings.AutoRunTemplates_b ?? new UUID[0];
            return settings;
        }

        public void RcUserSettingsSave(UUID uuid, RcUserSettings uSet)
        {
            // Saved first; an empty name leaves the connected receiver's name as it is.
            RcDb.Save(uuid, uSet);
            lock (_receivers)
                foreach (var receiver in _receivers.Values.Where(r => r.Uuid == uuid && !string.IsNullOrEmpty(uSet.Name)))
                    receiver.StaticInfo.Name = uSet.Name;
            // Sent even when nothing was renamed.
            ReceiversChanged();
        }

        public RcSiteConfiguration RcSiteConfigurationLoad(UUID uuid)
        {
            return RcDb.Load<RcSiteConfiguration>(uuid);
        }

        public void RcSiteConfigurationSave(UUID uuid, RcSiteConfiguration scSet)
        {
            RcDb.Save(uuid, scSet);
        }

        /// <summary>
        /// With the bases a rover can take corrections from: the other receivers that are bases,
        /// with the sets they send.
        /// </summary>
        public RcSettingsBaseRover RcSettingsBaseRoverLoad(UUID uuid)
        {
            var settings = RcDb.Load<RcSettingsBaseRover>(uuid);
            settings.EnabledBaseCorrections = settings.EnabledBaseCorrections ?? new BaseCorrectionSet[0];
            // Bases come from all saved settings, connected or not, leaving out this receiver; a
            // base's null correction list becomes empty.
            settings.Bases = RcDb.All<RcSettingsBaseRover>()
                                 .Where(pair => pair.Key != uuid && pair.Value.IsBase)
                                 .Select(pair => new BaseStationInfo
                                     {
                                         Uuid = pair.Key,
                                         EnabledBaseCorrections = pair.Value.EnabledBaseCorrections ?? new BaseCorrectionSet[0],
                                         EnabledBaseCorrectionsFreq = pair.Value.EnabledBaseCorrectionsFreq
                                     }).ToArray();
            return settings;
        }

        public void RcSettingsBaseRoverSave(UUID uuid, RcSettingsBaseRover brSet)
        {
            RcDb.Save(uuid, brSet);
        }

        public RcOtherSettings RcOtherSettingsLoad(UUID uuid)
        {
            return RcDb.Load<RcOtherSettings>(uuid);
        }

        public void RcOtherSettingsSave(UUID uuid, RcOtherSettings scSet)
        {
            RcDb.Save(uuid, scSet);
        }

        /// <summary>
        /// Forgets the receiver: its settings, and its uuid unless it is connected; when it is
        /// found again it comes as a new receiver.
        /// </summary>
        public void RcParamsDelete(UUID uuid)
        {
            RcDb.Delete(uuid);
            // Only IDs whose receiver is not attached now lose their uuid; an attached receiver
            // keeps its uuid.
            lock (_receivers)
                foreach (var id in _receiverUuids.Where(pair => pair.Value == uuid && !_receivers.ContainsKey(pair.Key)).Select(pair => pair.Key).ToList())
                    _receiverUuids.Remove(id);
        }

        /// <summary>
        /// True when no other receiver is a base of this name.
        /// </summary>
        public bool CheckBaseName(UUID uuid, string baseName)
        {
            // For example, receiver A asks for "North": B saved as a base named "North" makes the
            // result false, while B named "North" but not a base, or A's own record, does not.
            return RcDb.All<RcSettingsBaseRover>().All(pair => pair.Key == uuid || !pair.Value.IsBase || pair.Value.BaseName != baseName);
        }

        /// <summary>
        /// The antenna types of the antenna table, antennas.db3 in the program's folder; none
        /// without it.
        /// </summary>
        public string[] GetAntennaTypes()
        {
            var file = Path.Combine(Config.ExecutableDirectoryName, "antennas.db3");
            // Reads the first column of each row, in rowid order, as text; a missing file gives an
            // empty list.
            return File.Exists(file) ? Db.ReadFile(file, "SELECT Type FROM Antennas ORDER BY rowid").Select(row => (string)row[0]).ToArray() : new string[0];
        }

        /// <summary>
        /// An antenna for each type of the antenna table.
        /// </summary>
        public Antenna[] GetAntennas()
        {
            return GetAntennaTypes().Select(type => new Antenna()).ToArray();
        }

        #endregion

        #region Firmware, uploads, spectrum, real-time logging

        /// <summary>
        /// The hub keeps no firmware by version: a client loads one with ReceiverUpdateFwFromFile.
        /// </summary>
        public void ReceiverUpdateFW(UUID uuid, string version)
        {
            throw new ClientPointException(Resources.FwVersionUnavailable + " " + version);
        }

        /// <summary>
        /// The firmware the client then uploads to the stream goes into the receiver.
        /// </summary>
        public StreamReply ReceiverUpdateFwFromFile(UUID uuid)
        {
            // The upload is created first, so ReceiverUpdateFwCancel can reach it while the client
            // is still sending.
            var upload = StartUpload(uuid);
            // Firmware gets the uploaded file's name once the stream has the file.
            return UploadStream(upload.Firmware);
        }

        public void ReceiverUpdateFwCancel(UUID uuid)
        {
            var upload = GetReceiver(uuid).Upload;
            // Nothing to cancel when no upload was started.
            if (upload != null) upload.Cancel();
        }

        public StreamReply UploadCustomFile(UUID uuid, string fileName, long offset, int blockSize, int timeout)
        {
            var upload = StartUpload(uuid);
            // Offset, blockSize and timeout go on to the upload as given.
            return UploadStream(file => upload.File(file, fileName, offset, blockSize, timeout));
        }

        public void UploadCustomFileCancel(UUID uuid)
        {
            // Both kinds of upload share the receiver's Upload, so one cancel serves both.
            ReceiverUpdateFwCancel(uuid);
        }

        /// <summary>
        /// An upload into the receiver; how far it is goes to the clients as the receiver's events.
        /// </summary>
        private ReceiverUpload StartUpload(UUID uuid)
        {
            var receiver = GetReceiver(uuid);
            // Replaces any upload the receiver held; its steps go out as receiver events carrying
            // the receiver's uuid.
            return receiver.Upload = new ReceiverUpload(receiver, (code, message) => ReceiverEvent(new ReceiverEventInfo { uuid = uuid, Code = code, Message = message }));
        }

        private static StreamReply UploadStream(Action<string> uploaded)
        {
            // When the stream delivers the file, the work runs on a pool thread, so the stream is
            // not held while the receiver takes it.
            var stream = StreamManager.Instance.AddUpload(file => ThreadPool.QueueUserWorkItem(_ => uploaded(file)));
            // Returns the stream's id with a fresh trace uuid.
            return new StreamReply { streamUUID = stream, traceUUID = UUID.Random() };
        }

        public void ReceiverSpectrumForce(UUID uuid, SpectrumInitParams param)
        {
            var receiver = GetReceiver(uuid);
            var client = Caller;
            // A new run replaces the receiver's Spectrum; its updates go only to the client that
            // started it, in order, through CallBack.
            receiver.Spectrum = new SpectrumRun(receiver, param, (code, parameters, message) => CallBack(c => c == client,
                callback => callback.ReceiverSpectrumUpdate(new[] { new SpectrumUpdate { uuid = uuid, Code = code, Params = parameters, Message = message } })));
            receiver.Spectrum.StartReceiver();
        }

        public void ReceiverSpectrumCancel(UUID uuid)
        {
            var run = GetReceiver(uuid).Spectrum;
            if (run != null) run.Stop();
        }

        public void ModemSpectrumForce(UUID uuid, SpectrumInitParams param)
        {
            var receiver = GetReceiver(uuid);
            var client = Caller;
            // The modem run is kept apart in ModemSpectrum, so a receiver run and a modem run can
            // exist at once.
            receiver.ModemSpectrum = new SpectrumRun(receiver, param, (code, parameters, message) => CallBack(c => c == client,
                callback => callback.ModemSpectrumUpdate(new[] { new ModemSpectrumUpdate { uuid = uuid, Code = code, Params = parameters, Message = message } })));
            receiver.ModemSpectrum.StartModem();
        }

        public void ModemSpectrumStop(UUID uuid, SpectrumInitParams spectrumInitParams)
        {
            var run = GetReceiver(uuid).ModemSpectrum;
            if (run != null) run.Stop();
        }

        /// <summary>
        /// Logs what the receiver sends on the connection (a connection set) into the job's files;
        /// the calling client gets the logger's status and statistic, and its end.
        /// </summary>
        public void StartRealTimeLogging(UUID connection, ScheduleJob job)
        {
            // The connection is the set uuid of a running channel; a missing one throws.
            var rc = RunningConnection(connection);
            var receiver = ReceiverOf(rc);
            if (receiver == null) throw new ClientPointException(Resources.ReceiverDisconnectedString);
            // One run per connection: a second start fails while RealTime is set.
            if (rc.RealTime != null) throw new ClientPointException(Resources.ReceiverBusyString);
            var client = Caller;
            var realTime = new RealTimeLogging(receiver, rc, job,
                statistic => CallBack(c => c == client, callback => callback.RealTimeStatisticUpdate(statistic, connection)),
                (status, count) => CallBack(c => c == client, callback => callback.RealTimeStatusUpdate(status, count, connection)),
                () =>
                    {
                        // The run's end frees the connection for a new run before the client hears
                        // of it.
                        rc.RealTime = null;
                        CallBack(c => c == client, callback => callback.RealTimeExited(connection));
                    });
            realTime.Start();
            rc.RealTime = realTime;
        }

        public void StopRealTimeLogging(UUID connection)
        {
            var rc = RunningConnection(connection);
            var realTime = rc.RealTime;
            // Cleared before Stop, so a new run can start at once; with no run, nothing more
            // happens.
            rc.RealTime = null;
            if (realTime != null) realTime.Stop();
        }

        private RcConnection RunningConnection(UUID set)
        {
            RcConnection connection;
            lock (_running)
                if (!_running.TryGetValue(set, out connection)) throw new ClientPointException(Resources.ConnectionNotFoundError);
            return connection;
        }

        #endregion

        #region Modems

        public ModemStaticInfo[] ModemGetList()
        {
            return ModemManager.Instance.List();
        }

        public ClientDataPacket ModemSendPack(UUID uuid, ClientDataPacket packet)
        {
            return ModemManager.Instance.SendPack(uuid, packet);
        }

        /// <summary>
        /// Pairs the modem on the hub's serial port with the receiver, or unpairs it; the steps
        /// come to the clients as the receiver's events.
        /// </summary>
        public void ModemPairing(string serialPort, string bltPort, UUID receiverUuid, bool pair)
        {
            // An unknown receiver throws here; the pairing then runs in the background and the
            // call returns at once.
            var receiver = GetReceiver(receiverUuid);
            new Thread(() => ModemManager.Instance.Pair(serialPort, bltPort, receiver, pair)) { IsBackground = true, Name = "Modem " + serialPort }.Start();
        }

        internal void ModemsChanged(ModemStatusInfo[] status)
        {
            // Goes to the clients flagged by ModemStatusSubscribe.
            Notify(c => c.ModemStatusSubscribed, callback => callback.ModemInfoUpdate(status));
        }

        internal void ReceiverEvent(ReceiverEventInfo info)
        {
            // Synchronous, so the events of one upload or pairing reach each client in order.
            CallBack(c => c.ReceiverStatusSubscribed, callback => callback.ReceiverEventUpdate(new[] { info }));
        }

        #endregion

        #region Tasks

        /// <summary>
        /// The group task for each file uuid; guarded by locking the dictionary itself.
        /// </summary>
        private readonly Dictionary<UUID, GroupTask> _groupTasks = new Dictionary<UUID, GroupTask>();

        /// <summary>
        /// Runs the settings' template on the file of the receiver.
        /// </summary>
        public void TaskExecute(GroupTaskSettings settings)
        {
            Receiver receiver;
            // Looked up by receiver ID; a null ID is searched as empty and finds nothing.
            lock (_receivers) _receivers.TryGetValue(settings.ReceiverId ?? string.Empty, out receiver);
            var worker = receiver == null ? null : receiver.Filer.FindWorker(new UUID(settings.FileUuid));
            // No attached receiver, or no file with that uuid, gives the same file-not-found
            // error.
            if (worker == null) throw new ClientPointException(Resources.FileNotFoundString + " " + settings.FileUuid);
            worker.Execute(settings.TasksSettings);
        }

        /// <summary>
        /// Stops the task of the file, runs it again, or stops it and drops it from the list.
        /// </summary>
        public void ManageTask(UUID uuid, TaskOperation operation)
        {
            GroupTask task;
            lock (_groupTasks)
                if (!_groupTasks.TryGetValue(uuid, out task)) throw new ClientPointException(Resources.FileNotFoundString + " " + uuid);
            // Operations other than these three do nothing.
            switch (operation)
            {
                case TaskOperation.Stop:
                    task.Stop();
                    break;
                case TaskOperation.Restart:
                    task.Restart();
                    break;
                case TaskOperation.Cancel:
                    task.Stop();
                    // Cancel also drops the active task and its subtasks.
                    RemoveTask(uuid);
                    break;
            }
        }

        internal void TaskAdded(GroupTask task)
        {
            // A file's earlier task and its subtasks are removed first, so a file has only one
            // active task.
            RemoveTask(task.Uuid);
            lock (_groupTasks) _groupTasks[task.Uuid] = task;
            _activeTasks.Add(task.Info);
            // Every run adds a task log record, which TaskFinished later updates.
            _taskLog.Add(task.Record);
            Notify(c => c.TasksStatusSubscribed, callback => callback.FileTaskInfoAdd(task.Info));
        }

        private void RemoveTask(UUID file)
        {
            lock (_groupTasks) _groupTasks.Remove(file);
            // Checked first, since a file may have no active task.
            if (_activeTasks.Any(t => t.FileInfo.Uuid == file)) _activeTasks.Delete(file);
            // Each subtask is its own key, so it is deleted by the object itself.
            foreach (var subtask in _subtasks.List().Where(s => s.FileUuid == file)) _subtasks.Delete(subtask);
        }

        internal void SubTaskAdded(SubTaskUpdate subtask)
        {
            _subtasks.Add(subtask);
            Notify(c => c.TasksStatusSubscribed, callback => callback.SubTaskInfoAdd(subtask));
        }

        internal void SubTaskUpdated(SubTaskUpdate subtask)
        {
            Notify(c => c.TasksStatusSubscribed, callback => callback.SubTaskInfoUpdate(new[] { subtask }));
        }

        internal void TaskFinished(GroupTask task)
        {
            // The active task stays listed until it is cancelled or replaced by the file's next
            // task.
            _taskLog.Update(task.Record);
            Notify(c => c.TasksStatusSubscribed, callback => callback.FileTaskInfoUpdate(new[] { task.Info.FileInfo }));
        }

        public GroupTaskInfo[] GetActiveTasks()
        {
            return _activeTasks.List();
        }

        public SubTaskUpdate[] GetSubtasks()
        {
            return _subtasks.List();
        }

        /// <summary>
        /// The task runs of the filter's receiver, if it names one, that started within its period,
        /// if it gives one.
        /// </summary>
        public TaskLogRecord[] TaskLogList(int offset, int count, TaskFilter filter)
        {
            // A null filter takes every record; otherwise an empty ReceiverId matches any receiver
            // and a null period matches any time.
            var records = _taskLog.List().Where(r => filter == null || ((string.IsNullOrEmpty(filter.ReceiverId) || r.ReceiverId == filter.ReceiverId) && InPeriod(r, filter.TimePeriod))).Skip(offset);
            // For example, offset 10 with count 0 gives every record from the 11th on, and count 5
            // gives the 11th to the 15th.
            return (count > 0 ? records.Take(count) : records).ToArray();
        }

        private static bool InPeriod(TaskLogRecord record, TimePeriod period)
        {
            if (period == null) return true;
            // The stored time is in the "u" format and is read as UTC; both bounds are converted
            // to UTC and count as inside.
            var time = DateTime.ParseExact(record.Info.OperationTimeString, "u", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
            return time >= period.Start.ToUniversalTime() && time <= period.Finish.ToUniversalTime();
        }

        /// <summary>
        /// By receiver, the files that tasks ran on within the period, by outcome.
        /// </summary>
        public AutoTasksStatistic[] GetAutoTasksStatistic(TimePeriod timePeriod)
        {
            return _taskLog.List().Where(r => InPeriod(r, timePeriod)).GroupBy(r => r.ReceiverId).Select(g =>
                {
                    Receiver receiver;
                    lock (_receivers) _receivers.TryGetValue(g.Key, out receiver);
                    // A receiver not attached now is named by its ID. States other than the three
                    // counted add only to FilesCount: of 5 runs with 3 finished and 1 faulted, one
                    // run is in none of the three counts.
                    return new AutoTasksStatistic
                        {
                            ReceiverId = g.Key,
                            ReceiverName = receiver == null ? g.Key : receiver.StaticInfo.Name,
                            FilesCount = g.Count(),
                            Faulted = g.Count(r => r.State == TaskStatus.Faulted),
                            InProgress = g.Count(r => r.State == TaskStatus.Progress),
                            Finished = g.Count(r => r.State == TaskStatus.Finished)
                        };
                }).ToArray();
        }

        /// <summary>
        /// The task log of the filter as a text file, one run a line, for StreamPoint to give.
        /// </summary>
        public UUID GetReportStream(TaskFilter filter)
        {
            // One new uuid names both the report and its file in the cache folder.
            var report = new FileElement { Uuid = UUID.Random(), Name = "TaskReport.csv", State = TelnerenFileState.Processed, Modified = DateTime.Now };
            var path = Path.Combine(Config.CacheDirectoryName, report.Uuid.ToString());
            // The folder is created again in case it was removed after Init.
            Directory.CreateDirectory(Config.CacheDirectoryName);
            // Fields are separated by semicolons, with no header line; TaskLogList with count 0
            // takes the whole filtered log.
            File.WriteAllLines(path, TaskLogList(0, 0, filter).Select(r => string.Join(";", r.Info.OperationTimeString, r.ReceiverId, r.FileName, r.FileSize, r.State, r.TaskDescription, r.TaskParameters, r.StatusInfo)));
            report.Size = new System.IO.FileInfo(path).Length;
            // Registered in FileDB under the report's uuid, so the file can be found by that uuid.
            FileDB.AddFile(report.Uuid, path);
            return Core.Stream.StreamManager.Instance.AddWorker(new FileWorker(null, report));
        }

        #endregion

        #region NTRIP caster

        /// <summary>
        /// True when a client takes the mount point's data.
        /// </summary>
        public bool CheckNtripSubcriber(string mountPoint)
        {
            return NtripCaster.Instance.HasClients(mountPoint);
        }

        public NtripClient[] GetLastClients(int number)
        {
            var clients = _ntripClients.List();
            // For example, 8 records with number 3 skip 5 and return the last 3; a number of 8 or
            // more returns all of them.
            return clients.Skip(Math.Max(0, clients.Length - number)).ToArray();
        }

        /// <summary>
        /// By account, the clients that came within the period and the minutes they stayed.
        /// </summary>
        public NtripAccountStatistic[] NtripClientStatistic(TimePeriod timePeriod)
        {
            // TimeCount sums minutes: a client still connected counts up to now in UTC, the rest
            // up to Finished, so a client that started at 10:00 and finished at 10:45 adds 45.
            return NtripClientsIn(timePeriod).GroupBy(c => c.Login).Select(g => new NtripAccountStatistic
                {
                    Login = g.Key,
                    ConnectionCount = g.Count(),
                    TimeCount = g.Sum(c => ((c.Connected ? DateTime.UtcNow : c.Finished) - c.Started).TotalMinutes)
                }).ToArray();
        }

        public NtripClient[] GetNtripClients(string login, TimePeriod timePeriod)
        {
            return NtripClientsIn(timePeriod).Where(c => c.Login == login).ToArray();
        }

        private IEnumerable<NtripClient> NtripClientsIn(TimePeriod period)
        {
            // Started is compared with both bounds converted to UTC, and both bounds count as
            // inside.
            return _ntripClients.List().Where(c => c.Started >= period.Start.ToUniversalTime() && c.Started <= period.Finish.ToUniversalTime());
        }

        internal void NtripClientAdded(NtripClient client)
        {
            _ntripClients.Add(client);
            Notify(c => c.NtripClientSubscribed, callback => callback.NtripClientsAdded(new[] { client }));
        }

        internal void NtripClientChanged(NtripClient client, string userAgent)
        {
            _ntripClients.Update(client);
            // Subscribers get only these fields, together with the user agent passed in.
            var update = new NtripClientUpdate
                {
                    Uuid = client.Uuid,
                    Connected = client.Connected,
                    Traffic = client.Traffic,
                    CurrentMountPoint = client.CurrentMountPoint,
                    Position = client.Position,
                    Solution = client.Solution,
                    UserAgent = userAgent
                };
            Notify(c => c.NtripClientSubscribed, callback => callback.NtripClientStatusUpdate(new[] { update }));
        }

        internal void CasterEvent(CasterEventInfo info)
        {
            Notify(c => c.CasterSubscribed, callback => callback.CasterEventUpdate(new[] { info }));
        }

        #endregion

        #region Logs

        private LogRecord[] LogRecords(LogType logType)
        {
            switch (logType)
            {
                case LogType.System:
                    // System records come from SystemLog and user records from the user log store;
                    // any other type has none.
                    return SystemLog.List();
                case LogType.User:
                    return _userLog.List();
                default:
                    return new LogRecord[0];
            }
        }

        public int LogCount(LogType logType, TaskFilter filter)
        {
            return LogRecords(logType).Length;
        }

        /// <summary>
        /// A page of the log, ordered by the named column.
        /// </summary>
        public LogRecord[] LogList(LogType logType, int offset, int count, string order, bool asc)
        {
            IEnumerable<LogRecord> records = LogRecords(logType);
            // Order names a LogRecord property, and null or an unknown name keeps stored order;
            // for example, "CreateTime" with asc false puts the newest first.
            var column = typeof(LogRecord).GetProperty(order ?? string.Empty);
            if (column != null)
                records = asc ? records.OrderBy(r => column.GetValue(r, null)) : records.OrderByDescending(r => column.GetValue(r, null));
            // Unlike TaskLogList, a count of 0 gives an empty page.
            return records.Skip(offset).Take(count).ToArray();
        }

        public void LogCleanup()
        {
            SystemLog.Clear();
        }

        public void LogUserAdd(LogRecord record)
        {
            var author = Caller;
            // The hub gives the record a new uuid and both times, whatever the client sent.
            record.uuid = UUID.Random();
            record.CreateTime = record.ModifTime = DateTime.Now;
            // Without an author name, the calling client's uuid is used, as text.
            if (author != null && string.IsNullOrEmpty(record.AuthorName)) record.AuthorName = author.Uuid.ToString();
            _userLog.Add(record);
        }

        public void LogUserEdit(LogRecord record)
        {
            // Only the change time is set here; everything else is taken as sent.
            record.ModifTime = DateTime.Now;
            _userLog.Edit(record);
        }

        public void LogUserDelete(UUID uuid)
        {
            _userLog.Delete(uuid);
        }

        /// <summary>
        /// Empties a statistics table: "SystemLog", "Tasks" or "NtripClients".
        /// </summary>
        public void ClearTable(string table)
        {
            // Other table names do nothing.
            switch (table)
            {
                case "SystemLog":
                    SystemLog.Clear();
                    break;
                case "Tasks":
                    _taskLog.Clear();
                    break;
                case "NtripClients":
                    _ntripClients.Clear();
                    break;
            }
        }

        #endregion
    }
}
