namespace C1.WPF
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Collections.Specialized;
   
    /// <summary>
    /// Provides a customized virtual panel for measuring and arranging <see cref="C1TreeViewItem"/> instances.
    /// </summary>
    public class C1TreeViewPanel : VirtualizingPanel
    {
        /// <summary>
        /// Fraction of the viewport height added above and below it when choosing which rows to
        /// realize. With a viewport at Y=400 and height 200, rows between 300 and 700 are realized.
        /// </summary>
        private const double ViewportGap = 0.5;
        /// <summary>
        /// Cached by GeneratorForPanel on first use.
        /// </summary>
        private ItemContainerGenerator _generator; 
        private ItemsControl _control;
        private C1TreeViewViewport _viewport;
        /// <summary>
        /// Holds one length per item of this panel, with running sums. It gives each row's offset
        /// for arrange, the index at a given Y, and the total extent height.
        /// </summary>
        private AggregatingTable<double, DoubleSumAggregator> _table;
        /// <summary>
        /// Built by InitialDefaultValue with every entry at the default row height.
        /// MeasureOverride only checks that it exists and is non-empty.
        /// </summary>
        private double[] _originalTable;
        /// <summary>
        /// First row's natural size, cached for EstimatedItemSize and cleared by Refresh.
        /// </summary>
        private Size? _firstItemDesiredSize = null;
       
        /// <summary>
        /// Initializes a new instance of the <see cref="C1TreeViewPanel"/> class.
        /// </summary>
        public C1TreeViewPanel()
        {
            _viewport = new C1TreeViewViewport(this);
        }

        /// <summary>
        /// Gets the correct owner of the panel. For the root panel, the <see cref="TreeView"/> instance will be returned; 
        /// otherwise, the corresponding <see cref="C1TreeViewItem"/> instance will be returned.
        /// </summary>
        public ItemsControl Owner
        {
            get
            {
                if (_control == null)
                {
                    // Resolved once and cached. GetItemsOwner returns the ItemsControl that uses
                    // this panel as its items host, so this is null until the panel is hosted.
                    _control = ItemsControl.GetItemsOwner(this);
                }
                return _control;
            }
        }

        /// <summary>
        /// Gets the TreeView instance if the panel is the root panel.
        /// </summary>
        public C1TreeView TreeView
        {
            // Reads _control directly instead of going through Owner, so it stays null until Owner
            // has been read once.
            get
            {
                if (_control == null)
                    return null;
                if (_control is C1TreeViewItem)
                    return (_control as C1TreeViewItem).TreeView;

                return _control as C1TreeView;
            }
        }

        /// <summary>
        /// Gets the <see cref="Padding"/> Object. 
        /// </summary>
        public Thickness Padding
        {
            get
            {
                return Owner.Padding;
            }
        }

        internal double NonScrollingLength
        {
            get;
            set;
        }

        internal double[] OrignialTable
        {
            get
            {
                return _originalTable;
            }
        }

        /// <summary>
        /// Runs only while _originalTable is null or empty. The array length is the item count at
        /// the time of the first call that builds a non-empty table.
        /// </summary>
        private void InitialDefaultValue()
        {
            if (_originalTable == null || _originalTable.Length == 0)
            {
                Size? defaultSize = DefaultItemSize;
                if (defaultSize.HasValue)
                {
                    double defaultLength = DefaultItemSize.Value.Height;

                    _originalTable = new double[Owner.Items.Count];
                    for (int i = 0; i < _originalTable.Length; i++)
                    {
                        _originalTable[i] = defaultLength;
                    }

                }
            }
        }
        /// <summary>
        /// Built lazily with every row at the default height, then corrected row by row as rows are
        /// measured. Stays null while there are no items. Add, Remove and Refresh set _table to
        /// null, which rebuilds it here. Whenever there are items, DefaultItemSize is expected to
        /// have a value.
        /// </summary>
        internal AggregatingTable<double, DoubleSumAggregator> ScrollingTable
        {
            get
            {
                if (_table == null && Owner.Items.Count > 0)
                {
                    double[] lengthTable = new double[Owner.Items.Count];
                    for (int i = 0; i < lengthTable.Length; i++)
                    {
                        lengthTable[i] = DefaultItemSize.Value.Height;
                    }
                    _table = new AggregatingTable<double, DoubleSumAggregator>(lengthTable);
                }
                return _table;
            }
        }


        /// <summary>
        /// A tree-wide TreeView.ItemSize takes priority. Otherwise item 0 is realized and measured
        /// at infinite size, and its size is written into TreeView.ItemSize, so every panel in the
        /// tree then shares it. Returns null when there are no items or the first container is not
        /// a C1TreeViewItem.
        /// </summary>
        internal Size? DefaultItemSize
        {
            get
            {
                if (TreeView.ItemSize != null)
                    return TreeView.ItemSize.Value;
                else
                {
                    if (Owner.Items.Count > 0)
                    {
                        // ItemsControl first item element and if Itemsize has no value, update with first item
                        bool newlyRealized; 
                        var children = Children;
                        IItemContainerGenerator icg = ItemContainerGenerator;
                        GeneratorPosition startPosition = icg.GeneratorPositionFromIndex(0);
                        // Passing true lets the generator return the container for item 0 even
                        // when it is already realized.
                        using (icg.StartAt(startPosition, GeneratorDirection.Forward, true))
                        {
                            C1TreeViewItem treeViewItem = icg.GenerateNext(out newlyRealized) as C1TreeViewItem;
                            if (treeViewItem != null)
                            {
                                // Item 0 may already be a child from an earlier measure, and
                                // adding it twice would fail.
                                if (!Children.Contains(treeViewItem))
                                    AddInternalChild(treeViewItem);
                                icg.PrepareItemContainer(treeViewItem);
                                AfterItemPrepared(treeViewItem);
                                treeViewItem.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                                Size desiredSize = treeViewItem.DesiredSize;
                                if (TreeView.ItemSize == null)
                                {
                                    TreeView.ItemSize = desiredSize;
                                }

                                return TreeView.ItemSize;
                            }
                        }
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Same realization of item 0 as DefaultItemSize, but the result is cached only in this
        /// panel and never written to the tree. Returns a 0x0 size when there are no items.
        /// </summary>
        internal Size EstimatedItemSize
        {
            get
            {
                if (_firstItemDesiredSize != null)
                {
                    return (Size)_firstItemDesiredSize;
                }
                else
                {
                    if (Owner.Items.Count > 0)
                    {
                        // ItemsControl first item element and if Itemsize has no value, update with first item
                        bool newlyRealized;
                        var children = Children;
                        IItemContainerGenerator icg = ItemContainerGenerator;
                        GeneratorPosition startPosition = icg.GeneratorPositionFromIndex(0);
                        using (icg.StartAt(startPosition, GeneratorDirection.Forward, true))
                        {
                            C1TreeViewItem treeViewItem = icg.GenerateNext(out newlyRealized) as C1TreeViewItem;
                            if (treeViewItem != null)
                            {
                                if (!Children.Contains(treeViewItem))
                                    AddInternalChild(treeViewItem);
                                icg.PrepareItemContainer(treeViewItem);
                                AfterItemPrepared(treeViewItem);
                                treeViewItem.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                                _firstItemDesiredSize = treeViewItem.DesiredSize;
                                return (Size)_firstItemDesiredSize;
                            }
                        }
                    }
                    return default(Size);                    
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="ScrollViewer"/> instance from <see cref="TreeView"/>.
        /// </summary>
        protected ScrollViewer ScrollViewer
        {
            get
            {
                if (TreeView != null)
                    return TreeView.ScrollViewer;
                return null;
            }
        }

        /// <summary>
        /// Gets the size used to measure item containers.
        /// By default, this is the entire viewport.
        /// </summary>
        protected virtual Size MeasureSize
        {
            get
            {
                // Infinite in both directions, so AfterItemMeasure records each row's desired
                // size, which includes its expanded children.
                return new Size(Double.PositiveInfinity, Double.PositiveInfinity);
            }
        }

        internal ItemContainerGenerator GeneratorForPanel
        {
            get
            {
                if (_generator == null)
                {
                    // Reading Children first makes the base VirtualizingPanel connect its item
                    // generator before the generator is requested.
                    var children = Children;
                    _generator = ItemContainerGenerator.GetItemContainerGeneratorForPanel(this);
                }

                return _generator;
            }
        }

        /// <summary>
        /// Returns the panel that holds the item, which is its parent's panel, not the item's own
        /// child panel. Returns null for a null item or one without a ParentPresenter.
        /// </summary>
        private C1TreeViewPanel GetPanelByItem(C1TreeViewItem item)
        {
            if (item == null)
                return null;
            C1TreeViewPanel panel = null;
            ItemsControl parentPresenter = item.ParentPresenter;
            if (parentPresenter != null)
            {
                if ((parentPresenter as C1TreeViewItem) != null)
                    panel = (parentPresenter as C1TreeViewItem).Panel;
                else
                    panel = (parentPresenter as C1TreeView).Panel;

                return panel;
            }
            return null;
        }

        private ItemsControl GetParentPresenter(ItemsControl item)
        {
            if ((item is C1TreeView) || item == null)
                return null;
            return (item as C1TreeViewItem).ParentPresenter;
        }

        /// <summary>
        /// Keeps row lengths in sync when an item is collapsed or expanded. On collapse, the item's
        /// row shrinks back to the default height, and each ancestor's row loses the same amount.
        /// On expand, the container is detached so the next measure regenerates it and records its
        /// expanded height.
        /// </summary>
        internal void UpdateScrollTable(C1TreeViewItem item)
        {
            if (item == null)
            {
                return;
            }
            int index = item.Index;
            if (!item.IsExpanded)
            {
                // Collapse
                C1TreeViewPanel panel = GetPanelByItem(item);
                // Height of the children that have just been hidden. With a default height of 20
                // and a row length of 100, delta is 80, and an ancestor row of 300 becomes 220.
                double delta = panel.ScrollingTable.GetLength(index) - panel.DefaultItemSize.Value.Height;
                panel.ScrollingTable.Update(index, panel.DefaultItemSize.Value.Height);

                ItemsControl parent = GetParentPresenter(item);
                // The climb ends when the parent is the C1TreeView. By then the top-level
                // ancestor's row in the root panel has been updated.
                while (parent != null && (parent is C1TreeViewItem))
                {
                    panel = GetPanelByItem(parent as C1TreeViewItem);
                    index = (parent as C1TreeViewItem).Index;
                    panel.ScrollingTable.Update(index, panel.ScrollingTable.GetLength(index) - delta);
                    parent = GetParentPresenter(parent as C1TreeViewItem);
                }
            }
            else
            {
                // Expand
                ItemsControl parent = item;
                // Walks up through ParentPresenter until it reaches the C1TreeView.
                while (parent != null && (parent is C1TreeViewItem))
                {
                    // Find the relative panel;
                    if (parent is C1TreeViewItem)
                    {
                        C1TreeViewPanel panel = GetPanelByItem(item);
                        RemoveItemFromPanel(parent as C1TreeViewItem, panel);
                        parent = (parent as C1TreeViewItem).ParentPresenter;
                    }
                }
            }
        }

        private void RemoveItemFromPanel(C1TreeViewItem item, C1TreeViewPanel panel)
        {
            if (item == null || panel == null)
                return;

            // Collapse
            if (panel.Children.Contains(item))
            {
                // Clearing IsPrepared makes MeasureOverride add and prepare this container again
                // the next time it is generated.
                BeforeItemRecycled(item);                
                int itemIndexInPanel = panel.Children.IndexOf(item);
                panel.RemoveInternalChildRange(itemIndexInPanel, 1);
            }
        }

        /// <summary>
        /// Called when the <see cref="ItemContainerGenerator"/>'s items have been
        /// successfully changed.
        /// </summary>
        /// <param name="sender">
        /// The object that sent the notification.
        /// </param>
        /// <param name="args">
        /// Arguments specific to the collection change.
        /// </param>
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            // Add and Remove invalidate the row table, because its length must match the item
            // count. Measured heights are lost, and rows start again at the default height. Remove
            // also detaches every child so all rows are regenerated. Replace, Move and Reset leave
            // the table unchanged.
            base.OnItemsChanged(sender, args);

            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    _table = null;
                    break;
                case NotifyCollectionChangedAction.Remove:
                    _table = null;
                    this.RemoveFromPanel();
                    break;
                case NotifyCollectionChangedAction.Replace:

                    int count = args.ItemUICount;
                    break;
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    break;
            }
        }

        /// <summary>
        /// Called after an item has been prepared for display.
        /// </summary>
        /// <param name="treeViewItem">The <see cref="C1TreeViewItem"/> that has been prepared.</param>
        protected virtual void AfterItemPrepared(C1TreeViewItem treeViewItem)
        {
            treeViewItem.IsPrepared = true;
        }

        /// <summary>
        /// Called before the measure step has added any new containers.
        /// </summary>
        /// <param name="treeViewItem">The container that will be recycled or discarded; this 
        /// may not necessarily be the same container currently being used to represent 
        /// <paramref name="treeViewItem"/>.</param>
        protected virtual void BeforeItemRecycled(C1TreeViewItem treeViewItem)
        {
            treeViewItem.IsPrepared = false;
        }

        /// <summary>
        /// Flags are cleared before removal so every container is re-added and prepared on the next
        /// measure. Every child is expected to be a C1TreeViewItem.
        /// </summary>
        internal void RemoveFromPanel()
        {
            for (int i = 0; i < this.Children.Count; i++)
            {
                (this.Children[i] as C1TreeViewItem).IsPrepared = false;
            }
            this.RemoveInternalChildRange(0, this.Children.Count);
        }

        /// <summary>
        /// Adds up the distance from the top of the root panel's content to the top of this nested
        /// panel. For each level it counts the parent row's header at the default height plus every
        /// preceding sibling row. Example: for index 2 with rows 20 and 60 before it and a default
        /// of 20, the result is 20+20+60 = 100. The recursion stops at the panel owned by the
        /// C1TreeView.
        /// </summary>
        private void GetHeightRelativeToScrollView(C1TreeViewPanel panel, ref double calculatedHeight)
        {
            C1TreeViewItem treeViewItem = panel.Owner as C1TreeViewItem;
            if (treeViewItem != null && panel != null)
            {
                C1TreeViewPanel parentPanel = null;
                if (treeViewItem.ParentPresenter != null)
                {
                    if (treeViewItem.ParentPresenter is C1TreeView)
                    {
                        parentPanel = (treeViewItem.ParentPresenter as C1TreeView).Panel;
                    }
                    else if (treeViewItem.ParentPresenter is C1TreeViewItem)
                    {
                        parentPanel = (treeViewItem.ParentPresenter as C1TreeViewItem).Panel;
                    }

                    int index = treeViewItem.Index;
                    calculatedHeight += parentPanel.DefaultItemSize.Value.Height; //header
                    if (index > 0)
                    {
                        for (int i = 0; i < index; i++)
                        {
                            calculatedHeight += parentPanel.ScrollingTable.GetLength(i);
                        }
                    }
                    GetHeightRelativeToScrollView(parentPanel, ref calculatedHeight);
                }
            }

        }

        /// <summary>
        /// Called to measure each of the <see cref="C1TreeViewItem"/> instances in the viewport.
        /// </summary>
        /// <param name="availableSize">Size of the viewport.</param>
        /// <returns>The desired (extent) size based on the <see cref="C1TreeViewItem"/> instances.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {

            // Without an owner inside a C1TreeView nothing can be sized, so the panel takes no
            // space.
            if (Owner == null || TreeView == null)
            {
                return default(Size);
            }

            var panel = (Owner is C1TreeView) ? (Owner as C1TreeView).Panel : (Owner as C1TreeViewItem).Panel;

            // Reset on every pass. It only gets real bounds when virtualizing inside a
            // ScrollViewer.
            _viewport.Dimensions = Rect.Empty;

            // A collapsed item's child panel takes no space and realizes no rows.
            if (Owner is C1TreeViewItem && !(Owner as C1TreeViewItem).IsExpanded)
            {
                return default(Size);
            }

            if (TreeView.IsVirtualizing && ScrollViewer != null)
            {
                double viewPortWidth = 0;
                double viewPortHeight = 0;
                double xOffset = 0;
                double yOffset = 0;

                viewPortHeight = ScrollViewer.ActualHeight;
                viewPortWidth = ScrollViewer.ActualWidth;
               
                // Handle the case of C1TreeViewItem within the viewport.
                // Update the Scroll offset by adding the parents's item height.
                if (viewPortHeight == 0 || viewPortWidth == 0)
                {
                    return default(Size);
                }

                InitialDefaultValue();

                // No items, or no default row height, means there is nothing to size.
                if (OrignialTable == null || OrignialTable.Length == 0)
                {
                    return default(Size);
                }

                // The root panel shares the ScrollViewer's coordinates. A nested panel shifts the
                // offset by its own top, so its viewport is in its own coordinates. With
                // VerticalOffset 500 and the panel starting at 100, yOffset is 400.
                if (Owner is C1TreeView)
                {
                    xOffset = ScrollViewer.HorizontalOffset;
                    yOffset = ScrollViewer.VerticalOffset;
                }
                else
                {
                    xOffset = ScrollViewer.HorizontalOffset;
                    double calculatedHeight = 0.0;
                    GetHeightRelativeToScrollView(this, ref calculatedHeight);
                    yOffset = ScrollViewer.VerticalOffset - calculatedHeight;
                }
                _viewport.Dimensions = new Rect(xOffset, yOffset, viewPortWidth, viewPortHeight);
            }

            int firstIndex;
            int lastIndex;
            // The widened rect keeps rows just outside view realized, which reduces regeneration
            // while scrolling.
            this.CalculateItemsInViewport(this.AugmentViewport(_viewport.Dimensions, ViewportGap), out firstIndex, out lastIndex);
            _viewport.FirstVisibleIndex = firstIndex;
            _viewport.LastVisibleIndex = lastIndex;
            // Discard any containers outside of the new viewport.
            this.RecycleContainers();

            var children = this.Children;

            GeneratorPosition startPosition = this.ItemContainerGenerator.GeneratorPositionFromIndex(firstIndex);

            // Passing true makes the generator return already realized containers in the range
            // instead of skipping them.
            using (this.ItemContainerGenerator.StartAt(startPosition, GeneratorDirection.Forward, true))
            {
                // Clamped to the last item because the viewport can reach past the content.
                for (int itemIndex = firstIndex; itemIndex <= Math.Min(Owner.Items.Count - 1, lastIndex); itemIndex++)
                {
                    bool newlyRealized;
                    UIElement child = this.ItemContainerGenerator.GenerateNext(out newlyRealized) as UIElement;

                    if (child != null)
                    {
                        C1TreeViewItem treeViewItem = child as C1TreeViewItem;
                        // IsPrepared is false for a new container and for one detached by
                        // recycling, an expand or RemoveFromPanel. Only those are added and
                        // prepared, so a container is never added twice.
                        if (!treeViewItem.IsPrepared)
                        {
                            this.AddInternalChild(child);
                            this.ItemContainerGenerator.PrepareItemContainer(child);
                            AfterItemPrepared(treeViewItem);
                        }

                        // Measured at infinite size so the row reports its full height, including
                        // expanded children.
                        child.Measure(MeasureSize);
                        treeViewItem.UpdateViewport();
                        // Expanded rows always write their height, because their children can
                        // change it.
                        AfterItemMeasure(itemIndex, child.DesiredSize, treeViewItem.IsExpanded);

                        if (TreeView.IsVirtualizing)
                        {
                            // Compares one row's length with the viewport bottom. When it is
                            // larger, the realized range ends at this row. Example: a row of 900
                            // against a bottom of 700 stops the loop there.
                            if (ScrollingTable.GetLength(itemIndex) > _viewport.Dimensions.Y + _viewport.Dimensions.Height)
                            {
                                _viewport.LastVisibleIndex = itemIndex;
                                break;
                            }
                        }
                    }
                }
            }

            // Recycling again drops containers beyond a LastVisibleIndex that the loop may have
            // lowered. The orphan pass drops containers that the generator no longer maps.
            this.RecycleContainers();
            this.RemoveOrphanChildren();

            if (Owner.Items.Count > 0)
            {
                return this.CalculateExtentSize();
            }
            return default(Size);
        }

        /// <summary>
        /// Called to arrange the contents of the <see cref="C1TreeViewPanel"/>.
        /// </summary>
        /// <param name="finalSize">Size of the viewport.</param>
        /// <returns>Size of the arranged content.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Rows are stacked from Padding.Top at their cumulative offsets in the table. The
            // horizontal position is always 0.
            double top = Padding.Top;
            double nonScrollingLength = this.NonScrollingLength;

            var maxItemWidth = finalSize.Width - Padding.Left - Padding.Right;
            double left = Padding.Left;

            Math.Max(0, (maxItemWidth - nonScrollingLength) / 2);

            foreach (UIElement child in this.Children)
            {
                // Determine the corresponding index of this item in the Items collection.
                int index = this.GeneratorForPanel.IndexFromContainer(child);
                // Containers the generator no longer maps get no slot.
                if (index < 0) continue;

                // Position each container directly relative to its index in the table.
                double position = this.ScrollingTable.FindByIndex(index).Offset;

                // Rows fill the available width minus horizontal padding, or use their own width
                // when the width is unbounded.
                double width = double.IsInfinity(maxItemWidth)
                    ? child.DesiredSize.Width
                     : maxItemWidth;

                double height = this.ScrollingTable.GetLength(index);
                child.Arrange(new Rect(0, top + position, width, height));
            }

            return finalSize;
        }

        /// <summary>
        /// Returns the calculated size of the entire scroll area, required for 
        /// determining the scroll area in response to any horizontal or vertical
        /// mousewheel movement.
        /// </summary>
        /// <returns>Size of the entire scroll area</returns>
        protected virtual Size CalculateExtentSize()
        {
            // Width is the widest row measured so far, and height is the sum of all row lengths.
            // Example: rows 20, 20 and 100 with top and bottom padding of 2 give a height of 144.
            Size scrollSize = new Size(NonScrollingLength, ScrollingTable.TotalLength());
            return new Size(
                scrollSize.Width + Padding.Left + Padding.Right,
                scrollSize.Height + Padding.Top + Padding.Bottom);
        }

        /// <summary>
        /// Called immediately after an <see cref="C1TreeViewItem"/> has been measured.
        /// </summary>
        /// <param name="index">The index of the item in the <see cref="ItemContainerGenerator"/>.</param>
        /// <param name="desiredSize">The size of the measured item.</param>
        /// <param name="isUpdate">True to always write the item length into the scrolling table; otherwise it is written only when it has changed.</param>
        protected virtual void AfterItemMeasure(int index, Size desiredSize, bool isUpdate)
        {
            // With the default infinite MeasureSize, the desired size is used. A finite
            // MeasureSize in a subclass forces that fixed length.
            double childWidth = double.IsInfinity(MeasureSize.Width) ? desiredSize.Width : MeasureSize.Width;
            double childHeight = double.IsInfinity(MeasureSize.Height) ? desiredSize.Height : MeasureSize.Height;
            // Save the length of the returned element into the scrolling table, by comparing
            // the desired size to the measure size.
            if (isUpdate || this.ScrollingTable.GetLength(index) != childHeight)
            {
                this.ScrollingTable.Update(index, childHeight);
            }

            // Update the scroll size.
            double scrollWidth = Math.Max(this.NonScrollingLength, childWidth);

            if (scrollWidth != this.NonScrollingLength)
            {
                this.NonScrollingLength = scrollWidth;
            }
        }

        /// <summary>
        /// Implements any custom cleanup logic for the panel when the
        /// <see cref="ItemContainerGenerator"/> is cleared.
        /// </summary>
        protected override void OnClearChildren()
        {
            // Reset all values and clear the scroll table.
            this.Refresh();
        }

        /// <summary>
        /// Removes item containers that are outside the viewing area.
        /// </summary>
        private void RecycleContainers()
        {
            // Iterates backwards so removing a child does not shift the children not yet visited.
            // The index range is inclusive at both ends.
            for (int i = this.Children.Count - 1; i >= 0; i--)
            {
                UIElement child = this.Children[i];

                // Map the child control to its position in the Items collection.
                int index = this.GeneratorForPanel.IndexFromContainer(child);

                // Remove controls that no longer map to an item or that lie
                // outside the visible index range.
                if (index == -1 ||
                    index < _viewport.FirstVisibleIndex ||
                    index > _viewport.LastVisibleIndex)
                {
                    this.BeforeItemRecycled(child as C1TreeViewItem);
                    GeneratorPosition pos = this.ItemContainerGenerator.GeneratorPositionFromIndex(index);

                    // Remove the item from the panel.
                    this.RemoveInternalChildRange(i, 1);
                }
            }
        }

        /// <summary>
        /// Removes orphan elements that are no longer associated with items in the generator.
        /// </summary>
        private void RemoveOrphanChildren()
        {
            // Iterates backwards for the same reason as RecycleContainers.
            for (int i = this.Children.Count - 1; i >= 0; i--)
            {
                UIElement child = this.Children[i];

                // Map the child control to its position in the Items collection.
                int index = this.GeneratorForPanel.IndexFromContainer(child);

                if (index == -1)
                {
                    // Remove the item from the panel.
                    this.RemoveInternalChildRange(i, 1);
                }
            }
        }

        /// <summary>
        /// Grows the rect by rate times its height on each side and leaves the horizontal bounds
        /// unchanged.
        /// </summary>
        private Rect AugmentViewport(Rect viewport, double rate)
        {
            //No changes to left and right values for one dimentional scrolling panels
            double top = viewport.Top - (viewport.Height * rate);
            double bottom = viewport.Bottom + (viewport.Height * rate);
            return new Rect(new Point(viewport.Left, top), new Point(viewport.Right, bottom));
        }


        internal void CalculateItemsInViewport(Rect viewport, out int firstIndex, out int lastIndex)
        {
            // The first index comes from the top edge and the last from the bottom edge, both
            // clamped by GetIndexAt.
            firstIndex = this.GetIndexAt(new Point(viewport.Left, viewport.Top));
            lastIndex = this.GetIndexAt(new Point(viewport.Right, viewport.Bottom));
        }

        /// <summary>
        /// Gets the index of the <see cref="C1TreeViewItem"/> in the Items collection that is 
        /// positioned at the specified point.
        /// </summary>
        /// <param name="point">Point to test for finding the index; the point will be relative to the viewport.</param>
        /// <returns>The index of the matching element, clamped to the valid range; -1 is returned if there are no items.</returns>
        public virtual int GetIndexAt(Point point)
        {
            // Padding.Top is subtracted because arrange places rows from Padding.Top. Points above
            // or below the content map to the first or last item.
            int count = Owner.Items.Count;
            if (count > 0)
                return Math.Max(0, Math.Min(count - 1, ScrollingTable.FindByLength(point.Y - Padding.Top).Index));
            return -1;
        }

        /// <summary>
        /// Resets the panel state to its default values. The scrolling table
        /// is cleared and all child container elements are removed.
        /// </summary>
        public void Refresh()
        {
            // Drops all measured state. Row lengths go back to the default height on the next
            // access, and the width restarts at 0.
            TreeView._isApplyTheme = true;
            _table = null;
            _viewport.FirstVisibleIndex = -1;
            _viewport.LastVisibleIndex = -1;
            _viewport.Dimensions = Rect.Empty;
            _firstItemDesiredSize = null;
            NonScrollingLength = 0;
            this.InvalidateMeasure();

            // It can be troublesome to call Generator.Remove in some 
            // edge cases if the user has shuffled the generator contents
            // since we last measured. As such, it's just easier to manually
            // clear our children.
            // NB: this will force a complete refresh of all visible elements
            //     not just the ones that have changed.
            if (this.Owner.ItemContainerGenerator != null)
            {
                // Children are removed from the end, each marked unprepared first, so the next
                // measure re-adds them.
                for (int i = this.Children.Count - 1; i >= 0; i--)
                {
                    var element = this.Children[i] as C1TreeViewItem;
                    this.BeforeItemRecycled(element);
                    this.RemoveInternalChildRange(i, 1);
                    int index = this.GeneratorForPanel.IndexFromContainer(element);
                    GeneratorPosition pos = this.ItemContainerGenerator.GeneratorPositionFromIndex(index);
                }
                ((IItemContainerGenerator)this.Owner.ItemContainerGenerator).RemoveAll();
            }

        }
    }
}
