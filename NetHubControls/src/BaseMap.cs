namespace NetHubControls
{
    /// <summary>
    /// The service whose tiles the map shows under its layers.
    /// </summary>
    public enum BaseMap
    {
        Google,
        Bing
    }
}
