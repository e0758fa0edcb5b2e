/*
 * Shows the client's receivers on a map. The receiver collection becomes the DataContext, and the
 * map control is initialized with the navigation parameters; centring and spectrum layer
 * visibility requests are passed on to the map control.
 */
using System.Windows;
using System.Windows.Controls;

namespace NetHubControls.Views
{
    /// <summary>
    /// Логика взаимодействия для ViewMap.xaml
    /// </summary>
    public partial class ViewMap : UserControl
    {
        public ViewMap(NetControlLibrary.NavigateParams nav, NetControlLibrary.NavigateReceivers navigateReceivers)
        {
            // _nav is set before InitializeComponent and used right after it to bind and
            // initialize the map.
            _nav = nav;
            InitializeComponent();

            DataContext = _nav.Client.Data.Receivers;
            mapControl.Init(_nav);
        }

        private readonly NetControlLibrary.NavigateParams _nav;
        
        public void CenterToPoint(Point center)
        {
            mapControl.CenterToPoint(center);
        }

        public void ChangeSpectrumLayerVisibility()
        {
            mapControl.SpectrumLayersVisibility();
        }
    }
}
