// Stand-in for the vendor library C1.WPF: the tree view whose items C1TreeViewPanel (C1.WPF) lays
// out. An ItemsControl with C1TreeViewItem containers and C1TreeViewPanel as its items panel.
using System.Windows;
using System.Windows.Controls;

namespace C1.WPF
{
    public class C1TreeView : ItemsControl
    {
        internal bool _isApplyTheme;

        public C1TreeView()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(C1TreeViewPanel)));
            IsVirtualizing = true;
        }

        public Size? ItemSize { get; set; }

        public bool IsVirtualizing { get; set; }

        public ScrollViewer ScrollViewer
        {
            get { return VisualSearch.Find<ScrollViewer>(this, s => s.TemplatedParent == this); }
        }

        public C1TreeViewPanel Panel
        {
            get { return VisualSearch.Find<C1TreeViewPanel>(this, p => ItemsControl.GetItemsOwner(p) == this); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new C1TreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is C1TreeViewItem;
        }
    }
}
