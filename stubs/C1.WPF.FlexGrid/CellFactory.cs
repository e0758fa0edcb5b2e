// Stand-in for the vendor library C1.WPF.FlexGrid: the default cell factory. Each cell is a
// Border; data cells and headers show their value as text, selected cells are highlighted, and
// the CellStyle of the row or column sets the text's colour. Subclasses override the parts.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace C1.WPF.FlexGrid
{
    public class CellFactory : ICellFactory
    {
        public virtual FrameworkElement CreateCell(C1FlexGrid grid, CellType cellType, CellRange range)
        {
            var bdr = new Border
            {
                BorderBrush = Brushes.LightGray,
                BorderThickness = new Thickness(0, 0, 1, 1),
                Padding = new Thickness(3, 1, 3, 1)
            };
            if (cellType != CellType.Cell)
                bdr.Background = SystemColors.ControlBrush;
            switch (cellType)
            {
                case CellType.Cell:
                    CreateCellContent(grid, bdr, range);
                    break;
                case CellType.ColumnHeader:
                    CreateColumnHeaderContent(grid, bdr, range);
                    break;
                case CellType.RowHeader:
                    CreateRowHeaderContent(grid, bdr, range);
                    break;
            }
            ApplyCellStyles(grid, cellType, range, bdr);
            return bdr;
        }

        public virtual void DisposeCell(C1FlexGrid grid, CellType cellType, FrameworkElement cell)
        {
            var bdr = cell as Border;
            if (bdr != null)
                bdr.Child = null;
        }

        /// <summary>
        /// Boolean values show only as text in this stub, whereas C1.WPF.FlexGrid shows a check box
        /// for them.
        /// </summary>
        public virtual void CreateCellContent(C1FlexGrid grid, Border bdr, CellRange range)
        {
            var text = CreateText(grid.Cells.GetDataFormatted(range.Row, range.Column));
            if (grid.Columns[range.Column].TextWrapping)
                text.TextWrapping = TextWrapping.Wrap;
            bdr.Child = text;
        }

        public virtual void CreateColumnHeaderContent(C1FlexGrid grid, Border bdr, CellRange range)
        {
            bdr.Child = CreateText(grid.ColumnHeaders[range.Row, range.Column] ?? grid.Columns[range.Column].ColumnName);
        }

        public virtual void CreateRowHeaderContent(C1FlexGrid grid, Border bdr, CellRange range)
        {
            bdr.Child = CreateText(grid.RowHeaders[range.Row, range.Column]);
        }

        public virtual FrameworkElement CreateCellEditor(C1FlexGrid grid, CellType cellType, CellRange range)
        {
            return new TextBox
            {
                Text = Convert.ToString(grid.Cells.GetDataFormatted(range.Row, range.Column), CultureInfo.CurrentCulture),
                BorderThickness = new Thickness(0)
            };
        }

        public virtual void ApplyCellStyles(C1FlexGrid grid, CellType cellType, CellRange range, Border bdr)
        {
            CellStyle style = null;
            var text = bdr.Child as TextBlock;
            switch (cellType)
            {
                case CellType.Cell:
                    style = grid.Rows[range.Row].CellStyle ?? grid.Columns[range.Column].CellStyle;
                    if (grid.IsRangeValid(grid.Selection) && grid.Selection.Intersects(range))
                    {
                        bdr.Background = SystemColors.HighlightBrush;
                        if (text != null)
                            text.Foreground = SystemColors.HighlightTextBrush;
                    }
                    break;
                case CellType.RowHeader:
                    style = grid.Rows[range.Row].HeaderCellStyle;
                    break;
                case CellType.ColumnHeader:
                    style = grid.Columns[range.Column].HeaderCellStyle;
                    break;
            }
            if (text != null && style != null && style.Foreground != null)
                text.Foreground = style.Foreground;
        }

        private static TextBlock CreateText(object value)
        {
            return new TextBlock
            {
                Text = Convert.ToString(value, CultureInfo.CurrentCulture),
                VerticalAlignment = VerticalAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis
            };
        }
    }
}
