/*
 * Code-behind that only builds this user control from its XAML markup.
 */
using System.Windows.Controls;

namespace NetHubControls.Ntrip
{
    public partial class NtripMountPointControl : UserControl
    {
        public NtripMountPointControl()
        {
            InitializeComponent();
        }
    }
}
