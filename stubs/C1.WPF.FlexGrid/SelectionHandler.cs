// Stand-in for the vendor library C1.WPF.FlexGrid: moves the grid's selection as
// KeyboardHandler (C1.WPF.FlexGrid) asks, over visible rows and columns, and scrolls the new cell into view.
// Row and Column of the selection are the cell moved; Row2 and Column2 stay put when extending.
using System;

namespace C1.WPF.FlexGrid
{
    internal class SelectionHandler
    {
        private readonly C1FlexGrid _grid;

        internal SelectionHandler(C1FlexGrid grid)
        {
            _grid = grid;
        }

        internal void MoveSelection(SelMove rowMove, SelMove colMove, bool extend, double pageSize)
        {
            var sel = _grid.Selection;
            var rows = _grid.Rows;
            var cols = _grid.Columns;
            int page = Math.Max(1, (int)(pageSize / Math.Max(1, rows.DefaultSize)));
            int row = Move(rows, sel.Row, rowMove, page);
            int col = sel.Column;
            if (colMove == SelMove.NextCell || colMove == SelMove.PreviousCell)
            {
                int step = colMove == SelMove.NextCell ? 1 : -1;
                col = cols.NextVisible(sel.Column, step);
                if (col == sel.Column && rows.NextVisible(row, step) != row)
                {
                    row = rows.NextVisible(row, step);
                    col = step > 0 ? cols.NextVisible(-1, 1) : cols.NextVisible(cols.Count, -1);
                }
            }
            else
            {
                col = Move(cols, sel.Column, colMove, 1);
            }
            _grid.Selection = extend ? new CellRange(row, col, sel.Row2, sel.Column2) : new CellRange(row, col);
            _grid.ScrollIntoView(row, col);
        }

        private static int Move<T>(RowColCollection<T> items, int index, SelMove move, int page) where T : RowCol
        {
            switch (move)
            {
                case SelMove.Home:
                    return items.NextVisible(-1, 1);
                case SelMove.End:
                    return items.NextVisible(items.Count, -1);
                case SelMove.Previous:
                    return items.NextVisible(index, -1);
                case SelMove.Next:
                    return items.NextVisible(index, 1);
                case SelMove.PreviousPage:
                    return items.NextVisible(Math.Max(0, index - page) + 1, -1);
                case SelMove.NextPage:
                    return items.NextVisible(Math.Min(items.Count - 1, index + page) - 1, 1);
                default:
                    return index;
            }
        }
    }
}
