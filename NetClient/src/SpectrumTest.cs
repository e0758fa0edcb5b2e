/*
 * Runs a spectrum test against a receiver: it subscribes to epoch updates, asks the service to
 * start spectrum collection, then buffers incoming spectrum values per band before moving them
 * into chart data. Init must run first, since it builds the band wrappers and buffers from the
 * band list; entries past the distinct band count become wide ranges kept apart and appended to
 * their matching band. Epochs feed per-system signal summaries, statistics messages set each
 * band's statistic, and CompleteSpectrum flushes wide ranges and unsubscribes. In GuiTestMode,
 * changes to band data go through the Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using BraleTra.ServiceTypes;
using LocalResources.Properties;
using NetClient.ServiceTypesWpfWrapper;

namespace NetClient
{
	public class SpectrumTest : SpectrumBaseClient
	{
		/// <summary>
		/// Per-band buffers, indexed like _spectrumDatas, that hold one update's points until
		/// AddToCharts moves them into the band's SpectrumPoints and clears them.
		/// </summary>
		private List<SpectrumPoint>[] _tmpPoints;        

		/// <summary>
		/// Empty until Init runs, so loops over it do nothing before the band list arrives.
		/// </summary>
		private SpectrumDataWrapper[] _spectrumDatas = new SpectrumDataWrapper[0];
		/// <summary>
		/// Wide-range buffers keyed by band; SpectrumUpdate fills them and AddWideRange empties
		/// each into the matching band's SpectrumWidePoints.
		/// </summary>
		private Dictionary<Bands, List<SpectrumPoint>> _tmpPointsToPaste =
			new Dictionary<Bands, List<SpectrumPoint>>();

		public SpectrumTest(Dispatcher dispatcher, string spectrumFolder)
			: base(dispatcher, spectrumFolder)
		{
		}

		#region implements abstract Client

		#region Get\Set

		/// <summary>
		/// Statistics are assigned by index, one per band, so the array needs at least as many
		/// entries as there are bands; any failure is logged and shown as an error message instead
		/// of being thrown.
		/// </summary>
		protected override void GetStatistic(string spectrumMessage)
		{
			try
			{
				if (string.IsNullOrEmpty(spectrumMessage))
				{
					throw new BraleTraException("Empty statistic");
				}

				var statistic = Utilities.JsonDeserializeFromString(typeof(SpectrumStatistic[]), spectrumMessage) as SpectrumStatistic[];
				if (statistic == null)
				{
					throw new BraleTraException("Statistic parsing error.");
				}

				for (var i = 0; i < _spectrumDatas.Length; i++)
				{
					// A copy of the loop index, so each dispatched lambda reads its own index.
					var i1 = i;
					if (ClientDataReceiver.GuiTestMode)
						Dispatcher.Invoke(new Action(() =>
						{
							_spectrumDatas[i1].Statistic = statistic[i1];
						}));
					else
						_spectrumDatas[i1].Statistic = statistic[i1];
				}
				// Raised after every band has its statistic, since MaxInterference reads all of
				// them.
				RaisePropertyChanged("MaxInterference");
			}
			catch (Exception ex)
			{
				Dispatcher.BeginInvoke(new Action(() => SetMessage(EventCode.Error.ToString(), ex.Message)));
				Log.Write(ex);
			}
		}

		/// <summary>
		/// OnEpoch is attached before the service calls are queued on a pool thread; in GUI test
		/// mode the sat-info subscription is skipped and only the force request is sent.
		/// </summary>
		protected override void StartSpectrum()
		{
			ClientDataReceiver.PropertyChanged += OnEpoch;
			ThreadPool.QueueUserWorkItem(c =>
			{
				try
				{
					if (!ClientDataReceiver.GuiTestMode)
						WcfClient.ReceiverSatInfoSubscribe(ClientDataReceiver.Uuid);
					WcfClient.ReceiverSpectrumForce(
						ClientDataReceiver.Uuid,
						new SpectrumInitParams
						{
							n_aver = ClientDataReceiver.SpectrumTestNAver,
							m_aver = ClientDataReceiver.SpectrumTestMode
						});
				}
				catch (Exception er)
				{
					SetMessage(EventCode.Error.ToString(), er.Message);
				}
			});
		}

		/// <summary>
		/// Only EpochStatus changes are handled; each satellite system's list is summarized for the
		/// bands whose names start with that system's prefix.
		/// </summary>
		public override void OnEpoch(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "EpochStatus":
					GetSignalInfo(ClientDataReceiver.EpochStatus.gps, SatSystem.GPS);
					GetSignalInfo(ClientDataReceiver.EpochStatus.glo, SatSystem.GLO);
					GetSignalInfo(ClientDataReceiver.EpochStatus.gal, SatSystem.GAL);
					GetSignalInfo(ClientDataReceiver.EpochStatus.compass, SatSystem.BDS);
					break;
			}
		}

		/// <summary>
		/// Parses elevation and five signal strengths with the current culture; a satellite whose
		/// elevation fails to parse or is zero is skipped, and each strength that parses goes into
		/// its own list.
		/// </summary>
		private void GetSignalInfo(IEnumerable<SatInfo> satStatuses, SatSystem sys)
		{
			var sn1List = new List<SignalInfo>();
			var sn1PList = new List<SignalInfo>();
			var sn2List = new List<SignalInfo>();
			var sn3List = new List<SignalInfo>();
			var sn4List = new List<SignalInfo>();
			foreach (var satInfo in satStatuses)
			{
				double elev;
				if (double.TryParse(satInfo.Elevation, NumberStyles.Any, CultureInfo.CurrentCulture, out elev) && Math.Abs(elev - 0) >= Double.Epsilon)
				{
					double sn1;
					if (double.TryParse(satInfo.Sn1, NumberStyles.Any, CultureInfo.CurrentCulture, out sn1))
					{
						sn1List.Add(new SignalInfo(sn1, elev, sys, SignalCode.ca));
					}
					double sn2;
					if (double.TryParse(satInfo.Sn2, NumberStyles.Any, CultureInfo.CurrentCulture, out sn2))
					{
						sn1PList.Add(new SignalInfo(sn2, elev, sys, SignalCode.p));
					}
					double sn3;
					if (double.TryParse(satInfo.Sn3, NumberStyles.Any, CultureInfo.CurrentCulture, out sn3))
					{
						sn2List.Add(new SignalInfo(sn3, elev, sys, SignalCode.p));
					}
					double sn4;
					if (double.TryParse(satInfo.Sn4, NumberStyles.Any, CultureInfo.CurrentCulture, out sn4))
					{
						sn3List.Add(new SignalInfo(sn4, elev, sys, SignalCode.ca));
					}
					double sn5;
					if (double.TryParse(satInfo.Sn5, NumberStyles.Any, CultureInfo.CurrentCulture, out sn5))
					{
						sn4List.Add(new SignalInfo(sn5, elev, sys, SignalCode.ca));
					}
				}
			}
			// A system outside these four leaves band empty, and every name starts with the empty
			// string, so every band would get that system's summary.
			var band = string.Empty;
			switch (sys)
			{
				case SatSystem.GPS: band = "gps"; break;
				case SatSystem.GLO: band = "gln"; break;
				case SatSystem.GAL: band = "gal"; break;
				case SatSystem.BDS: band = "bei"; break;
			}
			foreach (var data in _spectrumDatas.Where(s => s.Band.ToString().StartsWith(band, true, CultureInfo.InvariantCulture)))
			{
				data.CashEpochInfo();
				var summary = new SpectrumSummary
				{
					signal_summary = GetEpochSignalSummary(sn1List),
					signal_summary_p = GetEpochSignalSummary(sn1PList),
				};

				if (ClientDataReceiver.GuiTestMode)
					Dispatcher.Invoke(new Action(() => data.Summary = summary));
				else data.Summary = summary;
			}
		}

		/// <summary>
		/// Returns null for an empty list because Average throws on an empty sequence; otherwise
		/// GetSnLoss runs on each signal before SnLoss is averaged. For example, two signals with
		/// Sn 40 and 44 give sat_count 2 and av_sn 42.
		/// </summary>
		private static EpochSignalSummary GetEpochSignalSummary(ICollection<SignalInfo> signals)
		{
			if (signals == null)
			{
				throw new ArgumentNullException("signals");
			}

			if (signals.Count == 0)
			{
				return null;
			}

			foreach (var signalInfo in signals)
			{
				signalInfo.GetSnLoss();
			}

			return new EpochSignalSummary
			{
				sat_count = signals.Count,
				av_sn = signals.Average(sn => sn.Sn),
				av_el = signals.Average(sn => sn.El),
				av_sn_loss = signals.Average(sn => sn.SnLoss),
			};
		}

		/// <summary>
		/// Each wide-range buffer goes to the first band with the same key; a key with no matching
		/// band keeps its points.
		/// </summary>
		private void AddWideRanges()
		{
			if (_tmpPointsToPaste.Count == 0)
			{
				return;
			}
			foreach (var tmpPoints in _tmpPointsToPaste)
			{
				var index = 0;
				foreach (var spectrumData in _spectrumDatas)
				{
					if (spectrumData.Band == tmpPoints.Key)
					{
						AddWideRange(index, tmpPoints.Value);
						break;
					}
					index++;
				}
			}
		}

		private void AddWideRange(int index, List<SpectrumPoint> tmpPoints)
		{
			if (ClientDataReceiver.GuiTestMode)
				Dispatcher.Invoke(new Action(() => _spectrumDatas[index].SpectrumWidePoints.AddRange(tmpPoints)));
			else
				_spectrumDatas[index].SpectrumWidePoints.AddRange(tmpPoints);
			// Dispatcher.Invoke waits for the append, so clearing here cannot empty the list
			// first, and it stops the next call from adding the same points again.
			tmpPoints.Clear();
		}

		public override void InitSpectrums(string spectrumParams)
		{
			Init(Utilities.JsonDeserializeFromString(typeof(SpectrumParams), spectrumParams) as SpectrumParams);
		}

		/// <summary>
		/// MinFreq is read by the same index as the distinct bands, so it needs at least that many
		/// entries.
		/// </summary>
		private void Init(SpectrumParams spectrumParams)
		{
			try
			{
				// Distinct keeps the first occurrence in order: bands A, B, A give two band
				// wrappers and one wide-range entry keyed A.
				SpectrumBands = spectrumParams.Bands.Distinct().ToArray();
				_spectrumDatas = SpectrumBands.Select(band => new SpectrumDataWrapper((Bands)Enum.Parse(typeof(Bands), band))).ToArray();
				_tmpPoints = new List<SpectrumPoint>[_spectrumDatas.Length];
				for (var i = 0; i < _spectrumDatas.Length; i++)
				{
					_tmpPoints[i] = new List<SpectrumPoint>();
					_spectrumDatas[i].MinFreqRaw = spectrumParams.MinFreq[i];
				}
				var wideRangeSpectrumsCount = spectrumParams.Bands.Length - _spectrumDatas.Length;
				if (wideRangeSpectrumsCount == 0)
				{
					return;
				}
				// Replaced only when wide ranges exist; with none, the return above leaves the
				// previous dictionary in place.
				_tmpPointsToPaste = new Dictionary<Bands, List<SpectrumPoint>>();
				for (var i = _spectrumDatas.Length; i < spectrumParams.Bands.Length; i++)
				{
					// Two wide entries for the same band make Add throw, which the catch below
					// only prints.
					_tmpPointsToPaste.Add((Bands) Enum.Parse(typeof (Bands), spectrumParams.Bands[i]), new List<SpectrumPoint>());
				}
			}
			catch (Exception er)
			{
				Console.WriteLine(er);
			}
		}

		/// <summary>
		/// Remaining wide-range points are flushed before the epoch handler is removed and the base
		/// completion runs.
		/// </summary>
		public override void CompleteSpectrum()
		{
			AddWideRanges();
			Stop();
			base.CompleteSpectrum();
		}

		/// <summary>
		/// The handler is removed at once; the unsubscribe call runs on a pool thread and only its
		/// failure is logged.
		/// </summary>
		private void Stop()
		{
			try
			{
				ClientDataReceiver.PropertyChanged -= OnEpoch;
				if (!ClientDataReceiver.GuiTestMode)
					ThreadPool.QueueUserWorkItem(c =>
					{
						try
						{
							WcfClient.ReceiverSatInfoUnsubscribe(ClientDataReceiver.Uuid);
						}
						catch (Exception er)
						{
							Log.Write(er);
						}
					});
			}
			catch (Exception er)
			{
				Dispatcher.BeginInvoke(new Action(() => SetMessage(EventCode.Error.ToString(), er.Message)));
			}
		}

		public override void Cancel()
		{
			// Set before the cancel request is queued, so it holds even if that request fails.
			Aborted = true;
			ThreadPool.QueueUserWorkItem(c =>
			{
                try
                {
                    WcfClient.ReceiverSpectrumCancel(ClientDataReceiver.Uuid);                    
                }
				catch (Exception er)
				{
					SetMessage(EventCode.Error.ToString(), er.Message);
				}
			});
		}

		public override void PostProcess()
		{
			foreach (var data in _spectrumDatas)
			{
				if (ClientDataReceiver.GuiTestMode)
					Dispatcher.Invoke(data.SetAverageSummary);
				else data.SetAverageSummary();
			}
		}

		#endregion

		/// <summary>
		/// A null or other params type reaches the null check as null; the array cast throws unless
		/// its elements are SpectrumValue.
		/// </summary>
		public override void SpectrumUpdate(ISpectrumParams spectrumParams, ISpectrumValue[] values)
		{
			SpectrumUpdate(spectrumParams as SpectrumParams, (ICollection<SpectrumValue>)values);
		}

		private void SpectrumUpdate(SpectrumParams specParams, ICollection<SpectrumValue> values)
		{
			if (specParams == null)
			{
				throw new ArgumentNullException("specParams");
			}
			if (values == null)
			{
				throw new ArgumentNullException("values");
			}
			try
			{
				if (values.Count == 0)
				{
					Stop("ERROR", "Empty data.");
					return;
				}
				if (OnMax != null)
				{
					// Band ranges are refreshed from this update before OnMax is raised.
					for (var i = 0; i < _spectrumDatas.Length; i++)
					{
						_spectrumDatas[i].MinFreqRaw = specParams.MinFreq[i];
						_spectrumDatas[i].LastNum = specParams.LastNum;
					}
					if (_spectrumDatas.Length < specParams.Bands.Length)
					{
						var keys = _tmpPointsToPaste.Keys;
						foreach (var spectrumData in
							keys.SelectMany(band => _spectrumDatas.Where(spectrumDataWrapper => spectrumDataWrapper.Band == band)))
						{
							// Wide-range points are numbered from LastNum onward, after the band's
							// own points, so these bands span twice LastNum.
							spectrumData.LastNum = specParams.LastNum * 2;
						}
					}

					OnMax(null, null);
				}
				// Numbering continues from the first band's chart count, and gaps before a value's
				// Num are filled with NaN points in every band. With 10 points and values numbered
				// 12 and 13, points 10 and 11 are NaN, 12 and 13 hold data, and the counter ends
				// at 14.
				var i1 = _spectrumDatas[0].SpectrumPoints.Count;
				foreach (var messageArgData in values.Select(messageArgData => messageArgData))
				{
					while (messageArgData != null && messageArgData.Num > i1)
					{
						for (var i = 0; i < _spectrumDatas.Length; i++)
						{
							_tmpPoints[i].Add(new SpectrumPoint { Number = i1, Spec = double.NaN, AgsMin = double.NaN });
						}
						i1++;
					}
					for (var i = 0; i < _spectrumDatas.Length; i++)
					{
						if (messageArgData != null)
						{
							_tmpPoints[i].Add(new SpectrumPoint
							{
								Number = messageArgData.Num,
								Spec = messageArgData.Spect[i],
								AgsMin = messageArgData.MinAgc[i]
							});
						}
					}

					if (_spectrumDatas.Length < specParams.Bands.Length && messageArgData != null)
					{
						// Spect and MinAgc hold band values first and wide-range values after
						// them, read in the order the dictionary enumerates its keys.
						var index = _spectrumDatas.Length;
						foreach (var wideRange in _tmpPointsToPaste)
						{
							wideRange.Value.Add(new SpectrumPoint
							{
								Number = messageArgData.Num + specParams.LastNum,
								Spec = messageArgData.Spect[index],
								AgsMin = messageArgData.MinAgc[index]
							});
							index++;
						}
					}
					i1++;
				}
				// Charts get this batch before wide ranges are appended to their bands.
				AddToCharts();
				AddWideRanges();
			}
			catch (IndexOutOfRangeException e)
			{
				Stop("ERROR", "Incorrect data.");
				Log.Write(e);
			}
			catch (Exception er)
			{
				Stop("ERROR", er.Message);
				Log.Write(er);
			}
		}

		protected override void AddToCharts()
		{
			for (var i = 0; i < _spectrumDatas.Length; i++)
			{
				if (ClientDataReceiver.GuiTestMode)
				{
					var i1 = i;
					Dispatcher.Invoke(new Action(() => _spectrumDatas[i1].SpectrumPoints.AddRange(_tmpPoints[i1])));
				}
				else
					_spectrumDatas[i].SpectrumPoints.AddRange(_tmpPoints[i]);
				// Invoke waits, so the buffer is cleared only after its points were added.
				_tmpPoints[i].Clear();
			}
		}

		protected override void SetMessage(string code, string message)
		{
			// The literal timeout text is swapped for the localized reply-timeout string.
			if (message == @"Data timeout")
			{
				message = Resources.ReplyTimeoutString;
			}
			// An automatic test may run while no receiver screen shows its state.
			if (ClientDataReceiver.SpectrumStatus == null)
				return;
			ClientDataReceiver.SpectrumStatus.SetStatus(code);
			ClientDataReceiver.SpectrumStatus.SetMessage(message);
		}

		#region Spectrums

		/// <summary>
		/// Combines the test title, date, receiver info, spectrum conditions and the band wrappers
		/// into the object to be saved.
		/// </summary>
		public override ReceiverSpectrumBase GetSpectrumToSave()
		{
			return new ReceiverSpectrum
			{
				title = ClientDataReceiver.SpectrumTestTitle,
				date = SpectrumDate,
				receiver_info = new ReceiverSpectrumInfo(ClientDataReceiver.StaticInfo)
				{
					devices = ClientDataReceiver.StatusInfo.Devices.ToArray()
				},
				Conditions = ClientDataReceiver.StatusInfo.SpectrumCondition,
				Spectrums = _spectrumDatas
			};
		}

        /// <summary>
        /// Raised with null sender and arguments at the start of each non-empty update.
        /// </summary>
        public event EventHandler OnMax;

		#endregion

		#endregion

		#region Properties

		public string[] SpectrumBands
		{
			get;
			set;
		}

		public SpectrumDataWrapper[] SpectrumDatas
		{
			get { return _spectrumDatas; }
		}

		public double MaxInterference
		{
			get
			{
				// Throws on an empty band list; meaningful only after GetStatistic has set each
				// band's statistic.
				return SpectrumDatas.Max(s => s.Statistic.AgcOffset);
			}
		}

		#endregion
	}
}
