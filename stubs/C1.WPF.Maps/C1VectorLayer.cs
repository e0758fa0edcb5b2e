// Stand-in for the vendor library C1.WPF.Maps: a map layer of vector items (points, lines,
// polygons), drawn where the C1Maps that holds it projects them.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace C1.WPF.Maps
{
    public class C1VectorLayer : FrameworkElement
    {
        public C1VectorLayer()
        {
            Children = new ObservableCollection<C1VectorItemBase>();
            Children.CollectionChanged += (s, e) => InvalidateVisual();
        }

        public ObservableCollection<C1VectorItemBase> Children { get; private set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var map = Parent as C1Maps ?? VisualTreeHelperEx.FindMap(this);
            if (map == null)
                return;
            foreach (var item in Children.ToList())
                item.Render(drawingContext, map.GeographicToScreen);
        }
    }

    internal static class VisualTreeHelperEx
    {
        internal static C1Maps FindMap(DependencyObject element)
        {
            while (element != null && !(element is C1Maps))
                element = VisualTreeHelper.GetParent(element);
            return (C1Maps)element;
        }
    }
}
