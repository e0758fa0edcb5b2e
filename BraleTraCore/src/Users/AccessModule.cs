namespace BraleTra.Core.Users
{
    /// <summary>
    /// A part of the hub that a client's access is asked for.
    /// </summary>
    public enum AccessModule
    {
    }
}
