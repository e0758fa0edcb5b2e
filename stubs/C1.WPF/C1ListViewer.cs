// Stand-in for the vendor library C1.WPF: the zoomable list whose items C1ListViewerPanel (C1.WPF)
// lays out. An ItemsControl with C1ListViewerItem containers and C1ListViewerPanel as its items
// panel; the panel reads its sizes, gaps, zoom limits and scroll state from here.
using System.Windows;
using System.Windows.Controls;

namespace C1.WPF
{
    public class C1ListViewer : ItemsControl
    {
        public C1ListViewer()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(C1ListViewerPanel)));
            ItemWidth = double.NaN;
            ItemHeight = double.NaN;
            ViewportGap = 0.5;
            ViewportPreviewGap = 1;
            Orientation = Orientation.Vertical;
            ActualMinZoom = 0.1;
            ActualMaxZoom = 10;
        }

        public double ItemWidth { get; set; }

        public double ItemHeight { get; set; }

        public double ViewportGap { get; set; }

        public double ViewportPreviewGap { get; set; }

        public Orientation Orientation { get; set; }

        internal double ActualMinZoom { get; set; }

        internal double ActualMaxZoom { get; set; }

        public bool IsZooming { get; set; }

        public bool IsScrolling { get; set; }

        public bool RefreshWhileScrolling { get; set; }

        public ScrollViewer ScrollViewer
        {
            get { return VisualSearch.Find<ScrollViewer>(this, s => s.TemplatedParent == this); }
        }

        public C1ListViewerPanel Panel
        {
            get { return VisualSearch.Find<C1ListViewerPanel>(this, p => ItemsControl.GetItemsOwner(p) == this); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new C1ListViewerItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is C1ListViewerItem;
        }
    }
}
