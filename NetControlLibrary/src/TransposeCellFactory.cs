/*
 * Cell factory for a C1 FlexGrid laid out transposed: each column's Tag holds the object shown in
 * that column, and each row's Tag holds the name of the property shown in that row. A data cell
 * therefore binds the row's property on the column's object. Column 0 works differently: row 0 is
 * the fixed label "Epochs", row 1 binds the property named by the column's ColumnName, and its
 * other rows stay blank. Row headers only label the "AverageSnr" row.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using C1.WPF.FlexGrid;

namespace NetControlLibrary
{
    public class TransposeCellFactory : CellFactory
    {
        public override void CreateRowHeaderContent(C1.WPF.FlexGrid.C1FlexGrid grid, Border bdr, CellRange range)
        {


            C1.WPF.FlexGrid.Row r = grid.Rows[range.Row];
            C1.WPF.FlexGrid.Column c = grid.Columns[range.Column];

            TextBlock content = new TextBlock();
            if (r.Tag != null)
            {
                // Any other row tag gives an empty header, and untagged rows get an empty
                // TextBlock.
                content.Text = r.Tag.ToString() == "AverageSnr" ? "Average SNR" : string.Empty;
            }
            content.Foreground = Brushes.SlateBlue;
            content.Background = Brushes.Transparent;
            content.VerticalAlignment = VerticalAlignment.Center;
            bdr.Child = content;
        }
        
        public override FrameworkElement CreateCellEditor(C1.WPF.FlexGrid.C1FlexGrid grid, CellType cellType,
                                                          CellRange range)
        {
            var rowCol = grid.Rows[range.Row];
            var col = grid.Columns[range.Column];

            var txtBox = new TextBox();
            if (rowCol.Tag != null)
            {
                // The editor uses the same column-object and row-property pairing as the display
                // cell.
                txtBox.DataContext = col.Tag;
                var binding = new Binding(rowCol.Tag.ToString())
                                  {
                                      Mode = BindingMode.OneWay
                                  };
                // OneWay, so text typed into the editor is never written back to the object.
                txtBox.SetBinding(TextBox.TextProperty, binding);
            }
            
            return txtBox;
        }
        
        public override void CreateCellContent(C1.WPF.FlexGrid.C1FlexGrid grid, Border bdr, CellRange range)
        {
            var rowCol = grid.Rows[range.Row];
            var col = grid.Columns[range.Column];
            
            // A column without a Tag has no object to bind to, so the border gets no new child.
            if (col.Tag == null) 
                return; 
            TextBlock tb = new TextBlock
                               {
                                   Margin = new System.Windows.Thickness(5), 
                                   HorizontalAlignment = System.Windows.HorizontalAlignment.Center
                               };
            // The TextBlock takes this DataContext from the border once it becomes bdr.Child, so
            // the path-only bindings below resolve against the column's object.
            bdr.DataContext = col.Tag;

            Binding binding = null;

            if (range.Column == 0)
            {
                if (range.Row == 0)
                    tb.Text = "Epochs";
                else if (range.Row == 1)
                    binding = new Binding(col.ColumnName)
                                  {
                                      Mode = BindingMode.OneWay,
                                      UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                                  };
                else
                    tb.Text = "";

            }
            else if (rowCol.Tag != null)
            {
                // For example, a row tagged "AverageSnr" shows the AverageSnr property of that
                // column's object and updates when it changes.
                binding = new Binding(rowCol.Tag.ToString())
                              {
                                  Mode = BindingMode.OneWay,
                                  UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                              };
            }
            if (binding!=null)
                tb.SetBinding(TextBlock.TextProperty, binding);

            // Row 2 text uses the same colour as the row headers.
            if (range.Row == 2)
                tb.Foreground = Brushes.SlateBlue;
            


            bdr.Child = tb;   
        }
        
        void HideSignal(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
        }
    }
}
