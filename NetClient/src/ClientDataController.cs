using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Modem;
using BraleTra.ServiceTypes.Ntrip;
using NetClient.Subscribers;

namespace NetClient
{
	/// <summary>
	/// The hub's state as the client's views show it (Client.Data): its receivers and modems, the
	/// real-time logging state, the caster's events and rovers. The callbacks arrive on WCF and
	/// pool threads; the collections, which views bind to, change on the dispatcher's thread, one
	/// Add or Remove per item. Receivers and modems are also kept by uuid, so that updates find them
	/// at once.
	/// </summary>
	public class ClientDataController : INotifyPropertyChanged, IDisposable
	{
		private readonly Dispatcher _dispatcher;
		private readonly object _locker = new object();
		private readonly Dictionary<UUID, ClientDataReceiver> _receivers = new Dictionary<UUID, ClientDataReceiver>();
		private readonly Dictionary<UUID, ClientDataModem> _modems = new Dictionary<UUID, ClientDataModem>();
		private readonly Dictionary<UUID, ReceiverStatusInfo> _unknownStatus = new Dictionary<UUID, ReceiverStatusInfo>();
		private readonly Dictionary<UUID, ModemStatusInfo> _unknownModemStatus = new Dictionary<UUID, ModemStatusInfo>();
		private bool _isStarted;
		private string _status = string.Empty;
		private int _counter;
		private string _statistic = string.Empty;
		private ConnectionUpdate _connectionStatus;

