/*
 * Top-level navigation node over a hub collection supplied by the caller. It exposes both the
 * collection and a list view over it for binding, and shows a new hubs view on each Load.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;
using NetControlLibrary;
using System.Windows.Controls;
using NetHubControls.Views;
using LocalResources.Properties;

namespace NetHubControls
{
    public class NavigateHubs : NavigateItemBase
    {
        private readonly ListCollectionView _view;
        private readonly ObservableCollection<NavigateHub> _collection;  
      
        public NavigateHubs(ObservableCollection<NavigateHub> collection)
            : base(new NavigateParams())
        {
            Title = Resources.HubsString;
            Items = new List<object>();

            _collection = collection;
            // The view wraps the given collection itself, so hubs added to or removed from that
            // ObservableCollection show up through View.
            _view = new ListCollectionView(_collection);
        }

       
        public ListCollectionView View
        {
            get { return _view; }
        }

        public ObservableCollection<NavigateHub> Collection
        {
            get { return _collection; }
        }

        public override UserControl Load()
        {
            return new ViewHubs(Nav);
        }
    }
}
