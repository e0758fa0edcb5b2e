// Stand-in for the vendor library C1.WPF.DataGrid: the columns of C1DataGrid. Each stands for a
// column of the WPF DataGrid inside it and sets that column's header, visibility, order and
// alignment; a bound column shows one property of the row's item.
using System;
using System.Windows;
using System.Windows.Data;
using C1.WPF.DataGrid.Summaries;

namespace C1.WPF.DataGrid
{
    public class DataGridColumn
    {
        internal readonly System.Windows.Controls.DataGridColumn Inner;
        private HorizontalAlignment _horizontalAlignment = HorizontalAlignment.Stretch;

        internal DataGridColumn(System.Windows.Controls.DataGridColumn inner)
        {
            Inner = inner;
        }

        public string Name { get; set; }

        public object Header
        {
            get { return Inner.Header; }
            set { Inner.Header = value; }
        }

        public Visibility Visibility
        {
            get { return Inner.Visibility; }
            set { Inner.Visibility = value; }
        }

        public int DisplayIndex
        {
            get { return Inner.DisplayIndex; }
            set { Inner.DisplayIndex = value; }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set
            {
                _horizontalAlignment = value;
                var bound = Inner as System.Windows.Controls.DataGridBoundColumn;
                var baseStyle = bound != null ? bound.ElementStyle : Inner.CellStyle;
                var style = new Style(baseStyle != null ? baseStyle.TargetType : typeof(FrameworkElement), baseStyle);
                style.Setters.Add(new Setter(FrameworkElement.HorizontalAlignmentProperty, value));
                if (bound != null)
                    bound.ElementStyle = style;
                else
                    Inner.CellStyle = style;
            }
        }

        // Turns a group's key into the title of its group row.
        public IValueConverter GroupContentConverter { get; set; }

        internal DataGridAggregatesCollection Aggregates { get; set; }

        // The property path the column shows, or null.
        internal string BindingPath
        {
            get
            {
                var bound = Inner as System.Windows.Controls.DataGridBoundColumn;
                var binding = bound == null ? null : bound.Binding as Binding;
                return binding != null && binding.Path != null ? binding.Path.Path : null;
            }
        }

        // The value of the column's property path on an item.
        internal object GetValue(object item)
        {
            var path = BindingPath;
            if (path == null)
                return null;
            foreach (var name in path.Split('.'))
            {
                var property = item == null ? null : item.GetType().GetProperty(name);
                item = property == null ? null : property.GetValue(item, null);
            }
            return item;
        }
    }

    public class DataGridBoundColumn : DataGridColumn
    {
        internal DataGridBoundColumn(System.Windows.Controls.DataGridBoundColumn inner) : base(inner)
        {
        }

        internal void BindTo(string path)
        {
            var bound = (System.Windows.Controls.DataGridBoundColumn)Inner;
            if (bound.Binding == null)
                bound.Binding = new Binding(path);
        }
    }

    public class DataGridTextColumn : DataGridBoundColumn
    {
        public DataGridTextColumn() : base(new System.Windows.Controls.DataGridTextColumn())
        {
        }

        internal DataGridTextColumn(System.Windows.Controls.DataGridTextColumn inner) : base(inner)
        {
        }
    }

    public class DataGridTemplateColumn : DataGridColumn
    {
        public DataGridTemplateColumn() : base(new System.Windows.Controls.DataGridTemplateColumn())
        {
        }

        public DataTemplate CellTemplate
        {
            get { return ((System.Windows.Controls.DataGridTemplateColumn)Inner).CellTemplate; }
            set { ((System.Windows.Controls.DataGridTemplateColumn)Inner).CellTemplate = value; }
        }
    }
}
