using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using BraleTra.ServiceTypes;
using FenvaFen.ServiceReference1;
using LocalResources.Properties;

namespace NetClient
{
	/// <summary>
	/// One receiver of the hub as the views show it: what the hub reports of it (StaticInfo,
	/// StatusInfo, EpochStatus), what the user runs on it (the current action, the spectrum runs)
	/// and the state of its modem. Every change is raised by the name of its property; a new
	/// StatusInfo is also raised as "ConnectionStatus".
	/// </summary>
	public class ClientDataReceiver : INotifyPropertyChanged
	{
		private ReceiverStaticInfo _staticInfo;
		private ReceiverStatusInfo _statusInfo = new ReceiverStatusInfo();
		private EpochInfo _epochStatus;
		private IEnumerable<UUID> _lastConnections;
		private ReceiverAction _currentAction;
		private EventCode _currentActionCode;
		private string _currentActionMessage;
		private EventCode _modemCode;
		private string _modemMessage;
		private EventCode _spectrumCode;
		private int _spectrumTestNAver = 1;
		private string _spectrumTestTitle;

		public ClientDataReceiver(ReceiverStaticInfo staticInfo)
		{
			Uuid = staticInfo.uuid;
			_staticInfo = staticInfo;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#region Hub state

		public UUID Uuid { get; private set; }

		public ReceiverStaticInfo StaticInfo
		{
			get { return _staticInfo; }
			set
			{
				_staticInfo = value;
				RaisePropertyChanged("StaticInfo");
			}
		}

		/// <summary>
		/// A status with connections also becomes LastConnections, which a disconnected receiver
		/// keeps.
		/// </summary>
		public ReceiverStatusInfo StatusInfo
		{
			get { return _statusInfo; }
			set
			{
				_statusInfo = value;
				if (value.ConnectionStatus.Length > 0)
					LastConnections = value.ConnectionStatus.Select(c => c.ParentUuid).ToArray();
				RaisePropertyChanged("StatusInfo");
				RaisePropertyChanged("ConnectionStatus");
			}
		}

		public EpochInfo EpochStatus
		{
			get { return _epochStatus; }
			set
			{
				_epochStatus = value;
				RaisePropertyChanged("EpochStatus");
			}
		}

		/// <summary>
		/// The connection slots (ConnectionSet uuids) the receiver was last reached through.
		/// </summary>
		public IEnumerable<UUID> LastConnections
		{
			get { return _lastConnections; }
			private set
			{
				_lastConnections = value;
				RaisePropertyChanged("LastConnections");
			}
		}

		/// <summary>
		/// False while a firmware update or a spectrum test runs on the receiver.
		/// </summary>
		public bool DisconnectAllow
		{
			get { return CurrentActionCode != EventCode.ProgressStart && SpectrumCode != EventCode.Spectrum; }
		}

		public ModelProperties ModelProperties
		{
			get { return new ModelProperties(StatusInfo.Devices); }
		}

		/// <summary>
		/// True when the receiver is reached through one of its Bluetooth ports, a slow link.
		/// </summary>
		public bool CheckBlt()
		{
			return StatusInfo.ConnectionStatus.Any(c => c.TermPort != null && c.TermPort.StartsWith("/dev/blt", StringComparison.Ordinal));
		}

		/// <summary>
		/// True when the receiver's firmware is major.minor or later ("3.5.1 Oct,2011" is 3.5).
		/// </summary>
		public bool CheckFw(int major, int minor)
		{
			var match = Regex.Match(StaticInfo.RcSettings.FWVersion ?? string.Empty, @"(\d+)\.(\d+)");
			if (!match.Success)
				return false;
			var fwMajor = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
			var fwMinor = int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
			return fwMajor > major || (fwMajor == major && fwMinor >= minor);
		}

		public string GetTotalInfo()
		{
			var rc = StaticInfo.RcSettings;
			var info = new StringBuilder();
			info.AppendLine(Resources.ReceiverName + ": " + StaticInfo.Name);
			info.AppendLine(Resources.ReceiverId + ": " + rc.ID);
			info.AppendLine("Model: " + rc.Model + ", board: " + rc.BoardVer + ", hw: " + rc.Hw);
			info.AppendLine(Resources.FirmwareVersionString + ": " + rc.FWVersion);
			foreach (var connection in StatusInfo.ConnectionStatus)
				info.AppendLine(Resources.ConnectionString + ": " + connection);
			return info.ToString();
		}

		public string GetTotalEpoch()
		{
			if (EpochStatus == null)
				return string.Empty;
			var epoch = new StringBuilder();
			epoch.AppendLine(EpochStatus.Lat + " " + EpochStatus.Lon + " " + EpochStatus.Alt);
			epoch.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}: GPS {1}, GLO {2}, GAL {3}, BDS {4}",
				Resources.SatelliteCountString, EpochStatus.gps.Count, EpochStatus.glo.Count,
				EpochStatus.gal.Count, EpochStatus.compass.Count));
			return epoch.ToString();
		}

		#endregion

		#region Current action

		public ReceiverAction CurrentAction
		{
			get { return _currentAction; }
			set
			{
				_currentAction = value;
				RaisePropertyChanged("CurrentAction");
			}
		}

		public EventCode CurrentActionCode
		{
			get { return _currentActionCode; }
			set
			{
				_currentActionCode = value;
				RaisePropertyChanged("CurrentActionCode");
			}
		}

		public string CurrentActionMessage
		{
			get { return _currentActionMessage; }
			set
			{
				_currentActionMessage = value;
				RaisePropertyChanged("CurrentActionMessage");
			}
		}

		public void SetCurrentAction(ReceiverAction action, EventCode code, string message)
		{
			CurrentAction = action;
			CurrentActionCode = code;
			CurrentActionMessage = message;
		}

		/// <summary>
		/// Reports the end of an action only while it is still the current one.
		/// </summary>
		public void SetLastCurrentAction(ReceiverAction action, EventCode code, string message)
		{
			if (CurrentAction == action)
				SetCurrentAction(action, code, message);
		}

		public void ClearCurrentAction()
		{
			SetCurrentAction(ReceiverAction.NoAction, EventCode.None, string.Empty);
		}

		#endregion

		#region Modem

		/// <summary>
		/// The modem's letter (the last character of its parameters group, "Modem A").
		/// </summary>
		public char ModemDriver { get; set; }

		public EventCode ModemCode
		{
			get { return _modemCode; }
			set
			{
				_modemCode = value;
				RaisePropertyChanged("ModemCode");
			}
		}

		public string ModemMessage
		{
			get { return _modemMessage; }
			set
			{
				_modemMessage = value;
				RaisePropertyChanged("ModemMessage");
			}
		}

		public void ModemClear()
		{
			ModemCode = EventCode.None;
			ModemMessage = string.Empty;
		}

		public void ModemSetError(string message)
		{
			ModemCode = EventCode.ModemError;
			ModemMessage = message;
		}

		#endregion

		#region Spectrum

		/// <summary>
		/// True while a spectrum view of the receiver is shown: the runs then change its bound
		/// collections on its dispatcher.
		/// </summary>
		public bool GuiTestMode { get; set; }

		public IEnumerable<int> NAverRange
		{
			get { return Enumerable.Range(1, 10); }
		}

		public int SpectrumTestNAver
		{
			get { return _spectrumTestNAver; }
			set
			{
				_spectrumTestNAver = value;
				RaisePropertyChanged("SpectrumTestNAver");
			}
		}

		public SpectrumMode SpectrumTestMode { get; set; }

		public string SpectrumTestTitle
		{
			get { return _spectrumTestTitle; }
			set
			{
				_spectrumTestTitle = value;
				RaisePropertyChanged("SpectrumTestTitle");
			}
		}

		/// <summary>
		/// EventCode.Spectrum while a spectrum test runs.
		/// </summary>
		public EventCode SpectrumCode
		{
			get { return _spectrumCode; }
			private set
			{
				_spectrumCode = value;
				RaisePropertyChanged("SpectrumCode");
			}
		}

		/// <summary>
		/// Where the runs show their state; the receiver's status bar hands its two status
		/// controls over.
		/// </summary>
		public IStatusable SpectrumStatus { get; set; }
		public IStatusable RadioSpectrumStatus { get; set; }

		/// <summary>
		/// Raised when an automatic spectrum test starts, so that a spectrum view follows it.
		/// </summary>
		public event EventHandler AutoTestStart;

		public SpectrumTest CurrentSpectrumTest { get; private set; }
		public RadioSpectrumTest CurrentRadioSpectrum { get; private set; }

		public void StartSpectrumTest(ClientPointClient wcfClient, Dispatcher dispatcher, string spectrumFolder, bool auto)
		{
			var test = new SpectrumTest(dispatcher, spectrumFolder) { ClientDataReceiver = this, WcfClient = wcfClient, IsAuto = auto };
			test.SpectrumCompleted += (s, e) => SpectrumCode = EventCode.None;
			CurrentSpectrumTest = test;
			SpectrumCode = EventCode.Spectrum;
			test.Start();
			if (auto && AutoTestStart != null)
				AutoTestStart(this, EventArgs.Empty);
		}

		public void StopSpectrumTest()
		{
			if (CurrentSpectrumTest != null)
				CurrentSpectrumTest.Cancel();
		}

		public void StartRadioSpectrum(ClientPointClient wcfClient, Dispatcher dispatcher, string spectrumFolder, bool auto)
		{
			CurrentRadioSpectrum = new RadioSpectrumTest(dispatcher, spectrumFolder) { ClientDataReceiver = this, WcfClient = wcfClient, IsAuto = auto };
			CurrentRadioSpectrum.Start();
		}

		public void StopRadioSpectrum()
		{
			if (CurrentRadioSpectrum != null)
				CurrentRadioSpectrum.Cancel();
		}

		#endregion
	}
}
