using System;
using System.Windows;
using System.Windows.Controls;


namespace C1.WPF
{
    /// <summary>
    /// Provides information about drag-drop events.
    /// </summary>
    public class DragDropEventArgs : EventArgs
    {
        /// <summary>
        /// Kept only so GetPosition can resolve the mouse location later; the constructor stores it
        /// as given, with no null check.
        /// </summary>
        private RoutedEventArgs _mouseArgs;

        #region object model

        /// <summary>
        /// Gets the element that source of the drag event.
        /// </summary>
        public UIElement DragSource
        {
            // Only assembly code can set this; outside code sees the value passed to the
            // constructor.
            get; internal set;
        }

        /// <summary>
        /// Gets the element that the target of the drag event.
        /// </summary>
        public UIElement DropTarget
        {
            get; internal set;
        }

        /// <summary>
        /// Gets or sets the effect of a drag-and-drop operation, if it occurs.
        /// </summary>
        public DragDropEffect Effect
        {
            // Has a public setter, so a handler can change the effect after construction.
            get; set;
        }

        /// <summary>
        /// Gets the ScrollViewer.
        /// </summary>
        public ScrollViewer ScrollViewer
        {
            // Has a public setter, unlike DragSource and DropTarget, so handlers may replace it.
            get; set;
        }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the DragDropEventArgs class.
        /// </summary>
        /// <param name="e">The <see cref="RoutedEventArgs"/> in original Event</param>
        /// <param name="source">The source element to be dragged</param>
        /// <param name="target">The target element to be dropped at</param>
        /// <param name="effect">The <see cref="DragDropEffect"/> when drag and drop </param>
        /// <param name="scrollViewer">specified scrollviewer</param>
        public DragDropEventArgs(RoutedEventArgs e, UIElement source, UIElement target, DragDropEffect effect, ScrollViewer scrollViewer)
        {
            this.DragSource = source;
            this.DropTarget = target;
            this.Effect = effect;
            this.ScrollViewer = scrollViewer;
            _mouseArgs = e;
        }

        #endregion

        #region public methods operations

        /// <summary>
        /// Gets the mouse position at the time of the event.
        /// </summary>
        /// <param name="relativeTo">The UIElement to which the returned coordinate should be transformed.</param>
        /// <returns>The mouse position as a <see cref="System.Windows.Point"/>.</returns>
        public Point GetPosition(UIElement relativeTo)
        {
            // Position is computed on demand from the stored routed args, not captured when
            // constructed, so the result depends on relativeTo and on how
            // C1InputEventArgs.GetPosition reads those args.
            return C1InputEventArgs.GetPosition(_mouseArgs, relativeTo);
        }

        #endregion
    }
}
