/*
 * Code-behind for a connection settings control. It passes the baud-rate call straight through to
 * the XAML element named ser.
 */
using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Views.Connections
{
    /// <summary>
    /// Interaction logic for ConnectionPropertyControl.xaml
    /// </summary>
    public partial class ConnectionPropertyControl : UserControl
    {
        public ConnectionPropertyControl()
        {
            InitializeComponent();
        }

        public void SetTerminalBaudRate()
        {
            ser.SetTerminalBaudRate();           
        }

    }
}
