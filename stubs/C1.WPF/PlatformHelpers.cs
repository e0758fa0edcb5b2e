// Stand-in for the vendor library C1.WPF: the small helpers that the controls of C1.WPF call for
// visual states, design mode, pointer positions and the Ctrl key, done by WPF's own services.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace C1.WPF
{
    internal static class VisualStateHelper
    {
        internal static bool GoToState(Control control, string stateName, bool useTransitions)
        {
            return VisualStateManager.GoToState(control, stateName, useTransitions);
        }
    }

    internal static class PlatformIndependent
    {
        internal static bool IsInDesignMode(DependencyObject element)
        {
            return DesignerProperties.GetIsInDesignMode(element);
        }
    }

    internal static class C1InputEventArgs
    {
        internal static Point GetPosition(RoutedEventArgs e, UIElement relativeTo)
        {
            var mouse = e as MouseEventArgs;
            if (mouse != null)
                return mouse.GetPosition(relativeTo);
            var touch = e as TouchEventArgs;
            return touch != null ? touch.GetTouchPoint(relativeTo).Position : Mouse.GetPosition(relativeTo);
        }
    }

    public static class KeyboardUtil
    {
        public static bool Ctrl
        {
            get { return (Keyboard.Modifiers & ModifierKeys.Control) != 0; }
        }
    }

    public enum DragDropEffect
    {
        None
    }
}
