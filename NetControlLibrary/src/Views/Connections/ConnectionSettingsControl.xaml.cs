/*
 * Code-behind for a connection settings editor. It lists the connection types from the controller,
 * and any edit to a text box, check box or type selection sets Edited on the SettingsWpfWrapper in
 * DataContext. InitAsStandAlone hides four receiver-related elements, and InitAsTerminal adds a
 * terminal baud rate on top of that.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;

namespace NetControlLibrary.Views.Connections
{
    /// <summary>
    /// Interaction logic for ConnectionSettingsControl.xaml
    /// </summary>
    public partial class ConnectionSettingsControl : UserControl, INotifyPropertyChanged 
    {
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        private ClientDataReceiver _receiver = null;
        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the same receiver is set again.
        /// </summary>
        public ClientDataReceiver Receiver
        {
            get { return _receiver; }
            set
            {
                _receiver = value;
                RaisePropertyChanged("Receiver");
            }
        }

        public ConnectionSettingsControl()
        {
            InitializeComponent();
            TypeBox.ItemsSource = Core.Controller.AvailableConnectionsTypes;
        }

        /// <summary>
        /// This and the two handlers below only flag the settings as edited and never clear the
        /// flag.
        /// </summary>
        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            SetEdited(true);
        }

        private void CheckBoxClick(object sender, RoutedEventArgs e)
        {
            SetEdited(true);
        }

        private void TypeBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetEdited(true);
        }

        /// <summary>
        /// Does nothing when DataContext is not a SettingsWpfWrapper, for example before one is
        /// assigned.
        /// </summary>
        private void SetEdited(bool edit)
        {
            var settings = DataContext as SettingsWpfWrapper;
            if (settings != null)
            {
                settings.Edited = edit;
            }
        }

        public void InitAsStandAlone()
        {
            receiverName.Visibility = Visibility.Collapsed;
            connectionEnabled.Visibility = Visibility.Collapsed;
            receiver.Visibility = Visibility.Collapsed;
            gridBlock.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The standalone layout is applied first, then the editor is switched to the terminal baud
        /// rate.
        /// </summary>
        public void InitAsTerminal()
        {
            InitAsStandAlone();
            editProperties.SetTerminalBaudRate();
        }
    }
}
