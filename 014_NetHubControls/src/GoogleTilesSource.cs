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
    }
}
