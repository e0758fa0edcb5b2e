// Stand-in for the vendor library C1.WPF.Excel: a font of a cell style.
namespace C1.WPF.Excel
{
    public class XLFont
    {
        public XLFont(string fontName, float size, bool bold, bool italic)
        {
            FontName = fontName;
            Size = size;
            Bold = bold;
            Italic = italic;
        }

        public string FontName { get; private set; }

        public float Size { get; private set; }

        public bool Bold { get; private set; }

        public bool Italic { get; private set; }
    }
}
