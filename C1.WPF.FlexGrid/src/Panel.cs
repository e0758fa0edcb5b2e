using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Diagnostics;
using C1.Util;

namespace C1.WPF.FlexGrid
{
    /// <summary>
    /// Represents a panel of the <see cref="C1FlexGrid"/> with a particular cell type.
    /// </summary>
    public class GridPanel : Panel
    {
        #region ** fields & ctor

        /// <summary>
        /// Grid that supplies the cell factory, merge manager, editor and group-header settings;
        /// every layout path dereferences it.
        /// </summary>
        private C1FlexGrid _grid;
        private RowCollection _rows;
        private ColumnCollection _cols;
        private CellRange _viewRange;
        private CellType _cellType;
        private Point _scrollPos;
        /// <summary>
        /// Realized cell elements keyed by their merged range; each key maps to exactly one child
        /// in Children.
        /// </summary>
        private CellRangeDictionary _cells;
        /// <summary>
        /// Scratch set rebuilt on each arrange with the ranges that should be visible; only the
        /// keys are used, values stay null.
        /// </summary>
        private CellRangeDictionary _showCells;
        /// <summary>
        /// Reused buffer of keys to remove, because _cells cannot be modified while its keys are
        /// being enumerated.
        /// </summary>
        private List<CellRange> _removeCells;

        /// <summary>
        /// rowHeight and colWidth are handed to the row and column collections as their default
        /// item sizes.
        /// </summary>
        internal GridPanel(C1FlexGrid grid, CellType cellType, int rowHeight, int colWidth)
        {
            _grid = grid;
            _cellType = cellType;
            _cells          = new CellRangeDictionary();
            _showCells      = new CellRangeDictionary();
            _removeCells    = new List<CellRange>();
            _viewRange      = CellRange.Empty;
            this.Rows       = new RowCollection(this, rowHeight);
            this.Columns    = new ColumnCollection(this, colWidth);
            // Left/top alignment keeps the panel at its measured total size so cell positions
            // start at the origin.
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
        }
        #endregion

        #region ** object model

        /// <summary>
        /// Gets a reference to the <see cref="C1FlexGrid"/> that owns this panel.
        /// </summary>
        public C1FlexGrid Grid
        {
            get { return _grid; }
        }

        /// <summary>
        /// Gets the <see cref="RowCollection"/> that contains the rows in this panel.
        /// </summary>
        public RowCollection Rows
        {
            get { return _rows; }
            // Moves the change subscription from the old collection to the new one, then drops
            // every realized cell because their ranges refer to the old rows.
            set
            {
                if (_rows != null)
                {
                    _rows.CollectionChanged -= new NotifyCollectionChangedEventHandler(_rowsCols_CollectionChanged);
                }
                _rows = value;
                if (_rows != null)
                {
                    _rows.CollectionChanged += new NotifyCollectionChangedEventHandler(_rowsCols_CollectionChanged);
                }
                _cells.Clear();
                Children.Clear();
            }
        }

        /// <summary>
        /// Gets the <see cref="ColumnCollection"/> that contains the columns in this panel. 
        /// </summary>
        public ColumnCollection Columns
        {
            get { return _cols; }
            // Same pattern as Rows: resubscribe, then discard realized cells since their column
            // indices no longer apply.
            set
            {
                if (_cols != null)
                {
                    _cols.CollectionChanged -= new NotifyCollectionChangedEventHandler(_rowsCols_CollectionChanged);
                }
                _cols = value;
                if (_cols != null)
                {
                    _cols.CollectionChanged += new NotifyCollectionChangedEventHandler(_rowsCols_CollectionChanged);
                }
                _cells.Clear();
                Children.Clear();
            }
        }

        /// <summary>
        /// Gets the <see cref="CellType"/> of cells in this panel.
        /// </summary>
        public CellType CellType
        {
            get { return _cellType; }
        }

        /// <summary>
        /// Gets a HitTestInfo instance with relevant information about a given point on this panel.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public HitTestInfo HitTest(RoutedEventArgs e)
        {
            return new HitTestInfo(this, e);
        }

