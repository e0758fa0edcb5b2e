/*
 * Corrections = 0 and FileDownloading = 1 are explicit; an unset value reads as Corrections.
 */
namespace BraleTra.ServiceTypes
{
    public enum RcResourcePriority
    {
        Corrections = 0,
        FileDownloading = 1
    }
}
