/*
 * Code-behind for the NTRIP server settings view, whose constructor only loads the markup layout.
 */
namespace NetHubControls.Ntrip
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Логика взаимодействия для NtripServerSettingsControl.xaml
    /// </summary>
    public partial class NtripServerSettingsControl
    {
        public NtripServerSettingsControl()
        {
            InitializeComponent();
        }
    }
}
