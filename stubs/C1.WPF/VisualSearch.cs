// Stand-in for the vendor library C1.WPF: finds, below a control, the element of a given type
// that a test accepts (the panel that hosts an ItemsControl's items, its ScrollViewer).
using System;
using System.Windows;
using System.Windows.Media;

namespace C1.WPF
{
    internal static class VisualSearch
    {
        internal static T Find<T>(DependencyObject root, Func<T, bool> accept) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
            {
                var child = VisualTreeHelper.GetChild(root, i);
                var found = child as T;
                if (found != null && accept(found))
                    return found;
                found = Find(child, accept);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
