using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Threading;
using BraleTra.ServiceTypes;
using FenvaFen.ServiceReference1;

namespace NetClient
{
	/// <summary>
	/// A spectrum run of one receiver (SpectrumTest) or of its modem (RadioSpectrumTest): started
	/// through the hub, fed by the hub's updates, and saved as a JSON file in the spectrum folder
	/// when it completes.
	/// </summary>
	public abstract class SpectrumBaseClient : INotifyPropertyChanged
	{
		private readonly string _spectrumFolder;

		protected SpectrumBaseClient(Dispatcher dispatcher, string spectrumFolder)
		{
			Dispatcher = dispatcher;
			_spectrumFolder = spectrumFolder;
		}

		#region Properties

		public Dispatcher Dispatcher { get; private set; }
		public ClientDataReceiver ClientDataReceiver { get; set; }
		public ClientPointClient WcfClient { get; set; }
		public bool Aborted { get; set; }
		public DateTime SpectrumDate { get; private set; }
		public bool IsStarted { get; private set; }
		public bool IsAuto { get; set; }

		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;
		public event EventHandler Initialized;
		public event EventHandler CashCompleted;
		public event EventHandler<SpectrumEventArgs> SpectrumCompleted;

		protected void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		/// <summary>
		/// Starts the run on the hub; its updates then come through Update.
		/// </summary>
		public void Start()
		{
			Aborted = false;
			SpectrumDate = DateTime.UtcNow;
			IsStarted = true;
			StartSpectrum();
		}

		/// <summary>
		/// One update of the hub (SpectrumUpdate, ModemSpectrumUpdate): Initializing brings the
		/// parameters, Collecting the points, Info the statistic, Completed the end; any other code
		/// ends the run with the message.
		/// </summary>
		public void Update(EventCode code, ISpectrumParams spectrumParams, string message)
		{
			switch (code)
			{
				case EventCode.Initializing:
					InitSpectrums(message);
					if (Initialized != null)
						Initialized(this, EventArgs.Empty);
					break;
				case EventCode.Collecting:
					SpectrumUpdate(spectrumParams,
						Utilities.JsonDeserializeFromString(typeof(SpectrumValue[]), message) as SpectrumValue[] ?? new SpectrumValue[0]);
					break;
				case EventCode.Info:
					GetStatistic(message);
					break;
				case EventCode.Completed:
					PostProcess();
					CompleteSpectrum();
					break;
				default:
					Stop(code.ToString(), message);
					break;
			}
		}

		/// <summary>
		/// Ends the run on an error: shows it and tells the views that the data are incomplete.
		/// </summary>
		public void Stop(string code, string message)
		{
			ClientDataReceiver.PropertyChanged -= OnEpoch;
			SetMessage(code, message);
			if (!IsStarted)
				return;
			IsStarted = false;
			if (SpectrumCompleted != null)
				SpectrumCompleted(this, new SpectrumEventArgs { DataError = true });
		}

		/// <summary>
		/// Saves the run to the spectrum folder, then tells the views.
		/// </summary>
		public virtual void CompleteSpectrum()
		{
			IsStarted = false;
			try
			{
				Directory.CreateDirectory(_spectrumFolder);
				var name = SpectrumDate.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture) + ".json";
				Utilities.JsonSerializeToFile(GetSpectrumToSave(), Path.Combine(_spectrumFolder, name));
				if (CashCompleted != null)
					CashCompleted(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				SetMessage(EventCode.Error.ToString(), ex.Message);
				Log.Write(ex);
			}
			if (SpectrumCompleted != null)
				SpectrumCompleted(this, new SpectrumEventArgs());
		}

		#region Run

		protected abstract void StartSpectrum();
		public abstract void InitSpectrums(string spectrumParams);
		public abstract void SpectrumUpdate(ISpectrumParams spectrumParams, ISpectrumValue[] values);
		protected abstract void AddToCharts();
		public abstract void PostProcess();
		public abstract void Cancel();
		protected abstract void SetMessage(string code, string message);
		public abstract ReceiverSpectrumBase GetSpectrumToSave();

		/// <summary>
		/// A run that follows the receiver's epochs (SpectrumTest) takes them here; the radio run
		/// takes none.
		/// </summary>
		public virtual void OnEpoch(object sender, PropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// A run with a statistic per band (SpectrumTest) reads it here; the radio run has none.
		/// </summary>
		protected virtual void GetStatistic(string spectrumMessage)
		{
		}

		#endregion
	}
}
