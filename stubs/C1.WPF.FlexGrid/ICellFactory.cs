// Stand-in for the vendor library C1.WPF.FlexGrid: what creates and disposes the elements of the
// cells that GridPanel (C1.WPF.FlexGrid) lays out, and what merges cells into ranges.
using System.Windows;

namespace C1.WPF.FlexGrid
{
    public interface ICellFactory
    {
        FrameworkElement CreateCell(C1FlexGrid grid, CellType cellType, CellRange range);

        void DisposeCell(C1FlexGrid grid, CellType cellType, FrameworkElement cell);
    }

    public interface IMergeManager
    {
        CellRange GetMergedRange(C1FlexGrid grid, CellType cellType, CellRange range);
    }
}