        /// <summary>
        /// Gets the optimal size for a given column.
        /// </summary>
        /// <param name="col">The column to measure.</param>
        /// <param name="extra">Extra space to include in the measurement.</param>
        /// <param name="allCells"><b>True</b> means measure all cells, <b>false</b> means measure
        /// just the cells that are already loaded (realized).</param>
        /// <returns>The measured column width.</returns>
        public double AutoSizeColumn(int col, double extra, bool allCells)
        {
            // Starts at -1 so a column with no measurable cells returns -1 after Math.Ceiling,
            // letting callers tell "nothing measured" from a real width.
            double rtn = -1;
            if (allCells)
            { // expensive: enumerate all cells by creating them temporarily
                // Widens the view range to the whole panel while measuring so merge lookups can
                // span beyond the visible area; UpdateViewRange below restores it.
                _viewRange = new CellRange(0, 0, Rows.Count - 1, Columns.Count - 1);
                for (int r = 0; r < Rows.Count; r++)
                {
                    double rowHeight = Rows[r].ActualHeight;
                    // Rows with zero height, such as hidden or collapsed rows, do not contribute
                    // to the width.
                    if (rowHeight > 0)
                    {
                        CellRange rng = _grid.GetMergedRange(this, new CellRange(r, col));
                        // A vertically merged cell is measured against the combined height of all
                        // rows it spans, for example two 20-pixel rows give 40.
                        if (rng.RowSpan > 1)
                        {
                            rowHeight = 0;
                            for (int rr = rng.Row; rr <= rng.Row2; rr++)
                            {
                                rowHeight += Rows[rr].ActualHeight;
                            }
                        }
                        Size desSize = MeasureCell(r, col, double.PositiveInfinity, rowHeight);
                        // A horizontally merged cell's width is shared across its columns: a
                        // 300-pixel cell spanning 3 columns counts as 100 per column, plus extra.
                        rtn = Math.Max(rtn, desSize.Width / rng.ColumnSpan + extra);
                    }
                }
                // Restores the real view range that was widened above; leaving the full range
                // would make the merge code scan every row.
                UpdateViewRange();
            }
            else
            { // fast: go through the cells that already exist
                // Only realized cells are examined, so the result reflects just the rows currently
                // on screen.
                foreach (CellRange rng in _cells.Keys)
                {
                    if (rng.Column == col)
                    {
                        FrameworkElement e = _cells[rng];
                        if (e != null)
                        {
                            // Height is capped at the cell's current MaxHeight, which arrange sets
                            // to its bounds, so wrapped text is measured at its real height.
                            Size desSize = GetDesiredSize(e, new Size(double.PositiveInfinity, e.MaxHeight));
                            rtn = Math.Max(rtn, desSize.Width / rng.ColumnSpan + extra);
                        }
                    }
                }
            }
            return Math.Ceiling(rtn);
        }

        /// <summary>
        /// Gets the optimal size for a given row.
        /// </summary>
        /// <param name="row">The row to measure.</param>
        /// <param name="extra">Extra space to include in the measurement.</param>
        /// <param name="allCells"><b>True</b> means measure all cells, <b>false</b> means measure
        /// just the cells that are already loaded (realized).</param>
        /// <returns>The measured row height.</returns>
        public double AutoSizeRow(int row, double extra, bool allCells)
        {
            // -1 means no cell was measured, the same convention as AutoSizeColumn.
            double rtn = -1;
            if (allCells)
            { // expensive: enumerate all cells by creating them temporarily
                // Unlike AutoSizeColumn, the view range is not widened here, so merged ranges are
                // limited by the current view.
                for (int c = 0; c < Columns.Count; c++)
                {
                    double colWidth = Columns[c].ActualWidth;
                    if (colWidth > 0)
                    {
                        CellRange rng = _grid.GetMergedRange(this, new CellRange(row, c));
                        // A horizontally merged cell is measured at the summed width of its
                        // columns, for example 80 plus 60 gives 140.
                        if (rng.ColumnSpan > 1)
                        {
                            colWidth = 0;
                            for (int cc = rng.Column; cc <= rng.Column2; cc++)
                            {
                                colWidth += Columns[cc].ActualWidth;
                            }
                        }
                        Size desSize = MeasureCell(row, c, colWidth, double.PositiveInfinity);
                        // Height is divided among spanned rows: a 90-pixel cell over 3 rows counts
                        // as 30 per row.
                        rtn = Math.Max(rtn, desSize.Height / rng.RowSpan + extra);
                    }
                }
            }
            else
            { // fast: go through the cells that already exist
                foreach (CellRange rng in _cells.Keys)
                {
                    if (rng.Row == row)
                    {
                        FrameworkElement e = _cells[rng];
                        if (e != null)
                        {
                            // Width is capped at the cell's current MaxWidth so text wraps the way
                            // it does on screen.
                            Size desSize = GetDesiredSize(e, new Size(e.MaxWidth, double.PositiveInfinity));
                            rtn = Math.Max(rtn, desSize.Height / rng.RowSpan + extra);
                        }
                    }
                }
            }
            return Math.Ceiling(rtn);
        }

