// Stand-in for the WPF Toolkit (2008): its DataGrid, under the toolkit's XAML namespace URI, is
// WPF's own DataGrid, which grew out of it.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    public class DataGrid : System.Windows.Controls.DataGrid
    {
    }

    public class DataGridTextColumn : System.Windows.Controls.DataGridTextColumn
    {
    }
}
