using System.Windows.Controls;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// Interaction logic for SatelliteCount.xaml
    /// </summary>
    public partial class SatelliteCount
    {
        /// <summary>
        /// The constructor only loads the content defined in XAML.
        /// </summary>
        public SatelliteCount()
        {
            InitializeComponent();
        }
    }
}
