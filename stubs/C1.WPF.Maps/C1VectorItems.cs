// Stand-in for the vendor library C1.WPF.Maps: the vector items of a layer, in geographic
// coordinates (X longitude, Y latitude): a placemark with its name, a polyline and a polygon.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace C1.WPF.Maps
{
    /// <summary>
    /// This stub has no Fill, Stroke or StrokeThickness, unlike C1.WPF.Maps, where each vector item
    /// sets its own; each subclass below draws in fixed colours instead.
    /// </summary>
    public abstract class C1VectorItemBase
    {
        protected C1VectorItemBase(IList<Point> points)
        {
            Points = points;
        }

        public IList<Point> Points { get; private set; }

        public string Name { get; set; }

        // The rectangle of the item's points, in geographic coordinates.
        public Rect Bounds
        {
            get
            {
                var bounds = Rect.Empty;
                foreach (var point in Points)
                    bounds.Union(point);
                return bounds;
            }
        }

        internal abstract void Render(DrawingContext drawingContext, Func<Point, Point> project);
    }

    public class C1VectorPlacemark : C1VectorItemBase
    {
        public C1VectorPlacemark(Point position) : base(new[] { position })
        {
        }

        internal override void Render(DrawingContext drawingContext, Func<Point, Point> project)
        {
            var at = project(Points[0]);
            drawingContext.DrawEllipse(Brushes.Red, new Pen(Brushes.White, 1), at, 4, 4);
            if (!string.IsNullOrEmpty(Name))
                drawingContext.DrawText(new FormattedText(Name, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface("Segoe UI"), 11, Brushes.Black), new Point(at.X + 6, at.Y - 7));
        }
    }

    public class C1VectorPolyline : C1VectorItemBase
    {
        public C1VectorPolyline(IList<Point> points) : base(points)
        {
        }

        internal override void Render(DrawingContext drawingContext, Func<Point, Point> project)
        {
            drawingContext.DrawGeometry(null, new Pen(Brushes.Blue, 2), Figure(project, false));
        }

        internal Geometry Figure(Func<Point, Point> project, bool closed)
        {
            var screen = Points.Select(project).ToList();
            var figure = new PathFigure(screen.FirstOrDefault(), screen.Skip(1).Select(p => (PathSegment)new LineSegment(p, true)), closed);
            return new PathGeometry(new[] { figure });
        }
    }

    public class C1VectorPolygon : C1VectorPolyline
    {
        public C1VectorPolygon(IList<Point> points) : base(points)
        {
        }

        internal override void Render(DrawingContext drawingContext, Func<Point, Point> project)
        {
            drawingContext.DrawGeometry(new SolidColorBrush(Color.FromArgb(64, 0, 0, 255)), new Pen(Brushes.Blue, 1), Figure(project, true));
        }
    }
}
