// Stand-in for the vendor library C1.WPF.FlexGrid: the grid control. It shows four GridPanels
// (C1.WPF.FlexGrid): the data cells, the column headers, the row headers and the top-left corner, which share
// their rows and columns, with two scroll bars. Rows come from ItemsSource (one row per item,
// columns generated from the item type's properties) or are added in code. It selects with the
// mouse and keys (through KeyboardHandler, C1.WPF.FlexGrid), edits a cell on F2 or a double click unless
// IsReadOnly, copies and pastes text, sizes rows and columns to their content and prints.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using C1.Util;

namespace C1.WPF.FlexGrid
{
    public class C1FlexGrid : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(C1FlexGrid),
            new PropertyMetadata(null, (d, e) => ((C1FlexGrid)d).OnItemsSourceChanged()));

        private readonly CellFactory _defaultCellFactory = new CellFactory();
        private readonly MergeManager _defaultMergeManager = new MergeManager();
        private readonly KeyboardHandler _keyboardHandler;
        private readonly System.Windows.Controls.Grid _root;
        private ICollectionView _view;
        private CellRange _selection = CellRange.Empty;
        private HeadersVisibility _headersVisibility;
        private AllowMerging _allowMerging;
        private IMergeManager _mergeManager;
        private ICellFactory _cellFactory;

        public C1FlexGrid()
        {
            Cells = new GridPanel(this, CellType.Cell, 24, 80);
            ColumnHeaders = new GridPanel(this, CellType.ColumnHeader, 24, 80);
            RowHeaders = new GridPanel(this, CellType.RowHeader, 24, 40);
            TopLeftCells = new GridPanel(this, CellType.TopLeft, 24, 40);
            ColumnHeaders.Columns = Cells.Columns;
            RowHeaders.Rows = Cells.Rows;
            TopLeftCells.Rows = ColumnHeaders.Rows;
            TopLeftCells.Columns = RowHeaders.Columns;
            ColumnHeaders.Rows.Add(new Row());
            RowHeaders.Columns.Add(new Column());
            ScrollBarVertical = new ScrollBar { Orientation = Orientation.Vertical, SmallChange = 24 };
            ScrollBarHorizontal = new ScrollBar { Orientation = Orientation.Horizontal, SmallChange = 80 };
            ScrollBarVertical.ValueChanged += (s, e) => ApplyScrollPosition();
            ScrollBarHorizontal.ValueChanged += (s, e) => ApplyScrollPosition();

            var root = new System.Windows.Controls.Grid { Background = SystemColors.WindowBrush };
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            root.ColumnDefinitions.Add(new ColumnDefinition());
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition());
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Place(root, TopLeftCells, 0, 0);
            Place(root, ColumnHeaders, 0, 1);
            Place(root, RowHeaders, 1, 0);
            Place(root, Cells, 1, 1);
            Place(root, ScrollBarVertical, 1, 2);
            Place(root, ScrollBarHorizontal, 2, 1);
            _root = root;
            AddVisualChild(root);

            _keyboardHandler = new KeyboardHandler(this);
            SelectionHandler = new SelectionHandler(this);
            Focusable = true;
            AutoGenerateColumns = true;
            AreRowGroupHeadersFrozen = true;
            KeyActionEnter = KeyAction.MoveDown;
            KeyActionTab = KeyAction.MoveAcross;
            ClipboardCopyMode = ClipboardCopyMode.Cells;
            ClipboardPasteMode = ClipboardPasteMode.Cells;
            HeadersVisibility = HeadersVisibility.All;
        }

        public event EventHandler LoadedRows;

        #region ** object model

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public ICollectionView CollectionView
        {
            get { return _view; }
        }

        public GridPanel Cells { get; private set; }

        public GridPanel ColumnHeaders { get; private set; }

        public GridPanel RowHeaders { get; private set; }

        public GridPanel TopLeftCells { get; private set; }

        public RowCollection Rows
        {
            get { return Cells.Rows; }
        }

        public ColumnCollection Columns
        {
            get { return Cells.Columns; }
        }

        public ScrollBar ScrollBarVertical { get; private set; }

        public ScrollBar ScrollBarHorizontal { get; private set; }

        public bool IsReadOnly { get; set; }

        public bool AutoGenerateColumns { get; set; }

        public bool AreRowGroupHeadersFrozen { get; set; }

        public KeyAction KeyActionEnter { get; set; }

        public KeyAction KeyActionTab { get; set; }

        public ClipboardCopyMode ClipboardCopyMode { get; set; }

        public ClipboardPasteMode ClipboardPasteMode { get; set; }

        public HeadersVisibility HeadersVisibility
        {
            get { return _headersVisibility; }
            set
            {
                _headersVisibility = value;
                bool columnHeaders = (value & HeadersVisibility.Column) != 0;
                bool rowHeaders = (value & HeadersVisibility.Row) != 0;
                ColumnHeaders.Visibility = columnHeaders ? Visibility.Visible : Visibility.Collapsed;
                RowHeaders.Visibility = rowHeaders ? Visibility.Visible : Visibility.Collapsed;
                TopLeftCells.Visibility = columnHeaders && rowHeaders ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public AllowMerging AllowMerging
        {
            get { return _allowMerging; }
            set { _allowMerging = value; InvalidateCells(); }
        }

        public IMergeManager MergeManager
        {
            get { return _mergeManager; }
            set { _mergeManager = value; InvalidateCells(); }
        }

        public ICellFactory CellFactory
        {
            get { return _cellFactory; }
            set { _cellFactory = value; InvalidateCells(); }
        }

        public CellRange Selection
        {
            get { return _selection; }
            set
            {
                if (value == _selection)
                    return;
                _selection = value;
                Cells.Invalidate();
            }
        }

        public IList SelectedItems
        {
            get
            {
                var items = new List<object>();
                if (IsRangeValid(_selection))
                {
                    for (int r = _selection.TopRow; r <= _selection.BottomRow; r++)
                    {
                        var item = Rows[r].DataItem;
                        if (item != null && !items.Contains(item))
                            items.Add(item);
                    }
                }
                return items;
            }
        }

        public object this[int row, int col]
        {
            get { return Cells[row, col]; }
            set { Cells[row, col] = value; }
        }

        public FrameworkElement ActiveEditor { get; private set; }

        public CellRange EditorRange { get; private set; }

        internal SelectionHandler SelectionHandler { get; private set; }

        public static Type GetUnderlyingType(Type type)
        {
            return type == null ? null : Nullable.GetUnderlyingType(type) ?? type;
        }

        public bool IsRangeValid(CellRange range)
        {
            return range.IsValid && range.BottomRow < Rows.Count && range.RightColumn < Columns.Count;
        }

        public void SelectAll()
        {
            Selection = new CellRange(0, 0, Rows.Count - 1, Columns.Count - 1);
        }

        // Rows that hold child items of their own; this grid shows flat lists only.
        internal PropertyInfo GetChildItemsPropertyInfo()
        {
            return null;
        }

        internal ICellFactory GetCellFactory()
        {
            return _cellFactory ?? _defaultCellFactory;
        }

        internal CellRange GetMergedRange(GridPanel panel, CellRange range)
        {
            var flag = panel.CellType == CellType.Cell ? AllowMerging.Cells : AllowMerging.AllHeaders;
            if ((_allowMerging & flag) == 0 && ActiveEditor == null)
                return range;
            return (_mergeManager ?? _defaultMergeManager).GetMergedRange(this, panel.CellType, range);
        }

        internal FrameworkElement CreateCell(GridPanel panel, CellRange range)
        {
            return GetCellFactory().CreateCell(this, panel.CellType, range);
        }

        internal void DisposeCell(GridPanel panel, FrameworkElement cell)
        {
            GetCellFactory().DisposeCell(this, panel.CellType, cell);
        }

        #endregion

        #region ** rows from ItemsSource

        protected virtual void OnLoadedRows(EventArgs e)
        {
            if (LoadedRows != null)
                LoadedRows(this, e);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            OnLoadedRows(EventArgs.Empty);
        }

        private void OnItemsSourceChanged()
        {
            if (_view != null)
                _view.CollectionChanged -= OnViewChanged;
            _view = ItemsSource == null ? null : CollectionViewSource.GetDefaultView(ItemsSource);
            if (_view != null)
                _view.CollectionChanged += OnViewChanged;
            if (AutoGenerateColumns)
                GenerateColumns();
            LoadRows();
        }

        private void OnViewChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (AutoGenerateColumns && Columns.Count == 0)
                GenerateColumns();
            LoadRows();
        }

        private void LoadRows()
        {
            FinishEditing(false);
            _selection = CellRange.Empty;
            var items = _view == null ? Enumerable.Empty<object>() : _view.Cast<object>();
            // Each item of the view becomes a plain Row, so a grouped ICollectionView gets no
            // group rows here. The library shows a group header row above each group.
            Rows.ResetItems(items.Select(item => new Row { DataItem = item }).ToList());
            OnLoadedRows(EventArgs.Empty);
        }

        // One column per readable property of the item type; for items that are lists, one
        // column per element.
        private void GenerateColumns()
        {
            var columns = new List<Column>();
            var type = GetItemType(ItemsSource);
            if (type != null && typeof(IList).IsAssignableFrom(type))
            {
                int count = _view.Cast<object>().OfType<IList>().Select(l => l.Count).DefaultIfEmpty(0).Max();
                for (int i = 0; i < count; i++)
                    columns.Add(new Column { ColumnName = i.ToString(CultureInfo.InvariantCulture), ItemIndex = i });
            }
            else if (type != null)
            {
                foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.CanRead && property.GetIndexParameters().Length == 0)
                        columns.Add(new Column { ColumnName = property.Name, DataType = property.PropertyType });
                }
            }
            Columns.ResetItems(columns);
        }

        private static Type GetItemType(IEnumerable source)
        {
            if (source == null)
                return null;
            var enumerable = source.GetType().GetInterfaces().Concat(new[] { source.GetType() })
                .FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            if (enumerable != null && enumerable.GetGenericArguments()[0] != typeof(object))
                return enumerable.GetGenericArguments()[0];
            var first = source.Cast<object>().FirstOrDefault(item => item != null);
            return first == null ? null : first.GetType();
        }

        #endregion

        #region ** sizing

        public void AutoSizeRows(int firstRow, int lastRow, double extraSpace)
        {
            for (int r = Math.Max(0, firstRow); r <= Math.Min(lastRow, Rows.Count - 1); r++)
                SetSize(Rows[r], Cells.AutoSizeRow(r, extraSpace, true), RowHeaders.AutoSizeRow(r, extraSpace, true));
        }

        public void AutoSizeColumns(int firstColumn, int lastColumn, double extraSpace)
        {
            for (int c = Math.Max(0, firstColumn); c <= Math.Min(lastColumn, Columns.Count - 1); c++)
                SetSize(Columns[c], Cells.AutoSizeColumn(c, extraSpace, true), ColumnHeaders.AutoSizeColumn(c, extraSpace, true));
        }

        public void AutoSizeFixedColumn(int column, double extraSpace)
        {
            if (column >= 0 && column < RowHeaders.Columns.Count)
                SetSize(RowHeaders.Columns[column], RowHeaders.AutoSizeColumn(column, extraSpace, true), TopLeftCells.AutoSizeColumn(column, extraSpace, true));
        }

        public void AutoSizeFixedRow(int row, double extraSpace)
        {
            if (row >= 0 && row < ColumnHeaders.Rows.Count)
                SetSize(ColumnHeaders.Rows[row], ColumnHeaders.AutoSizeRow(row, extraSpace, true), TopLeftCells.AutoSizeRow(row, extraSpace, true));
        }

        private static void SetSize(RowCol item, double size, double headerSize)
        {
            size = Math.Max(size, headerSize);
            if (size <= 0)
                return;
            var row = item as Row;
            if (row != null)
                row.Height = size;
            else
                ((Column)item).Width = new GridLength(size);
        }

        #endregion

        #region ** scrolling

        private static void Place(System.Windows.Controls.Grid root, FrameworkElement element, int row, int column)
        {
            System.Windows.Controls.Grid.SetRow(element, row);
            System.Windows.Controls.Grid.SetColumn(element, column);
            element.ClipToBounds = true;
            root.Children.Add(element);
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _root;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            var size = base.ArrangeOverride(arrangeBounds);
            SetScrollBar(ScrollBarVertical, Rows.GetTotalSize(), Cells.RenderSize.Height);
            SetScrollBar(ScrollBarHorizontal, Columns.GetTotalSize(), Cells.RenderSize.Width);
            return size;
        }

        private static void SetScrollBar(ScrollBar bar, double total, double viewport)
        {
            bar.Maximum = Math.Max(0, total - viewport);
            bar.ViewportSize = viewport;
            bar.LargeChange = viewport;
            bar.Visibility = total > viewport ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ApplyScrollPosition()
        {
            double x = -ScrollBarHorizontal.Value, y = -ScrollBarVertical.Value;
            Cells.ScrollPosition = new Point(x, y);
            ColumnHeaders.ScrollPosition = new Point(x, 0);
            RowHeaders.ScrollPosition = new Point(0, y);
        }

        internal void ScrollIntoView(int row, int column)
        {
            if (row >= 0 && row < Rows.Count && !Rows.IsFrozen(row))
                Reveal(ScrollBarVertical, Rows.GetItemPosition(row), Rows.GetItemSize(row), Rows.GetFrozenSize(), Cells.RenderSize.Height);
            if (column >= 0 && column < Columns.Count && !Columns.IsFrozen(column))
                Reveal(ScrollBarHorizontal, Columns.GetItemPosition(column), Columns.GetItemSize(column), Columns.GetFrozenSize(), Cells.RenderSize.Width);
        }

        private static void Reveal(ScrollBar bar, double start, double size, double frozen, double viewport)
        {
            if (bar.Value > start - frozen)
                bar.Value = start - frozen;
            else if (bar.Value < start + size - viewport)
                bar.Value = start + size - viewport;
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollBarVertical.Value -= e.Delta / 120.0 * 3 * Rows.DefaultSize;
            e.Handled = true;
        }

        #endregion

        #region ** mouse, keys and editing

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            var hit = new HitTestInfo(this, e);
            // In this stub, clicks on the column headers and the top-left cell are dropped, so
            // columns cannot be sorted or resized with the mouse as they can in the library.
            if (hit.Row < 0 || hit.Row >= Rows.Count || (hit.CellType != CellType.Cell && hit.CellType != CellType.RowHeader))
                return;
            if (ActiveEditor != null && EditorRange.Contains(hit.CellRange))
                return;
            FinishEditing(true);
            Focus();
            if (hit.CellType == CellType.RowHeader)
                Selection = new CellRange(hit.Row, 0, hit.Row, Columns.Count - 1);
            else if (hit.Column >= 0 && hit.Column < Columns.Count)
                Selection = Kbd.IsShiftPressed() && IsRangeValid(_selection)
                    ? new CellRange(hit.Row, hit.Column, _selection.Row2, _selection.Column2)
                    : new CellRange(hit.Row, hit.Column);
            if (e.ClickCount == 2)
                StartEditing();
            e.Handled = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (ActiveEditor != null)
            {
                if (e.Key == Key.Enter || e.Key == Key.Escape)
                {
                    FinishEditing(e.Key == Key.Enter);
                    e.Handled = true;
                }
                return;
            }
            // In this stub, editing starts only on F2 or a double click. The library also opens an
            // editor when a printable key is typed into the selected cell.
            if (e.Key == Key.F2)
                e.Handled = StartEditing();
            else
                _keyboardHandler.HandleKeyDown(e);
        }

        private bool StartEditing()
        {
            var factory = GetCellFactory() as CellFactory;
            if (IsReadOnly || factory == null || ActiveEditor != null || !IsRangeValid(_selection))
                return false;
            var range = new CellRange(_selection.Row, _selection.Column);
            var editor = factory.CreateCellEditor(this, CellType.Cell, range);
            if (editor == null)
                return false;
            ActiveEditor = editor as Border ?? new Border { Child = editor, Background = SystemColors.WindowBrush };
            EditorRange = range;
            Cells.ActivateEditor(ActiveEditor, range);
            editor.LostKeyboardFocus += (s, e) => FinishEditing(true);
            editor.Focus();
            return true;
        }

        private void FinishEditing(bool commit)
        {
            var editor = ActiveEditor as Border;
            if (editor == null)
                return;
            ActiveEditor = null;
            if (IsKeyboardFocusWithin)
                Focus();
            var text = editor.Child as TextBox;
            if (commit && text != null)
                TrySetText(EditorRange.Row, EditorRange.Column, text.Text);
            Cells.Invalidate(EditorRange);
        }

        private void TrySetText(int row, int column, string text)
        {
            try
            {
                Cells[row, column] = text;
            }
            catch (Exception e)
            {
                if (!(e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException || e is TargetInvocationException))
                    throw;
            }
        }

        internal void InvalidateCells()
        {
            foreach (var panel in new[] { Cells, ColumnHeaders, RowHeaders, TopLeftCells })
                panel.Invalidate();
        }

        #endregion

        #region ** clipboard and printing

        public void Copy()
        {
            if (!IsRangeValid(_selection))
                return;
            var text = new StringBuilder();
            foreach (int r in Rows.EnumerateVisibleElements(_selection.TopRow, _selection.BottomRow))
            {
                var cells = Columns.EnumerateVisibleElements(_selection.LeftColumn, _selection.RightColumn)
                    .Select(c => Convert.ToString(Cells.GetDataFormatted(r, c), CultureInfo.CurrentCulture));
                text.Append(string.Join("\t", cells)).Append("\r\n");
            }
            Clipboard.SetText(text.ToString());
        }

        public void Paste()
        {
            if (IsReadOnly || !IsRangeValid(_selection) || !Clipboard.ContainsText())
                return;
            var lines = Clipboard.GetText().TrimEnd('\r', '\n').Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            for (int i = 0; i < lines.Length && _selection.TopRow + i < Rows.Count; i++)
            {
                var cells = lines[i].Split('\t');
                for (int j = 0; j < cells.Length && _selection.LeftColumn + j < Columns.Count; j++)
                    TrySetText(_selection.TopRow + i, _selection.LeftColumn + j, cells[j]);
            }
        }

        // Prints what the grid shows on one page, scaled down to the page width.
        public void Print(string documentName, ScaleMode scaleMode, Thickness margin, int maxPages)
        {
            // This stub never reads scaleMode or maxPages. The library uses them to choose the
            // scaling and to spread the grid over up to maxPages pages.
            var dialog = new PrintDialog();
            if (dialog.ShowDialog() != true || ActualWidth <= 0)
                return;
            double scale = Math.Min(1, (dialog.PrintableAreaWidth - margin.Left - margin.Right) / ActualWidth);
            var page = new DrawingVisual();
            using (var dc = page.RenderOpen())
                dc.DrawRectangle(new VisualBrush(this), null, new Rect(margin.Left, margin.Top, ActualWidth * scale, ActualHeight * scale));
            dialog.PrintVisual(page, documentName);
        }

        #endregion
    }
}
