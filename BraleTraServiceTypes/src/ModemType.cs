/*
 * Modem kinds Fh = 0 and Uhf = 1; an unset value reads as Fh.
 */
namespace BraleTra.ServiceTypes
{
    public enum ModemType
    {
        Fh,
        Uhf
    }
}
