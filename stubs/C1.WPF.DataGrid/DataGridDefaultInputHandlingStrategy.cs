// Stand-in for the vendor library C1.WPF.DataGrid: how a C1DataGrid answers keys. The WPF grid
// inside already handles its keys, so HandleKeyDown adds nothing; GoToUpCell and GoToDownCell
// end the edit and move the current cell one row up or down, editing it there.
using System.Windows.Controls;
using System.Windows.Input;

namespace C1.WPF.DataGrid
{
    public class DataGridDefaultInputHandlingStrategy
    {
        public DataGridDefaultInputHandlingStrategy(C1DataGrid dataGrid)
        {
            DataGrid = dataGrid;
        }

        protected C1DataGrid DataGrid { get; private set; }

        public virtual void HandleKeyDown(KeyEventArgs e)
        {
        }

        protected bool GoToUpCell(DataGridCell cell)
        {
            return GoToCell(-1);
        }

        protected bool GoToDownCell(DataGridCell cell)
        {
            return GoToCell(1);
        }

        private bool GoToCell(int step)
        {
            var grid = DataGrid.Inner;
            var current = grid.CurrentCell;
            int index = grid.Items.IndexOf(current.Item) + step;
            if (current.Column == null || index < 0 || index >= grid.Items.Count)
                return false;
            grid.CommitEdit();
            grid.SelectedItem = grid.Items[index];
            grid.CurrentCell = new DataGridCellInfo(grid.Items[index], current.Column);
            grid.BeginEdit();
            return true;
        }
    }
}
