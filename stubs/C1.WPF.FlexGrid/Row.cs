// Stand-in for the vendor library C1.WPF.FlexGrid: one row of a grid. A bound row reads and
// writes its data item's properties (or list elements) through the column's name; other values,
// headers among them, are kept in the row itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace C1.WPF.FlexGrid
{
    public class Row : RowCol
    {
        private readonly Dictionary<Column, object> _values = new Dictionary<Column, object>();
        private object _dataItem;
        private double _height = -1;

        public Row()
        {
        }

        public object DataItem
        {
            get { return _dataItem; }
            set { _dataItem = value; OnChanged(); }
        }

        /// <summary>
        /// This is internal in this stub, whereas C1.WPF.FlexGrid makes Row.Height public.
        /// </summary>
        internal double Height
        {
            get { return _height; }
            set { _height = value; OnChanged(); }
        }

        public double ActualHeight
        {
            get { return IsVisible ? Size : 0; }
        }

        internal override double Size
        {
            get { return _height >= 0 ? _height : DefaultSize; }
        }

        public object this[Column column]
        {
            get { return GetDataRaw(column); }
            set { SetData(column, value); }
        }

        public object this[int index]
        {
            get { return this[Collection.Panel.Columns[index]]; }
            set { this[Collection.Panel.Columns[index]] = value; }
        }

        public object this[string columnName]
        {
            get { return this[ColumnNamed(columnName)]; }
            set { this[ColumnNamed(columnName)] = value; }
        }

        public object GetDataRaw(Column column)
        {
            var list = _dataItem as IList;
            if (list != null && column.ItemIndex >= 0)
                return column.ItemIndex < list.Count ? list[column.ItemIndex] : null;
            var property = column.GetProperty(_dataItem);
            if (property != null)
                return property.GetValue(_dataItem, null);
            object value;
            return _values.TryGetValue(column, out value) ? value : null;
        }

        public object GetDataFormatted(Column column)
        {
            var value = GetDataRaw(column);
            var formattable = value as IFormattable;
            return formattable != null && !string.IsNullOrEmpty(column.Format)
                ? formattable.ToString(column.Format, CultureInfo.CurrentCulture)
                : value;
        }

        private void SetData(Column column, object value)
        {
            var list = _dataItem as IList;
            var property = column.GetProperty(_dataItem);
            if (list != null && column.ItemIndex >= 0)
                list[column.ItemIndex] = value;
            else if (property != null)
                property.SetValue(_dataItem, ChangeType(value, property.PropertyType), null);
            else
                _values[column] = ChangeType(value, column.DataType);
            OnChanged();
        }

        private static object ChangeType(object value, Type type)
        {
            type = C1FlexGrid.GetUnderlyingType(type);
            if (value is DBNull)
                return null;
            if (value == null || type == null || type.IsInstanceOfType(value))
                return value;
            if (value as string == string.Empty && type != typeof(string))
                return null;
            return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
        }

        private Column ColumnNamed(string columnName)
        {
            var column = Collection.Panel.Columns[columnName];
            if (column == null)
                throw new ArgumentException("No column is named " + columnName + ".", "columnName");
            return column;
        }
    }

    public class GroupRow : Row
    {
        public bool HasChildren { get; set; }

        public bool IsCollapsed { get; set; }
    }

    public class NewRowTemplate : Row
    {
    }
}
