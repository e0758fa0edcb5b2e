using System;
using System.Globalization;
using C1.WPF.Maps;

namespace NetHubControls
{
    /// <summary>
    /// Google's map tiles of one kind: "m" roads, "s" satellite images, "y" both.
    /// </summary>
    public class GoogleTilesSource : MultiScaleTileSource
    {
        public GoogleTilesSource(string lyrs)
        {
            Layers = lyrs;
        }

        public string Layers { get; private set; }

        /// <summary>
        /// The tile at column x and row y of zoom level zoom, from one of the four tile servers.
        /// </summary>
        public override Uri GetTileAddress(int zoom, int x, int y)
        {
            return new Uri(string.Format(CultureInfo.InvariantCulture, "http://mt{0}.google.com/vt/lyrs={1}&x={2}&y={3}&z={4}",
                (x + y) % 4, Layers, x, y, zoom));
        }
    }
}