        /// <summary>
        /// Gets the bounding rectangle for the cells in a <see cref="CellRange"/>.
        /// </summary>
        /// <remarks>
        /// The bounding rectangles include the effects of merged cells, scrolling, cell padding, and frozen rows and columns.
        /// Note: cells that are completely out of view (scrolled away) return an empty rectangle.
        /// However rangess that are partially out of view can return a bounding rectangle that extends beyond the available client area.
        /// </remarks>
        /// <param name="rng"><see cref="CellRange"/> for which the rectangle is returned.</param>
        /// <returns>A <see cref="Rect"/> containing the range's bounding rectangle.</returns>
        public Rect GetCellRect(CellRange rng)
        {
            return GetCellRect(rng, false, true);
        }

        /// <summary>
        /// Gets the bounding rectangle for a cell.
        /// </summary>
        /// <remarks>
        /// The bounding rectangles include the effects of merged cells, scrolling, cell padding, and frozen rows and columns.
        /// Cells that are completely out of view (scrolled away) return an empty rectangle.
        /// </remarks>
        /// <param name="row">Row index of the cell.</param>
        /// <param name="col">Column index of the cell.</param>
        /// <returns>A <see cref="Rect"/> containing the cell's bounding rectangle.</returns>
        public Rect GetCellRect(int row, int col)
        {
            return GetCellRect(row, col, false, true);
        }

        /// <summary>
        /// Gets an element that represents a cell.
        /// </summary>
        /// <param name="rng">
        /// <see cref="CellRange"/> of the cell.
        /// If no cell element exists for that range, null is returned.
        /// </param>
        /// <returns>
        /// The <see cref="FrameworkElement"/> that represents the cell.
        /// Depending on the type of panel, the actual type of the cell can be
        /// TextBlock, Image, CheckBox, or other custom types.
        /// </returns>
        public FrameworkElement GetCellElement(CellRange rng)
        {
            FrameworkElement rtn = null;
            _cells.TryGetValue(rng, out rtn);
            return rtn;
        }

