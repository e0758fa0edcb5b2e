/*
 * Keeps one NavigateReceiver node per receiver in the client's receiver collection by handling its
 * CollectionChanged events. Nodes are held in Collection and shown through View, a
 * ListCollectionView sorted on each node's Context.StatusInfo.Connected in descending order, while
 * Items stays an empty list. SelectReceiver marks a node selected by receiver Uuid, and Load
 * builds a fresh ViewReceivers around the client and this node.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BraleTra.ServiceTypes;
using NetClient;
using NetControlLibrary.Core;
using NetControlLibrary.Views;
using LocalResources.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Threading;
using System.Collections.Specialized;
using System.ComponentModel;

namespace NetControlLibrary
{
    /// <summary>
    /// Navigation node class that represents the Receivers list
    /// </summary>
    public class NavigateReceivers : NavigateItemBase
    {
        private readonly ListCollectionView _view;
        private readonly Client _client;
        public Dispatcher Dispatcher;

        /// <summary>
        /// The received's collection for binding in the XAML
        /// </summary>
        public ListCollectionView View
        {
            get { return _view; }
        }

        //Receiver items collection
        private readonly ObservableCollection<object> _collection = new ObservableCollection<object>();
        
        public ObservableCollection<object> Collection
        {
            get { return _collection; }
        }

        public NavigateReceivers(NavigateParams nav)
            : base(nav)
        {
            _client = nav.Client;
            Title = Resources.ReceiversString;
            Items = new List<object>();
            _client.Data.Receivers.CollectionChanged += ReceiversCollectionChanged;
            _view = new ListCollectionView(_collection);
            // Any existing sort is cleared so that the Connected key is the only sort description.
            _view.SortDescriptions.Clear();
            _view.SortDescriptions.Add(new SortDescription("Context.StatusInfo.Connected", ListSortDirection.Descending));
        }

        void ReceiversCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // Nodes are built lazily inside the foreach below. Null entries are dropped, and
                // any item that is not a receiver throws InvalidCastException from Cast.
                case NotifyCollectionChangedAction.Add:
                    var added =
                        e.NewItems.Cast<ClientDataReceiver>()
                            .Where(dataReceiver => dataReceiver != null)
                            .Select(dataReceiver => new NavigateParams {Client = _client, ReceiverInfo = dataReceiver})
                            .Select(navigateParams => new NavigateReceiver(navigateParams));

                    foreach (var item in added)
                    {
                        _collection.Add(item);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:

                    // Each old receiver is matched to the first node whose Context equals it under
                    // ==. A receiver with no node yields null, which is filtered out below.
                    var removed = e.OldItems.Cast<ClientDataReceiver>().Select(dataReceiver =>
                                                _collection.Cast<NavigateReceiver>().FirstOrDefault(
                                                    navigateReceiver => navigateReceiver.Context == dataReceiver));

                    // The loop walks the event's old items, not _collection, so removing nodes
                    // during it is allowed. Each lookup runs again against the current collection.
                    foreach (var item in removed.Where(receiver => receiver != null))
                    {
                        _collection.Remove(item);
                    }
                    // Replace, Move and Reset have no case, so those changes leave the nodes
                    // untouched.
                    break;
            }
        }

        public void SelectReceiver(UUID uuid)
        {
            // Selects only the first node whose Context.Uuid equals uuid and then returns; an
            // unknown uuid changes nothing.
            foreach (var receiver in _collection.Cast<NavigateReceiver>().Where(receiver => receiver != null && receiver.Context.Uuid == uuid))
            {
                receiver.IsSelected = true;
                return;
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
        /// Always true for this node.
        /// </summary>
        public bool IsConnected
        {
            get { return true; }
        }

        public override System.Windows.Controls.UserControl Load()
        {
            return new ViewReceivers(Nav.Client, this);
        }
    }
}
