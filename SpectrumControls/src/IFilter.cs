namespace SpectrumControls
{
    using BraleTra.ServiceTypes;

    /// <summary>
    /// What FilterControl applies its mode and resolution to.
    /// </summary>
    public interface IFilter
    {
        void ApplyFilter(SpectrumMode mode, int resolution);

        void ClearFilters();
    }
}
