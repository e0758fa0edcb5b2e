/*
 * Keeps a list of modem nodes in step with the client's modem collection. The constructor
 * subscribes to that collection's CollectionChanged event. The handler builds one NavigateModem
 * per added modem and, for every other kind of change, reconciles the node list against the
 * client's list. The nodes live in Collection, which bindings see through the unsorted View, not
 * in Items, and SelectModem picks a node by modem uuid.
 */
using System.Collections.ObjectModel;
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
using System.Linq;

namespace NetControlLibrary
{
    /// <summary>
    /// Navigation node class that represents the Modems list
    /// </summary>
    public class NavigateModems : NavigateItemBase
    {
        private readonly ListCollectionView _view;
        private readonly Client _client;

        //Modem items collection
        private readonly ObservableCollection<object> _collection = new ObservableCollection<object>();

        public NavigateModems(NavigateParams nav) : base(nav) {
            _client = nav.Client;

            Title = Resources.ModemsString;
            Items = new List<object>();
            nav.Client.Data.Modems.CollectionChanged += ModemsCollectionChanged;
            _view = new ListCollectionView(_collection);
        }

        /// <summary>
        /// Add appends new modem nodes; other actions bring the nodes in line with the client's
        /// modems.
        /// </summary>
        void ModemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var item in e.NewItems)
                    {
                        // A non-null item of another type throws InvalidCastException here; null
                        // items are skipped.
                        var dataModem = ((ClientDataModem) item);
                        if (dataModem == null) continue;
                        var navigateParams = new NavigateParams
                            {
                                Client = _client,
                                StatusModemInfo = dataModem
                            };
                        var m = new NavigateModem(navigateParams);
                        _collection.Add(m);
                    }
                    break;
                // Covers Remove, Replace, Move and Reset. Example: with nodes for A, B and C and a
                // client list of A, B and D, the node for C is dropped and a node for D is
                // appended.
                default:
                    // The nodes of modems the client still lists stay, so a selected node stays
                    // selected.
                    foreach (var stale in _collection.Cast<NavigateModem>().Where(m => !_client.Data.Modems.Contains(m.Context)).ToList())
                    {
                        _collection.Remove(stale);
                    }
                    // As in the removal pass, ToList collects the modems that lack a node before
                    // any Add, because adding to _collection while enumerating it would throw
                    // InvalidOperationException.
                    foreach (var dataModem in _client.Data.Modems.Where(d => d != null && _collection.Cast<NavigateModem>().All(m => m.Context != d)).ToList())
                    {
                        _collection.Add(new NavigateModem(new NavigateParams {Client = _client, StatusModemInfo = dataModem}));
                    }
                    break;
            }
        }
        
        public ListCollectionView View
        {
            get { return _view; }
        }

        public ObservableCollection<object> Collection
        {
            get { return _collection; }
        }

        public void SelectModem(UUID uuid)
        {
            // Selects only the first node whose Context.uuid equals uuid and then returns; an
            // unknown uuid selects nothing.
            foreach (var modem in _collection.Cast<NavigateModem>().Where(modem => modem != null && modem.Context.uuid == uuid))
            {
                modem.IsSelected= true;
                return;
            }
            
        }

        public override System.Windows.Controls.UserControl Load()
        {
            // Builds a new ViewModems on every load, passing the parameters and this node.
            return new ViewModems(Nav, this);
        }
    }
}
