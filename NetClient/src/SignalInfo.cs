using System;
using BraleTra.ServiceTypes;

namespace NetClient
{
    /// <summary>
    /// One satellite signal of an epoch: its signal-to-noise ratio (dB-Hz) at its elevation
    /// (degrees), and how far it falls below the ratio expected at that elevation.
    /// </summary>
    public class SignalInfo
    {
        /// <summary>
        /// The expected ratio rises from HorizonSn at the horizon to HorizonSn + ZenithGain at the
        /// zenith; a P signal is expected PLoss lower than a C/A signal.
        /// </summary>
        private const double HorizonSn = 35;
        private const double ZenithGain = 15;
        private const double PLoss = 3;

        public SignalInfo(double sn, double el, SatSystem system, SignalCode code)
        {
            Sn = sn;
            El = el;
            System = system;
            Code = code;
        }

        public double Sn { get; private set; }
        public double El { get; private set; }
        public SatSystem System { get; private set; }
        public SignalCode Code { get; private set; }
        public double SnLoss { get; private set; }

        public void GetSnLoss()
        {
            var expected = HorizonSn + ZenithGain * Math.Sin(El * Math.PI / 180);
            if (Code == SignalCode.p)
                expected -= PLoss;
            SnLoss = expected - Sn;
        }
    }
}
