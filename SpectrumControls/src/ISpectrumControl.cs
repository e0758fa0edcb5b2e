namespace SpectrumControls
{
    using BraleTra.ServiceTypes;

    /// <summary>
    /// A view that plots spectra: the band charts of AllSpectrumGraphsControl or the radio
    /// spectrum view.
    /// </summary>
    public interface ISpectrumControl
    {
        void Clear();

        void AddHarmonic(DoubleOption harmonic);

        void InitHarmonics(DoubleOption[] harmonics);

        void FileLoaded(ReceiverSpectrumBase receiverSpectrum);

        void SavePlots(string folder);
    }
}
