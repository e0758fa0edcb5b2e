/*
 * Fixed = 0 and Moving = 1 are set explicitly, so an unset value reads as Fixed.
 */
namespace BraleTra.ServiceTypes
{
    public enum RcAntennaStatus
    {
        Fixed = 0,
        Moving = 1
    }
}
