// Stand-in for the vendor library C1.WPF.DataGrid: a row of a C1DataGrid, for one item, and a
// group row, for the items of one group. A row's details visibility is the shown row's, or is
// kept until the row is shown; its details presenter holds the element made from the grid's
// RowDetailsTemplate once the details were loaded.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace C1.WPF.DataGrid
{
    public class DataGridRow
    {
        private readonly C1DataGrid _grid;
        private Visibility? _detailsVisibility;

        internal DataGridRow(C1DataGrid grid, object item)
        {
            _grid = grid;
            DataItem = item;
        }

        public object DataItem { get; private set; }

        public int Index
        {
            get { return _grid.Inner.Items.IndexOf(DataItem); }
        }

        public Visibility DetailsVisibility
        {
            get
            {
                var shown = Shown;
                return shown != null ? shown.DetailsVisibility : _detailsVisibility ?? Visibility.Collapsed;
            }
            set
            {
                _detailsVisibility = value;
                var shown = Shown;
                if (shown != null)
                    shown.DetailsVisibility = value;
            }
        }

        public ContentControl DetailsPresenter { get; internal set; }

        // Gives a row that is shown now the details visibility set while it was not.
        internal void Apply(System.Windows.Controls.DataGridRow shown)
        {
            if (_detailsVisibility != null)
                shown.DetailsVisibility = _detailsVisibility.Value;
        }

        private System.Windows.Controls.DataGridRow Shown
        {
            get { return _grid.Inner.ItemContainerGenerator.ContainerFromItem(DataItem) as System.Windows.Controls.DataGridRow; }
        }
    }

    public class DataGridGroupRow : DataGridRow
    {
        internal DataGridGroupRow(C1DataGrid grid, CollectionViewGroup group) : base(grid, group)
        {
            Rows = group.Items.Select(grid.RowOf).ToList();
        }

        public IList<DataGridRow> Rows { get; private set; }
    }

    public class DataGridRowCollection
    {
        private readonly C1DataGrid _grid;

        internal DataGridRowCollection(C1DataGrid grid)
        {
            _grid = grid;
        }

        // The group row of the group with that key, or else the row of that item.
        public DataGridRow this[object item]
        {
            get
            {
                var groups = _grid.Inner.Items.Groups;
                var group = groups == null ? null : groups.OfType<CollectionViewGroup>().FirstOrDefault(g => Equals(g.Name, item));
                return group != null ? new DataGridGroupRow(_grid, group) : _grid.RowOf(item);
            }
        }
    }

    public class DataGridCell
    {
        private readonly DataGridCellInfo _cell;

        internal DataGridCell(DataGridCellInfo cell)
        {
            _cell = cell;
        }

        public bool IsEditing
        {
            get
            {
                var content = _cell.Column.GetCellContent(_cell.Item);
                var cell = content == null ? null : content.Parent as System.Windows.Controls.DataGridCell;
                return cell != null && cell.IsEditing;
            }
        }
    }
}
