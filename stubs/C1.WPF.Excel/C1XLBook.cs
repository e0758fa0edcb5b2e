// Stand-in for the vendor library C1.WPF.Excel: a workbook of one sheet that is saved as an
// Office Open XML spreadsheet (.xlsx), written with System.IO.Packaging.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;

namespace C1.WPF.Excel
{
    public class C1XLBook
    {
        internal static readonly XNamespace Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        private const string Relationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        private const string ContentTypes = "application/vnd.openxmlformats-officedocument.spreadsheetml.";

        private readonly List<XLStyle> _styles = new List<XLStyle>();

        public C1XLBook()
        {
            Sheets = new List<XLSheet> { new XLSheet(this) };
        }

        public IList<XLSheet> Sheets { get; private set; }

        // At 96 dots per inch a pixel is 15 twips.
        public static int PixelsToTwips(double pixels)
        {
            return (int)Math.Round(pixels * 15);
        }

        public void Save(Stream stream)
        {
            using (var package = Package.Open(stream, FileMode.Create))
            {
                // In this stub the sheets are always named Sheet1, Sheet2 and so on, because its
                // XLSheet has no name. The library writes each sheet's own Name.
                var workbook = AddPart(package, "/xl/workbook.xml", "sheet.main+xml", new XElement(Main + "workbook",
                    new XAttribute(XNamespace.Xmlns + "r", Relationships),
                    new XElement(Main + "sheets", Sheets.Select((s, i) => new XElement(Main + "sheet",
                        new XAttribute("name", "Sheet" + (i + 1)), new XAttribute("sheetId", i + 1),
                        new XAttribute(XName.Get("id", Relationships), "rId" + (i + 1)))))));
                package.CreateRelationship(workbook.Uri, TargetMode.Internal, Relationships + "/officeDocument");
                for (int i = 0; i < Sheets.Count; i++)
                {
                    var sheet = AddPart(package, "/xl/worksheets/sheet" + (i + 1) + ".xml", "worksheet+xml", Sheets[i].ToXml());
                    workbook.CreateRelationship(sheet.Uri, TargetMode.Internal, Relationships + "/worksheet", "rId" + (i + 1));
                }
                var styles = AddPart(package, "/xl/styles.xml", "styles+xml", StylesXml());
                workbook.CreateRelationship(styles.Uri, TargetMode.Internal, Relationships + "/styles");
            }
        }

        // The number of a style in styles.xml; 0 is the default.
        internal int StyleIndex(XLStyle style)
        {
            if (style == null)
                return 0;
            if (!_styles.Contains(style))
                _styles.Add(style);
            return _styles.IndexOf(style) + 1;
        }

        private static PackagePart AddPart(Package package, string uri, string contentType, XElement content)
        {
            var part = package.CreatePart(new Uri(uri, UriKind.Relative), ContentTypes + contentType);
            using (var stream = part.GetStream())
                new XDocument(content).Save(stream);
            return part;
        }

        private XElement StylesXml()
        {
            var styles = _styles.ToList();
            var defaultFont = new XElement(Main + "font", new XElement(Main + "sz", new XAttribute("val", 11)), new XElement(Main + "name", new XAttribute("val", "Calibri")));
            return new XElement(Main + "styleSheet",
                new XElement(Main + "fonts", defaultFont, styles.Select(s => s.FontXml())),
                new XElement(Main + "fills", XLStyle.Fill("none", null), XLStyle.Fill("gray125", null), styles.Select(s => s.FillXml())),
                new XElement(Main + "borders", new XLStyle(this).BorderXml(), styles.Select(s => s.BorderXml())),
                new XElement(Main + "cellStyleXfs", Xf(0)),
                new XElement(Main + "cellXfs", Xf(0), styles.Select((s, i) => Xf(i + 1))));
        }

        private static XElement Xf(int index)
        {
            return new XElement(Main + "xf", new XAttribute("numFmtId", 0), new XAttribute("fontId", index),
                new XAttribute("fillId", index == 0 ? 0 : index + 1), new XAttribute("borderId", index),
                index == 0 ? null : new[] { new XAttribute("xfId", 0), new XAttribute("applyFont", 1), new XAttribute("applyFill", 1), new XAttribute("applyBorder", 1) });
        }
    }
}
