/*
 * Exposes one shared routed command, created once in the static constructor with
 * DoubleEnabledListBox as its owner type.
 */
using System.Windows.Input;

namespace AuxControls
{
    public class ChangedCommand
    {
        static ChangedCommand()
        {
            ItemChangedCommand = new RoutedCommand("ItemChangedCommand", typeof(DoubleEnabledListBox));
        }
        public static RoutedCommand ItemChangedCommand { get; set; }
    }
}
