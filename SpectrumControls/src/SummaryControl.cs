namespace SpectrumControls
{
    using System.Windows.Controls;

    /// <summary>
    /// The "Summary" page of AllSpectrumGraphsControl: one line per band of the spectra that are
    /// its DataContext.
    /// </summary>
    public class SummaryControl : ItemsControl
    {
        public SummaryControl()
        {
            SetBinding(ItemsSourceProperty, new System.Windows.Data.Binding());
            DisplayMemberPath = "Title";
        }
    }
}
