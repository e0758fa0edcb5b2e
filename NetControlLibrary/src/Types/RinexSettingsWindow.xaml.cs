using System.Windows;
using NetClient.ServiceTypesWpfWrapper;

namespace NetControlLibrary.Types
{
    /// <summary>
    /// Edits a task template's RINEX conversion on a copy; OK hands the edits to the template,
    /// which the hub gets when the template is saved, and Cancel leaves the template as it was.
    /// </summary>
    public partial class RinexSettingsWindow : Window
    {
        private readonly RinexSettingsWrapper4Wpf _settings;
        private readonly RinexSettingsWrapper4Wpf _edited;

        public RinexSettingsWindow(RinexSettingsWrapper4Wpf settings)
        {
            _settings = settings;
            _edited = new RinexSettingsWrapper4Wpf(settings);
            InitializeComponent();
            DataContext = _edited;
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            _settings.Version = _edited.Version;
            _settings.IsHatanaka = _edited.IsHatanaka;
            _settings.IsHatanakaCompress = _edited.IsHatanakaCompress;
            _settings.ZCompr = _edited.ZCompr;
            _settings.EditSetting();
            DialogResult = true;
        }
    }
}
