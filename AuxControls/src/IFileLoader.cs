namespace AuxControls
{
    /// <summary>
    /// Shows the contents of a file that SpectrumsNavigation has moved to.
    /// </summary>
    public interface IFileLoader
    {
        void LoadFromFile(string path);
    }
}
