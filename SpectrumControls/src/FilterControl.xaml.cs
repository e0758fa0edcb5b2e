/*
 * Hosts a filter panel whose buttons forward to the IFilter passed in: applying sends the current
 * Mode and Resolution, and clearing calls ClearFilters.
 */
using System.Windows;
using System.Windows.Controls;
using BraleTra.ServiceTypes;

namespace SpectrumControls
{
    /// <summary>
    /// Interaction logic for FilterControl.xaml
    /// </summary>
    public partial class FilterControl : UserControl
    {
        private readonly IFilter _filter;

        public FilterControl(IFilter filter)
        {
            Resolution = 5;
            Mode = SpectrumMode.Live;
            _filter = filter;
            InitializeComponent();
        }

        public SpectrumMode Mode { get; set; }

        public int Resolution { get; set; }

        private void ApplyFilterClick(object sender, RoutedEventArgs e)
        {
            // Mode and Resolution are read at click time, so changes made to them after
            // construction take effect.
            _filter.ApplyFilter(Mode, Resolution);
        }

        private void FiltersClearClick(object sender, RoutedEventArgs e)
        {
            _filter.ClearFilters();
        }

    }
}
