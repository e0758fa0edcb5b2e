using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BraleTra.ServiceTypes.Messages;

namespace NetControlLibrary
{
    /// <summary>
    /// One row of a cycle-slip table: the counts of one SNR level (from Snr up to the next level),
    /// as CycleSlipsControl copies them from a CycleSlipSnrStat.
    /// </summary>
    public class CycleSlipSnrInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// The messages a cycle-slip or metrics run subscribes to, each once a second: receiver
        /// time, satellite numbers (and GLONASS slots), the SNR of each signal and the L1 and L2
        /// slip counters. These are all that RcInfoParseMsg needs for the statistics and for the
        /// averages of the metrics grid.
        /// </summary>
        public static IEnumerable<MessageSpecification> Messages
        {
            get
            {
                return new[] { "RT", "SI", "NN", "EC", "E1", "E2", "E3", "E5", "El", "SC", "S2" }
                    .Select(id => new MessageSpecification { MessageId = id, Rate = 1 });
            }
        }

        private int _nsat;
        private float _nsatAver;
        private int _satPersent;
        private int _timei;
        private int _nslip;
        private float _nslipAver;
        private float _slipHour;

        public event PropertyChangedEventHandler PropertyChanged;

        public CycleSlipSnrInfo(int snr)
        {
            Snr = snr;
        }

        public int Snr { get; private set; }

        public int Nsat
        {
            get { return _nsat; }
            set { _nsat = value; RaisePropertyChanged("Nsat"); }
        }

        public float NsatAver
        {
            get { return _nsatAver; }
            set { _nsatAver = value; RaisePropertyChanged("NsatAver"); }
        }

        public int SatPersent
        {
            get { return _satPersent; }
            set { _satPersent = value; RaisePropertyChanged("SatPersent"); }
        }

        public int Timei
        {
            get { return _timei; }
            set { _timei = value; RaisePropertyChanged("Timei"); }
        }

        public int Nslip
        {
            get { return _nslip; }
            set { _nslip = value; RaisePropertyChanged("Nslip"); }
        }

        public float NslipAver
        {
            get { return _nslipAver; }
            set { _nslipAver = value; RaisePropertyChanged("NslipAver"); }
        }

        public float SlipHour
        {
            get { return _slipHour; }
            set { _slipHour = value; RaisePropertyChanged("SlipHour"); }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
