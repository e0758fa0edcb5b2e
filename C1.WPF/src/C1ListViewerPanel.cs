using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace C1.WPF {
	/// <summary>
	/// Provides a measure and arrange functionality to the ListBox control.
	/// </summary>
	public class C1ListViewerPanel : VirtualizingPanel, INotifyPropertyChanged {
		private ItemContainerGenerator _generator;
		private C1ListViewerViewport _viewport;
		private C1ListViewer _control;
		private AggregatingTable<double, DoubleSumAggregator> _table;
		private Size? _firstItemDesiredSize = null;
		private ScaleTransform _transform = new ScaleTransform();
		private double _actualZoom = 1;
		private double? _fillZoom = null;
		private double? _oneItemZoom = null;

		/// <summary>Identifies the <see cref="Zoom"/> dependency property.</summary>

		public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register("Zoom", typeof(C1ZoomUnit), typeof(C1ListViewerPanel),
			new PropertyMetadata(C1ZoomUnit.Fill, (d, a) => {
				// Both cached zooms are cleared before UpdateZoom so the new mode reads fresh
				// values.
				var panel = d as C1ListViewerPanel;

				panel.InvalidateOneItemZoom();
				panel.InvalidateFillZoom();

				panel.UpdateZoom();
			}));

		/// <summary>
		/// Initializes a new instance of the <see cref="C1ListViewerPanel"/> class.
		/// </summary>
		public C1ListViewerPanel() {
			_viewport = new C1ListViewerViewport(this);
		}

		/// <summary>
		/// Provides access to the owner ListViewer control.
		/// </summary>
		public C1ListViewer Owner {
			get {
				if (_control == null) {
					// The owner is looked up once and cached. Until the panel is hosted in a
					// C1ListViewer, it stays null and is looked up again on each access.
					_control = ItemsControl.GetItemsOwner(this) as C1ListViewer;
				}

				return _control;
			}
		}

		/// <summary>
		/// Provides access to the ItemContainerGenerator of the panel.
		/// </summary>
		protected ItemContainerGenerator GeneratorForPanel {
			get {
				if (_generator == null) {
					var children = Children;
					// Children is read first so the panel's child collection and generator link
					// exist before the generator is requested.
					_generator = ItemContainerGenerator.GetItemContainerGeneratorForPanel(this);
				}

				return _generator;
			}
		}

		/// <summary>
		/// Gets or sets a value representing the zoom to use.
		/// </summary>
		public C1ZoomUnit Zoom {
			get {
				return (C1ZoomUnit) GetValue(ZoomProperty);
			}
			set {
				SetValue(ZoomProperty, value);
			}
		}

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Raised when the property is changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Owner Properties
		/// <summary>
		/// Gets the ItemWidth property used for the panel.
		/// </summary>
		/// <remarks>NaN is returned when the ItemWidth value is auto-set.</remarks>
		public double ItemWidth {
			get {
				return Owner.ItemWidth;
			}
		}

		/// <summary>
		/// Gets the ItemHeight property used for the panel.
		/// </summary>
		/// <remarks>NaN is returned when the ItemHeight value is auto-set.</remarks>
		public double ItemHeight {
			get {
				return Owner.ItemHeight;
			}
		}

		/// <summary>
		/// Gets the padding.
		/// </summary>
		public Thickness Padding {
			get {
				return Owner.Padding;
			}
		}

		/// <summary>
		/// Gets the orientation.
		/// </summary>
		public Orientation Orientation {
			get {
				return Owner.Orientation;
			}
		}

		/// <summary>
		/// Gets the positive gap used for loading the next items in the list.
		/// </summary>
		public double ViewportGap {
			get {
				return Owner.ViewportGap;
			}
		}

		/// <summary>
		/// Gets the positive gap used for loading the next previewing items in the list.
		/// </summary>
		public double ViewportPreviewGap {
			get {
				return Owner.ViewportPreviewGap;
			}
		}
		#endregion

		/// <summary>
		/// Gets the ScrollViewer instance this panel is used in.
		/// </summary>
		protected ScrollViewer ScrollViewer {
			get {
				if (Owner!=null) {
					return Owner.ScrollViewer;
				}

				return null;
			}
		}

		private bool _loadingItems;

		#region Viewport Information

		/// <summary>
		/// Gets the viewport metadata.
		/// </summary>
		internal C1ListViewerViewport Viewport {
			get {
				return _viewport;
			}
		}

		/// <summary>
		/// Gets the valid size to be used to measure the items.
		/// </summary>
		protected virtual Size MeasureSize {
			get {
				// Auto sizes (NaN) become infinity, so items measure to their natural size along
				// that axis.
				return new Size(
					double.IsNaN(ItemWidth) ? double.PositiveInfinity : ItemWidth,
					double.IsNaN(ItemHeight) ? double.PositiveInfinity : ItemHeight);
			}
		}

		/// <summary>
		/// Gets the estimated size used for one item.
		/// </summary>
		internal Size EstimatedItemSize {
			get {
				// The first measured size is cached until Refresh. Every estimate, the scrolling
				// table's starting lengths and the fill and one-item zoom all rely on item 0 only.
				if (_firstItemDesiredSize.HasValue) {
					return _firstItemDesiredSize.Value;
				}

				// use any available item control (preferable to instantiate only their desired size)
				if (Owner.Items.Count > 0) {
					var children = Children; // always ensure the children is ready
					var generator = ItemContainerGenerator;
					var position = generator.GeneratorPositionFromIndex(0);
					// Item 0 is realized, prepared and measured with infinite space so its natural
					// size can serve as the estimate. Its container stays a child with Full state,
					// and the next measure pass reuses it or recycles it.
					using (generator.StartAt(position, GeneratorDirection.Forward, true)) {
						bool isNewlyRealized;
						var item = generator.GenerateNext(out isNewlyRealized) as C1ListViewerItem;

						if (item != null) {
							item.State = C1ListBoxItemState.Full;

							if (!Children.Contains(item)) {
								base.AddInternalChild(item);
							}

							generator.PrepareItemContainer(item);
							AfterItemPrepared(item);

							item.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
							_firstItemDesiredSize = item.DesiredSize;

							return _firstItemDesiredSize.Value;
						}
					}
				}

				// With no items, the estimate is an empty size. Callers treat zero as unknown:
				// zoom falls back to 1 and the viewport item count falls back to 10.
				return new Size();
			}
		}

		/// <summary>
		/// Gets the virtualizing table.
		/// </summary>
		internal AggregatingTable<double, DoubleSumAggregator> ScrollingTable {
			get {
				// The table is built lazily and thrown away on Add, Remove, Reset and Refresh.
				// Replace and Move keep it, so the lengths measured for those indexes stay.
				if (_table == null) {
					double estimatedLength;

					if (Orientation == Orientation.Vertical) {
						estimatedLength = 
							!double.IsInfinity(MeasureSize.Height) ? MeasureSize.Height :
							EstimatedItemSize.Height;
					} else {
						estimatedLength =
							!double.IsInfinity(MeasureSize.Width) ? MeasureSize.Width :
							EstimatedItemSize.Width;
					}

					// generate a fake list to be used by the panel
					var lengths = new double[Owner.Items.Count];
					for (int i=0; i<lengths.Length; i++) {
						lengths[i] = estimatedLength;
					}

					_table = new AggregatingTable<double, DoubleSumAggregator>(lengths);
				}

				return _table;
			}
		}

		/// <summary>
		/// Gets or sets the size of the non-scrolling direction.
		/// </summary>
		internal double NonScrollingLength { get; set; }
		#endregion

		#region Zoom Information
		/// <summary>
		/// Gets the real zoom used.
		/// </summary>
		public double ActualZoom {
			get {
				return _actualZoom;
			}
		}

		/// <summary>
		/// Gets the real minimum zoom used.
		/// </summary>
		private double ActualMinZoom {
			get {
				return Owner.ActualMinZoom;
			}
		}

		/// <summary>
		/// Gets the real maximum zoom used.
		/// </summary>
		private double ActualMaxZoom {
			get {
				return Owner.ActualMaxZoom;
			}
		}
		#endregion

		/// <summary>
		/// Refresh the contents of panel.
		/// </summary>
		public void Refresh() {
			// make sure the scrolling table get refreshed
			_table = null;

			// reset the flags
			_viewport.FirstVisibleItem = -1;
			_viewport.LastVisibleItem = -1;
			_viewport.StartPosition = -1;
			_viewport.EndPosition = -1;
			_viewport.Dimensions = Rect.Empty;
			_firstItemDesiredSize = null;
			NonScrollingLength = 0;

			// force reload of zoom
			InvalidateFillZoom();
			InvalidateOneItemZoom();

			// trigger measure again
			InvalidateMeasure();

			// Containers are removed from the end so the remaining indexes stay valid. Any
			// exception during teardown is swallowed so that Refresh still finishes.
			try {
				// remove all children
				if (ItemContainerGenerator != null) {
					// The loop goes backwards so that removing a child does not shift the children
					// still to be visited.
					for (int i = Children.Count - 1; i >= 0; i--) {
						var child = Children[i] as C1ListViewerItem;

						BeforeItemRecycled(child);
						RemoveInternalChildRange(i, 1);
					}

					ItemContainerGenerator.RemoveAll();
				}
			} catch { 
				// safe cleanup when invalid scenario (ie, datacontext in dispose!)
			}
		}

		/// <summary>
		/// Measures the necessary size for the panel.
		/// </summary>
		/// <param name="availableSize">Available size given by the viewport.</param>
		/// <returns>Returns the desired size.</returns>
		protected override Size MeasureOverride(Size availableSize) {
			if (Owner == null) {
				return new Size();
			}

			var list = Owner.Panel;

			// When zooming, ignore layout calculation
			if (!Owner.IsZooming) {
				UpdateZoom();

				// reset viewport
				_viewport.Dimensions = Rect.Empty;
			
				if (ScrollViewer != null) {
					// The scroll viewer reports offsets and sizes at zoomed scale, so the viewport
					// is divided by the zoom to match the unzoomed lengths stored in the scrolling
					// table. For example, an offset of 400 at zoom 2 is position 200 in the table.
					_viewport.Dimensions = ConvertToAbsoluteCoordinates(GetViewport());
				}

				// check for valid viewport
				if (!_viewport.Dimensions.IsEmpty && _viewport.Dimensions.Width > 0 && _viewport.Dimensions.Height > 0) {
					var isScrolling = Owner.IsScrolling;
					var refreshWhileScrolling = Owner.RefreshWhileScrolling;

					// make sure the scrolling table matches the items count
					ResetScrollingTable();

					// find out the first and last item
					int firstVisibleItem;
					int lastVisibleItem;
					// The two calls return index ranges around the viewport. Each one widens the
					// viewport by a multiple of its own length on both sides along the scrolling
					// axis. The visible range uses ViewportGap and the preview range uses
					// ViewportPreviewGap, so the preview range is only the wider one when
					// ViewportPreviewGap is the larger gap.
					CalculateItemsInViewport(AugmentViewport(_viewport.Dimensions, ViewportGap), out firstVisibleItem, out lastVisibleItem);

					// find out the preview (aka cached) allocation
					int firstPreviewItem;
					int lastPreviewItem;
					CalculateItemsInViewport(AugmentViewport(_viewport.Dimensions, ViewportPreviewGap), out firstPreviewItem, out lastPreviewItem);
				
					// persist the items arrangement
					_viewport.FirstVisibleItem = firstVisibleItem;
					_viewport.LastVisibleItem = lastVisibleItem;
					_viewport.StartPosition = firstPreviewItem;
					_viewport.EndPosition = lastPreviewItem;

					// recyle containers that are no longer valid
					RecycleContainers();

					// load the items inside
					GeneratorPosition startPos = ItemContainerGenerator.GeneratorPositionFromIndex(firstPreviewItem);
					using (ItemContainerGenerator.StartAt(startPos, GeneratorDirection.Forward, true)) {
						// The loop is clamped to the valid item range because GetIndexAt returns
						// -1 for an empty list and the stored range may reach past the ends.
						for (int index = Math.Max(0, firstPreviewItem); index <= Math.Min(Owner.Items.Count - 1, lastPreviewItem); index++) {

							bool isNewlyRealized;
							var child = ItemContainerGenerator.GenerateNext(out isNewlyRealized) as UIElement;
							if (child != null) {
								var item = child as C1ListViewerItem;

								// IsPrepared tells a new container from one kept from an earlier
								// pass. Only new containers are added as children and prepared, so
								// a kept container is never added twice.
								if (!item.IsPrepared) {
									// put into the container
									AddInternalChild(child);
									ItemContainerGenerator.PrepareItemContainer(child);

									AfterItemPrepared(item);
								}

								// check for preview mode
								bool isFull = (index >= firstVisibleItem && index <= lastVisibleItem);
								// While the owner scrolls with RefreshWhileScrolling off, items
								// are only moved down to Preview and never raised to Full. This
								// keeps full rendering from running during the scroll. The next
								// measure after scrolling stops upgrades them.
								if (!refreshWhileScrolling && isScrolling) {
									if (!isFull) {
										item.State = C1ListBoxItemState.Preview;
									}
								} else {
									var state = isFull ? C1ListBoxItemState.Full : C1ListBoxItemState.Preview;
									if (state != item.State) {
										item.State = state;
									}
								}

								// measure item
								child.Measure(MeasureSize);

								// The measured length replaces the estimate for this index in the
								// scrolling table, so offsets and the extent get more exact as
								// items are realized.
								AfterItemMeasure(index, child.DesiredSize);
							}
						}
					}
				}
			}

			RemoveOrphanChildren();

			return ConvertToLayoutCoordinates(CalculateExtentSize());
		}

		/// <summary>
		/// Determines the viewport rect area that should be used.
		/// </summary>
		/// <returns>Rect is returned based on the render size.</returns>
		protected Rect GetViewport() {
			var width = ScrollViewer.ActualWidth;
			var height = ScrollViewer.ActualHeight;
			var left = ScrollViewer.HorizontalOffset;
			var top = ScrollViewer.VerticalOffset;			

			if (Orientation == Orientation.Vertical) {
				width = Math.Max(0, width - 20);
			} else {
				height = Math.Max(0, height - 20);
			}

			return new Rect(left, top, width, height);
		}

		/// <summary>
		/// Reset the scroll table.
		/// </summary>
		private void ResetScrollingTable() {
			// Outside design mode, a table with the wrong count is only rebuilt through
			// OnItemsChanged or Refresh.
			if (PlatformIndependent.IsInDesignMode(this) && ScrollingTable.Count != Owner.Items.Count) {
				_table = null;

				// reset some frequently used variables
				var table = ScrollingTable;
			}
		}

		/// <summary>
		/// Arranges the child items.
		/// </summary>
		/// <param name="finalSize">Final available size given by the viewport.</param>
		/// <returns>Returns the allocated size.</returns>
		protected override Size ArrangeOverride(Size finalSize) {
			double width, left, top;

			if (Orientation == Orientation.Vertical) {
				width = finalSize.Width - ConvertToLayoutCoordinates(Padding.Left + Padding.Right);
				top = ConvertToLayoutCoordinates(Padding.Top);
				left = ConvertToLayoutCoordinates(Padding.Left);
			} else {
				width = finalSize.Height - ConvertToLayoutCoordinates(Padding.Top + Padding.Bottom);
				top = ConvertToLayoutCoordinates(Padding.Top);
				left = ConvertToLayoutCoordinates(Padding.Left);
			}

			foreach (UIElement child in Children) {
				var index = GeneratorForPanel.IndexFromContainer(child);

				// The table stores unzoomed offsets, so they are scaled by the zoom before use as
				// arrange positions.
				var offset = ConvertToLayoutCoordinates(ScrollingTable.FindByIndex(index).Offset);
				
				if (Orientation == Orientation.Vertical) {
					// A fixed item width wins. Otherwise the item stretches to at least the padded
					// panel width and is centered across it.
					var itemWidth = !double.IsInfinity(MeasureSize.Width) ? MeasureSize.Width : Math.Max(child.DesiredSize.Width, width);
					var measuredLength = ScrollingTable.GetLength(index);

					child.Arrange(new Rect(
						left + (width - ConvertToLayoutCoordinates(itemWidth)) / 2.0,
						top + offset,
						itemWidth, 
						measuredLength));
				} else {
					var measuredLength = ScrollingTable.GetLength(index);
					var itemHeight = !double.IsInfinity(MeasureSize.Height) ? MeasureSize.Height : Math.Max(child.DesiredSize.Height, width);

					child.Arrange(new Rect(
						left + offset,
						top + (width - ConvertToLayoutCoordinates(itemHeight)) / 2.0,
						measuredLength,
						itemHeight));
				}
			}

			// try to preload more items
			LoadMoreItemsAsync();

			return finalSize;
		}

		/// <summary>
		/// Clear the arranged items and reset the containers.
		/// </summary>
		protected override void OnClearChildren() {
			Refresh();
		}

		/// <summary>
		/// Handle the reset of items.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args) {
			switch (args.Action) {
				case NotifyCollectionChangedAction.Add:
					// Any change in count makes the fixed-size length table wrong, so it is
					// rebuilt on the next access.
					_table = null;
					return;
				case NotifyCollectionChangedAction.Remove:
					_table = null;
					return;
				case NotifyCollectionChangedAction.Replace:
					return;
				case NotifyCollectionChangedAction.Move:
					return;
				case NotifyCollectionChangedAction.Reset:
					break;
				default:
					return;
			}

			Refresh();
		}

		/// <summary>
		/// Invoked after the container got prepared.
		/// </summary>
		/// <param name="listBoxItem"></param>
		protected virtual void AfterItemPrepared(C1ListViewerItem listBoxItem) {
			// All items share one ScaleTransform, so a zoom change updates every realized item
			// without going through them.
			listBoxItem.RenderTransform = _transform;
		}

		/// <summary>
		/// Invoked before the container is recycled.
		/// </summary>
		/// <param name="listBoxItem"></param>
		protected virtual void BeforeItemRecycled(C1ListViewerItem listBoxItem) {
			// The shared transform is detached before a container is reused, so a recycled
			// container does not keep the zoom.
			listBoxItem.RenderTransform = null;
		}

		/// <summary>
		/// Invoked after the item was measured.
		/// </summary>
		/// <param name="desiredSize"></param>
		protected virtual void AfterItemMeasure(int index, Size desiredSize) {
			var itemWidth = !double.IsInfinity(MeasureSize.Width) ? MeasureSize.Width : desiredSize.Width;
			var itemHeight = !double.IsInfinity(MeasureSize.Height) ? MeasureSize.Height : desiredSize.Height;

			double gapSize;
			if (Orientation == Orientation.Vertical) {
				ScrollingTable.Update(index, itemHeight);
				gapSize = Math.Max(NonScrollingLength, itemWidth);
			} else {
				ScrollingTable.Update(index, itemWidth);
				gapSize = Math.Max(NonScrollingLength, itemHeight);
			}

			// NonScrollingLength only grows, so it ends as the widest item seen along the cross
			// axis. Any growth drops the cached fill zoom.
			if (gapSize != NonScrollingLength) {
				NonScrollingLength = gapSize;

				// invalidate the fill zoom if there was a change in the non scrolling length
				InvalidateFillZoom();
			}
		}

		/// <summary>
		/// Calculates the desired size for the whole list.
		/// </summary>
		protected virtual Size CalculateExtentSize() {
			Size itemsSize;
			if (Orientation == Orientation.Vertical) {
				// The extent is the sum of the table's lengths along the scrolling axis and the
				// widest item across, plus padding. MeasureOverride then scales it by the zoom.
				itemsSize = new Size(NonScrollingLength, ScrollingTable.TotalLength());
			} else {
				itemsSize = new Size(ScrollingTable.TotalLength(), NonScrollingLength);
			}

			return new Size(
				itemsSize.Width + Padding.Left + Padding.Right,
				itemsSize.Height + Padding.Top + Padding.Bottom);
		}

		/// <summary>
		/// Loads more items if possible and needed.
		/// </summary>
		protected void LoadMoreItemsAsync() {
			if (Owner != null && !_loadingItems && Owner.ItemsSource is IC1SupportIncrementalLoading) {
				var incrementalLoading = Owner.ItemsSource as IC1SupportIncrementalLoading;

				if (incrementalLoading.HasMoreItems && NeedsMoreItems()) {
					try {
						// make sure it loads only one bunch at a time until completed
						_loadingItems = true;

						// The batch size asks for about one viewport of items, based on the
						// estimated item size.
						incrementalLoading.BeginLoadMoreItems((uint)GetItemsCountInViewport(), ar => {
							try {
								incrementalLoading.EndLoadMoreItems(ar, Dispatcher);
							} finally {
								_loadingItems = false;
							}
						}, null);
					} catch {
						_loadingItems = false;
					}
				}
			}
		}

		/// <summary>
		/// Determines whether it needs more items for the scrollviewer or not.
		/// </summary>
		/// <returns>Whether it needs more items or not.</returns>
		protected virtual bool NeedsMoreItems() {
			if (ScrollViewer != null) {
				if (Orientation == Orientation.Vertical) {
					// More items are needed once less than one viewport of content remains past
					// the current viewport. For example, with an extent of 3000 and a viewport of
					// 500, this starts at offset 2000.
					return ScrollViewer.ExtentHeight - ScrollViewer.ViewportHeight * 2 <= ScrollViewer.VerticalOffset;
				} else {
					return ScrollViewer.ExtentWidth - ScrollViewer.ViewportWidth * 2 <= ScrollViewer.HorizontalOffset;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the count of items inside the current viewport area.
		/// </summary>
		/// <returns>Returns the number of items.</returns>
		protected virtual int GetItemsCountInViewport() {
			// use any available item control (preferable to instantiate only their desired size)
			if (Orientation == Orientation.Vertical) {
				if (EstimatedItemSize.Height > 0) {
					return (int)Math.Ceiling(ScrollViewer.ViewportHeight / EstimatedItemSize.Height);
				}
			} else {
				if (EstimatedItemSize.Width > 0) {
					return (int)Math.Ceiling(ScrollViewer.ViewportWidth / EstimatedItemSize.Width);
				}
			}

			// This count is used when no item size is known yet.
			return 10; // default items count best for performance
		}

		#region Zoom functions

		#region Convert Methods
		/// <summary>
		/// Convert a size from the layout system into render coordinates.
		/// </summary>
		/// <param name="size">Layout unit to convert.</param>
		/// <returns>Size in render coordinates is returned.</returns>
		internal protected Size ConvertToRenderCoordinates(Size size) {
			return new Size(ConvertToRenderCoordinates(size.Width), ConvertToRenderCoordinates(size.Height));
		}

		/// <summary>
		/// Convert a point from the layout system into render coordinates.
		/// </summary>
		/// <param name="point">Point to convert.</param>
		/// <returns>Point in render coordinates is returned.</returns>
		internal protected Point ConvertToRenderCoordinates(Point size) {
			return new Point(ConvertToRenderCoordinates(size.X), ConvertToRenderCoordinates(size.Y));
		}

		/// <summary>
		/// Convert a rectangle area from the layout system into render coordinates.
		/// </summary>
		/// <param name="size">Area to convert.</param>
		/// <returns>Rectangle area in render coordinates is returned.</returns>
		internal protected Rect ConvertToRenderCoordinates(Rect rect) {
			return new Rect(
				ConvertToRenderCoordinates(rect.X), 
				ConvertToRenderCoordinates(rect.Y), 
				ConvertToRenderCoordinates(rect.Width), 
				ConvertToRenderCoordinates(rect.Height));
		}

		/// <summary>
		/// Convert a length from layout coordinates to render coordinates
		/// </summary>
		/// <param name="length">Length to convert.</param>
		/// <returns>The converted length.</returns>
		internal protected virtual double ConvertToRenderCoordinates(double length) {
			return length * ActualZoom;
		}

		/// <summary>
		/// Convert a size from render coordinates into layout system.
		/// </summary>
		/// <param name="size">Render unit to convert.</param>
		/// <returns>Size in layout coordinates is returned.</returns>
		internal protected Size ConvertToLayoutCoordinates(Size size) {
			return new Size(ConvertToLayoutCoordinates(size.Width), ConvertToLayoutCoordinates(size.Height));
		}

		/// <summary>
		/// Convert a point from render system into layout coordinates.
		/// </summary>
		/// <param name="point">Point to convert.</param>
		/// <returns>Point in layout coordinates is returned.</returns>
		internal protected Point ConvertToLayoutCoordinates(Point size) {
			return new Point(ConvertToLayoutCoordinates(size.X), ConvertToLayoutCoordinates(size.Y));
		}

		/// <summary>
		/// Convert a length from render coordinates to layout coordinates
		/// </summary>
		/// <param name="length">Length to convert.</param>
		/// <returns>The converted length.</returns>
		internal protected double ConvertToLayoutCoordinates(double length) {
			return ConvertToRenderCoordinates(length);
		}

		/// <summary>
		/// Convert a size from layout system into absolute coordinates.
		/// </summary>
		/// <param name="size">Layout unit to convert.</param>
		/// <returns>Size in absolute units is returned.</returns>
		internal protected Size ConvertFromLayoutCoordinates(Size size) {
			return new Size(ConvertFromLayoutCoordinates(size.Width), ConvertFromLayoutCoordinates(size.Height));
		}

		/// <summary>
		/// Convert a length from layout coordinates to absolute coordinates
		/// </summary>
		/// <param name="length">Length to convert.</param>
		/// <returns>The converted length.</returns>
		internal protected double ConvertFromLayoutCoordinates(double length) {
			return ConvertToAbsoluteCoordinates(length);
		}

		/// <summary>
		/// Convert a size from absolute system into render coordinates.
		/// </summary>
		/// <param name="size">Absolute unit to convert.</param>
		/// <returns>Size in render units is returned.</returns>
		internal protected Size ConvertToAbsoluteCoordinates(Size size) {
			return new Size(ConvertToAbsoluteCoordinates(size.Width), ConvertToAbsoluteCoordinates(size.Height));
		}

		/// <summary>
		/// Convert a rectangle area from render system into absolute coordinates.
		/// </summary>
		/// <param name="area">Area to convert.</param>
		/// <returns>Rectangle area in absolute coordinates is returned.</returns>
		internal protected Rect ConvertToAbsoluteCoordinates(Rect area) {
			return new Rect(
				ConvertToAbsoluteCoordinates(area.X), 
				ConvertToAbsoluteCoordinates(area.Y), 
				ConvertToAbsoluteCoordinates(area.Width), 
				ConvertToAbsoluteCoordinates(area.Height)); 
		}

		/// <summary>
		/// Convert a point from render system into absolute coordinates.
		/// </summary>
		/// <param name="point">Point to convert.</param>
		/// <returns>Point in absolute coordinates is returned.</returns>
		internal protected Point ConvertToAbsoluteCoordinates(Point point) {
			return new Point(ConvertToAbsoluteCoordinates(point.X), ConvertToAbsoluteCoordinates(point.Y));
		}

		/// <summary>
		/// Convert a length from render coordinates to absolute coordinates
		/// </summary>
		/// <param name="length">Length to convert.</param>
		/// <returns>The converted length.</returns>
		internal protected virtual double ConvertToAbsoluteCoordinates(double length) {
			// Dividing by ActualZoom relies on the zoom never being zero; FillZoom and OneItemZoom
			// clamp into the owner's minimum and maximum, and a fixed zoom is used as given.
			return length / ActualZoom;
		}
		#endregion

		/// <summary>
		/// Updates the zoom and applies to the items.
		/// </summary>
		private void UpdateZoom() {
			// update the real zoom
			var zoom = 1.0;
			// Fixed takes Zoom.Value as it is. Fill and one-item use the cached, clamped values,
			// which become 1 when they cannot be computed.
			if (Zoom.IsFixed) {
				zoom = (double)Zoom.Value;
			} else if (Zoom.IsOneItem) {
				zoom = OneItemZoom;
			} else {
				zoom = FillZoom;
			}

			// The transform and measure are only touched when the zoom value changes, so calling
			// this from MeasureOverride does not start a new measure every time.
			if (_actualZoom != zoom) {
				_actualZoom = zoom;

				// apply the scale transform
				_transform.ScaleX = _actualZoom;
				_transform.ScaleY = _actualZoom;
				_transform.CenterX = 0;
				_transform.CenterY = 0;

				InvalidateMeasure();
				RaisePropertyChanged("ActualZoom");
			}
		}

		/// <summary>
		/// Gets the fill zoom.
		/// </summary>
		internal double FillZoom {
			get {
				if (_fillZoom == null) {
					_fillZoom = GetFillZoom();
				}

				// An uncomputable fill zoom falls back to 1 before clamping. The cached value
				// stays unclamped, so new minimum or maximum limits apply without recomputing.
				return Math.Max(ActualMinZoom, Math.Min(ActualMaxZoom, _fillZoom ?? 1));
			}
		}

		/// <summary>
		/// Gets the one item zoom.
		/// </summary>
		internal double OneItemZoom {
			get {
				if (_oneItemZoom == null) {
					_oneItemZoom = GetOneItemZoom();
				}

				return Math.Max(ActualMinZoom, Math.Min(ActualMaxZoom, _oneItemZoom ?? 1));
			}
		}

		/// <summary>
		/// Invalidate the fill zoom so it can be recalculated when needed.
		/// </summary>
		internal void InvalidateFillZoom() {
			_fillZoom = null;
		}

		/// <summary>
		/// Invalidate the one item zoom so it can be recalculated when needed.
		/// </summary>
		internal void InvalidateOneItemZoom() {
			_oneItemZoom = null;
		}

		/// <summary>
		/// Calculates the fill zoom needed so the content fits exactly in the possible size of the list.
		/// </summary>
		private double? GetFillZoom() {
			var itemLength = 0.0;
			// checks whether the items seem to have a fixed or proportional content
			if (NonScrollingLength > 0) {
				itemLength = NonScrollingLength;
			} else if (Orientation == Orientation.Vertical) {
				if (double.IsNaN(ItemWidth) || double.IsInfinity(ItemWidth)) {
					itemLength = EstimatedItemSize.Width;
				} else {
					itemLength = ItemWidth;
				}
			} else {
				if (double.IsNaN(ItemHeight) || double.IsInfinity(ItemHeight)) {
					itemLength = EstimatedItemSize.Height;
				} else {
					itemLength = ItemHeight;
				}
			}

			if (itemLength > 0 && ScrollViewer!=null) {
				if (Orientation == Orientation.Vertical) {
					var width = ScrollViewer.ActualWidth - (Padding.Left + Padding.Right);
					if (width > 0) {
						// This scales the widest item to fill the padded width. For example, an
						// 800 wide viewer with 20 total padding and 390 wide items gives 780 / 390
						// = 2.
						return width / itemLength;
					}
				} else {
					var height = ScrollViewer.ActualHeight - (Padding.Top + Padding.Bottom);
					if (height > 0) {
						return height / itemLength;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Calculates the one item zoom needed so the content fits exactly one item on the scrolling direction.
		/// </summary>
		private double? GetOneItemZoom() {
			var itemLength = 0.0;

			if (Orientation == Orientation.Vertical) {
				if (double.IsNaN(ItemHeight) || double.IsInfinity(ItemHeight)) {
					itemLength = EstimatedItemSize.Height;
				} else {
					itemLength = ItemHeight;
				}
			} else {
				if (double.IsNaN(ItemWidth) || double.IsInfinity(ItemWidth)) {
					itemLength = EstimatedItemSize.Width;
				} else {
					itemLength = ItemWidth;
				}
			}

			if (itemLength > 0 && ScrollViewer!=null) {
				if (Orientation == Orientation.Vertical) {
					var height = ScrollViewer.ActualHeight;
					if (height > 0) {
						// This scales one item to fill the viewer along the scrolling axis. For
						// example, a 600 high viewer and 300 high items give 2. Padding is not
						// subtracted here.
						return height / itemLength;
					}
				} else {
					var width = ScrollViewer.ActualWidth;
					if (width > 0) {
						return width / itemLength;
					}
				}
			}

			return null;
		}
		#endregion

		#region Position Information
		/// <summary>
		/// Gets the index of an item from a position, relative to the panel.
		/// </summary>
		/// <param name="point">Position from where to retrieve the item.</param>
		/// <returns>The index of the item.</returns>
		public virtual int GetIndexAt(Point point) {
			var itemsCount = Owner.Items.Count;
			if (itemsCount > 0) {
				if (Orientation == Orientation.Vertical) {
					// Padding is removed before the lookup, and the index is clamped into range,
					// so points before the first item or past the last one map to the ends.
					var index = ScrollingTable.FindByLength((point.Y - Padding.Top)).Index;
					return Math.Max(0, Math.Min(itemsCount - 1, index));
				} else {
					var index = ScrollingTable.FindByLength((point.X - Padding.Left)).Index;
					return Math.Max(0, Math.Min(itemsCount - 1, index));
				}
			}

			return -1;
		}

		/// <summary>
		/// Gets the index of the first and last item in the viewport.
		/// </summary>
		/// <param name="viewport">Viewport to look in.</param>
		/// <param name="firstIndex">Index of the first item in the viewport.</param>
		/// <param name="lastIndex">Index of the last item in the viewport.</param>
		internal void CalculateItemsInViewport(Rect viewport, out int firstIndex, out int lastIndex) {
			firstIndex = GetIndexAt(new Point(viewport.Left, viewport.Top));
			lastIndex = GetIndexAt(new Point(viewport.Right, viewport.Bottom));
		}
		#endregion

		#region Viewport Management
		/// <summary>
		/// Recycle the items that are no longer appearing.
		/// </summary>
		private void RecycleContainers() {
			// The loop goes backwards so removals leave earlier indexes unchanged. A child whose
			// container index is -1 no longer maps to an item and counts as out of range.
			for (int i = Children.Count - 1; i >= 0; i--) {
				var child = Children[i];
				var position = GeneratorForPanel.IndexFromContainer(child);

				var isOut = (position == -1 || position < _viewport.StartPosition || position > _viewport.EndPosition);
				if (isOut) {
					BeforeItemRecycled(child as C1ListViewerItem);

					var generatorPos = ItemContainerGenerator.GeneratorPositionFromIndex(position);
					// A container is handed back to the recycling generator only when it still has
					// a generator position. It is removed from Children either way.
					if (generatorPos.Index >= 0) {
						((IRecyclingItemContainerGenerator)GeneratorForPanel).Recycle(generatorPos, 1);
					}
					RemoveInternalChildRange(i, 1);
				}
			}
		}

		/// <summary>
		/// Remove all the UIElements that are attached to the panel but are not part of the container anymore.
		/// </summary>
		private void RemoveOrphanChildren() {
			// This drops children the generator no longer knows, for example after items are
			// removed. It runs even while zooming.
			for (int i = Children.Count - 1; i >= 0; i--) {
				var child = Children[i];
				var position = GeneratorForPanel.IndexFromContainer(child);

				if (position == -1) {
					RemoveInternalChildRange(i, 1);
				}
			}
		}

		/// <summary>
		/// Expands the viewport area in all directions by a factor rate.
		/// </summary>
		/// <param name="viewport">Viewport area to expand.</param>
		/// <param name="rate">Zoom factor rate.</param>
		/// <returns>Expanded viewport is returned.</returns>
		private Rect AugmentViewport(Rect viewport, double rate) {
			double top, bottom;

			if (Orientation == Orientation.Vertical) {
				// This widens the viewport by a multiple of its own length on each side. For
				// example, a 500 high viewport at top 1000 with rate 0.5 becomes 750 to 2000.
				top = viewport.Top - viewport.Height * rate;
				bottom = viewport.Bottom + viewport.Height * rate;
				return new Rect(new Point(viewport.Left, top), new Point(viewport.Right, bottom));
			} else {
				var left = viewport.Left - viewport.Width * rate;
				var right = viewport.Right + viewport.Width * rate;
				return new Rect(new Point(left, viewport.Top), new Point(right, viewport.Bottom));
			}
		}

		/// <summary>
		/// Gets the maximum size an item has in the current state.
		/// </summary>
		/// <returns>Returns the recorded maximum size.</returns>
		internal Size GetMaximumItemSize() {
			double maxItemWidth = 0;
			double maxItemHeight = 0;

			foreach (UIElement child in Children) {
				maxItemWidth = Math.Max(maxItemWidth, child.DesiredSize.Width);
				maxItemHeight = Math.Max(maxItemHeight, child.DesiredSize.Height);
			}

			return new Size(maxItemWidth, maxItemHeight);
		}
		#endregion

		#region Position and size of items
		/// <summary>
		/// Gets the position of an item.
		/// </summary>
		/// <param name="index">Index of the item to look for.</param>
		/// <returns>The rect area the item is located at.</returns>
		public virtual Rect GetItemPosition(int index) {
			// Valid indexes run from 0 to Items.Count - 1. Anything else throws instead of reading
			// the table.
			if (index < 0 || index >= Owner.Items.Count) {
				throw new IndexOutOfRangeException();
			}

			var offset = ScrollingTable.FindByIndex(index).Offset;
			var length = ScrollingTable.GetLength(index);

			if (Orientation == Orientation.Vertical) {
				// The table offset and padding are unzoomed, so the whole rect is scaled to render
				// coordinates.
				return new Rect(
					ConvertToRenderCoordinates(Padding.Left),
					ConvertToRenderCoordinates(Padding.Top + offset),
					ConvertToRenderCoordinates(NonScrollingLength),
					ConvertToRenderCoordinates(length));
			} else {
				return new Rect(
					ConvertToRenderCoordinates(Padding.Left + offset),
					ConvertToRenderCoordinates(Padding.Top),
					ConvertToRenderCoordinates(length),
					ConvertToRenderCoordinates(NonScrollingLength));
			}
		}
		#endregion

		/// <summary>
		/// Raises the propertychanged event for a property.
		/// </summary>
		protected void RaisePropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