        /// <summary>
        /// Gets or sets the value of a cell in the panel.
        /// </summary>
        /// <remarks>
        /// This indexer deals with "raw" values, so if bound to dates, for example,
        /// it will return DateTime values instead of formatted strings.
        /// If the <see cref="GridRow"/> containing the cell does not have a <see cref="DataItem"/> 
        /// owner grid's <see cref="C1FlexGrid.CollectionView"/> capabilities is used instead.
        /// </remarks>
        /// <param name="row">Index of the cell's row.</param>
        /// <param name="col">Index of the cell's column.</param>
        /// <returns>The cell value.</returns>
        public object this[int row, Column col]
        {
            get { return Rows[row][col]; }
            set
            {
                Rows[row][col] = value;
                // Only non-Cell panels get a targeted refresh here; the Cell panel is left to the
                // grid's own change handling.
                if (this.CellType != CellType.Cell)
                {   // invalidate just the row/col intersection
                    Invalidate(new CellRange(row, col.Index));
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of a cell in the panel.
        /// </summary>
        /// <remarks>
        /// This indexer deals with "raw" values, so if bound to dates, for example,
        /// it will return DateTime values instead of formatted strings.
        /// If the <see cref="GridRow"/> containing the cell does not have a <see cref="GridRow.DataItem"/> 
        /// owner grid's <see cref="C1FlexGrid.CollectionView"/> capabilities is used instead.
        /// </remarks>
        /// <param name="row">Index of the cell's row.</param>
        /// <param name="col">Index of the cell's column.</param>
        /// <returns>The cell value.</returns>
        public object this[int row, int col]
        {
            get { return this[row, Columns[col]]; }
            set { this[row, Columns[col]] = value; }
        }

        /// <summary>
        /// Gets or sets the value of a cell in the panel.
        /// </summary>
        /// <remarks>
        /// This indexer deals with "raw" values, so if bound to dates, for example,
        /// it will return DateTime values instead of formatted strings.
        /// If the <see cref="GridRow"/> containing the cell does not have a <see cref="GridRow.DataItem"/> 
        /// owner grid's <see cref="C1FlexGrid.CollectionView"/> capabilities is used instead.
        /// </remarks>
        /// <param name="row">Index of the cell's row.</param>
        /// <param name="colName">Name of the cell's column.</param>
        /// <returns>The cell value.</returns>
        public object this[int row, string colName]
        {
            get { return this[row, Columns[colName]]; }
            set { this[row, Columns[colName]] = value; }
        }

        /// <summary>
        /// Gets the formatted value of a cell.
        /// </summary>
        /// <param name="row">Index of the cell's row.</param>
        /// <param name="col">Index of the cell's column.</param>
        /// <returns>The cell value formatted using the column's <see cref="Column.Format"/> property.</returns>
        public object GetDataFormatted(int row, int col)
        {
            return Rows[row].GetDataFormatted(Columns[col]);
        }

        /// <summary>
        /// Gets the raw value of a cell.
        /// </summary>
        /// <param name="row">Index of the cell's row.</param>
        /// <param name="col">Index of the cell's column.</param>
        /// <returns>The cell value without any conversion or formatting.</returns>
        public object GetDataRaw(int row, int col)
        {
            return Rows[row].GetDataRaw(Columns[col]);
        }

        /// <summary>
        /// Causes the panel to immediately redraw its cells.
        /// </summary>
        /// <remarks>
        /// Call this method when you make changes to the grid settings and
        /// you want the change to be reflected immediately onscreen.
        /// For example, you may want to call this method to make the grid
        /// reflect changes in cell styles.
        /// </remarks>
        public void Invalidate()
        {
            Invalidate(CellRange.Empty);
        }

        /// <summary>
        /// Causes the panel to immediately redraw a range of cells.
        /// </summary>
        /// <param name="rng">Range of cells to be invalidated.</param>
        public void Invalidate(CellRange rng)
        {
            // initialize range if necessary
            if (rng.Row < 0)
            {
                rng.Row = 0;
                rng.Row2 = Rows.Count - 1;
            }
            if (rng.Column < 0)
            {
                rng.Column = 0;
                rng.Column2 = Columns.Count - 1;
            }

            // don't update cells that are out of range
            if (rng.IsValid)
            {
                if (!ViewRange.Intersects(rng) &&
                    !Columns.IsFrozen(rng.LeftColumn) &&
                    !Rows.IsFrozen(rng.TopRow))
                {
                    return;
                }
            }

            // remove elements in the range
            _removeCells.Clear();
            foreach (CellRange key in _cells.Keys)
            {
                // Invalid keys are always dropped as well so stale entries do not survive a
                // refresh.
                if (!key.IsValid || key.Intersects(rng))
                {
                    _removeCells.Add(key);
                }
            }
            for (int i = 0; i < _removeCells.Count; i++)
            {
                RemoveCell(_removeCells[i]);
            }

            // if no cells were removed, the layout won't change so make sure it does change
            if (_removeCells.Count == 0)
            {
                this.InvalidateArrange();
                UpdateViewRange();
            }
        }

        internal bool IsEmpty()
        {
            return _cells.Count == 0;
        }

        /// <summary>
        /// Creates a temporary cell through the factory and adds it as a child because measuring
        /// relies on it being in the visual tree; it is removed and disposed right away.
        /// </summary>
        private Size MeasureCell(int row, int col, double colWidth, double rowHeight)
        {
            ICellFactory cellFactory = _grid.GetCellFactory();
            FrameworkElement e = cellFactory.CreateCell(_grid, this.CellType, new CellRange(row, col));
            Children.Add(e);
            e.Measure(new Size(colWidth, rowHeight));
            Size desSize = e.DesiredSize;
            Children.Remove(e);
            cellFactory.DisposeCell(_grid, this.CellType, e);
            return desSize;
        }
        #endregion

        #region ** layout

        /// <summary>
        /// Gets the range of cells that are visible in the panel.
        /// </summary>
        internal CellRange ViewRange
        {
            get { return _viewRange; }
        }

        /// <summary>
        /// Sets/gets the scroll position within this panel.
        /// </summary>
        internal Point ScrollPosition
        {
            get { return _scrollPos; }
            set
            {
                // Scroll offsets are zero or negative: content moves up or left as you scroll, so
                // positive values are clamped to 0.
                if (value.X > 0) value.X = 0;
                if (value.Y > 0) value.Y = 0;
                if (value != _scrollPos)
                {
                    _scrollPos = value;
                    // Arrange runs before the view range is recomputed; UpdateViewRange asks for
                    // another arrange only if the range changed.
                    this.InvalidateArrange();
                    UpdateViewRange();
                }
            }
        }

        /// <summary>
        /// Updates the view range based on the current scroll position.
        /// </summary>
        internal bool UpdateViewRange()
        {
            CellRange oldRange = _viewRange;
            _viewRange = GetViewRange(this.ScrollPosition);
            if (_viewRange != oldRange)
            {
                this.InvalidateArrange();
                return true;
            }
            return false;
        }

        internal CellRange GetViewRange(Point scrollPosition)
        {
            // Uses DesiredSize, which MeasureOverride sets to the full content size, as the
            // viewport extent.
            Size size = this.DesiredSize;
            double ftc = Columns.GetFrozenSize();
            double ftr = Rows.GetFrozenSize();
            // Starts at the first non-frozen row and column; when frozen content fills the panel,
            // those starting indices are all that is returned.
            CellRange rng = new CellRange(Rows.Frozen, Columns.Frozen);
            if (ftr < size.Height)
            {
                // Frozen items take up the top of the viewport, so the first scrollable row is the
                // one at the frozen height plus the scroll offset. For example, frozen height 40
                // and scroll -100 give position 140.
                rng.Row = Rows.GetItemAt(ftr - scrollPosition.Y);
                // The -1 selects the last pixel inside the viewport; the clamp keeps the index
                // within Rows.Count when content is shorter than the panel.
                rng.Row2 = Math.Min(Rows.GetItemAt(size.Height - scrollPosition.Y - 1), Rows.Count - 1);
            }
            if (ftc < size.Width)
            {
                rng.Column = Columns.GetItemAt(ftc - scrollPosition.X);
                rng.Column2 = Math.Min(Columns.GetItemAt(size.Width - scrollPosition.X - 1), Columns.Count - 1);
            }
            return rng;
        }

        internal Rect GetCellRect(CellRange rng, bool clipToView, bool honorGroups)
        {
            // A multi-cell range is the union of its top-left and bottom-right cell rectangles.
            Rect rect = GetCellRect(rng.TopRow, rng.LeftColumn, clipToView, honorGroups);
            if (!rng.IsSingleCell)
            {
                Rect rect2 = GetCellRect(rng.BottomRow, rng.RightColumn, clipToView, honorGroups);
                rect.Union(rect2);
            }
            return rect;
        }
        internal Rect GetCellRect(int row, int col, bool clipToView, bool honorGroups)
        {
            // adjust row/col
            if (col < 0) col = 0;
            if (row < 0) row = 0;
            if (row >= Rows.Count || col >= Columns.Count)
            {
                return Rect.Empty;
            }

            // get bounds
            double dx = Columns.IsFrozen(col) ? 0 : _scrollPos.X;
            double dy = Rows.IsFrozen(row) ? 0 : _scrollPos.Y;

            // honor row groups or not
            bool rowgroupHeadesFrozen = _grid.AreRowGroupHeadersFrozen;
            if (honorGroups && this.CellType == CellType.Cell &&
                Rows[row] is GroupRow)
            {
                // Frozen group headers stay put horizontally, but only when the grid has no
                // child-items property; this matches suppressScroll in ArrangeOverride.
                if (rowgroupHeadesFrozen && _grid.GetChildItemsPropertyInfo() == null)
                {
                    dx = 0;
                }
            }

            Rect rect = new Rect(
                _cols.GetItemPosition(col) + dx,
                _rows.GetItemPosition(row) + dy,
                _cols.GetItemSize(col),
                _rows.GetItemSize(row));

            // clip to actual view area
            if (clipToView)
            {
                // Pulls the top and left edges of a scrolled cell in to the frozen boundary so it
                // never reports area hidden behind frozen cells. For example, Y 10 with a frozen
                // height of 30 becomes Y 30 and the height shrinks by 20, floored at 0.
                if (!Rows.IsFrozen(row))
                {
                    double ft = Rows.GetFrozenSize();
                    if (rect.Y < ft)
                    {
                        double b = rect.Bottom;
                        rect.Y = ft;
                        rect.Height = Math.Max(0, b - rect.Y);
                    }
                }
                if (!Columns.IsFrozen(col))
                {
                    double fl = Columns.GetFrozenSize();
                    if (rect.X < fl)
                    {
                        double ri = rect.Right;
                        rect.X = fl;
                        rect.Width = Math.Max(0, ri - rect.X);
                    }
                }
            }
            
            // done
            return rect;
        }

        internal double Indent
        {
            get { return _cols.Indent; }
            set { _cols.Indent = value; }
        }

        internal void ActivateEditor(FrameworkElement editor, CellRange rng)
        {
            // The editor takes over the whole merged range, replacing the display element there;
            // UpdateLayout makes it arranged before it is used.
            rng = _grid.GetMergedRange(this, rng);
            RemoveCell(rng);
            AddCell(editor, rng);
            this.UpdateLayout();
        }
        #endregion

        #region ** event handlers

        private void _rowsCols_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Changing rows or columns changes the total size, so measure, cached cells and the
            // view range all have to be refreshed.
            this.InvalidateMeasure();
            this.Invalidate();
            UpdateViewRange();
        }

        #endregion

        #region ** layout overrides

        protected override Size MeasureOverride(Size availableSize)
        {
            // The panel always asks for its full content size whatever space is offered; scrolling
            // is done by offsetting cells in arrange.
            return new Size(_cols.GetTotalSize(), _rows.GetTotalSize());
        }
        protected override Size ArrangeOverride(Size finalSize)
        {
            // update visible range and hook up cells before arranging anything
            UpdateViewRange();

            // reset cells dictionary
            _showCells.Clear();

            bool rowgroupHeadesFrozen = _grid.AreRowGroupHeadersFrozen;
            
            // With frozen group headers and no child-items property, group rows are laid out from
            // column 0 so their header remains visible while scrolled.
            bool suppressScroll = _grid != null && rowgroupHeadesFrozen != false && _grid.GetChildItemsPropertyInfo() == null;

            // figure out which cells to show
            foreach (int r in this.Rows.EnumerateVisibleElements(_viewRange.TopRow, _viewRange.BottomRow))
            {
                var columnIndex = suppressScroll && Rows[r] is GroupRow ? 0 : _viewRange.LeftColumn;

                foreach (int c in this.Columns.EnumerateVisibleElements(columnIndex, _viewRange.RightColumn))
                {
                    // Visible cells are keyed by merged range, so a merged block yields a single
                    // element no matter how many of its cells are visible.
                    CellRange rng = _grid.GetMergedRange(this, new CellRange(r, c));
                    _showCells[rng] = null;
                }
            }

            // add active editor to those cells (to prevent SelectionChangedBubbleBehavior).
            if (CellType == CellType.Cell && _grid != null && _grid.ActiveEditor != null)
            {
                var border = _grid.ActiveEditor as Border;
                if (border != null && !(border.Child is CheckBox))
                {
                    var rng = new CellRange(border);
                    _showCells[rng] = null;
                }
            }

            // remove old cells that are no longer visible
            _removeCells.Clear();
            // Removal happens before creation so disposed cells can be reused by the factory.
            foreach (CellRange rng in _cells.Keys)
            {
                if (!_showCells.ContainsKey(rng))
                {
                    _removeCells.Add(rng);
                }
            }
            foreach (var rng in _removeCells)
            {
                RemoveCell(rng);
            }

            // add cells that have just become visible
            foreach (CellRange rng in _showCells.Keys)
            {
                CreateCell(rng);
            }

            // layout cells
            foreach (KeyValuePair<CellRange, FrameworkElement> pair in _cells)
            {
                CellRange rng = pair.Key;
                FrameworkElement cell = pair.Value;
                // Cells left over from a shrink are hidden, not arranged, because GetCellRect
                // would return an empty rect for them.
                if (rng.Row < 0 || rng.Row >= Rows.Count || rng.Column < 0 || rng.Column >= Columns.Count)
                {
                    // do not show cells that are outside the panel's rows and columns
                    cell.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    Rect bounds = GetCellRect(rng);
                    // MaxWidth and MaxHeight hold the cell to its slot; GetDesiredSize lifts them
                    // temporarily when autosizing.
                    cell.MaxWidth = bounds.Width;
                    cell.MaxHeight = bounds.Height;
                    if (Rows.Frozen > 0 || Columns.Frozen > 0)
                    {
                        // A clip left from an earlier pass is cleared first, so a cell that
                        // scrolled out from under the frozen area draws in full again.
                        cell.Clip = null;
                        if (!Columns.IsFrozen(rng.Column) || !Rows.IsFrozen(rng.Row))
                        {
                            Rect rectClip = new Rect(0, 0, bounds.Width, bounds.Height);
                            if (!Columns.IsFrozen(rng.Column))
                            {
                                double frozenWidth = Columns.GetFrozenSize();
                                if (frozenWidth > 0 && bounds.X < frozenWidth)
                                {
                                    // Hides the part of a scrolling cell that lies under frozen
                                    // columns. For example, bounds.X 20 with a frozen width 50
                                    // clips the first 30 pixels.
                                    rectClip.X = frozenWidth - bounds.X;
                                }
                            }
                            if (!Rows.IsFrozen(rng.Row))
                            {
                                double frozenHeight = Rows.GetFrozenSize();
                                if (frozenHeight > 0 && bounds.Y < frozenHeight)
                                {
                                    rectClip.Y = frozenHeight - bounds.Y;
                                }
                            }
                            if (rectClip.X > 0 || rectClip.Y > 0)
                            {
                                cell.Clip = new RectangleGeometry(){
                                    Rect = rectClip
                                };
                            }
                        }
                    }
                    cell.Measure(new Size(bounds.Width, bounds.Height));
                    cell.Arrange(bounds);
                }
            }
            return new Size(_cols.GetTotalSize(), _rows.GetTotalSize());
        }

        private static Size GetDesiredSize(FrameworkElement cell, Size maxSize)
        {
            // MaxWidth and MaxHeight are lifted during measurement so the desired size is not
            // capped by the current slot, then restored.
            double oldMaxWidth   = cell.MaxWidth;
            double oldMaxHeight  = cell.MaxHeight;
            cell.MaxWidth        = double.PositiveInfinity;
            cell.MaxHeight       = double.PositiveInfinity;

            cell.Measure(maxSize);

            Size ds       = cell.DesiredSize;
            cell.MaxWidth  = oldMaxWidth;
            cell.MaxHeight = oldMaxHeight;

            return ds; 
        }

        private void CreateCell(CellRange rng)
        {
            // don't create cell if already there
            if (_cells.ContainsKey(rng))
            {
                return;
            }

            // create and initialize cell
            FrameworkElement cell = _grid.CreateCell(this, rng);
            AddCell(cell, rng);
        }
        private void AddCell(FrameworkElement cell, CellRange rng)
        {
            // Grid attached properties record the cell position and span; spans use Math.Abs so
            // they stay positive.
            Debug.Assert(rng.IsValid);
            cell.SetValue(System.Windows.Controls.Grid.RowProperty, rng.TopRow);
            cell.SetValue(System.Windows.Controls.Grid.ColumnProperty, rng.LeftColumn);
            cell.SetValue(System.Windows.Controls.Grid.RowSpanProperty, Math.Abs(rng.RowSpan));
            cell.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, Math.Abs(rng.ColumnSpan));
            Children.Add(cell);
            _cells[rng] = cell;
        }
        /// <summary>
        /// Does nothing when the range has no realized element, so it can be called on any range.
        /// </summary>
        private void RemoveCell(CellRange rng)
        {
            FrameworkElement cell;
            // Removes the element from the dictionary and the visual tree before handing it to the
            // grid for disposal.
            if (_cells.TryGetValue(rng, out cell))
            {
                _cells.Remove(rng);
                Children.Remove(cell);
                _grid.DisposeCell(this, cell);
            }
        }
        #endregion
    }

