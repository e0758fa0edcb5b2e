using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using BraleTra.Core.Channels;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core.Rc
{
    /// <summary>
    /// A spectrum run for the client that started it. A receiver keeps its spectrum in parameters:
    /// its bands under /par/spec (bands, minfreq and agc, one value a band, and a level list a
    /// band named after it), its modem's band under /par/modem/spec (minfreq, step, level). Each
    /// run reads the levels n_aver times and combines them by m_aver. The receiver's run sends its
    /// parameters (Initializing), the points (Collecting), the statistic (Info) and Completed; the
    /// modem's scans again every second until it is stopped, then sends Completed. A failure or a
    /// cancel ends the run with its code and text.
    /// </summary>
    public class SpectrumRun
    {
        private const int PointsAnUpdate = 100;
        private const int ScanInterval = 1000;
        private const string ReceiverFolder = "/par/spec/";
        private const string ModemFolder = "/par/modem/spec/";

        private readonly Receiver _receiver;
        private readonly SpectrumInitParams _init;
        private readonly Action<EventCode, string, string> _send;
        private volatile bool _stopped;

        /// <summary>
        /// send takes the code, the parameters and the message of each update.
        /// </summary>
        public SpectrumRun(Receiver receiver, SpectrumInitParams init, Action<EventCode, string, string> send)
        {
            _receiver = receiver;
            _init = init ?? new SpectrumInitParams();
            _send = send;
        }

        public void Stop()
        {
            _stopped = true;
        }

        public void StartReceiver()
        {
            Start(RunReceiver);
        }

        public void StartModem()
        {
            Start(RunModem);
        }

        private void Start(Action run)
        {
            new Thread(() =>
                {
                    try
                    {
                        run();
                    }
                    catch (Exception ex)
                    {
                        _send(EventCode.Error, string.Empty, ex.Message);
                    }
                }) { IsBackground = true, Name = "Spectrum " + _receiver.Uuid }.Start();
        }

        private void RunReceiver()
        {
            var bands = Values(ReceiverFolder + "bands");
            var agc = Numbers(ReceiverFolder + "agc");
            var levels = Scan(() => bands.Distinct().Select(band => Numbers(ReceiverFolder + band)).ToArray());
            if (levels == null)
            {
                Cancelled();
                return;
            }
            var parameters = new SpectrumParams { Bands = bands, MinFreq = Numbers(ReceiverFolder + "minfreq"), LastNum = levels.Min(l => l.Length) - 1 };
            var json = Utilities.JsonSerializeToString(parameters);
            _send(EventCode.Initializing, string.Empty, json);
            for (int first = 0; first <= parameters.LastNum; first += PointsAnUpdate)
            {
                if (Cancelled()) return;
                var values = Enumerable.Range(first, Math.Min(PointsAnUpdate, parameters.LastNum + 1 - first))
                                       .Select(i => new SpectrumValue { Num = i, Spect = levels.Select(l => l[i]).ToArray(), MinAgc = agc })
                                       .ToArray();
                _send(EventCode.Collecting, json, Utilities.JsonSerializeToString(values));
            }
            _send(EventCode.Info, string.Empty, Utilities.JsonSerializeToString(agc.Select(a => new SpectrumStatistic { AgcOffset = a }).ToArray()));
            _send(EventCode.Completed, string.Empty, string.Empty);
        }

        private void RunModem()
        {
            string json = null;
            while (!_stopped)
            {
                var level = Scan(() => new[] { Numbers(ModemFolder + "level") });
                if (level == null) break;
                if (json == null)
                {
                    json = Utilities.JsonSerializeToString(new RadioParams
                        {
                            MinFreq = Numbers(ModemFolder + "minfreq")[0],
                            Step = Numbers(ModemFolder + "step")[0],
                            LastNum = level[0].Length - 1
                        });
                    _send(EventCode.Initializing, string.Empty, json);
                }
                var values = level[0].Select((l, i) => new SpectrumValue { Num = i, Spect = new[] { l } }).ToArray();
                _send(EventCode.Collecting, json, Utilities.JsonSerializeToString(values));
                Thread.Sleep(ScanInterval);
            }
            _send(EventCode.Completed, string.Empty, string.Empty);
        }

        /// <summary>
        /// Reads the levels n_aver times and combines them point by point; null when cancelled.
        /// </summary>
        private double[][] Scan(Func<double[][]> read)
        {
            var scans = new List<double[][]>();
            for (int i = 0; i < Math.Max(1, _init.n_aver); i++)
            {
                if (_stopped) return null;
                scans.Add(read());
            }
            return scans[0].Select((band, b) => band.Select((l, i) => Combine(scans.Select(s => s[b][i]).ToArray())).ToArray()).ToArray();
        }

        private double Combine(double[] levels)
        {
            switch (_init.m_aver)
            {
                case SpectrumMode.max:
                    return levels.Max();
                case SpectrumMode.min:
                    return levels.Min();
                case SpectrumMode.Live:
                    return levels.Last();
                default:
                    return levels.Average();
            }
        }

        private bool Cancelled()
        {
            if (_stopped) _send(EventCode.Aborted, string.Empty, Resources.UserCanceledString);
            return _stopped;
        }

        /// <summary>
        /// A list parameter, "{a,b}" or "a,b".
        /// </summary>
        private string[] Values(string parameter)
        {
            var reply = _receiver.Command("print," + parameter);
            if (!GreisProtocol.IsReply(reply)) throw new ClientPointException(Resources.SpectrumParametersReadError + " " + parameter);
            return GreisProtocol.Body(reply).Trim().Trim('{', '}').Split(',').Select(v => v.Trim()).ToArray();
        }

        private double[] Numbers(string parameter)
        {
            return Values(parameter).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        }
    }
}
