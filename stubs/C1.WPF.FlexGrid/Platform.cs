// Stand-in for the vendor library C1.WPF.FlexGrid: the pointer and keyboard helpers that
// HitTestInfo and KeyboardHandler (C1.WPF.FlexGrid) call, done by WPF's own input services.
using System.Windows;
using System.Windows.Input;

namespace C1.WPF
{
    internal static class C1InputEventArgs
    {
        internal static Point GetPosition(RoutedEventArgs e, UIElement relativeTo)
        {
            var mouse = e as MouseEventArgs;
            return mouse != null ? mouse.GetPosition(relativeTo) : Mouse.GetPosition(relativeTo);
        }
    }
}

namespace C1.Util
{
    internal static class Kbd
    {
        internal static bool IsControlPressed()
        {
            return (Keyboard.Modifiers & ModifierKeys.Control) != 0;
        }

        internal static bool IsShiftPressed()
        {
            return (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
        }
    }
}
