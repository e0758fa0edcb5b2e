/*
 * Code-behind for the CAN connection settings view. Any combo, checkbox or Ids change marks the
 * SettingsWpfWrapper DataContext as edited. The Ids control is kept in sync with index 5 of the
 * CAN property list on a ConnectionWpfWrapper DataContext: it is loaded when the DataContext
 * changes and written back on each OnChange.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using NetClient.ServiceTypesWpfWrapper;
using BraleTra.ServiceTypes;

namespace NetControlLibrary.Views.Connections
{
    /// <summary>
    /// Interaction logic for ConnectionSetupCAN.xaml
    /// </summary>
    public partial class ConnectionSetupCan
    {
        public ConnectionSetupCan()
        {
            InitializeComponent();
        }

        private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetEdited(true);
        }

        private void CheckBoxClick(object sender, RoutedEventArgs e)
        {
            SetEdited(true);
        }

        private void IdsOnChange(object sender, EventArgs e)
        {
            var wrapper = DataContext as ConnectionWpfWrapper;
            if (wrapper != null)
            {
                wrapper.Properties[ConnectionChannelType.CAN][5].Value = Ids.data;
            }
            SetEdited(true);
        }

        private void SetEdited(bool edit)
        {
            var wrapper = DataContext as SettingsWpfWrapper;
            if (wrapper != null)
            {
                wrapper.Edited = edit;
            }
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            // Subscribing on Loaded and removing on Unloaded keeps the handler attached only while
            // the view is shown.
            Ids.OnChange += IdsOnChange;
        }

        private void UserControlUnLoaded(object sender, RoutedEventArgs e)
        {
            Ids.OnChange -= IdsOnChange;
        }

        private void ConnectionSetupCanOnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var wrapper = DataContext as ConnectionWpfWrapper;
            if (wrapper != null)
            {
                Ids.data = wrapper.Properties[ConnectionChannelType.CAN][5].Value;
            }
        }
    }
}
