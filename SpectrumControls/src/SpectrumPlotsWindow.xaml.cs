namespace SpectrumControls
{
    using System.IO;
    using System.Windows;
    using BraleTra.ServiceTypes;

    /// <summary>
    /// A window of its own that shows the band charts of a spectrum's cache file.
    /// </summary>
    public partial class SpectrumPlotsWindow : Window
    {
        public SpectrumPlotsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the spectrum of the file at path, with the harmonics when there are any.
        /// </summary>
        public void Init(string path, DoubleOption[] harmonics)
        {
            Title = Path.GetFileName(path);
            spectrums.ShowPlots(Utilities.JsonDeserializeFromFile(typeof(ReceiverSpectrum), path) as ReceiverSpectrum);
            if (harmonics != null)
            {
                spectrums.InitHarmonics(harmonics);
            }
        }
    }
}
