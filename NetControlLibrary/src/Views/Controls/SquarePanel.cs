/*
 * A panel that works out the largest square fitting in the space it is given, arranges every child
 * at the origin with that square's size, and reports the square as its own size.
 */
using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Views.Controls
{
    public class SquarePanel : Panel
    {
        protected override Size ArrangeOverride(Size finalSize)
        {
            Rect arrangeRect;

            if (finalSize.Width > finalSize.Height)
            {
                // Wider than tall: for 300x200 this gives x=50 and a 200x200 square; the taller
                // case does the same along the other axis.
                arrangeRect = new Rect((finalSize.Width - finalSize.Height) / 2, 0, finalSize.Height, finalSize.Height);
            }
            else
            {
                arrangeRect = new Rect(0, (finalSize.Height - finalSize.Width) / 2, finalSize.Width, finalSize.Width);
            }


            foreach (UIElement element in this.InternalChildren)
            {
                Point position = new Point(0, 0);
                element.Arrange(new Rect(position, arrangeRect.Size));   
            }

            return arrangeRect.Size;
        }
    }
}
