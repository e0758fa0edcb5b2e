using System.Windows;
using System.Windows.Media;

namespace AuxControls
{
    public static class UiHelper
    {
        /// <summary>
        /// The nearest element of type T above the child in the visual tree, or null.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parent = child == null ? null : VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
                parent = VisualTreeHelper.GetParent(parent);
            return parent as T;
        }

        /// <summary>
        /// The first element of type T named name below the parent in the visual tree, or null.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string name) where T : DependencyObject
        {
            if (parent == null)
                return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var element = child as FrameworkElement;
                if (child is T && element != null && element.Name == name)
                    return (T)child;
                var found = FindChild<T>(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static Window GetParentWindow(DependencyObject child)
        {
            return Window.GetWindow(child);
        }
    }
}
