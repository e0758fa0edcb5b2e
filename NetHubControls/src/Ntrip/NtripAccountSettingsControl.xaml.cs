/*
 * Code-behind for the NTRIP account settings view; the constructor only loads the layout defined
 * in markup.
 */
namespace NetHubControls.Ntrip
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Логика взаимодействия для NtripAccountSettingsControl.xaml
    /// </summary>
    public partial class NtripAccountSettingsControl
    {
        public NtripAccountSettingsControl()
        {
            InitializeComponent();
        }
    }
}
