/*
 * Shared base for every tree node. It holds the title, the child list and the selection,
 * expansion, visibility and availability flags, and each setter raises PropertyChanged so bound
 * tree items update. Subclasses pass their NavigateParams to the constructor, which keeps them in
 * Nav, and supply the node's view through Load. Availability feeds into the displayed Title, and
 * UpdateSelection walks the children to refresh selection bindings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using LocalResources.Properties;

namespace NetControlLibrary
{
    /// <summary>
    /// Base class that represents a Tree View node with icon and text
    /// </summary>
    public abstract class NavigateItemBase : INavigateItem, INotifyPropertyChanged
    {
        protected NavigateItemBase(NavigateParams nav)
        {
            Nav = nav;
        }

        public string Tag { get; set; }

        /// <summary>
        /// Re-raises IsSelected for this node and then, depth first, for each non-null child. No
        /// values change; bindings are only told to read them again. Each child is cast to
        /// INavigateItem, so a child of another type throws InvalidCastException.
        /// </summary>
        public void UpdateSelection()
        {
            RaisePropertyChanged("IsSelected");
            if (_items == null) return;
            foreach (var item in _items.Select(o => (INavigateItem)o).Where(item => item != null))
            {
                item.UpdateSelection();
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The title of the node
        /// </summary>
        private string _title;

        /// <summary>
        /// The title of the node
        /// </summary>
        public string Title
        {
            get
            {
                // An unavailable node shows a suffix, so a title of "Files" becomes "Files (" +
                // UnavailableString + ")". The stored _title stays unchanged.
                return _available ? _title : _title + " (" + Resources.UnavailableString + ")";
            }
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        private List<object> _items = new List<object>();
        private bool _available = true;
        /// <summary>
        /// Node parameters passed to the constructor; some subclasses pass null.
        /// </summary>
        protected NavigateParams Nav;

        /// <summary>
        /// The children of the node
        /// </summary>
        public List<object> Items
        {
            get
            {
                return _items;
            }
            set
            {
                // Replacing the list raises a notification, but adding to the existing list does
                // not.
                _items = value;
                RaisePropertyChanged("Items");
            }
        }

        private bool _isExpanded;

        /// <summary>
        /// Is the node currently expanded
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        private bool _isInvisible;

        /// <summary>
        /// Is the node is invisible
        /// </summary>
        public bool IsInvisible
        {
            get
            {
                return _isInvisible;
            }
            set
            {
                _isInvisible = value;
                RaisePropertyChanged("IsInvisible");
            }
        }

        private bool _isSelected;

        /// <summary>
        /// Is this node selected?
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Defines if node is actually available
        /// </summary>
        public bool Available
        {
            get
            {
                return _available;
            }
            set
            {
                _available = value;
                RaisePropertyChanged("Available");
                // Title is derived from _available, so it is raised again here when the node turns
                // unavailable and the suffix must appear.
                if (!_available)
                {
                    RaisePropertyChanged("Title");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public abstract UserControl Load();
    }
}
