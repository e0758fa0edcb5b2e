// Stand-in for the vendor library C1.WPF.DataGrid: saves a C1DataGrid's visible bound columns
// and its rows, in the order shown, as a spreadsheet. Both formats are written as Office Open
// XML (.xlsx), through the C1.WPF.Excel stand-in.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using C1.WPF.Excel;

namespace C1.WPF.DataGrid.Excel
{
    public enum FileFormat
    {
        Excel,
        OpenXml
    }

    public static class DataGridExcelExtensions
    {
        public static void Save(this C1DataGrid grid, string path, FileFormat format)
        {
            var book = new C1XLBook();
            var sheet = book.Sheets[0];
            var header = new XLStyle(book) { Font = new XLFont("Calibri", 11, true, false) };
            var columns = grid.Columns.Where(c => c.Visibility == Visibility.Visible && c.BindingPath != null)
                .OrderBy(c => c.DisplayIndex).ToList();
            for (int c = 0; c < columns.Count; c++)
                sheet[0, c].SetValue(Convert.ToString(columns[c].Header ?? columns[c].Name), header);
            var items = grid.Inner.Items.Cast<object>().Where(item => item != CollectionView.NewItemPlaceholder).ToList();
            for (int r = 0; r < items.Count; r++)
            {
                for (int c = 0; c < columns.Count; c++)
                    sheet[r + 1, c].SetValue(columns[c].GetValue(items[r]), null);
            }
            using (var stream = File.Create(path))
                book.Save(stream);
        }
    }
}
