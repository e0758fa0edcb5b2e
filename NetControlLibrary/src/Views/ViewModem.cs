/*
 * Modem view whose Info panel is bound to nav.StatusModemInfo. A disconnect button asks for
 * confirmation and then calls ConnectDisconnect with the Uuid of its connection. A double-click
 * copies a text box's text to the clipboard.
 */
using System.Windows;
using System.Windows.Controls;
using NetClient;


namespace NetControlLibrary.Views
{
    /// <summary>
    /// Interaction logic for ViewModem.xaml
    /// </summary>
    public partial class ViewModem : UserControl
    {
        private readonly NavigateParams nav;

        public ViewModem(NavigateParams nav)
        {
            InitializeComponent();
            this.nav = nav;
            Info.DataContext = nav.StatusModemInfo;
        }


        private void DisconnectClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button != null)
            {
                // The button's content carries the ConnectionStatus of the connection; any other
                // content does nothing.
                var cs = button.Content as BraleTra.ServiceTypes.ConnectionStatus;
                if (cs != null)
                {
                    var res = MessageBox.Show("Disconnect this connection",
                                 "Connections", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                    // Cancel or closing the message box leaves the connection unchanged.
                    if (res == MessageBoxResult.OK)
                    {
                        nav.Client.WcfClient.ConnectDisconnect(cs.Uuid, true);
                    }
                }
            }
        }


        private void CopyOnDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var target = (TextBox) sender;
            if (target != null)
            {
                Clipboard.SetText(target.Text);
            }
        }
    }
}
