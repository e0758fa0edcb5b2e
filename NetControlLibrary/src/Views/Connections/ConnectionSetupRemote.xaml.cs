/*
 * Code-behind for the remote connection setup control. It flags the bound settings as edited when
 * the user changes a combo box selection.
 */
using System.Windows.Controls;
using NetClient.ServiceTypesWpfWrapper;

namespace NetControlLibrary.Views.Connections
{
    /// <summary>
    /// Interaction logic for ConnectionSetupRemote.xaml
    /// </summary>
    public partial class ConnectionSetupRemote : UserControl
    {
        public ConnectionSetupRemote()
        {
            InitializeComponent();
        }

        private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetEdited(true);
        }

        private void SetEdited(bool edit)
        {
            // If the DataContext is not a SettingsWpfWrapper, the change is ignored.
            var settingsVm = DataContext as SettingsWpfWrapper;
            if (settingsVm != null)
                settingsVm.Edited = edit;
        }
    }
}
