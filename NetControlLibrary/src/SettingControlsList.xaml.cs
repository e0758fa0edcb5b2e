/*
 * Shows one row per settings entry fetched from the server and attaches to each connection editor
 * the data receiver that serves its connection. Init must run first because it supplies the
 * client, the control factory and the wrapper that every later call uses. The server fetch runs on
 * a thread-pool thread, and the row rebuild is marshalled back to the UI thread. Two dictionaries
 * map a connection uuid, or a parent uuid, to the receiver that last reported it. They are kept
 * current from the client's receiver collection and from each receiver's ConnectionStatus changes,
 * and every update ends by reassigning receivers through SetReceiversProp.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using BraleTra.ServiceTypes;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;

namespace NetControlLibrary
{
    /// <summary>
    /// Interaction logic for SettingControlsList.xaml
    /// </summary>
    public partial class SettingControlsList : ISettingsList
    {
        private Client _client;
        private SettingsWpfWrapper _settingWrapper;
        /// <summary>
        /// Maps a connection uuid to the receiver whose status last listed it; _receiversParent
        /// holds the same mapping keyed by parent uuid.
        /// </summary>
        private readonly Dictionary<UUID, ClientDataReceiver> _receivers = new Dictionary<UUID, ClientDataReceiver>();
        private readonly Dictionary<UUID, ClientDataReceiver> _receiversParent = new Dictionary<UUID, ClientDataReceiver>();
        /// <summary>
        /// Written on a thread-pool thread in UpdateList and read on the UI thread by
        /// RefreshListView.
        /// </summary>
        private SettingsWpfWrapper[] _settings;

        public ListView List
        {
            get
            {
                return listView;
            }
        }

        public SettingsControlFactory ControlFactory { get; private set; }

        public SettingControlsList()
        {
            InitializeComponent();
        }

        public SettingsWpfWrapper[] GetSettings()
        {
            return _settings;
        }

        public void Init(SettingsControlFactory controlFactory, SettingsWpfWrapper settingWrapper, Client client)
        {
            _client = client;
            ControlFactory = controlFactory;
            _settingWrapper = settingWrapper;

            // Subscribing before the initial fill means receivers added later are also indexed.
            // Receivers already present are indexed once by FillReceivers.
            _client.Data.Receivers.CollectionChanged += ReceiversChanged;
            FillReceivers(_client.Data.Receivers);
            UpdateList();
        }

        public void UpdateList()
        {
            ThreadPool.QueueUserWorkItem(
                state =>
                    {
                        try
                        {
                            // The server call runs off the UI thread, and Dispatcher.Invoke runs
                            // the row rebuild on the UI thread. Any exception is logged, and the
                            // rows stay as they were.
                            _settings = _settingWrapper.GetWrappersArrayFromServer();
                            Dispatcher.Invoke(
                                () =>
                                    {
                                        RefreshListView();
                                        SetReceiversProp();
                                    }
                                );
                        }
                        catch (Exception e)
                        {
                            Log.Write(e);
                        }
                    });
        }


        public void ResetList()
        {
            RefreshListView();
        }

        private void RefreshListView()
        {
            // A null or empty fetch leaves the current rows untouched rather than clearing the
            // list.
            if (_settings == null || _settings.Length == 0)
            {
                return;
            }

            // Rows are rebuilt from _settings only, so rows added by AddSettings and not present
            // in _settings disappear on refresh or ResetList.
            List.Items.Clear();

            foreach (var settingsWrapper in _settings)
            {
                List.Items.Add(new ListDataItem(new SetupControl(this, ControlFactory, settingsWrapper)));
            }
        }

        public void SetReceiversProp()
        {
            try
            {
                // The first row that is not a SetupControl, or lacks a ConnectionSettingsControl
                // or a ConnectionWpfWrapper, ends the whole pass, so the rows after it keep their
                // earlier receiver.
                foreach (var setupControl in List.Items.Cast<ListDataItem>().Select(item => item.ContentControl as SetupControl))
                {
                    if (setupControl == null)
                    {
                        return;
                    }

                    var connControl = setupControl.Settings.Content as Views.Connections.ConnectionSettingsControl;

                    if (connControl == null)
                    {
                        return;
                    }

                    var connWrapper = setupControl.DataContext as ConnectionWpfWrapper;
                    if (connWrapper == null)
                    {
                        return;
                    }

                    // might be null
                    connControl.Receiver = FindReceiver(connWrapper.Connection.uuid) ?? FindLastReceiver(connWrapper.Connection.uuid);
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        private void FillReceivers(IEnumerable<ClientDataReceiver> receivers)
        {
            try
            {
                if (receivers == null)
                {
                    return;
                }

                foreach (var receiver in receivers)
                {
                    // Each receiver is watched so that a later ConnectionStatus change re-indexes
                    // its connections.
                    receiver.PropertyChanged += ConnectionChanged;
                    AddReceiver(receiver);
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        private void ReceiversChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add, Replace and Remove are handled; Move and Reset change nothing here. For
            // Replace, only the new items are indexed.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Replace:
                    {
                        var receivers = e.NewItems.OfType<ClientDataReceiver>().ToList();
                        Log.Write("AddReceiver");
                        FillReceivers(receivers);
                        SetReceiversProp();
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (var receiver in e.OldItems.OfType<ClientDataReceiver>())
                        {
                            receiver.PropertyChanged -= ConnectionChanged;
                            RemoveReceiver(receiver);
                            SetReceiversProp();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Re-indexing only adds or overwrites keys, so a connection no longer listed by this
        /// receiver still maps to it until RemoveReceiver runs.
        /// </summary>
        private void ConnectionChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var receiver = sender as ClientDataReceiver;
                if (e.PropertyName != "ConnectionStatus" || receiver == null)
                {
                    return;
                }
                AddReceiver(receiver);
                SetReceiversProp();
            }
            catch (Exception exception)
            {
                Log.Write(exception);
            }
        }

        public void AddReceiver(ClientDataReceiver receiver)
        {
            try
            {
                if (receiver == null)
                {
                    return;
                }
                // A later receiver that reports the same uuid overwrites the earlier one. If
                // receivers A and then B both list connection X, X maps to B.
                foreach (var conn in receiver.StatusInfo.ConnectionStatus)
                {
                    if (!_receivers.Keys.Contains(conn.Uuid))
                    {
                        _receivers.Add(conn.Uuid, receiver);
                    }
                    else
                    {
                        _receivers[conn.Uuid] = receiver;
                    }

                    if (!_receiversParent.Keys.Contains(conn.ParentUuid))
                    {
                        _receiversParent.Add(conn.ParentUuid, receiver);
                    }
                    else
                    {
                        _receiversParent[conn.ParentUuid] = receiver;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// A direct connection uuid match is tried first, then a parent uuid match, and null is
        /// returned if neither exists. SetReceiversProp then falls back to FindLastReceiver.
        /// </summary>
        private ClientDataReceiver FindReceiver(UUID connectionUuid)
        {
            foreach (var conn in _receivers.Keys.Where(conn => conn == connectionUuid))
            {
                return _receivers[conn];
            }

            return _receiversParent.Keys.Where(conn => conn == connectionUuid).Select(conn => _receiversParent[conn]).FirstOrDefault();
        }

        private ClientDataReceiver FindLastReceiver(UUID connectionUuid)
        {
            if (_client == null)
            {
                return null;
            }

            // Returns the first receiver in the client's collection whose LastConnections contains
            // the uuid, or null if none does.
            return (_client.Data.Receivers.FirstOrDefault(receiver => receiver.LastConnections != null && receiver.LastConnections.Any(lastConn => lastConn == connectionUuid)));
        }

        private void RemoveReceiver(ClientDataReceiver receiver)
        {
            if (receiver == null)
            {
                return;
            }

            // The matches are copied with ToList first because removing from a Dictionary while
            // enumerating it throws InvalidOperationException.
            var receivers = _receivers.Where(r => r.Value == receiver).ToList();
            foreach (var r in receivers)
            {
                _receivers.Remove(r.Key);
            }

            var list = _receiversParent.Where(r => r.Value == receiver).ToList();
            foreach (var r in list)
            {
                _receiversParent.Remove(r.Key);
            }
        }

        /// <summary>
        /// The new row is built from the client rather than from a server wrapper, and it is
        /// selected straight away.
        /// </summary>
        public void AddSettings()
        {
            // add item to list
            var item = new ListDataItem(new SetupControl(this, ControlFactory, _client));
            List.Items.Add(item);
            List.SelectedItem = item;
        }

        public void RefreshSettingsList()
        {
            UpdateList();
        }

        /// <summary>
        /// Removes the row from the view only; _settings is unchanged, so the next UpdateList can
        /// bring the entry back.
        /// </summary>
        public void RemoveSelectedFromList()
        {
            var selectedItem = (ListDataItem)List.SelectedItem;
            List.Items.Remove(selectedItem);
        }

        public void Unselect(SetupControl setupControl)
        {
            // Returning right after the removal keeps the foreach from continuing over
            // SelectedItems after it has been changed.
            foreach (var item in List.SelectedItems)
            {
                var dataItem = (item as ListDataItem);
                if (dataItem == null)
                {
                    return;
                }
                if (dataItem.ContentControl == setupControl)
                {
                    List.SelectedItems.Remove(item);
                    this.UpdateLayout();
                    return;
                }
            }
        }

        #region ISettingsList Members

        public string SettingsName
        {
            // The factory's name is returned with a single leading space.
            get { return string.Format(CultureInfo.CurrentCulture, " {0}", ControlFactory.SettingsName); }
        }

        #endregion

        /// <summary>
        /// Preview events tunnel, so the row is selected before any child control inside it handles
        /// the click.
        /// </summary>
        private void ListViewItemPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            listView.SelectedItem = ((ListViewItem)sender).Content;
        }

        /// <summary>
        /// Calls Unselect on each SetupControl that has lost selection; the first removed item that
        /// is not a ListDataItem holding a SetupControl ends the loop.
        /// </summary>
        private void SelectionChangedHandler(object sender, SelectionChangedEventArgs e)
        {
            foreach (var item in e.RemovedItems.Cast<object>().Select(item => item as ListDataItem))
            {
                if (item == null)
                {
                    return;
                }
                var setup = item.ContentControl as SetupControl;
                if (setup == null)
                {
                    return;
                }
                setup.Unselect();
            }
        }
    }
}
