// Stand-in for the vendor library C1.WPF.Maps: the map control. It draws its layers in the Web
// Mercator projection around Center at Zoom (a zoom of z shows the world 256 * 2^z pixels wide),
// pans when dragged and zooms with the mouse wheel. The base map's tiles are not fetched nor
// drawn: Source forms their addresses, and the map shows a plain background under its layers.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace C1.WPF.Maps
{
    public class C1Maps : ItemsControl
    {
        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register(
            "Zoom", typeof(double), typeof(C1Maps), new PropertyMetadata(1.0, OnViewChanged));

        public static readonly DependencyProperty CenterProperty = DependencyProperty.Register(
            "Center", typeof(Point), typeof(C1Maps), new PropertyMetadata(new Point(), OnViewChanged));

        private Point? _dragStart;

        public C1Maps()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(Grid)));
            Background = Brushes.AliceBlue;
            ClipToBounds = true;
        }

        public double Zoom
        {
            get { return (double)GetValue(ZoomProperty); }
            set { SetValue(ZoomProperty, value); }
        }

        // The geographic point (X longitude, Y latitude) in the middle of the map.
        public Point Center
        {
            get { return (Point)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }

        // The point the map moves to; this stand-in moves there at once.
        public Point TargetCenter
        {
            get { return Center; }
            set { Center = value; }
        }

        public MultiScaleTileSource Source { get; set; }

        public ItemCollection Layers
        {
            get { return Items; }
        }

        // Where a geographic point (X longitude, Y latitude) is drawn on the map.
        public Point GeographicToScreen(Point point)
        {
            var world = 256 * Math.Pow(2, Zoom);
            var at = Mercator(point);
            var center = Mercator(Center);
            return new Point((at.X - center.X) * world + ActualWidth / 2, (at.Y - center.Y) * world + ActualHeight / 2);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            _dragStart = e.GetPosition(this);
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragStart == null)
                return;
            var now = e.GetPosition(this);
            var world = 256 * Math.Pow(2, Zoom);
            var center = Mercator(Center);
            Center = FromMercator(new Point(center.X - (now.X - _dragStart.Value.X) / world, center.Y - (now.Y - _dragStart.Value.Y) / world));
            _dragStart = now;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            _dragStart = null;
            ReleaseMouseCapture();
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            Zoom = Math.Max(0, Math.Min(20, Zoom + Math.Sign(e.Delta)));
            e.Handled = true;
        }

        // The point in the unit square of the Web Mercator projection.
        private static Point Mercator(Point point)
        {
            var latitude = Math.Max(-85.0511, Math.Min(85.0511, point.Y)) * Math.PI / 180;
            return new Point((point.X + 180) / 360, (1 - Math.Log(Math.Tan(latitude) + 1 / Math.Cos(latitude)) / Math.PI) / 2);
        }

        private static Point FromMercator(Point point)
        {
            return new Point(point.X * 360 - 180, Math.Atan(Math.Sinh(Math.PI * (1 - 2 * point.Y))) * 180 / Math.PI);
        }

        private static void OnViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            foreach (var layer in ((C1Maps)d).Items)
            {
                var visual = layer as UIElement;
                if (visual != null)
                    visual.InvalidateVisual();
                var element = layer as DependencyObject;
                if (element != null)
                    PlaceAgain(element);
            }
        }

        // The element layers place their elements anew for the map's new view.
        private static void PlaceAgain(DependencyObject element)
        {
            var canvas = element as C1MapCanvas;
            if (canvas != null)
                canvas.InvalidateArrange();
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
                PlaceAgain(VisualTreeHelper.GetChild(element, i));
        }
    }
}
