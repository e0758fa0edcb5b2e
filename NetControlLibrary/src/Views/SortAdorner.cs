using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// The arrow on a list column header that tells the column and direction the list is sorted by.
    /// </summary>
    public class SortAdorner : Adorner
    {
        private static readonly Geometry AscendingGeometry = Geometry.Parse("M 0,5 L 4,0 L 8,5 Z");
        private static readonly Geometry DescendingGeometry = Geometry.Parse("M 0,0 L 4,5 L 8,0 Z");

        public SortAdorner(UIElement element, ListSortDirection direction)
            : base(element)
        {
            Direction = direction;
        }

        public ListSortDirection Direction { get; private set; }

        /// <summary>
        /// Draws the arrow at the right end of the header, centred in its height; a header narrower
        /// than 20 gets none.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            Size size = AdornedElement.RenderSize;
            if (size.Width < 20)
                return;

            drawingContext.PushTransform(new TranslateTransform(size.Width - 12, (size.Height - 5) / 2));
            drawingContext.DrawGeometry(Brushes.Black, null,
                                        Direction == ListSortDirection.Ascending ? AscendingGeometry : DescendingGeometry);
            drawingContext.Pop();
        }
    }
}
