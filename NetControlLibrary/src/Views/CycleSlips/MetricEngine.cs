/*
 * Internal class with only an empty parameterless constructor and no state.
 */
namespace NetControlLibrary.Views.CycleSlips
{
    class MetricEngine
    {
        public MetricEngine()
        {
        }
    }
}
