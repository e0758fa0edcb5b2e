// Stand-in for the vendor library C1.WPF.Excel: a sheet of cells, addressed by row and column
// from 0, and its column widths.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace C1.WPF.Excel
{
    public class XLSheet
    {
        private readonly C1XLBook _book;
        private readonly SortedDictionary<int, SortedDictionary<int, XLCell>> _rows = new SortedDictionary<int, SortedDictionary<int, XLCell>>();
        private readonly XLColumnCollection _columns = new XLColumnCollection();

        internal XLSheet(C1XLBook book)
        {
            _book = book;
        }

        public XLCell this[int row, int column]
        {
            get
            {
                SortedDictionary<int, XLCell> cells;
                if (!_rows.TryGetValue(row, out cells))
                    _rows[row] = cells = new SortedDictionary<int, XLCell>();
                XLCell cell;
                if (!cells.TryGetValue(column, out cell))
                    cells[column] = cell = new XLCell();
                return cell;
            }
        }

        public XLColumnCollection Columns
        {
            get { return _columns; }
        }

        internal XElement ToXml()
        {
            var ns = C1XLBook.Main;
            var cols = _columns.Widths.Count == 0 ? null : new XElement(ns + "cols", _columns.Widths.Select(c => new XElement(ns + "col",
                new XAttribute("min", c.Key + 1), new XAttribute("max", c.Key + 1),
                new XAttribute("width", (c.Value.Width / 15.0 / 7).ToString("0.##", CultureInfo.InvariantCulture)), new XAttribute("customWidth", 1))));
            return new XElement(ns + "worksheet", cols, new XElement(ns + "sheetData", _rows.Select(r =>
                new XElement(ns + "row", new XAttribute("r", r.Key + 1), r.Value.Select(c =>
                    c.Value.ToXml(ColumnName(c.Key) + (r.Key + 1), _book.StyleIndex(c.Value.Style)))))));
        }

        private static string ColumnName(int column)
        {
            var name = string.Empty;
            for (column++; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }
    }

    // Columns[i] makes column i when it is first asked for.
    public class XLColumnCollection
    {
        internal readonly SortedDictionary<int, XLColumn> Widths = new SortedDictionary<int, XLColumn>();

        public XLColumn this[int column]
        {
            get
            {
                XLColumn result;
                if (!Widths.TryGetValue(column, out result))
                    Widths[column] = result = new XLColumn();
                return result;
            }
        }
    }

    public class XLColumn
    {
        // The width in twips.
        public int Width { get; set; }
    }
}
