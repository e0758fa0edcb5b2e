// Stand-in for the vendor library C1.WPF: one node of C1TreeView; its children are laid out by
// its own C1TreeViewPanel, and expanding or collapsing it updates its parent panel's table.
using System.Windows;
using System.Windows.Controls;

namespace C1.WPF
{
    public class C1TreeViewItem : HeaderedItemsControl
    {
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            "IsExpanded", typeof(bool), typeof(C1TreeViewItem), new PropertyMetadata(false, OnIsExpandedChanged));

        public C1TreeViewItem()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(C1TreeViewPanel)));
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        public C1TreeView TreeView
        {
            get
            {
                var parent = ParentPresenter;
                return parent as C1TreeView ?? (parent is C1TreeViewItem ? ((C1TreeViewItem)parent).TreeView : null);
            }
        }

        public ItemsControl ParentPresenter
        {
            get { return ItemsControl.ItemsControlFromItemContainer(this); }
        }

        public C1TreeViewPanel Panel
        {
            get { return VisualSearch.Find<C1TreeViewPanel>(this, p => ItemsControl.GetItemsOwner(p) == this); }
        }

        public int Index
        {
            get { return ParentPresenter == null ? -1 : ParentPresenter.ItemContainerGenerator.IndexFromContainer(this); }
        }

        internal bool IsPrepared { get; set; }

        internal void UpdateViewport()
        {
            var panel = Panel;
            if (panel != null)
                panel.InvalidateMeasure();
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new C1TreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is C1TreeViewItem;
        }

        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (C1TreeViewItem)d;
            var parent = item.ParentPresenter;
            var panel = parent is C1TreeViewItem ? ((C1TreeViewItem)parent).Panel : parent is C1TreeView ? ((C1TreeView)parent).Panel : null;
            if (panel == null)
                return;
            panel.UpdateScrollTable(item);
            panel.InvalidateMeasure();
        }
    }
}
