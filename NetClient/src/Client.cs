/*
 * Keeps a duplex WCF session with the hub's ClientPoint service and turns the hub's callbacks into
 * updates of the shared ClientDataController (Data), which the views bind to. LoginClient opens a
 * proxy whose InstanceContext is this object, logs in, subscribes to receiver, connection, caster
 * and modem status, and only then publishes it as _wcfClient. Every later call goes through the
 * WcfClient getter, which logs in again when the session is faulted or closed. A one-shot 15 s
 * timer polls the receiver list. Power suspend and resume close the session, so the next access
 * reconnects. Callbacks run concurrently on WCF threads, not on the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Windows.Threading;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Messages;
using BraleTra.ServiceTypes.Modem;
using BraleTra.ServiceTypes.Ntrip;
using FenvaFen.ServiceReference1;
using Microsoft.Win32;
using Log = BraleTra.ServiceTypes.Log;
using TaskStatus = BraleTra.ServiceTypes.TaskStatus;

namespace NetClient
{
	///<summary>
	/// This class defines methods will be called by WCF client-server subsystem.
	///</summary>
	[CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
	public class Client : IReceiverClient, IModemClient, IConnectionClient, IClientPointCallback, IDisposable
	{
		#region Properties

		/// <summary>
		/// Raised with null sender and arguments when the machine suspends, before the session is
		/// closed.
		/// </summary>
		public event EventHandler WcfClientClosing;
		private readonly object _wcfClientPropertyLocker = new object();
		/// <summary>
		/// One-shot timer: UpdateReceiverInfo stops it and starts it again when it finishes, so
		/// polls run 15 s after the previous poll ended and the timer never overlaps itself.
		/// </summary>
		readonly System.Timers.Timer _timerUpdateRec;
		private string _endpoint;
		private string _login;
		private string _password;
		public bool IsPipePoint;
		private HubParams _hubParams = new HubParams();
		public ConnectionParams ConnParams;
		public ClientDataController Data;
		protected ClientPointClient _wcfClient;
		private bool _useBinding;
		private decimal _epochs;

		#endregion Properties

		#region Constructor

		public Client(Dispatcher dispatcher)
		{
			// Each new client starts a fresh log file.
			if (File.Exists(Log.LogFileName))
				File.Delete(Log.LogFileName);

			Data = new ClientDataController(dispatcher);
			_timerUpdateRec = new System.Timers.Timer(15000) { AutoReset = false };
			_timerUpdateRec.Elapsed += TimerUpdateRecElapsed;
			SystemEvents.PowerModeChanged += PowerChangedHandler;
		}

		private void PowerChangedHandler(object sender, PowerModeChangedEventArgs e)
		{
			switch (e.Mode)
			{
				// Closing the proxy leaves it Closed, so the next WcfClient access fails
				// CheckWcfClientState and calls LoginClient.
				case PowerModes.Resume:
					Log.Write("Power Resume");
					RestoreState();
					if (_wcfClient != null)
					{
						_wcfClient.Close();
					}
					break;
				case PowerModes.Suspend:
					Log.Write("Power Suspend");
					SaveState();
					if (_wcfClient != null)
					{
						_wcfClient.Close();
					}
					break;

			}
		}

		private void RestoreState()
		{
		}

		private void SaveState()
		{
			if (this.WcfClientClosing != null)
			{
				this.WcfClientClosing(null, null);
			}
		}

		#endregion Constructor

		#region LoginAndConnectToClientPoint

		/// <summary>
		/// Null until the first login succeeds, so this getter never triggers the first login.
		/// After that it reconnects under the lock, so concurrent callers make one attempt. If that
		/// attempt fails, it returns the old, unusable proxy.
		/// </summary>
		public ClientPointClient WcfClient
		{
			get
			{
				if (_wcfClient == null)
				{
					return null;
				}

				lock (_wcfClientPropertyLocker)
				{
					if (!CheckWcfClientState())
					{
						LoginClient();
					}
				}

				return _wcfClient;
			}
		}

		public string ClientBinding
		{
			get { return IsPipePoint ? "NetNamedPipeBinding_IClientPoint" : "NetTcpBinding_IClientPoint"; }
		}
		public string StreamClientBinding
		{
			get { return IsPipePoint ? "NetNamedPipeBinding_IStreamPoint" : "NetTcpBinding_IStreamPoint"; }
		}

		public string Endpoint
		{
			get { return IsPipePoint ? string.Format("net.pipe://localhost/ClientPoint") : string.Format("net.tcp://{0}/ClientPoint", _endpoint); }
		}

		public string StreamEndpoint
		{
			get { return IsPipePoint ? string.Format("net.pipe://localhost/StreamPoint") : string.Format("net.tcp://{0}/StreamPoint", _endpoint); }
		}

		///<summary>
		/// Event when receivers update their state (was server address changed etc.).
		///</summary>
		/// <seealso cref="ReceiverInfoUpdate"/>
		public event EventHandler<EventArgs> OnReceiversUpdate;
		public void OnOnReceiversUpdate(EventArgs e)
		{
			EventHandler<EventArgs> handler = OnReceiversUpdate;
			if (handler != null) handler(this, e);
		}
		///<summary>
		/// Lock ON event was occured.
		///</summary>
		public event EventHandler<LockOnDataEventArgs> OnLockDataEvent;
		public event EventHandler<EventArgs> OnWcfClientLogged;

		/// <summary>
		/// Connect to ClientPoint to specific endpoint with specific authorization.
		/// </summary>
		/// <param name="endpoint">ClientPoint IP address.</param>
		/// <param name="login">Authorization login.</param>
		/// <param name="password">Authorization password.</param>
		public void Login(string endpoint, string login, string password)
		{
			_endpoint = endpoint;
			_login = login;
			_password = password;
			// Returns at once; the login, and its exceptions, which are only logged, happen on a
			// pool thread.
			ThreadPool.QueueUserWorkItem(c => LoginClient());
		}

		public void LoginOnBinding(string endpoint, string login, string password)
		{
			// Stays set, so every later reconnect through WcfClient also builds the binding in
			// code instead of reading it from configuration.
			_useBinding = true;
			_endpoint = endpoint;
			_login = login;
			_password = password;
			LoginClient();
		}


		/// <summary>
		/// Connect to ClientPoint with default authorization.
		/// </summary>
		public void Login()
		{
			Login("localhost:8000", "ServiceClient", "<password>");
		}

		/// <summary>
		/// Check ClientPoint connection state.
		/// </summary>
		/// <returns>Is ClientPoint connected?</returns>
		private bool CheckWcfClientState()
		{
			if (_wcfClient != null)
			{
				switch (_wcfClient.State)
				{
					// A faulted channel can't be closed or reused; it is aborted and reported as
					// not connected.
					case CommunicationState.Faulted:
						_wcfClient.Abort();
						break;
					case CommunicationState.Closed:
						break;
					case CommunicationState.Closing:
						break;
					case CommunicationState.Created:
						break;
					case CommunicationState.Opened:
						return true;
					// Opening counts as connected, so a login in progress isn't started twice.
					case CommunicationState.Opening:
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Connect to ClientPoint and authorize.
		/// </summary>
		private void LoginClient()
		{
			// Callbacks from the hub are dispatched to this instance's interface methods.
			var context = new InstanceContext(this);
			ClientPointClient newWcfClient = null;
			try
			{
				if (_useBinding)
				{
					newWcfClient = new ClientPointClient(context, new NetTcpBinding { Security = { Mode = SecurityMode.None } }, new EndpointAddress(Endpoint));
				}
				else
				{
					newWcfClient = new ClientPointClient(context, ClientBinding, Endpoint);
				}
				newWcfClient.Open();
				// Login, redirect and the four subscriptions must all succeed before the proxy
				// replaces _wcfClient; a failure at any step leaves the previous proxy in place.
				newWcfClient.ClientLogin(UUID.Random(), _login, _password);
				newWcfClient.ClientRedirect(UUID.Zero);
				newWcfClient.ReceiverStatusSubscribe();
				newWcfClient.ConnectionsStatusSubscribe();
				newWcfClient.CasterSubscribe();
				newWcfClient.ModemStatusSubscribe();
				_wcfClient = newWcfClient;
				Console.WriteLine("_wcfClient ready");
				if (OnWcfClientLogged != null)
					OnWcfClientLogged(null, null);
				// Clearing the local tells finally that the proxy now belongs to _wcfClient and
				// must not be aborted.
				newWcfClient = null;
				// These calls go through WcfClient, which now sees an Opened proxy and doesn't log
				// in again.
				UpdateReceiverInfo();
				HubSettGet();
				ScanModem();
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
			finally
			{
				// Reached only when a step failed: the half-opened proxy is aborted.
				if (newWcfClient != null)
				{
					newWcfClient.Abort();
				}
			}
		}

		public int GetFileNumber(UUID receiverUuid)
		{
			var pack = new ClientDataPacket
			{
				PackId = UUID.Random(),
				Elements = new List<ClientPackElement>
			 {
				 new ClientPackElement
				 {
					 userComment = "FileNumber",
					 Service = PackElementService.raw,
					 inputValue = "print,/par/dev/blk/a/files",
				 }
			 }
			};
			// Asks the receiver for its file count with a raw GREIS print command.
			var answer = GreisUtilities.PrintGreisParam(this, pack, receiverUuid);
			int value;
			// An answer that doesn't parse, such as an empty string, counts as zero files;
			// NumberStyles.Any also accepts signs, whitespace and group separators.
			if (!int.TryParse(answer, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
			{
				return 0;
			}
			return value;
		}

		#endregion LoginAndConnectToClientPoint

		#region ReceiverMethodsDefenition

		/// <summary>
		/// On update timer event.
		/// </summary>
		/// <param name="sender">Timer sender (no used).</param>
		/// <param name="e">Timer parameters (no used).</param>
		private void TimerUpdateRecElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			UpdateReceiverInfo();
		}

		public void UpdateReceiverInfo()
		{
			try
			{
				if (_disposed)
					return;
				if (WcfClient == null)
				{
					return;
				}
				// Stopping first means a callback-triggered update and the timer don't both poll;
				// finally restarts the 15 s wait.
				_timerUpdateRec.Stop();
				var info = WcfClient.ReceiverGetList();
				Data.ReceiversUpdate(info);
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
			finally
			{
				// After Dispose the timer is not restarted, which ends polling.
				if (!_disposed)
					_timerUpdateRec.Start();
			}
		}

		private void ScanModem()
		{
			try
			{
				// Failures, including a missing proxy, are only logged.
				var info = WcfClient.ModemGetList();
				Data.ModemsUpdate(info);
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		/// <summary>
		/// Stop all. Release resources.
		/// </summary>
		public void Stop()
		{
			try
			{
				if (_disposed)
					return;
				_timerUpdateRec.Stop();
				// Closing an already closed or closing proxy would throw.
				if (_wcfClient.State != CommunicationState.Closed && _wcfClient.State != CommunicationState.Closing)
				{
					_wcfClient.Close();
				}
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		/// <summary>
		/// Get PipePoint's connection key and setup it to the client.
		/// </summary>
		/// <param name="key">Key with connection identificator.</param>
		public void ConnectionKey(UUID key)
		{
		}

		public HubParams HubParams
		{
			get { return _hubParams; }
			set { _hubParams = value; }
		}

		public void HubSettSet(HubSettings hubSettings)
		{
			HubParams.HubSettings = hubSettings;
			HubSettSet();
		}


		public void HubSettSet()
		{
			// Returns before the hub has applied the settings; errors are only logged.
			ThreadPool.QueueUserWorkItem(c =>
			{
				try
				{
					WcfClient.HubSettSet(HubParams.HubSettings);
				}
				catch (Exception e)
				{
					Log.Write(e);
				}
			});
		}

		public void HubSettGet()
		{
			ThreadPool.QueueUserWorkItem(c =>
			{
				try
				{
					// Replaces the whole HubParams object when the answer arrives on the pool
					// thread.
					HubParams = WcfClient.HubSettGet();
				}
				catch (Exception e)
				{
					Log.Write(e);
				}
			});
		}

		///<summary>
		/// Lock ON over pipe event.
		///</summary>
		///<param name="connection"> </param>
		public void ConnectForceRead(UUID connection, byte[] data)
		{
			if (OnLockDataEvent != null)
				OnLockDataEvent(null, new LockOnDataEventArgs { uuid = connection, Data = data });
		}

		///<summary>
		/// Receiver updated it state - parse information.
		///</summary>
		///<param name="infoList">Receiver update information.</param>
		public void ReceiverInfoUpdate(ReceiverStatusInfo[] infoList)
		{
			// Work moves off the WCF callback thread; a status for an unknown receiver, or a
			// receiver missing from the list, makes Data return true and the full list is fetched.
			ThreadPool.QueueUserWorkItem(c =>
			{
				if (Data.ReceiversUpdate(infoList))
				{
					UpdateReceiverInfo();
				};
			});
		}

		public void ModemInfoUpdate(ModemStatusInfo[] infoList)
		{
			// Data returns true when a status names an unknown modem; the modem list is then
			// fetched on a new thread.
			if (Data.ModemsUpdate(infoList))
				new Thread(ScanModem).Start();
		}

		public void ReceiverEventUpdate(ReceiverEventInfo[] events)
		{
			Data.ReceiverEventUpdate(events);
		}

		public delegate void EpochDataHandler(object sender, EpochDataArgs e);

		public event EpochDataHandler EpochEvent;

		public void ReceiverEpochData(EpochData[] epochDataList)
		{
			if (EpochEvent != null)
				EpochEvent(this, new EpochDataArgs { Epoches = epochDataList });

		}

		public void RealTimeStatisticUpdate(string statistic, UUID connection)
		{
			// Each real-time callback records its connection, so StopRealTimeLogging stops
			// whichever connection was reported last.
			Data.CurrentConnection = connection;
			Data.UpdateRealtimeStatistic(statistic);
		}

		public void RealTimeStatusUpdate(string statistic, int count, UUID connection)
		{
			Data.CurrentConnection = connection;
			Data.UpdateRealtimeStatus(statistic, count);
		}

		public void ReceiverSpectrumUpdate(SpectrumUpdate[] spectrumUpdates)
		{
			// Empty batches are ignored.
			if (spectrumUpdates.Length == 0)
			{
				return;
			}
			Data.UpdateSpectrum(spectrumUpdates);
		}

		public void ModemSpectrumUpdate(ModemSpectrumUpdate[] spectrumUpdates)
		{
			if (spectrumUpdates.Length == 0)
			{
				return;
			}
			Data.UpdateRadioModemSpectrum(spectrumUpdates);
		}

		public void RealTimeExited(UUID connection)
		{
			Data.CurrentConnection = connection;
			Data.IsStarted = false;
		}

		public void ReceiverSatInfoUpdate(EpochInfo epochInfo)
		{
			Data.ReceiverSatInfoUpdate(epochInfo);
		}

		public void StartRealTimeLogging(UUID connection, ScheduleJob job)
		{
			// Statistics and status are cleared before the request, so a failed start shows only
			// the error message.
			Data.CurrentConnection = connection;
			Data.ClearRealtimeStatistic();
			Data.ClearRealtimeStatus();
			try
			{
				WcfClient.StartRealTimeLogging(connection, job);
				// IsStarted becomes true only after the hub accepted the request.
				Data.IsStarted = true;
			}
			catch (Exception ex)
			{
				Data.Status = ex.Message;
				Data.IsStarted = false;
				Log.Write(ex);
			}
		}

		public void StopRealTimeLogging()
		{
			try
			{
				// Uses the connection last set by StartRealTimeLogging or by a real-time callback.
				WcfClient.StopRealTimeLogging(Data.CurrentConnection);
				Data.IsStarted = false;
			}
			catch (Exception ex)
			{
				Data.Status = ex.Message;
				Data.IsStarted = false;
				Log.Write(ex);
			}
		}
		#endregion ReceiverMethodsDefenition

		#region TaskStatusHandling


		/// <summary>
		/// These task and caster callbacks do nothing here; derived classes override them.
		/// </summary>
		public virtual void TaskStatuseSubscribe(NetClient.Subscribers.ITaskStatusSubscriber taskStatusesSubscriber)
		{
		}

		public virtual void FileTaskInfoAdd(GroupTaskInfo fileTasks)
		{
		}

		public virtual void FileTaskInfoUpdate(FileElement[] updatedInfo)
		{
		}

		public virtual void SubTaskInfoAdd(SubTaskUpdate subTask)
		{
		}

		public virtual void SubTaskInfoUpdate(SubTaskUpdate[] updatedInfo)
		{
		}



		public virtual void NtripClientSubscribe(NetClient.Subscribers.INtripSubscriber ntripSubscriber)
		{
		}

		public virtual void NtripClientStatusUpdate(NtripClientUpdate[] ntripClientUpdate)
		{
		}

		public virtual void NtripClientsAdded(NtripClient[] ntripClients)
		{
		}

		public virtual void CasterEventUpdate(CasterEventInfo[] events)
		{
		}

		public void ConnectionsStatusUpdate(UUID uuid, ConnectionsState state, string message, DateTime time)
		{
			// A new object each time, so the property setter raises its change for the views.
			Data.ConnectionStatus = new ConnectionUpdate
			{
				State = state,
				Message = message,
				LastTime = time,
			};
		}


		#endregion TaskStatusHandling

		#region IDisposable
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~Client()
		{
			// The finalizer path only marks the object disposed; managed members are released only
			// by Dispose().
			Dispose(false);

		}
		private bool _disposed;
		private void Dispose(bool disposing)
		{
			if (_disposed)
				return;
			if (disposing)
			{
				// Data drops its view subscriptions, the timer stops polling, and the session is
				// closed.
				Data.Dispose();
				_timerUpdateRec.Dispose();
				if (_wcfClient != null)
					_wcfClient.Close();
			}
			_disposed = true;
		}
		#endregion IDisposable

		#region Proxy

		/// <summary>
		/// Proxy methods reconnect through WcfClient; unlike the callbacks above, they let the
		/// hub's exceptions reach the caller.
		/// </summary>
		public ConnectionParams ConnectGetList()
		{
			return WcfClient.ConnectGetList();
		}

		public ConnectionParams UpdateAvailablePorts()
		{
			return null;
		}

		public void ConnectAdd(ConnectionSet connectionSet)
		{
			WcfClient.ConnectAdd(connectionSet);
		}

		public void ConnectEdit(ConnectionSet connection)
		{
			WcfClient.ConnectEdit(connection);
		}

		public void ConnectDelete(UUID uuid)
		{
			WcfClient.ConnectDelete(uuid);
		}

		public ForcedConnectionReply ConnectForce(ConnectionSet connectionSet)
		{
			return WcfClient.ConnectForce(connectionSet);
		}

		public void Disconnect(UUID uuid, bool disable)
		{
			WcfClient.ConnectDisconnect(uuid, disable);
		}

		public void ModemPairing(string serialPort, string bltPort, UUID receiverUuid, bool pair)
		{
			WcfClient.ModemPairing(serialPort, bltPort, receiverUuid, pair);
		}


		public ClientDataPacket ReceiverSendPack(UUID uuid, ClientDataPacket packet)
		{
			return WcfClient.ReceiverSendPack(uuid, packet);
		}


		public RcSiteConfiguration RcSiteConfigurationLoad(UUID uuid)
		{
			return WcfClient.RcSiteConfigurationLoad(uuid);
		}
		#endregion Proxy
	}

	[Serializable]
	public class ClientException : Exception
	{
		public ClientException(string message, Exception innerException) : base(message, innerException)
		{

		}
		public ClientException(string message) : base(message)
		{

		}

		/// <summary>
		/// Lets the exception be deserialized, as Serializable exception types require.
		/// </summary>
		protected ClientException(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
