/*
 * Every row is created in the constructor, one per value of CycleSlipStatisticInfo.SnrLevels, so
 * the set of rows never changes afterwards. A duplicate level would make Add throw, and the
 * indexer throws for a level that has no row, so check with ContainsKey first. The
 * SortedDictionary keeps the rows in ascending level order. Each setter of the totals raises
 * PropertyChanged, even when the new value equals the old one.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace NetControlLibrary
{
    /// <summary>
    /// The cycle-slip table of one system and signal: a row per SNR level of
    /// CycleSlipStatisticInfo, and the totals shown under it.
    /// </summary>
    public class CycleSlipFreqInfo : INotifyPropertyChanged
    {
        private readonly SortedDictionary<int, CycleSlipSnrInfo> _rows = new SortedDictionary<int, CycleSlipSnrInfo>();
        private double _averageElapsed;
        private double _averageSnr;
        private int _epochsCount;

        public event PropertyChangedEventHandler PropertyChanged;

        public CycleSlipFreqInfo()
        {
            foreach (var level in CycleSlipStatisticInfo.SnrLevels)
                _rows.Add(level, new CycleSlipSnrInfo(level));
        }

        public bool ContainsKey(int snr)
        {
            return _rows.ContainsKey(snr);
        }

        public CycleSlipSnrInfo this[int snr]
        {
            get { return _rows[snr]; }
        }

        /// <summary>
        /// The rows from the lowest SNR level up.
        /// </summary>
        public IEnumerable<CycleSlipSnrInfo> Values
        {
            get { return _rows.Values; }
        }

        public double AverageElapsed
        {
            get { return _averageElapsed; }
            set { _averageElapsed = value; RaisePropertyChanged("AverageElapsed"); }
        }

        public double AverageSnr
        {
            get { return _averageSnr; }
            set { _averageSnr = value; RaisePropertyChanged("AverageSnr"); }
        }

        public int EpochsCount
        {
            get { return _epochsCount; }
            set { _epochsCount = value; RaisePropertyChanged("EpochsCount"); }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied first so that a subscriber leaving between the null check and
            // the call cannot cause a null call.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