		public ClientDataController(Dispatcher dispatcher)
		{
			_dispatcher = dispatcher;
			Receivers = new ObservableCollection<ClientDataReceiver>();
			Modems = new ObservableCollection<ClientDataModem>();
			Events = new ObservableCollection<CasterEventInfo>();
			GgaPoints = new ObservableCollection<RoverPoint>();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		private void OnDispatcher(Action action)
		{
			if (_dispatcher.CheckAccess())
				action();
			else
				_dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
		}

		#region Receivers

		public ObservableCollection<ClientDataReceiver> Receivers { get; private set; }

		private ClientDataReceiver FindReceiver(UUID uuid)
		{
			ClientDataReceiver receiver;
			lock (_locker)
				return _receivers.TryGetValue(uuid, out receiver) ? receiver : null;
		}

		/// <summary>
		/// The hub's receiver list: new receivers are added, with the status that came before them,
		/// known ones take the new StaticInfo, and those no longer listed are removed, left with no
		/// connection. True when the list changed.
		/// </summary>
		public bool ReceiversUpdate(ReceiverStaticInfo[] infoList)
		{
			var added = new List<ClientDataReceiver>();
			List<ClientDataReceiver> removed;
			lock (_locker)
			{
				foreach (var info in infoList)
				{
					ClientDataReceiver receiver;
					if (_receivers.TryGetValue(info.uuid, out receiver))
					{
						receiver.StaticInfo = info;
						continue;
					}
					receiver = new ClientDataReceiver(info);
					ReceiverStatusInfo status;
					if (_unknownStatus.TryGetValue(info.uuid, out status))
					{
						receiver.StatusInfo = status;
						_unknownStatus.Remove(info.uuid);
					}
					_receivers.Add(info.uuid, receiver);
					added.Add(receiver);
				}
				removed = _receivers.Values.Where(r => infoList.All(info => info.uuid != r.Uuid)).ToList();
				foreach (var receiver in removed)
					_receivers.Remove(receiver.Uuid);
			}
			foreach (var receiver in removed)
				receiver.StatusInfo = new ReceiverStatusInfo { uuid = receiver.Uuid };
			if (added.Count > 0 || removed.Count > 0)
				OnDispatcher(() =>
				{
					foreach (var receiver in removed)
						Receivers.Remove(receiver);
					foreach (var receiver in added)
						Receivers.Add(receiver);
				});
			return added.Count > 0 || removed.Count > 0;
		}

		/// <summary>
		/// Statuses of the receivers. True when one belongs to a receiver not known yet, or a known
		/// one is not listed (it left the hub), so that the client asks the hub for its list; the
		/// receiver takes that status when it comes.
		/// </summary>
		public bool ReceiversUpdate(ReceiverStatusInfo[] infoList)
		{
			var unknown = false;
			foreach (var info in infoList)
			{
				var receiver = FindReceiver(info.uuid);
				if (receiver != null)
				{
					receiver.StatusInfo = info;
					continue;
				}
				unknown = true;
				lock (_locker)
					_unknownStatus[info.uuid] = info;
			}
			lock (_locker)
				return unknown || _receivers.Keys.Any(uuid => infoList.All(info => info.uuid != uuid));
		}

		public ClientDataReceiver FindReceiverByConnection(UUID connection)
		{
			lock (_locker)
				return _receivers.Values.FirstOrDefault(r => r.StatusInfo.ConnectionStatus.Any(c => c.Uuid == connection || c.ParentUuid == connection));
		}

		/// <summary>
		/// Events of the receivers: the modem's go to its modem state, the others to its current
		/// action.
		/// </summary>
		public void ReceiverEventUpdate(ReceiverEventInfo[] events)
		{
			foreach (var receiverEvent in events)
			{
				var receiver = FindReceiver(receiverEvent.uuid);
				if (receiver == null)
					continue;
				switch (receiverEvent.Code)
				{
					case EventCode.Pairing:
					case EventCode.Unpairing:
					case EventCode.Paired:
					case EventCode.Unpaired:
					case EventCode.Reseting:
					case EventCode.ModemConnected:
					case EventCode.ModemError:
					case EventCode.ModemNotPaired:
						receiver.ModemCode = receiverEvent.Code;
						receiver.ModemMessage = receiverEvent.Message;
						break;
					default:
						receiver.CurrentActionCode = receiverEvent.Code;
						receiver.CurrentActionMessage = receiverEvent.Message;
						break;
				}
			}
		}

		public void ReceiverSatInfoUpdate(EpochInfo epochInfo)
		{
			var receiver = FindReceiver(epochInfo.RcUUID);
			if (receiver != null)
				receiver.EpochStatus = epochInfo;
		}

		public void UpdateSpectrum(SpectrumUpdate[] spectrumUpdates)
		{
			foreach (var update in spectrumUpdates)
			{
				var receiver = FindReceiver(update.uuid);
				if (receiver == null || receiver.CurrentSpectrumTest == null)
					continue;
				receiver.CurrentSpectrumTest.Update(update.Code,
					Utilities.JsonDeserializeFromString(typeof(SpectrumParams), update.Params) as SpectrumParams, update.Message);
			}
		}

		public void UpdateRadioModemSpectrum(ModemSpectrumUpdate[] spectrumUpdates)
		{
			foreach (var update in spectrumUpdates)
			{
				var receiver = FindReceiver(update.uuid);
				if (receiver == null || receiver.CurrentRadioSpectrum == null)
					continue;
				receiver.CurrentRadioSpectrum.Update(update.Code,
					Utilities.JsonDeserializeFromString(typeof(RadioParams), update.Params) as RadioParams, update.Message);
			}
		}

		/// <summary>
		/// The hub's connections as it last reported them.
		/// </summary>
		public ConnectionUpdate ConnectionStatus
		{
			get { return _connectionStatus; }
			set
			{
				_connectionStatus = value;
				RaisePropertyChanged("ConnectionStatus");
			}
		}

		#endregion

		#region Modems

		public ObservableCollection<ClientDataModem> Modems { get; private set; }

		/// <summary>
		/// The hub's modem list, as ReceiversUpdate does it.
		/// </summary>
		public bool ModemsUpdate(ModemStaticInfo[] infoList)
		{
			var added = new List<ClientDataModem>();
			List<KeyValuePair<UUID, ClientDataModem>> removed;
			lock (_locker)
			{
				foreach (var info in infoList)
				{
					ClientDataModem modem;
					if (!_modems.TryGetValue(info.uuid, out modem))
					{
						modem = new ClientDataModem();
						_modems.Add(info.uuid, modem);
						added.Add(modem);
					}
					modem.Init(info);
					ModemStatusInfo status;
					if (_unknownModemStatus.TryGetValue(info.uuid, out status))
					{
						modem.Init(status);
						_unknownModemStatus.Remove(info.uuid);
					}
				}
				removed = _modems.Where(m => infoList.All(info => info.uuid != m.Key)).ToList();
				foreach (var modem in removed)
					_modems.Remove(modem.Key);
			}
			if (added.Count > 0 || removed.Count > 0)
				OnDispatcher(() =>
				{
					foreach (var modem in removed)
						Modems.Remove(modem.Value);
					foreach (var modem in added)
						Modems.Add(modem);
				});
			return added.Count > 0 || removed.Count > 0;
		}

		/// <summary>
		/// Statuses of the modems; true when one belongs to a modem not known yet, which takes its
		/// status when the modem list brings it.
		/// </summary>
		public bool ModemsUpdate(ModemStatusInfo[] infoList)
		{
			var unknown = false;
			foreach (var info in infoList)
			{
				ClientDataModem modem;
				lock (_locker)
					if (!_modems.TryGetValue(info.UUID, out modem))
						_unknownModemStatus[info.UUID] = info;
				if (modem == null)
					unknown = true;
				else
					modem.Init(info);
			}
			return unknown;
		}

		#endregion

		#region Real-time logging

		/// <summary>
		/// The connection whose real-time log the hub reported last.
		/// </summary>
		public UUID CurrentConnection { get; set; }

		public bool IsStarted
		{
			get { return _isStarted; }
			set
			{
				_isStarted = value;
				RaisePropertyChanged("IsStarted");
			}
		}

		public string Status
		{
			get { return _status; }
			set
			{
				_status = value;
				RaisePropertyChanged("Status");
			}
		}

		/// <summary>
		/// The number the hub counts with the status (the records logged).
		/// </summary>
		public int Counter
		{
			get { return _counter; }
			private set
			{
				_counter = value;
				RaisePropertyChanged("Counter");
			}
		}

		public string Statistic
		{
			get { return _statistic; }
			private set
			{
				_statistic = value;
				RaisePropertyChanged("Statistic");
			}
		}

		public void UpdateRealtimeStatistic(string statistic)
		{
			Statistic = statistic ?? string.Empty;
		}

		public void UpdateRealtimeStatus(string status, int counter)
		{
			Status = status;
			Counter = counter;
		}

		public void ClearRealtimeStatistic()
		{
			Statistic = string.Empty;
		}

		public void ClearRealtimeStatus()
		{
			Status = string.Empty;
			Counter = 0;
		}

		#endregion

		#region Caster

		public ITaskStatusSubscriber TaskStatusSubscriber { get; set; }

		public INtripSubscriber NtripSubcriber { get; set; }

		/// <summary>
		/// The caster's events since the last ClearEvents.
		/// </summary>
		public ObservableCollection<CasterEventInfo> Events { get; private set; }

		/// <summary>
		/// The caster's rovers, one per login, at their last reported position.
		/// </summary>
		public ObservableCollection<RoverPoint> GgaPoints { get; private set; }

		public void ClearEvents()
		{
			OnDispatcher(() => Events.Clear());
		}

		public void NtripClientStatusUpdate(NtripClientUpdate[] ntripClientUpdate)
		{
			if (NtripSubcriber != null)
				NtripSubcriber.NtripClientStatusUpdate(ntripClientUpdate);
		}

		public void NtripClientAdded(NtripClient[] ntripClients)
		{
			if (NtripSubcriber != null)
				NtripSubcriber.NtripClientAdded(ntripClients);
		}

		public void CasterEventUpdate(CasterEventInfo[] events)
		{
			OnDispatcher(() =>
			{
				foreach (var casterEvent in events)
					Events.Add(casterEvent);
			});
			if (NtripSubcriber != null)
				NtripSubcriber.CasterEventUpdate(events);
		}

		/// <summary>
		/// Positions of rovers: each event's Message is the rover's GGA sentence (the parser gives
		/// west and south negative), kept in the rover's track.
		/// </summary>
		public void CasterGgaUpdate(CasterEventInfo[] events)
		{
			OnDispatcher(() =>
			{
				foreach (var casterEvent in events)
				{
					var gga = NmeaGgaParser.Parse(casterEvent.Message);
					var point = new Point(gga.Longitude, gga.Lattitude);
					var rover = GgaPoints.FirstOrDefault(r => r.Login == casterEvent.Login);
					if (rover == null)
						GgaPoints.Add(rover = new RoverPoint { Login = casterEvent.Login, Point = point });
					else
						rover.Point = point;
					rover.Track.Add(casterEvent.Message);
				}
			});
		}

		public void CasterGgaRemove(CasterEventInfo[] events)
		{
			OnDispatcher(() =>
			{
				foreach (var rover in GgaPoints.Where(r => events.Any(e => e.Login == r.Login)).ToList())
					GgaPoints.Remove(rover);
			});
		}

		#endregion

		/// <summary>
		/// The views' subscriptions end with the client.
		/// </summary>
		public void Dispose()
		{
			TaskStatusSubscriber = null;
			NtripSubcriber = null;
			PropertyChanged = null;
		}
	}
}
