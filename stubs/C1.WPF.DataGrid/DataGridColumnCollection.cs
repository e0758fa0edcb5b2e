// Stand-in for the vendor library C1.WPF.DataGrid: the columns of a C1DataGrid, by position or
// name. Adding or removing one changes the inner WPF DataGrid's columns; the grid keeps this
// collection in step with those.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace C1.WPF.DataGrid
{
    public class DataGridColumnCollection : Collection<DataGridColumn>
    {
        private readonly C1DataGrid _grid;

        internal DataGridColumnCollection(C1DataGrid grid)
        {
            _grid = grid;
        }

        // The column of that name, or null.
        public DataGridColumn this[string name]
        {
            get { return this.FirstOrDefault(c => c.Name == name); }
        }

        protected override void InsertItem(int index, DataGridColumn item)
        {
            _grid.Register(item);
            _grid.Inner.Columns.Insert(index, item.Inner);
        }

        protected override void RemoveItem(int index)
        {
            _grid.Inner.Columns.Remove(this[index].Inner);
        }

        protected override void SetItem(int index, DataGridColumn item)
        {
            _grid.Register(item);
            _grid.Inner.Columns[index] = item.Inner;
        }

        protected override void ClearItems()
        {
            _grid.Inner.Columns.Clear();
        }

        internal void Reset(IEnumerable<DataGridColumn> columns)
        {
            Items.Clear();
            foreach (var column in columns)
                Items.Add(column);
        }
    }
}
