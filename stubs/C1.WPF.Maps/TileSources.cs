// Stand-in for the vendor library C1.WPF.Maps: the tile sources a map can be given. A source
// forms the address of each tile of the base map (zoom level z, column x and row y of the 2^z by
// 2^z tiles of the Web Mercator world); this stand-in fetches and draws no tiles.
using System;
using System.Globalization;
using System.Text;

namespace C1.WPF.Maps
{
    public abstract class MultiScaleTileSource
    {
        public abstract Uri GetTileAddress(int zoom, int x, int y);
    }

    // The tiles of the VirtualEarth service, each named by its quadkey (a digit per zoom level)
    // after the kind of map: "a" aerial, "h" hybrid, "r" road.
    public abstract class VirtualEarthSource : MultiScaleTileSource
    {
        private readonly string _kind;

        protected VirtualEarthSource(string kind)
        {
            _kind = kind;
        }

        public override Uri GetTileAddress(int zoom, int x, int y)
        {
            var quadKey = new StringBuilder();
            for (var level = zoom; level > 0; level--)
            {
                var mask = 1 << (level - 1);
                quadKey.Append((char)('0' + ((x & mask) != 0 ? 1 : 0) + ((y & mask) != 0 ? 2 : 0)));
            }
            return new Uri(string.Format(CultureInfo.InvariantCulture, "http://ecn.t{0}.tiles.virtualearth.net/tiles/{1}{2}.jpeg?g=1",
                (x + y) % 4, _kind, quadKey));
        }
    }

    public class VirtualEarthAerialSource : VirtualEarthSource
    {
        public VirtualEarthAerialSource() : base("a")
        {
        }
    }

    public class VirtualEarthHybridSource : VirtualEarthSource
    {
        public VirtualEarthHybridSource() : base("h")
        {
        }
    }

    public class VirtualEarthRoadSource : VirtualEarthSource
    {
        public VirtualEarthRoadSource() : base("r")
        {
        }
    }
}
