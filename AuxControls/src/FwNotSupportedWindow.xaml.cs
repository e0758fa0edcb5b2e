/*
 * Dialog window that closes when OK is clicked or when its hyperlink is followed; following the
 * link first opens the link's absolute URI in a new process.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace AuxControls
{
    /// <summary>
    /// Interaction logic for FwNotSupportedWindow.xaml
    /// </summary>
    public partial class FwNotSupportedWindow
    {
        public FwNotSupportedWindow()
        {
            InitializeComponent();
        }

        private void HyperlinkRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marks the navigation request as handled before the window closes.
            e.Handled = true;
            Close();
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
