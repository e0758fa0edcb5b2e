/*
 * Code-behind for a sky plot control that keeps an inner holder square as its grid resizes and, on
 * load, either shows the system selector or hides it and checks every satellite-system box,
 * depending on the AllSystems dependency property.
 */
using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Views.Controls
{
    /// <summary>
    /// Interaction logic for SkyPlot.xaml
    /// </summary>
    public partial class SkyPlot
    {
        public static readonly DependencyProperty AllSystemsProperty =
            DependencyProperty.Register(
                "AllSystems", typeof(bool), typeof(SkyPlot), new UIPropertyMetadata(null));

        public SkyPlot()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses the smaller of the grid's two dimensions: a 300 tall by 200 wide grid gives 200,
        /// and when height does not exceed width the height is used.
        /// </summary>
        private void GridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var grid = sender as Grid;
            double size = grid != null && grid.ActualHeight > grid.ActualWidth
                              ? grid.ActualWidth
                              : grid.ActualHeight;

            squareHolder.Height = size;
            squareHolder.Width = size;
        }

        public bool AllSystems
        {
            get { return (bool)GetValue(AllSystemsProperty); }
            set { SetValue(AllSystemsProperty, value); }
        }

        /// <summary>
        /// AllSystems is read only once, at load.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            if (AllSystems)
            {
                SystemSelector.Visibility = Visibility.Hidden;
                CheckGPS.IsChecked = true;
                CheckGLO.IsChecked = true;
                CheckGAL.IsChecked = true;
                CheckSB.IsChecked = true;
                CheckQZSS.IsChecked = true;
                CheckCOMPASS.IsChecked = true;
                CheckUNKNOWN.IsChecked = true;
            }
            else
                SystemSelector.Visibility = Visibility.Visible;
        }
    }
}
