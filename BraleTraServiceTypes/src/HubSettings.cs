using System.ComponentModel;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// The hub's general settings: where received files and spectrums are stored and how they are
    /// sorted into folders (%RECEIVER_ID%, %RECEIVER_NAME%, %DATE%), which incoming services run,
    /// and the harmonics shown on spectrums. The two paths notify, so a view shows a browsed path.
    /// </summary>
    [DataContract]
    public class HubSettings : INotifyPropertyChanged
    {
        [DataMember]
        private string _defaultRawPath;
        [DataMember]
        private string _defaultSpectrumPath;

        public event PropertyChangedEventHandler PropertyChanged;

        public string DefaultRawPath
        {
            get { return _defaultRawPath; }
            set
            {
                _defaultRawPath = value;
                RaisePropertyChanged("DefaultRawPath");
            }
        }

        public string DefaultSpectrumPath
        {
            get { return _defaultSpectrumPath; }
            set
            {
                _defaultSpectrumPath = value;
                RaisePropertyChanged("DefaultSpectrumPath");
            }
        }

        [DataMember]
        public string[] DefaultRawPaths { get; set; }

        [DataMember]
        public string SeparateBy { get; set; }

        [DataMember]
        public string SeparateBySpectrum { get; set; }

        [DataMember]
        public bool EnTcpIncoming { get; set; }

        [DataMember]
        public bool EnNtripCaster { get; set; }

        [DataMember]
        public bool EnMobileIncoming { get; set; }

        [DataMember]
        public bool NtripAccounts { get; set; }

        [DataMember]
        public bool UseAuth { get; set; }

        /// <summary>
        /// The caster's password when UseAuth is set (any login with it is let in).
        /// </summary>
        [DataMember]
        public string NtripPassword { get; set; }

        [DataMember]
        public DoubleOption[] Harmonics { get; set; }

        private void RaisePropertyChanged(string propertyName)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
