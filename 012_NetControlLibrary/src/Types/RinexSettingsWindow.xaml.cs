using System.Windows;
using NetClient.ServiceTypesWpfWrapper;

namespace NetControlLibrary.Types
{
    /// <summary>
    /// Edits a task template's RINEX conversion; OK hands the edits to the template, which the
    /// hub gets when the template is saved.
    /// </summary>
    public partial class RinexSettingsWindow : Window
    {
        private readonly RinexSettingsWrapper4Wpf _settings;

        public RinexSettingsWindow(RinexSettingsWrapper4Wpf settings)
        {
            _settings = settings;
            InitializeComponent();
            DataContext = settings;
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            _settings.EditSetting();
            DialogResult = true;
        }
    }
}
