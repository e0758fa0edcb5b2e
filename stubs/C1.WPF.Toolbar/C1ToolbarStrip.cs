// Stand-in for the vendor library C1.WPF.Toolbar: a strip of toolbar buttons and drop-downs,
// WPF's ToolBar.
using System.Windows.Controls;

namespace C1.WPF.Toolbar
{
    public class C1ToolbarStrip : ToolBar
    {
    }
}
