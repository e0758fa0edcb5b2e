// Stand-in for the vendor library C1.WPF: the container of one C1ListViewer item, shown in full
// or as a preview as C1ListViewerPanel (C1.WPF) decides.
using System.Windows.Controls;

namespace C1.WPF
{
    public enum C1ListBoxItemState
    {
        Full,
        Preview
    }

    public class C1ListViewerItem : ContentControl
    {
        public C1ListBoxItemState State { get; set; }

        internal bool IsPrepared { get; set; }
    }
}