    /// <summary>
    /// Provides information about a particular (row,col) position on the <see cref="C1FlexGrid"/>.
    /// </summary>
    public class HitTestInfo
    {
        // ** fields

        private C1FlexGrid _grid;
        private GridPanel _panel;
        private Point _pt;
        private int _row;
        private int _col;
        private RoutedEventArgs _me;

        // ** ctors
        internal HitTestInfo(C1FlexGrid grid, RoutedEventArgs e)
        {
            _me = e;
            Initialize(grid, C1InputEventArgs.GetPosition(e, grid));
        }
        internal HitTestInfo(GridPanel panel, RoutedEventArgs e)
        {
            _me = e;
            Initialize(panel, C1InputEventArgs.GetPosition(e, panel));
        }
        internal HitTestInfo(C1FlexGrid grid, Point pt)
        {
            Initialize(grid, pt);
        }

        // ** properties

        /// <summary>
        /// Gets the <see cref="CellType"/> at the position in the HitTestInfo.
        /// </summary>
        public CellType CellType
        {
            get { return _panel == null ? CellType.None : _panel.CellType; }
        }

        /// <summary>
        /// Gets the <see cref="GridPanel"/> at the position in the HitTestInfo.
        /// </summary>
        public GridPanel Panel
        {
            get { return _panel; }
        }

