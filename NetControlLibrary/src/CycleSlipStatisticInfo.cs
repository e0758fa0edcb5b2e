using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BraleTra.ServiceTypes;

namespace NetControlLibrary
{
    /// <summary>
    /// Cycle-slip statistics of one system and signal, split by SNR level: StatCollection holds,
    /// for each level, the satellites whose SNR on this signal lies at or above it and below the
    /// next level, and the slips among them. A slip is a change of the satellite's slip counter
    /// (SC for the first band, S2 for the second) since the last epoch that reported it.
    /// </summary>
    public class CycleSlipStatisticInfo
    {
        /// <summary>
        /// Lower bounds of the SNR levels in dB-Hz; CycleSlipFreqInfo shows one row per level. An
        /// SNR below 30 falls to level 0.
        /// </summary>
        public static readonly int[] SnrLevels = { 0, 30, 35, 40, 45, 50 };

        private double _snrTotal;
        private int _snrCount;
        private double _elapsedTotal;
        private int _elapsedCount;
        private TimeSpan? _lastTime;

        public CycleSlipStatisticInfo(SatSystem system, Signal signal)
        {
            System = system;
            Signal = signal;
            StatCollection = new Dictionary<int, CycleSlipSnrStat>();
            Clear();
        }

        public SatSystem System { get; private set; }

        public Signal Signal { get; private set; }

        public Dictionary<int, CycleSlipSnrStat> StatCollection { get; private set; }

        /// <summary>
        /// Mean SNR of this signal over every satellite of every epoch since the start.
        /// </summary>
        public double AverageSnr
        {
            get { return _snrCount > 0 ? _snrTotal / _snrCount : 0; }
        }

        /// <summary>
        /// Mean seconds between two epochs, by the receiver time (RT) they carry.
        /// </summary>
        public double AverageElapsed
        {
            get { return _elapsedCount > 0 ? _elapsedTotal / _elapsedCount : 0; }
        }

        public int EpochCount { get; private set; }

        /// <summary>
        /// Adds one epoch to every statistic. The latches are shared: they are keyed by system,
        /// satellite and signal.
        /// </summary>
        public static void OnEpochData(Dictionary<string, CycleSlipSatLatchInfo> latches,
                                       List<CycleSlipStatisticInfo> statistics, EpochInfo epoch)
        {
            foreach (var statistic in statistics)
                statistic.Update(latches, epoch);
        }

        /// <summary>
        /// Forgets every latch and empties every statistic, so the next epoch starts a new count.
        /// </summary>
        public static void Reset(Dictionary<string, CycleSlipSatLatchInfo> latches,
                                 List<CycleSlipStatisticInfo> statistics)
        {
            latches.Clear();
            foreach (var statistic in statistics)
                statistic.Clear();
        }

        private void Clear()
        {
            StatCollection.Clear();
            foreach (var level in SnrLevels)
                StatCollection.Add(level, new CycleSlipSnrStat());
            _snrTotal = 0;
            _snrCount = 0;
            _elapsedTotal = 0;
            _elapsedCount = 0;
            _lastTime = null;
            EpochCount = 0;
        }

        private void Update(Dictionary<string, CycleSlipSatLatchInfo> latches, EpochInfo epoch)
        {
            foreach (var stat in StatCollection.Values)
                stat.StartEpoch();

            // Satellites without an SNR on this signal do not track it and are not counted.
            foreach (var sat in epoch.Satellites.Where(s => s.SysState == System))
            {
                int snr;
                if (!int.TryParse(GetSnr(sat), NumberStyles.Integer, CultureInfo.InvariantCulture, out snr))
                    continue;

                var slip = false;
                int counter;
                // A counter the receiver could not give ("--") neither counts as a slip nor
                // replaces the latched one. The first counter of a satellite is only latched.
                if (int.TryParse(IsSecondBand ? sat.CSlipL2 : sat.CSlipL1, NumberStyles.Integer,
                                 CultureInfo.InvariantCulture, out counter))
                {
                    var key = string.Format(CultureInfo.InvariantCulture, "{0}{1}/{2}", System, sat.Num, Signal);
                    CycleSlipSatLatchInfo latch;
                    if (latches.TryGetValue(key, out latch))
                        slip = latch.SlipCount != counter;
                    else
                        latches.Add(key, latch = new CycleSlipSatLatchInfo());
                    latch.SlipCount = counter;
                }

                StatCollection[SnrLevels.LastOrDefault(level => level <= snr)].Update(slip);
                _snrTotal += snr;
                _snrCount++;
            }

            foreach (var stat in StatCollection.Values)
                stat.EndEpoch();
            EpochCount++;

            TimeSpan time;
            if (epoch.RTime != null && TimeSpan.TryParse(epoch.RTime, CultureInfo.InvariantCulture, out time))
            {
                if (_lastTime.HasValue)
                {
                    var elapsed = time - _lastTime.Value;
                    // The receiver time starts again from zero each day.
                    if (elapsed < TimeSpan.Zero)
                        elapsed += TimeSpan.FromDays(1);
                    _elapsedTotal += elapsed.TotalSeconds;
                    _elapsedCount++;
                }
                _lastTime = time;
            }
        }

        /// <summary>
        /// Signals of the second band (P2, L2C, GLONASS C/A L2) read the L2 slip counter.
        /// </summary>
        private bool IsSecondBand
        {
            get { return Signal == Signal.P2 || Signal == Signal.L2C || Signal == Signal.CAL2; }
        }

        /// <summary>
        /// The SNR slots follow EpochInfo's layout for GPS and GLONASS: C/A (L1) in Sn1, P1 in
        /// Sn2, P2 in Sn3, L2C (GLONASS C/A L2) in Sn4, L5 (L3) in Sn5 and L1C in Sn6.
        /// </summary>
        private string GetSnr(SatInfo sat)
        {
            switch (Signal)
            {
                case Signal.P1:
                    return sat.Sn2;
                case Signal.P2:
                    return sat.Sn3;
                case Signal.L2C:
                case Signal.CAL2:
                    return sat.Sn4;
                case Signal.L5:
                case Signal.L3:
                    return sat.Sn5;
                case Signal.L1C:
                    return sat.Sn6;
                default:
                    return sat.Sn1;
            }
        }
    }
}
