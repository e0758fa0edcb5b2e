/*
 * Adds row headers to the ExpressionFlexGrid cell factory: the last row shows a combo box for
 * bringing back hidden rows, and every other row shows its header text with a delete button.
 * Deleting only hides a row, and the combo lists exactly the hidden rows, so the two act as a hide
 * and restore pair. Rows are matched through their Tag, parsed as a UUID.
 */
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using C1.WPF.FlexGrid;
using BraleTra.ServiceTypes;
using UIUtilities = AuxControls.UIUtilities;

namespace NetControlLibrary.Views.CycleSlips
{
    public class RowCellFactory : MyCellFactory
    { 
        public override void CreateRowHeaderContent(C1FlexGrid grid, Border bdr, CellRange rng)
        { 
            var g = grid as ExpressionFlexGrid; 
            if (g == null)
                return; 
            // The last row is reserved for the add combo and never gets a delete button.
            if (rng.Row == g.Rows.Count - 1)
                CreateAddTemplate(g, bdr, rng);
            else
                CreateDeleteTemplate(g, bdr, rng);
        }
         
        public void CreateDeleteTemplate(ExpressionFlexGrid grid, Border bdr, CellRange rng)
        {
            var g = new Grid {Background = new SolidColorBrush(Colors.Transparent)};
            var cd = new ColumnDefinition {Width = GridLength.Auto};
            var cd2 = new ColumnDefinition();
            g.ColumnDefinitions.Add(cd);
            g.ColumnDefinitions.Add(cd2);
            var tb = new TextBlock
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Foreground = Brushes.SlateBlue,
                    Text = grid.RowHeaders[rng.Row, 0].ToString()
                };
            Grid.SetColumn(tb, 0);

            var btn = new Button
                {
                    Style = grid.Resources["DeleteButton"] as Style,
                    VerticalAlignment = VerticalAlignment.Center
                };

            btn.Click += delegate
                {
                    if (UIUtilities.ShowConfirmationMessageBox(string.Format(CultureInfo.CurrentUICulture,
                                                                             LocalResources.Properties.Resources
                                                                                 .ReceiverDeleteFromMetricsConfirmation,
                                                                             grid.RowHeaders[rng.Row, 0].ToString())) == MessageBoxResult.Yes)
                        grid.RowSetVisibility(rng.Row, false);
                };
            Grid.SetColumn(btn, 1);

            g.Children.Add(tb);
            g.Children.Add(btn);

            bdr.Padding = new Thickness(4, 2, 4, 2);
            bdr.Child = g;
        }

        public void CreateAddTemplate(ExpressionFlexGrid grid, Border bdr, CellRange rng)
        {
            // Built once, when the header is created, mapping each hidden row's Tag parsed as a
            // UUID to its header text; a row with a null Tag or two rows with the same UUID make
            // this throw.
            var list = grid.Rows.Where(row => !row.Visible)
                             .ToDictionary(row => UUID.Parse(row.Tag.ToString()),
                                           row => grid.RowHeaders[row.Index, 0].ToString());

            // Editable but read-only, so the prompt text shows in the box while typing is blocked
            // and only listed items can be chosen.
            var cb = new ComboBox
                {
                    Text = "Add Receiver...",
                    ItemsSource = list.Values,
                    IsEditable = true,
                    IsReadOnly = true,
                    Style = grid.Resources["FlexCombo"] as Style,
                    Foreground = Brushes.SlateBlue,
                    VerticalAlignment = VerticalAlignment.Center
                };

            cb.SelectionChanged += delegate(object s1, SelectionChangedEventArgs e1)
                {
                    var cb1 = s1 as ComboBox;
                    if (cb1 == null)
                        return;

                    // Looks the selected header text back up in the list; if two hidden rows share
                    // that text the first wins, and if none matches the default pair's key is
                    // passed.
                    grid.RowSetVisibility(
                        list.Where(l => l.Value == (string) cb1.SelectedItem).FirstOrDefault().Key, true);
                };
             
            bdr.Padding = new Thickness(4, 2, 4, 2);
            bdr.Child = cb;
            // Widens the row header column so the combo box and its prompt text fit.
            grid.RowHeaders.Columns[0].MinWidth = 120;
        }
    }
}
