/*
 * Runs one modem spectrum test against the hub and collects its points for charts and saving.
 * StartSpectrum and Cancel send the start and stop requests on pool threads, with the same
 * averaging parameters. The hub's scan parameters arrive in InitSpectrums. Values arrive in
 * SpectrumUpdate, which buffers them in _tmpPoints and flushes through AddToCharts. AddToCharts
 * keeps every point in _allPoints and updates the three collections on the dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using BraleTra.ServiceTypes;

namespace NetClient
{
	/// <summary>
	/// The radio spectrum of a receiver's modem: repeated scans over the modem's band. SpectrumPoints
	/// holds the current scan, MaxSpectrum and MeanSpectrum the highest and the mean level of each
	/// point over the scans so far; a point number not above the last one starts a new scan.
	/// </summary>
	public class RadioSpectrumTest : SpectrumBaseClient
	{
		/// <summary>
		/// Filled by SpectrumUpdate and emptied on each AddToCharts.
		/// </summary>
		private readonly List<SpectrumPoint> _tmpPoints = new List<SpectrumPoint>();
		/// <summary>
		/// Every point received across all scans, in arrival order; saved by GetSpectrumToSave.
		/// </summary>
		private readonly List<SpectrumPoint> _allPoints = new List<SpectrumPoint>();
		/// <summary>
		/// Number of scans finished before the current one; starts at 0 and is the divisor term in
		/// the running mean.
		/// </summary>
		private int _scans;

		public RadioSpectrumTest(Dispatcher dispatcher, string spectrumFolder)
			: base(dispatcher, spectrumFolder)
		{
			SpectrumPoints = new SmartCollection<SpectrumPoint>();
			MaxSpectrum = new SmartCollection<SpectrumPoint>();
			MeanSpectrum = new SmartCollection<SpectrumPoint>();
		}

		public SmartCollection<SpectrumPoint> SpectrumPoints { get; private set; }
		public SmartCollection<SpectrumPoint> MaxSpectrum { get; private set; }
		public SmartCollection<SpectrumPoint> MeanSpectrum { get; private set; }

		/// <summary>
		/// Raised with RadioParamsEventArgs when the hub sends the scan's parameters.
		/// </summary>
		public event EventHandler Initialize;

		protected override void StartSpectrum()
		{
			ThreadPool.QueueUserWorkItem(c =>
			{
				try
				{
					WcfClient.ModemSpectrumForce(ClientDataReceiver.Uuid, InitParams());
				}
				catch (Exception er)
				{
					Stop(EventCode.Error.ToString(), er.Message);
				}
			});
		}

		/// <summary>
		/// Both start and stop send these two averaging values from the receiver's settings.
		/// </summary>
		private SpectrumInitParams InitParams()
		{
			return new SpectrumInitParams
			{
				n_aver = ClientDataReceiver.SpectrumTestNAver,
				m_aver = ClientDataReceiver.SpectrumTestMode
			};
		}

		public override void InitSpectrums(string spectrumParams)
		{
			// The "as" cast gives null if the JSON does not produce a RadioParams, and handlers
			// then get null RadioParams.
			var radioParams = Utilities.JsonDeserializeFromString(typeof(RadioParams), spectrumParams) as RadioParams;
			if (Initialize != null)
				Initialize(this, new RadioParamsEventArgs
				{
					RadioParams = radioParams,
					MaxSpectrum = MaxSpectrum,
					MeanSpectrum = MeanSpectrum
				});
		}

		public override void SpectrumUpdate(ISpectrumParams spectrumParams, ISpectrumValue[] values)
		{
			foreach (var value in values.Cast<SpectrumValue>())
			{
				// Only the first element of each value's Spect array is kept.
				_tmpPoints.Add(new SpectrumPoint { Number = value.Num, Spec = value.Spect[0] });
			}
			AddToCharts();
		}

		protected override void AddToCharts()
		{
			// Takes a snapshot and clears the buffer, so the dispatcher work uses only this batch.
			var points = _tmpPoints.ToArray();
			_tmpPoints.Clear();
			_allPoints.AddRange(points);
			// Invoke is synchronous, so the caller waits until the UI thread has applied the
			// batch.
			Dispatcher.Invoke(new Action(() =>
			{
				foreach (var point in points)
				{
					// A point number not above the last one means a new scan: for example, after
					// points 0 to 99 a point 0 clears SpectrumPoints and raises _scans from 0 to
					// 1.
					if (SpectrumPoints.Count > 0 && point.Number <= SpectrumPoints[SpectrumPoints.Count - 1].Number)
					{
						SpectrumPoints.Clear();
						_scans++;
					}
					SpectrumPoints.Add(point);
					// Linear search by Number; an index equal to Count means this number is new,
					// so it seeds both the max and the mean.
					var index = MaxSpectrum.TakeWhile(p => p.Number != point.Number).Count();
					if (index == MaxSpectrum.Count)
					{
						MaxSpectrum.Add(new SpectrumPoint { Number = point.Number, Spec = point.Spec });
						MeanSpectrum.Add(new SpectrumPoint { Number = point.Number, Spec = point.Spec });
						continue;
					}
					if (point.Spec > MaxSpectrum[index].Spec)
						MaxSpectrum[index] = new SpectrumPoint { Number = point.Number, Spec = point.Spec };
					var mean = MeanSpectrum[index].Spec;
					// Running mean over scans: with levels 10, 20 and 30 for one point, the mean
					// goes 10, then 10+(20−10)/2=15, then 15+(30−15)/3=20.
					MeanSpectrum[index] = new SpectrumPoint { Number = point.Number, Spec = mean + (point.Spec - mean) / (_scans + 1) };
				}
			}));
		}

		/// <summary>
		/// Flushes any points still in the buffer.
		/// </summary>
		public override void PostProcess()
		{
			AddToCharts();
		}

		/// <summary>
		/// Aborted is set at once, before the stop request reaches the hub; a failed stop is only
		/// reported through SetMessage.
		/// </summary>
		public override void Cancel()
		{
			Aborted = true;
			ThreadPool.QueueUserWorkItem(c =>
			{
				try
				{
					WcfClient.ModemSpectrumStop(ClientDataReceiver.Uuid, InitParams());
				}
				catch (Exception er)
				{
					SetMessage(EventCode.Error.ToString(), er.Message);
				}
			});
		}

		protected override void SetMessage(string code, string message)
		{
			ClientDataReceiver.RadioSpectrumStatus.SetStatus(code);
			ClientDataReceiver.RadioSpectrumStatus.SetMessage(message);
		}

		/// <summary>
		/// LastSpectrum is the current scan, possibly partial; Spectrums is every point received.
		/// </summary>
		public override ReceiverSpectrumBase GetSpectrumToSave()
		{
			return new ReceiverRadioSpectrum
			{
				LastSpectrum = SpectrumPoints.ToArray(),
				Spectrums = _allPoints.ToArray()
			};
		}
	}
}
