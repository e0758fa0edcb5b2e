// Stand-in for the vendor library C1.WPF.Maps: a map layer of elements, each placed where its
// geographic point (C1MapCanvas.LatLong, X longitude, Y latitude) is on the map that holds it,
// with its own point C1MapCanvas.Pinpoint on that spot.
using System.Windows;
using System.Windows.Controls;

namespace C1.WPF.Maps
{
    public class C1MapItemsLayer : ItemsControl
    {
        public C1MapItemsLayer()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(C1MapCanvas)));
        }
    }

    public class C1MapCanvas : Panel
    {
        public static readonly DependencyProperty LatLongProperty = DependencyProperty.RegisterAttached(
            "LatLong", typeof(Point), typeof(C1MapCanvas),
            new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static readonly DependencyProperty PinpointProperty = DependencyProperty.RegisterAttached(
            "Pinpoint", typeof(Point), typeof(C1MapCanvas),
            new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static Point GetLatLong(DependencyObject element)
        {
            return (Point)element.GetValue(LatLongProperty);
        }

        public static void SetLatLong(DependencyObject element, Point value)
        {
            element.SetValue(LatLongProperty, value);
        }

        public static Point GetPinpoint(DependencyObject element)
        {
            return (Point)element.GetValue(PinpointProperty);
        }

        public static void SetPinpoint(DependencyObject element, Point value)
        {
            element.SetValue(PinpointProperty, value);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in InternalChildren)
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return new Size();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var map = VisualTreeHelperEx.FindMap(this);
            foreach (UIElement child in InternalChildren)
            {
                if (map == null)
                {
                    child.Arrange(new Rect(child.DesiredSize));
                    continue;
                }
                var at = map.TranslatePoint(map.GeographicToScreen(GetLatLong(child)), this);
                var pin = GetPinpoint(child);
                child.Arrange(new Rect(new Point(at.X - pin.X, at.Y - pin.Y), child.DesiredSize));
            }
            return finalSize;
        }
    }
}
