using System;
using BraleTra.ServiceTypes;

namespace NetClient
{
    /// <summary>
    /// Start of a radio spectrum: its parameters and the collections that keep, per point, the
    /// highest and the mean level of the scans.
    /// </summary>
    public class RadioParamsEventArgs : EventArgs
    {
        public RadioParams RadioParams { get; set; }
        public SmartCollection<SpectrumPoint> MaxSpectrum { get; set; }
        public SmartCollection<SpectrumPoint> MeanSpectrum { get; set; }
    }
}
