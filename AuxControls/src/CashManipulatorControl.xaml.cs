/*
 * A WPF user control that turns button clicks into calls on the ICashController handed to its
 * constructor, with one handler per action. The host can call TuneCashManipulator to switch the
 * buttons on or off by a flag, and HideSaveToFile to remove the file-saving part.
 */
using System.Windows;
using System.Windows.Controls;

namespace AuxControls
{
    public partial class CashManipulatorControl : UserControl
    {
        readonly ICashController _control;

        public CashManipulatorControl()
        {
            InitializeComponent();
        }

        public CashManipulatorControl(ICashController control)
        {
            _control = control;
            InitializeComponent();
        }

        private void DeleteClick(object sender, RoutedEventArgs e)
        {
            _control.Delete();
        }

        private void DeleteAllClick(object sender, RoutedEventArgs e)
        {
            _control.DeleteAll();
        }

        private void SavePlotsClick(object sender, RoutedEventArgs e)
        {
            _control.SavePlots();
        }        

        private void SaveToClick(object sender, RoutedEventArgs e)
        {
            _control.SaveToFile();
        }

        private void SaveAllClick(object sender, RoutedEventArgs e)
        {
            _control.SaveAll();
        }

        /// <summary>
        /// Delete, delete-all and save-to-file follow the flag. Save-plots stays enabled and
        /// save-all is collapsed whatever the flag is.
        /// </summary>
        public void TuneCashManipulator(bool cash)
        {
            delete.IsEnabled = cash;
            deleteAll.IsEnabled = cash;
            saveToFile.IsEnabled = cash;
            savePlots.IsEnabled = true;
            
            saveAll.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Collapsed rather than hidden, so SaveFiles also gives up its layout space.
        /// </summary>
        public void HideSaveToFile()
        {
            SaveFiles.Visibility = Visibility.Collapsed;
        }
    }
}
