/*
 * Code-behind that marks the SettingsWpfWrapper held in DataContext as edited whenever a text box
 * changes or a check box is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;

namespace NetControlLibrary.Views.Connections
{
    /// <summary>
    /// Interaction logic for ConnectionSetupTcp.xaml
    /// </summary>
    public partial class ConnectionSetupTcp : UserControl
    {
        public ConnectionSetupTcp()
        {
            InitializeComponent();
        }


        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            SetEdited(true);
        }

        private void CheckBoxClick(object sender, RoutedEventArgs e)
        {
            SetEdited(true);
        }

        private void SetEdited(bool edit)
        {
            // A DataContext that is null or of another type is ignored. Edited is only ever set to
            // true here and never cleared.
            var cwrap = DataContext as SettingsWpfWrapper;
            if (cwrap != null)
            {
                cwrap.Edited = edit;
            }
        }

    }
}
