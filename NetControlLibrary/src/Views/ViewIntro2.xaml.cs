/*
 * Second intro page. Its buttons and initial text are delegated to the ViewIntro that created it,
 * and in NetHub mode it swaps the NetView image for the NetHub one and hides the NetView button.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// Interaction logic for ViewIntro2.xaml
    /// </summary>
    public partial class ViewIntro2 : UserControl, IClosable
    {
        public ViewIntro ViewIntro { get; private set; }

        public ViewIntro2(ViewIntro viewIntro)
        {
            ViewIntro = viewIntro;
            InitializeComponent();
            if (!ViewIntro.IsNetHub) 
                return;
            ImageNetView.Visibility = Visibility.Collapsed;
            ImageNetHub.Visibility = Visibility.Visible;
            netViewButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Part of IClosable; it returns true without doing anything else.
        /// </summary>
        public bool Close()
        {
            return true;
        }

        private void GetStartedClick(object sender, EventArgs e)
        {
        }

        private void HomePageClick(object sender, EventArgs e)
        {
            ViewIntro.HomePageGo();
        }

        private void GnssPageClick(object sender, EventArgs e)
        {
            ViewIntro.GnssPageGo();
        }

        private void UserControlInitialized(object sender, EventArgs e)
        {
            // Passes the XAML element named Info to ViewIntro, which fills in its text.
            ViewIntro.GetInfoText(Info); 
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            ViewIntro.LocaleChange();
        }

        private void HyperlinkRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the link with the shell's default handler, and marks the event handled so the
            // hosting control does not navigate to it itself.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
    }
}
