using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace C1.WPF.FlexGrid
{
    /// <summary>
    /// Provides support for merging grid cells together under certain circumstances.
    /// </summary>
    /// <remarks>
    /// Cells are only merged in a <b>C1FlexGrid</b> when the <b>C1FlexGrid.AllowMerging</b> 
    /// property on the grid, row, and column are set to values that support cell 
    /// merging, and when <b>IMergeManager</b> is set on the grid. 
    /// 
    /// This class contains logic to merge column group headers along the rows, 
    /// as well as recurring values along columns.
    /// 
    /// You can customize merging by extending this class or implementing
    /// completely new managers using the <b>IMergeManager</b> interface.
    /// </remarks>
    public class MergeManager : IMergeManager
    {
        /// <summary>
        /// Gets a CellRange object that represents the merged extent of a range of cells. 
        /// </summary>
        /// <param name="grid"><see cref="C1FlexGrid"/> that owns the cells.</param>
        /// <param name="cellType">Type of cell where <paramref name="rng"/> is located.</param>
        /// <param name="rng">Range that is being extended to include merged cells.</param>
        /// <returns>A <see cref="CellRange"/> that contains the specified cell range merged with all the other cells it spans.</returns>
        public virtual CellRange GetMergedRange(C1FlexGrid grid, CellType cellType, CellRange rng)
        {
            switch (cellType)
            {
                case CellType.Cell:
                    var editor = grid.ActiveEditor;
                    if (editor != null)
                    {
                        // While an editor is active, any range inside its range resolves to the
                        // editor range, so the editor and the layout agree on one element.
                        if (grid.EditorRange.Contains(rng))
                            return grid.EditorRange;
                    }

                    // grids with child items do not support merging
                    if (grid.GetChildItemsPropertyInfo() != null)
                    {
                        return rng;
                    }
                    return GetMergedRange(grid, grid.Cells, rng);
                case CellType.ColumnHeader:
                    return GetMergedRange(grid, grid.ColumnHeaders, rng);
                case CellType.RowHeader:
                    return GetMergedRange(grid, grid.RowHeaders, rng);
                case CellType.TopLeft:
                    return GetMergedRange(grid, grid.TopLeftCells, rng);
                default:
                    return rng;
            }
        }
        CellRange GetMergedRange(C1FlexGrid grid, GridPanel panel, CellRange rng)
        {
            int r = rng.Row;
            int c = rng.Column;
            RowCollection rows = panel.Rows;
            ColumnCollection cols = panel.Columns;
            CellRange view = panel.ViewRange;
            Row row = panel.Rows[r];

            // don't merge the new row template or the item being added
            if (row is NewRowTemplate)
                return rng;
            var editableView = grid.CollectionView as IEditableCollectionView;
            object item = editableView != null ? editableView.CurrentAddItem : null;
            if (item != null && Object.Equals(item, row.DataItem))
                return rng;

            // these variables determine whether you can merge
            // cells that are in the same position but in frozen
            // and non-frozen views
            bool cfrozen = cols.IsFrozen(rng.Column);
            if (cfrozen)
            {
                view.Column = 0;
                view.Column2 = Math.Min(cols.Frozen - 1, cols.Count - 1);
            }
            bool rfrozen = rows.IsFrozen(rng.Row);
            if (rfrozen)
            {
                view.Row = 0;
                view.Row2 = Math.Min(rows.Frozen - 1, rows.Count - 1);
            }

            // look for underflow
            if (row is GroupRow)
            {
                while (rng.Column > 0 &&
                      cols[rng.Column].GroupAggregate == GroupAggregate.None &&
                      cols[rng.Column - 1].GroupAggregate == GroupAggregate.None &&
                      cols.IsFrozen(rng.Column - 1) == cfrozen &&
                     panel[r, rng.Column] == null)
                {
                    rng.Column -= 1;
                }
                while (rng.Column2 < panel.Columns.Count - 1 &&
                      cols[rng.Column2].GroupAggregate == GroupAggregate.None &&
                      cols[rng.Column2 + 1].GroupAggregate == GroupAggregate.None &&
                      cols.IsFrozen(rng.Column2 + 1) == cfrozen &&
                      panel[r, rng.Column2 + 1] == null)
                {
                    rng.Column2 += 1;
                }
                return rng;
            }

            // allow merging across row/col
            if (panel.Columns[c].AllowMerging)
            {
                var boolColumn = C1FlexGrid.GetUnderlyingType(panel.Columns[c].DataType) == typeof(Boolean);
                var value = panel.GetDataFormatted(r, c);
                // Empty or null values never merge vertically, except in Boolean columns, where
                // equal check states still merge.
                if (boolColumn || (value != null && !Object.Equals(value, String.Empty)))
                {
                    // Scanning stops at the view edge, the frozen boundary, a group row, or the
                    // item being added, so merged blocks never cross those.
                    for (int rr = r - 1; rr >= view.TopRow && rows.IsFrozen(rr) == rfrozen; rr--)
                    {
                        if (rows[rr] is GroupRow || item != null && Object.Equals(rows[rr].DataItem, item))
                            break;
                        var v = panel.GetDataFormatted(rr, c);
                        if (!Object.Equals(value, v)) break;
                        rng.Row = rr;
                    }
                    for (int rr = r + 1; rr <= view.BottomRow && rows.IsFrozen(rr) == rfrozen; rr++)
                    {
                        if (rows[rr] is GroupRow || item != null && Object.Equals(rows[rr].DataItem, item))
                            break;
                        var v = panel.GetDataFormatted(rr, c);
                        if (!Object.Equals(value, v)) break;
                        rng.Row2 = rr;
                    }
                }
            }
            // Horizontal merging is tried only when vertical merging left a single cell, so a
            // merged range is never two-dimensional.
            if (rng.IsSingleCell)
            {
                // allow merge across columns when the row allows merging
                if (row.AllowMerging)
                {
                    var value = panel.GetDataFormatted(rng.Row, rng.Column);
                    if (value != null && !Object.Equals(value, String.Empty))
                    {
                        for (int cc = c - 1; cc >= view.LeftColumn && cols.IsFrozen(cc) == cfrozen; cc--)
                        {
                            var v = panel.GetDataFormatted(r, cc);
                            if (!Object.Equals(value, v)) break;
                            rng.Column = cc;
                        }
                        for (int cc = c + 1; cc <= view.RightColumn && cols.IsFrozen(cc) == cfrozen; cc++)
                        {
                            var v = panel.GetDataFormatted(r, cc);
                            if (!Object.Equals(value, v)) break;
                            rng.Column2 = cc;
                        }
                    }
                }
            }
            return rng;
        }
    }
}
