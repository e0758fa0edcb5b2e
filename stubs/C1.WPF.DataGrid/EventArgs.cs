// Stand-in for the vendor library C1.WPF.DataGrid: the arguments of C1DataGrid's events and its
// small value types.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace C1.WPF.DataGrid
{
    public class DataGridAutoGeneratingColumnEventArgs : EventArgs
    {
        internal DataGridAutoGeneratingColumnEventArgs(PropertyInfo property, DataGridColumn column)
        {
            Property = property;
            Column = column;
        }

        public PropertyInfo Property { get; private set; }

        public DataGridColumn Column { get; set; }

        public bool Cancel { get; set; }
    }

    public class DataGridRowEventArgs : EventArgs
    {
        internal DataGridRowEventArgs(DataGridRow row)
        {
            Row = row;
        }

        public DataGridRow Row { get; private set; }
    }

    public class DataGridRowDetailsEventArgs : DataGridRowEventArgs
    {
        internal DataGridRowDetailsEventArgs(DataGridRow row) : base(row)
        {
        }
    }

    public class DataGridRowsAddedEventArgs : EventArgs
    {
        internal DataGridRowsAddedEventArgs(IEnumerable<DataGridRow> addedRows)
        {
            AddedRows = addedRows;
        }

        public IEnumerable<DataGridRow> AddedRows { get; private set; }
    }

    public struct DataGridLength
    {
        public DataGridLength(double value) : this()
        {
            Value = value;
        }

        public double Value { get; private set; }
    }

    /// <summary>
    /// Only Ascending is declared in this stub, while the library's DataGridSortDirection also has
    /// None and Descending.
    /// </summary>
    public enum DataGridSortDirection
    {
        Ascending
    }

    public enum DataGridRowDetailsVisibilityMode
    {
        VisibleWhenSelected
    }

    public enum ScaleMode
    {
        PageWidth
    }
}
