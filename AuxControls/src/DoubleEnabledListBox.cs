using System.Windows.Controls;

namespace AuxControls
{
    /// <summary>
    /// The list box that owns ChangedCommand.ItemChangedCommand.
    /// </summary>
    public class DoubleEnabledListBox : ListBox
    {
    }
}
