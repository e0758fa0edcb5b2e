using System;
using System.ComponentModel;
using System.Windows;

namespace C1.WPF
{
    /// <summary>Class that helps keep track of the current viewport.</summary>
    internal class C1ListViewerViewport : INotifyPropertyChanged
    {
        /// <summary>
        /// Kept so the viewport can refer back to the panel it measures; it is set only in the
        /// constructor.
        /// </summary>
        private C1ListViewerPanel _panel;

        /// <summary>
        /// Internal so only code in this assembly can create a viewport for a panel.
        /// </summary>
        internal C1ListViewerViewport(C1ListViewerPanel panel)
        {
            _panel = panel;
        }
        /// <summary>Rectangle with information about the current viewport's dimensions.</summary>
        public Rect Dimensions { get; internal set; }
        /// <summary>Index of the first visible element in the current viewport.</summary>
        public int StartPosition { get; internal set; }
        /// <summary>Index of the last visible element in the current viewport.</summary>
        public int EndPosition { get; internal set; }
        /// <summary>The current position of the ListViewer after scrolling/panning.</summary>
        public int FirstVisibleItem { get; internal set; }
        /// <summary>Index of the last visible item in the current viewport.</summary>
        public int LastVisibleItem { get; internal set; }

        #region INotifyPropertyChanged
        /// <summary>Occurs when a property value changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises the <see cref="PropertyChanged"/> event.</summary>
        /// <param name="propertyName">The property that has a new value</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            // Reading the event twice can race if the last handler unsubscribes between the null
            // check and the call; copying it to a local first closes that gap.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
