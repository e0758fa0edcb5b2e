// Stand-in for the vendor library C1.WPF.Maps: reads the placemarks of a KML file, or of the
// first .kml file in a KMZ archive, as vector items: points, line strings and polygons (their
// outer boundaries).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace C1.WPF.Maps
{
    public static class KmlReader
    {
        public static List<C1VectorItemBase> Read(Stream stream)
        {
            var memory = new MemoryStream();
            stream.CopyTo(memory);
            memory.Position = 0;
            if (memory.Length > 1 && memory.ReadByte() == 'P' && memory.ReadByte() == 'K')
            {
                memory.Position = 0;
                using (var zip = new ZipArchive(memory))
                using (var kml = zip.Entries.First(e => e.Name.EndsWith(".kml", System.StringComparison.OrdinalIgnoreCase)).Open())
                    return Read(XDocument.Load(kml));
            }
            memory.Position = 0;
            return Read(XDocument.Load(memory));
        }

        private static List<C1VectorItemBase> Read(XDocument document)
        {
            var items = new List<C1VectorItemBase>();
            foreach (var placemark in document.Descendants().Where(e => e.Name.LocalName == "Placemark"))
            {
                var name = placemark.Elements().Where(e => e.Name.LocalName == "name").Select(e => e.Value).FirstOrDefault();
                foreach (var shape in placemark.Descendants())
                {
                    C1VectorItemBase item = null;
                    if (shape.Name.LocalName == "Point")
                        item = new C1VectorPlacemark(Coordinates(shape).FirstOrDefault());
                    else if (shape.Name.LocalName == "LineString")
                        item = new C1VectorPolyline(Coordinates(shape));
                    else if (shape.Name.LocalName == "outerBoundaryIs")
                        item = new C1VectorPolygon(Coordinates(shape));
                    if (item == null)
                        continue;
                    item.Name = name;
                    items.Add(item);
                }
            }
            return items;
        }

        // The "longitude,latitude[,altitude]" tuples of a shape's coordinates element.
        private static List<Point> Coordinates(XElement shape)
        {
            var text = shape.Descendants().Where(e => e.Name.LocalName == "coordinates").Select(e => e.Value).FirstOrDefault() ?? string.Empty;
            return text.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(t => t.Split(','))
                .Where(t => t.Length >= 2)
                .Select(t => new Point(double.Parse(t[0], CultureInfo.InvariantCulture), double.Parse(t[1], CultureInfo.InvariantCulture)))
                .ToList();
        }
    }
}
