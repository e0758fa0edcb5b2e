// Stand-in for the vendor library C1.WPF.DataGrid: aggregates that group rows show for a column;
// only the count of a group's items is used.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace C1.WPF.DataGrid.Summaries
{
    public static class DataGridAggregate
    {
        public static void SetAggregateFunctions(DataGridColumn column, DataGridAggregatesCollection aggregates)
        {
            column.Aggregates = aggregates;
        }

        // A template that shows its value through a format string, such as "Count: {0}".
        public static DataTemplate GetDataTemplateFromString(string format)
        {
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding { StringFormat = format });
            return new DataTemplate { VisualTree = text };
        }
    }

    public class DataGridAggregatesCollection : Collection<DataGridAggregateCount>
    {
    }

    public class DataGridAggregateCount
    {
        public DataTemplate ResultTemplate { get; set; }
    }
}
