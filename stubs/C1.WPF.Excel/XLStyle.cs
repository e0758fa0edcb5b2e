// Stand-in for the vendor library C1.WPF.Excel: a cell style: font, text and background colour,
// and the colours of thin borders on the sides that have one.
using System.Windows.Media;
using System.Xml.Linq;

namespace C1.WPF.Excel
{
    public class XLStyle
    {
        private Color? _backColor, _foreColor, _borderBottom, _borderRight, _borderTop, _borderLeft;

        public XLStyle(C1XLBook book)
        {
        }

        public XLFont Font { get; set; }

        public Color BackColor
        {
            get { return _backColor ?? Colors.White; }
            set { _backColor = value; }
        }

        public Color ForeColor
        {
            get { return _foreColor ?? Colors.Black; }
            set { _foreColor = value; }
        }

        public Color BorderColorBottom
        {
            get { return _borderBottom ?? Colors.Black; }
            set { _borderBottom = value; }
        }

        public Color BorderColorRight
        {
            get { return _borderRight ?? Colors.Black; }
            set { _borderRight = value; }
        }

        public Color BorderColorTop
        {
            get { return _borderTop ?? Colors.Black; }
            set { _borderTop = value; }
        }

        public Color BorderColorLeft
        {
            get { return _borderLeft ?? Colors.Black; }
            set { _borderLeft = value; }
        }

        internal XElement FontXml()
        {
            var ns = C1XLBook.Main;
            var font = Font ?? new XLFont("Calibri", 11, false, false);
            return new XElement(ns + "font",
                font.Bold ? new XElement(ns + "b") : null,
                font.Italic ? new XElement(ns + "i") : null,
                new XElement(ns + "sz", new XAttribute("val", font.Size)),
                _foreColor == null ? null : new XElement(ns + "color", new XAttribute("rgb", Argb(_foreColor.Value))),
                new XElement(ns + "name", new XAttribute("val", font.FontName)));
        }

        internal XElement FillXml()
        {
            return _backColor == null ? Fill("none", null) : Fill("solid", _backColor);
        }

        internal static XElement Fill(string pattern, Color? color)
        {
            var ns = C1XLBook.Main;
            return new XElement(ns + "fill", new XElement(ns + "patternFill", new XAttribute("patternType", pattern),
                color == null ? null : new XElement(ns + "fgColor", new XAttribute("rgb", Argb(color.Value)))));
        }

        internal XElement BorderXml()
        {
            return new XElement(C1XLBook.Main + "border", Side("left", _borderLeft), Side("right", _borderRight),
                Side("top", _borderTop), Side("bottom", _borderBottom), Side("diagonal", null));
        }

        /// <summary>
        /// In this stub a side gets a thin line whenever its colour was set. In the library a
        /// border colour alone draws nothing until that side's line style is set as well.
        /// </summary>
        private static XElement Side(string name, Color? color)
        {
            var ns = C1XLBook.Main;
            return color == null ? new XElement(ns + name)
                : new XElement(ns + name, new XAttribute("style", "thin"), new XElement(ns + "color", new XAttribute("rgb", Argb(color.Value))));
        }

        private static string Argb(Color color)
        {
            return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
        }
    }
}
