/*
 * Serial connection settings editor that fills the baud rate choices and marks the bound settings
 * as edited when the user changes a combo box or check box.
 */
using System.Windows.Controls;
using NetClient.ServiceTypesWpfWrapper;

namespace NetControlLibrary.Views.Connections
{
	public partial class ConnectionSetupSerial : UserControl
	{
		public ConnectionSetupSerial()
		{
			InitializeComponent();
			BaudRateComboBox.ItemsSource = ConnectionWpfWrapper.BaudRate;
			// Setting the items source may fire a selection change, so Edited is cleared
			// afterwards.
			SetEdited(false);
		}

		
		public void InitAsUHF()
		{
		}

		private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SetEdited(true);
		}

		private void CheckBoxClick(object sender, System.Windows.RoutedEventArgs e)
		{
			SetEdited(true);
		}

		private void SetEdited(bool edit)
		{
			// Nothing is marked if DataContext is not a SettingsWpfWrapper.
			var data = DataContext as SettingsWpfWrapper;
			if (data != null)
				data.Edited = edit;
		}

		public void SetTerminalBaudRate()
		{
			BaudRateComboBox.ItemsSource = ConnectionWpfWrapper.TerminalBaudRate;
		}
	}
}
