/*
 * User control for a list of spectrum tests; its constructor just loads the markup layout.
 */
namespace NetHubControls.Spectrums
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class SpectrumTestsList : UserControl
    {
        public SpectrumTestsList()
        {
            InitializeComponent();
        }
    }
}
