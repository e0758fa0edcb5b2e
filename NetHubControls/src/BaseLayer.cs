namespace NetHubControls
{
    /// <summary>
    /// The kind of base map: roads, satellite images, or both.
    /// </summary>
    public enum BaseLayer
    {
        Road,
        Satillite,
        Hybrid
    }
}
