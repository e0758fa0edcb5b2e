namespace SpectrumControls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using BraleTra.ServiceTypes;

    /// <summary>
    /// Edits the harmonics in place: a check box that shows or hides each, with its frequency in
    /// MHz; the spectrum charts draw a changed harmonic anew.
    /// </summary>
    public partial class HarmonicsControl : UserControl
    {
        private readonly AllSpectrumGraphsControl _spectrums;

        public HarmonicsControl(AllSpectrumGraphsControl spectrums, DoubleOption[] harmonics)
        {
            InitializeComponent();
            _spectrums = spectrums;
            harmonicsList.ItemsSource = harmonics;
        }

        private void HarmonicChanged(object sender, DataTransferEventArgs e)
        {
            _spectrums.AddHarmonic((DoubleOption)((FrameworkElement)e.TargetObject).DataContext);
        }
    }
}
