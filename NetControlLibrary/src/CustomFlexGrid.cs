/*
 * Shows cycle-slip statistics transposed, with each statistic property as a row and each
 * statistics record as a column. Init must run before rows load, because OnLoadedRows reads the
 * view model that Init builds. OnLoadedRows adds a leading column and one hidden column per
 * record. It also adds one row per property, except two. ShowColumn and HideSignal then switch
 * columns on or off, by system and signal or by column name. MyMergeManager joins neighbouring
 * row-0 cells whose columns share a name, so the columns of one system share a merged cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using C1.WPF.FlexGrid;
using BraleTra.ServiceTypes;

namespace NetControlLibrary
{
  public class CustomFlexGrid : C1FlexGrid
  {
    private TransferViewModel _vm;

    /// <summary>
    /// Builds the view model that OnLoadedRows reads, so it has to be called first.
    /// </summary>
    public void Init(List<CycleSlipStatisticInfo> vmInitializer)
    {
      _vm = new TransferViewModel(vmInitializer);
    }

    protected override void OnLoadedRows(EventArgs e)
    {
      base.OnLoadedRows(e);
      AutoGenerateColumns = false;
      HeadersVisibility = HeadersVisibility.Row;
      CellFactory = new TransposeCellFactory();
      // Reading Transfers[0] requires at least one record. ShowColumn can match this column
      // through its tag, but it skips it by name, so the column stays visible.
      Columns.Add(new Column { TextWrapping = true, ColumnName = "EpochCount", Tag = _vm.Transfers[0] });

      // Each column is named after its record's system, so several signals of one system give
      // columns with equal names. HideSignal and MyMergeManager rely on that.
      for (var i = 0; i < _vm.Count; i++)
      {
        Columns.Add(new Column
        {
          Tag = _vm.Transfers[i],
          TextWrapping = true,
          ColumnName = _vm.Transfers[i].System.ToString(),
          MinWidth = 60,
          Visible = false
        });
      }
      Rows.Clear();
      var info = new CycleSlipStatisticInfo(SatSystem.GPS, Signal.L1); // dummy
      // The instance only provides property names; each row's tag is a property name, and its
      // values are never read.
      foreach (var pi in info.GetType().GetProperties().Where(pi => (pi.Name != "EpochCount" && pi.Name != "AverageElapsed")))
        Rows.Add(new Row { Tag = pi.Name });

      Loaded += (s1, e1) =>
      {
        AutoSizeRows(0, Rows.Count - 1, 0);
        AutoSizeFixedColumn(0, 0);
        AutoSizeFixedRow(0, 0);
        AutoSizeColumns(0, Columns.Count - 1, 0);
      };
      AllowMerging = AllowMerging.Cells | AllowMerging.AllHeaders;
      MergeManager = new MyMergeManager();
    }

    public void ShowColumn(SatSystem system, Signal signal, bool isSelected)
    {
      // Columns whose tag is not a statistics record, or whose system or signal differs, are left
      // untouched.
      var cols = Columns.Select(col => new { col, cycleSlipStatisticInfo = ((RowCol)col).Tag as CycleSlipStatisticInfo }).Where(a => a.cycleSlipStatisticInfo != null && a.cycleSlipStatisticInfo.System == system && a.cycleSlipStatisticInfo.Signal == signal).Select(a => a.col);
      foreach (var c in cols)
      {
        if (c.ColumnName == "EpochCount")
          continue;
        ((RowCol)c).Visible = isSelected;
      }
    }

    public void HideSignal(object sender, System.Windows.RoutedEventArgs e)
    {
      // The sender's tag is matched against column names, so every signal column of that system is
      // hidden together.
      var tag = ((System.Windows.FrameworkElement)sender).Tag;
      foreach (var c in Columns.Where(c => c.ColumnName == tag.ToString()))
        ((RowCol)c).Visible = false;
    }
  }

  public class MyMergeManager : IMergeManager
  {
    public CellRange GetMergedRange(C1FlexGrid grid, CellType cellType, CellRange rg)
    {
      // Only ordinary cells in row 0 merge; any other range is returned unchanged.
      if (cellType != CellType.Cell || rg.Row != 0)
        return rg;
      // Widens right, then left, while neighbouring column names match. For columns EpochCount,
      // GPS, GPS, GLONASS, asking for column 2 yields columns 1 to 2.
      for (var c = rg.Column; c < grid.Columns.Count - 1; c++)
      {
        if (GetDataDisplay(grid, rg.Row, c) != GetDataDisplay(grid, rg.Row, c + 1))
          break;
        rg.Column2 = c + 1;
      }
      for (var c = rg.Column; c > 0; c--)
      {
        if (GetDataDisplay(grid, rg.Row, c) != GetDataDisplay(grid, rg.Row, c - 1))
          break;
        rg.Column = c - 1;
      }
      return rg;
    }

    private static string GetDataDisplay(C1FlexGrid grid, int r, int c)
    {
      try
      {
        // An out-of-range index falls into the catch and compares as an empty name.
        return (grid.Columns[c]).ColumnName;
      }
      catch (Exception)
      {
        return string.Empty;
      }
    }
  }
}
