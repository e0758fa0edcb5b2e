namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Processing state of a file: Processed once its tasks are done; the other states are the
    /// steps of an update's progress.
    /// </summary>
    public enum TelnerenFileState
    {
        None,
        Processed,
        MackingAssemblyFilelist,
        VerifyingAssemblyFileHashes,
        UpdatingMainAssembly
    }
}
