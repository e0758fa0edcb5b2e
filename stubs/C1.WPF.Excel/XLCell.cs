// Stand-in for the vendor library C1.WPF.Excel: a cell's value and style. Numbers are written as
// numbers, booleans as booleans, anything else as its text.
using System;
using System.Globalization;
using System.Xml.Linq;

namespace C1.WPF.Excel
{
    public class XLCell
    {
        public object Value { get; set; }

        public XLStyle Style { get; set; }

        public void SetValue(object value, XLStyle style)
        {
            Value = value;
            Style = style;
        }

        internal XElement ToXml(string reference, int style)
        {
            var ns = C1XLBook.Main;
            var cell = new XElement(ns + "c", new XAttribute("r", reference), new XAttribute("s", style));
            if (Value is bool)
                cell.Add(new XAttribute("t", "b"), new XElement(ns + "v", (bool)Value ? 1 : 0));
            else if (Value is byte || Value is short || Value is int || Value is long || Value is float || Value is double || Value is decimal)
                cell.Add(new XElement(ns + "v", Convert.ToString(Value, CultureInfo.InvariantCulture)));
            else if (Value != null)
                cell.Add(new XAttribute("t", "inlineStr"), new XElement(ns + "is", new XElement(ns + "t", Convert.ToString(Value, CultureInfo.CurrentCulture))));
            return cell;
        }
    }
}
