using System.Windows.Controls;

namespace NetHubControls.TasksControls
{
    /// <summary>
    /// Interaction logic for SatellateSystem.xaml
    /// </summary>
    public partial class SatellateSystem : UserControl
    {
        /// <summary>
        /// Only loads its XAML, which holds an empty grid.
        /// </summary>
        public SatellateSystem()
        {
            InitializeComponent();
        }
    }
}
