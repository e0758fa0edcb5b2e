using System;

namespace NetClient
{
    /// <summary>
    /// End of a spectrum run; DataError tells that it ended on bad or missing data.
    /// </summary>
    public class SpectrumEventArgs : EventArgs
    {
        public bool DataError { get; set; }
    }
}
