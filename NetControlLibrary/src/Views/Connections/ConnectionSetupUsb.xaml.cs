/*
 * Code-behind for a USB connection setup view. It keeps the Edited flag of a SettingsWpfWrapper
 * DataContext in step with combo box changes, and it opens hyperlinks in an outside process.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using NetClient.ServiceTypesWpfWrapper;

namespace NetControlLibrary.Views.Connections
{
    public partial class ConnectionSetupUsb : UserControl
    {
        public ConnectionSetupUsb()
        {
            InitializeComponent();
            SetEdited(false);
        }

        private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetEdited(true);
        }

        private void SetEdited(bool edit)
        {
            var settings = DataContext as SettingsWpfWrapper;
            if (settings != null)
                settings.Edited = edit;
        }

        private void HyperlinkRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Starts a process for the link's absolute URI; setting Handled stops the hyperlink
            // from navigating by itself.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
    }
}
