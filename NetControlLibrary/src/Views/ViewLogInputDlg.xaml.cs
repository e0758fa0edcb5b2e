/*
 * Input dialog window; clicking OK sets a true result, which ends its modal display.
 */
using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// Interaction logic for ViewLogInputDlg.xaml
    /// </summary>
    public partial class ViewLogInputDlg : Window
    {
        public ViewLogInputDlg()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Assigning DialogResult closes a window opened by ShowDialog, which then returns this
            // value.
            DialogResult = true;
        }
    }
}
