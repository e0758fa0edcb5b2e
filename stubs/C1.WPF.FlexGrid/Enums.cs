// Stand-in for the vendor library C1.WPF.FlexGrid: the enumerations that C1FlexGrid, GridPanel,
// MergeManager and KeyboardHandler (C1.WPF.FlexGrid) and the project's grids use.
using System;

namespace C1.WPF.FlexGrid
{
    public enum CellType
    {
        None,
        Cell,
        ColumnHeader,
        RowHeader,
        TopLeft
    }

    /// <summary>
    /// This stub has only None, whereas the C1.WPF.FlexGrid enumeration also names aggregates such
    /// as Sum, Count and Average.
    /// </summary>
    public enum GroupAggregate
    {
        None
    }

    [Flags]
    public enum AllowMerging
    {
        None = 0,
        Cells = 1,
        AllHeaders = 2
    }

    [Flags]
    public enum HeadersVisibility
    {
        Column = 1,
        Row = 2,
        All = Column | Row
    }

    public enum KeyAction
    {
        None,
        MoveDown,
        MoveAcross,
        MoveAcrossOut
    }

    internal enum SelMove
    {
        None,
        Home,
        End,
        Previous,
        Next,
        PreviousPage,
        NextPage,
        PreviousCell,
        NextCell
    }

    public enum ClipboardCopyMode
    {
        None,
        Cells
    }

    public enum ClipboardPasteMode
    {
        None,
        Cells
    }

    public enum ScaleMode
    {
        PageWidth
    }
}
