/*
 * Dialog that tells the user a file already exists and records the chosen action in
 * FileAppendResult, which can be read once the window has closed.
 */
using System.Globalization;
using System.Windows;
using LocalResources.Properties;

namespace AuxControls
{
    /// <summary>
    /// Interaction logic for NetMessageBox.xaml
    /// </summary>
    public partial class NetMessageBox
    {
        public FileAction FileAppendResult { get; set; }

        public NetMessageBox(string message)
        {
            // Stays None if the window is closed without pressing either button.
            FileAppendResult = FileAction.None;
            InitializeComponent();
            // The message is inserted into the localized FileExistsString format.
            messsageTextBox.Text = string.Format(CultureInfo.CurrentCulture, LocalResources.Properties.Resources.FileExistsString, message);
        }

        private void AppendButtonClick(object sender, RoutedEventArgs e)
        {
            FileAppendResult = FileAction.Append;
            Close();
        }

        private void OverwriteButtonClick(object sender, RoutedEventArgs e)
        {
            FileAppendResult = FileAction.Owerwrite;
            Close();
        }
    }
}