        /// <summary>
        /// Gets the coordinates used in this HitTestInfo object.
        /// </summary>
        public Point Point
        {
            get { return _pt; }
        }

        /// <summary>
        /// Gets the row index of the cell at the position in the HitTestInfo.
        /// </summary>
        public int Row
        {
            get { return _row; }
        }

        /// <summary>
        /// Gets the column index of the cell at the position in the HitTestInfo.
        /// </summary>
        public int Column
        {
            get { return _col; }
        }
        /// <summary>
        /// Gets the <see cref="CellRange"/> at the position in the HitTestInfo.
        /// </summary>
        public CellRange CellRange
        {
            get { return new CellRange(_row, _col); }
        }

        /// <summary>
        /// Gets the <see cref="Rect"/> of the cell at the position in the HitTestInfo.
        /// </summary>
        public Rect Rect
        {
            get
            {
                return _panel == null || _row <= -1 || _col <= -1
                    ? Rect.Empty
                    : _panel.GetCellRect(_row, _col);
            }
        }

        /// <summary>
        /// Gets the mouse event that generated this hit test
        /// </summary>
        public RoutedEventArgs MouseEventArgs
        {
            get { return _me; }
        }

        private void Initialize(C1FlexGrid grid, Point pt)
        {
            _grid = grid;
            _pt = pt;
            // -1 marks "no cell"; it is the result when the grid has no size or no panel is hit.
            _row = _col = -1;

            // make sure there's something in the grid
            grid.UpdateLayout();
            Size size = grid.RenderSize;
            if (size.Width == 0 || size.Height == 0)
            {
                return;
            }

            
            // find child panel that was hit
            GridPanel panelClicked = null;
            // Walks up from the visual under the point to the first GridPanel ancestor; the loop
            // body is empty on purpose.
            for (Visual v = grid.InputHitTest(pt) as Visual;
                    v != null && panelClicked == null;
                    panelClicked = v as GridPanel, v = VisualTreeHelper.GetParent(v) as Visual)
            { }

            // and initialize info
            if (panelClicked != null)
            {
                // Converts the point into panel coordinates before the row and column lookup.
                pt = grid.TransformToVisual(panelClicked).Transform(pt);
                Initialize(panelClicked, pt);
            }
        }
        private void Initialize(GridPanel panel, Point pt)
        {
            _grid = panel.Grid;
            _panel = panel;
            _pt = pt;
            _row = _col = -1;

            double frozenColumns = _panel.Columns.GetFrozenSize();
            double frozenRows = _panel.Rows.GetFrozenSize();
            var scrollPosition = _panel.ScrollPosition;

            // Points inside the frozen area map to item positions directly; everywhere else the
            // scroll offset, which is zero or negative, is taken away to get the content position.
            if (pt.X < 0 || pt.X > frozenColumns)
            {
                pt.X -= scrollPosition.X;
            }
            if (pt.Y < 0 || pt.Y > frozenRows)
            {
                pt.Y -= scrollPosition.Y;
            }
            _row = _panel.Rows.GetItemAt(pt.Y);
            _col = _panel.Columns.GetItemAt(pt.X);
        }
        private Point EnsurePointForLandscape(Point pt)
        {
            return pt;
        }
    }
}
