/*
 * Counts from 0: mean, max, min, then Live at 3; an unset value reads as mean.
 */
namespace BraleTra.ServiceTypes
{
    public enum SpectrumMode
    {
        mean,
        max,
        min,
        Live
    }
}
