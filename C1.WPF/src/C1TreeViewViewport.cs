namespace C1.WPF
{
    using System.ComponentModel;
    using System.Windows;
    
    /// <summary>
    /// Per-panel view state. Dimensions are in the panel's own coordinates, so a nested panel's Y
    /// is shifted by its position in the tree. The indices give the inclusive realized range, and
    /// Refresh sets them to -1.
    /// </summary>
    internal class C1TreeViewViewport : INotifyPropertyChanged
    {
        private C1TreeViewPanel _panel;
        internal C1TreeViewViewport(C1TreeViewPanel panel)
        {
            _panel = panel;
        }

        /// <summary>
        /// Gets the dimensions of the panel's view area
        /// </summary>
        public Rect Dimensions
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the the index of the first visible item in the <see cref="ItemContainerGenerator"/>.
        /// </summary>
        public int FirstVisibleIndex { get;internal set; }

        /// <summary>
        /// Gets the index of the last visible item in the <see cref="ItemContainerGenerator"/>.
        /// </summary>
        public int LastVisibleIndex
        {
            get;
            internal set;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies listeners that a property value has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property used to notify listeners.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
