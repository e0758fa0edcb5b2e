// Stand-in for the vendor library C1.WPF.Maps: the tile sources a map can be given. This
// stand-in draws no tiles, so a source only names the kind of base map.
namespace C1.WPF.Maps
{
    public abstract class MultiScaleTileSource
    {
    }

    public class VirtualEarthAerialSource : MultiScaleTileSource
    {
    }

    public class VirtualEarthHybridSource : MultiScaleTileSource
    {
    }

    public class VirtualEarthRoadSource : MultiScaleTileSource
    {
    }
}
