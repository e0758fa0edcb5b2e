// Stand-in for the vendor library C1.WPF.FlexGrid: one column of a grid: the name of the
// property it shows, its type, format and width.
using System;
using System.Reflection;
using System.Windows;

namespace C1.WPF.FlexGrid
{
    public class Column : RowCol
    {
        private string _columnName;
        private string _format;
        private GridLength _width = GridLength.Auto;
        private double _minWidth;
        private bool _textWrapping;

        // The element of a list item that an auto-generated column shows; -1 for a property.
        internal int ItemIndex = -1;

        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; OnChanged(); }
        }

        public Type DataType { get; set; }

        public string Format
        {
            get { return _format; }
            set { _format = value; OnChanged(); }
        }

        public GridLength Width
        {
            get { return _width; }
            set { _width = value; OnChanged(); }
        }

        public double MinWidth
        {
            get { return _minWidth; }
            set { _minWidth = value; OnChanged(); }
        }

        public double ActualWidth
        {
            get { return IsVisible ? Size : 0; }
        }

        public bool TextWrapping
        {
            get { return _textWrapping; }
            set { _textWrapping = value; OnChanged(); }
        }

        public GroupAggregate GroupAggregate { get; set; }

        internal override double Size
        {
            get { return Math.Max(_width.IsAbsolute ? _width.Value : DefaultSize, _minWidth); }
        }

        internal PropertyInfo GetProperty(object item)
        {
            return item == null || string.IsNullOrEmpty(_columnName) ? null : item.GetType().GetProperty(_columnName);
        }
    }
}
