/*
 * Builds header and cell content for an ExpressionFlexGrid and colors numeric cells that fall
 * outside per-column limits. CreateColumnHeaderContent leaves column 0 to the base factory, gives
 * the column named "Add" an add button, and gives every other column its name, plus edit and
 * delete buttons when the column has a Tag. The buttons call back into the grid's AddColumn,
 * EditColumn and DeleteColumn. ApplyCellStyles applies the base styling first and then recolors
 * double values outside the grid's ColumnMin and ColumnMax for that column name.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using C1.WPF.FlexGrid;
using UIUtilities = AuxControls.UIUtilities;

namespace NetControlLibrary.Views.CycleSlips
{
    public class MyCellFactory : CellFactory
    {
        static readonly Thickness ThicknessEmpty = new Thickness(0);
        const string Template = "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' TargetType=\"Button\"> <TextBlock Text=\"x\" /></ControlTemplate>";

        public override void CreateColumnHeaderContent(C1FlexGrid grid, Border bdr, CellRange rng)
        {
            // Grids of any other type get no header content at all, not even the base default.
            var g = grid as ExpressionFlexGrid;
            if (g == null)
                return;

            if (rng.Column == 0)
            {
                base.CreateColumnHeaderContent(grid, bdr, rng);
                return;
            }
            if (grid.Columns[rng.Column].ColumnName == "Add")
                CreateAddColumnHeader(g, bdr, rng);
            else
                CreateExpressColumnHeader(g, bdr, rng);
        }

        public void CreateExpressColumnHeader(ExpressionFlexGrid grid, Border bdr, CellRange rng)
        {
            // A two-by-two layout: the name sits in the bottom-left auto-sized cell and the
            // buttons in the top-right cell that takes the remaining width.
            var g = new Grid {Background = new SolidColorBrush(Colors.Transparent)};
            var cd = new ColumnDefinition {Width = GridLength.Auto};
            var cd2 = new ColumnDefinition();
            g.ColumnDefinitions.Add(cd);
            g.ColumnDefinitions.Add(cd2);

            var rd1 = new RowDefinition();
            var rd2 = new RowDefinition {Height = GridLength.Auto};
            g.RowDefinitions.Add(rd1);
            g.RowDefinitions.Add(rd2);

            var tb = new TextBlock
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = grid.Columns[rng.Column].ColumnName,
                    Foreground = Brushes.SlateBlue
                };
            Grid.SetRow(tb, 1);
            Grid.SetColumn(tb, 0);
            g.Children.Add(tb);

            // This padding applies to plain headers; columns that get buttons narrow it to 2
            // below.
            bdr.Padding = new Thickness(4, 2, 4, 2);

            // Only columns with a non-null Tag get the Tag as tooltip, the darker text and the
            // edit and delete buttons.
            if (grid.Columns[rng.Column].Tag != null)
            {
                tb.ToolTip = grid.Columns[rng.Column].Tag;
                tb.Foreground = Brushes.DarkBlue;
                var sp = new StackPanel
                    {
                        Orientation = Orientation.Horizontal,
                        HorizontalAlignment = HorizontalAlignment.Right,
                        Margin = new Thickness(3, 0, 0, -10)
                    };

                var btn = new Button {Style = grid.Resources["EditButton"] as Style};
                // The handler captures rng, so it edits the column index the header was built for.
                btn.Click += delegate
                    {
                        grid.EditColumn(rng.Column);
                    };

                Grid.SetRow(sp, 0);
                Grid.SetColumn(sp, 1);
                sp.Children.Add(btn);
                btn = new Button {Style = grid.Resources["DeleteButton"] as Style};
                btn.Click += delegate
                    {
                        // The column is deleted only when the user answers Yes; its name is
                        // formatted into the localized message using the current UI culture.
                        if (UIUtilities.ShowConfirmationMessageBox(string.Format(CultureInfo.CurrentUICulture,
                                                                                 LocalResources.Properties.Resources.ColumnDeleteConfirmation,
                                                                                 grid.Columns[rng.Column].ColumnName)) ==
                            MessageBoxResult.Yes)
                            grid.DeleteColumn(rng.Column);
                    };
                sp.Children.Add(btn);
                g.Children.Add(sp);
                bdr.Padding = new Thickness(2);
            }
            bdr.Child = g;
        }

        public void CreateAddColumnHeader(ExpressionFlexGrid grid, Border bdr, CellRange rng)
        {
            var btn = new Button {Style = grid.Resources["AddButton"] as Style};
            btn.Click += delegate
                {
                    grid.AddColumn();
                };
            bdr.Child = btn;
            // After the add button is placed, every column from 0 to the last is auto-sized, with
            // 20 passed as the extra space.
            grid.AutoSizeColumns(0, grid.Columns.Count - 1, 20);
        }

        public override void ApplyCellStyles(C1FlexGrid grid, CellType cellType, CellRange rng, Border bdr)
        {
            try
            {
                base.ApplyCellStyles(grid, cellType, rng, bdr);
                // Empty cells and columns whose data type is not double keep only the base
                // styling.
                if (grid.Rows[rng.Row][rng.Column] == null || grid.Columns[rng.Column].DataType != typeof (double))
                    return;

                var g = grid as ExpressionFlexGrid;
                var value = (double) grid.Rows[rng.Row][rng.Column];
                // Returns unless the grid is an ExpressionFlexGrid with both a min and a max
                // recorded under the column name and the value lies outside them. Example: with
                // min 0 and max 10, a value of 12 is recolored, while 10 is not, because both
                // bounds are inclusive.
                if (g == null || !g.ColumnMax.ContainsKey(grid.Columns[rng.Column].ColumnName)
                    || !g.ColumnMin.ContainsKey(grid.Columns[rng.Column].ColumnName) ||
                    (value <=
                     g.ColumnMax[grid.Columns[rng.Column].ColumnName] && value >=
                     g.ColumnMin[grid.Columns[rng.Column].ColumnName]))
                    return;

                // Only cells whose content is a TextBlock can be recolored.
                var tb = bdr.Child as TextBlock;
                if (tb == null)
                    return;
                // Rows using the grid's DisabledStyle get the paler color, all other rows crimson.
                tb.Foreground =
                    grid.Rows[rng.Row].CellStyle == ExpressionFlexGrid.DisabledStyle
                        ? Brushes.LightSalmon
                        : Brushes.Crimson;
            }
            catch (Exception error)
            {
                // Any exception while styling is written to the console and swallowed, so that
                // cell keeps whatever styling was applied before the failure.
                Console.WriteLine(error);
            }
        }
    }
}
