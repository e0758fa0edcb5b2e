namespace AuxControls
{
    /// <summary>
    /// What to do with a file that exists already (NetMessageBox, CurrentFile).
    /// </summary>
    public enum FileAction
    {
        None,
        Append,
        Owerwrite,
        Stop
    }
}
