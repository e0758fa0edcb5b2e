// Stand-in for the vendor library C1.WPF.FlexGrid: a range of cells, from (Row, Column) to
// (Row2, Column2) in either order; a value type, used as a dictionary key by GridPanel (C1.WPF.FlexGrid).
using System;
using System.Collections.Generic;
using System.Windows;

namespace C1.WPF.FlexGrid
{
    public struct CellRange : IEquatable<CellRange>
    {
        public static readonly CellRange Empty = new CellRange(-1, -1);

        public CellRange(int row, int column) : this(row, column, row, column)
        {
        }

        public CellRange(int row, int column, int row2, int column2) : this()
        {
            Row = row;
            Column = column;
            Row2 = row2;
            Column2 = column2;
        }

        // The range a cell element was placed on by GridPanel.AddCell.
        internal CellRange(FrameworkElement element)
            : this(System.Windows.Controls.Grid.GetRow(element), System.Windows.Controls.Grid.GetColumn(element),
                   System.Windows.Controls.Grid.GetRow(element) + System.Windows.Controls.Grid.GetRowSpan(element) - 1,
                   System.Windows.Controls.Grid.GetColumn(element) + System.Windows.Controls.Grid.GetColumnSpan(element) - 1)
        {
        }

        public int Row { get; set; }

        public int Column { get; set; }

        public int Row2 { get; set; }

        public int Column2 { get; set; }

        public int TopRow
        {
            get { return Math.Min(Row, Row2); }
        }

        public int BottomRow
        {
            get { return Math.Max(Row, Row2); }
        }

        public int LeftColumn
        {
            get { return Math.Min(Column, Column2); }
        }

        public int RightColumn
        {
            get { return Math.Max(Column, Column2); }
        }

        public int RowSpan
        {
            get { return BottomRow - TopRow + 1; }
        }

        public int ColumnSpan
        {
            get { return RightColumn - LeftColumn + 1; }
        }

        public bool IsValid
        {
            get { return Row > -1 && Column > -1 && Row2 > -1 && Column2 > -1; }
        }

        public bool IsSingleCell
        {
            get { return Row == Row2 && Column == Column2; }
        }

        public bool Contains(CellRange range)
        {
            return range.TopRow >= TopRow && range.BottomRow <= BottomRow
                && range.LeftColumn >= LeftColumn && range.RightColumn <= RightColumn;
        }

        public bool Intersects(CellRange range)
        {
            return range.TopRow <= BottomRow && range.BottomRow >= TopRow
                && range.LeftColumn <= RightColumn && range.RightColumn >= LeftColumn;
        }

        public bool Equals(CellRange other)
        {
            return Row == other.Row && Column == other.Column && Row2 == other.Row2 && Column2 == other.Column2;
        }

        public override bool Equals(object obj)
        {
            return obj is CellRange && Equals((CellRange)obj);
        }

        public override int GetHashCode()
        {
            return ((Row * 397 ^ Column) * 397 ^ Row2) * 397 ^ Column2;
        }

        public static bool operator ==(CellRange a, CellRange b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(CellRange a, CellRange b)
        {
            return !a.Equals(b);
        }
    }

    internal class CellRangeDictionary : Dictionary<CellRange, FrameworkElement>
    {
    }
}
