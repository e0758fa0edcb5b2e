using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NetControlLibrary.Views.Controls
{
    /// <summary>
    /// Arranges its children evenly on a circle, clockwise from the top: with n children the i-th
    /// stands at 360 * i / n degrees. Each child is turned by its angle so that its height lies
    /// along the radius, and its outer end touches the circle (the largest that fits the panel).
    /// </summary>
    public class RoundPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            double largest = 0;
            var unlimited = new Size(double.PositiveInfinity, double.PositiveInfinity);
            foreach (UIElement element in InternalChildren)
            {
                element.Measure(unlimited);
                largest = Math.Max(largest, Math.Max(element.DesiredSize.Width, element.DesiredSize.Height));
            }

            // Without a size given, the circle is just wide enough for the children to meet at
            // its centre.
            return new Size(double.IsInfinity(availableSize.Width) ? 2 * largest : availableSize.Width,
                            double.IsInfinity(availableSize.Height) ? 2 * largest : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            int count = InternalChildren.Count;
            double radius = Math.Min(finalSize.Width, finalSize.Height) / 2;
            var center = new Point(finalSize.Width / 2, finalSize.Height / 2);

            for (int i = 0; i < count; i++)
            {
                UIElement element = InternalChildren[i];
                Size size = element.DesiredSize;
                double angle = 360.0 * i / count;
                double radians = angle * Math.PI / 180;
                double distance = radius - size.Height / 2;

                double x = center.X + distance * Math.Sin(radians);
                double y = center.Y - distance * Math.Cos(radians);

                element.RenderTransformOrigin = new Point(0.5, 0.5);
                element.RenderTransform = new RotateTransform(angle);
                element.Arrange(new Rect(x - size.Width / 2, y - size.Height / 2, size.Width, size.Height));
            }

            return finalSize;
        }
    }
}
