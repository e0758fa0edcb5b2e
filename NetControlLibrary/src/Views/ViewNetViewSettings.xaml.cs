/*
 * Code-behind for a connection view that keeps two lists: saved connection slots loaded from the
 * server into ActualConnections, and live connections in CurrentConnections that mirror what each
 * client receiver reports. The constructor subscribes to the receiver collection and to each
 * receiver's PropertyChanged, so a StatusInfo change first marks vanished connections disconnected
 * and then adds newly reported ones. The Connect button validates the selected slot, copies it
 * under a fresh uuid, inserts a waiting entry and connects on a thread-pool thread, and the result
 * is written back to that entry through the Dispatcher. Selecting a slot caches a copy of it, so
 * unsaved edits are undone when another slot is chosen. The slot counter moves in steps of five
 * and sets the grid's row count.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using BraleTra.ServiceTypes;
using BraleTra;
using LocalResources.Properties;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;
using SettingsWpfWrapper = NetClient.ServiceTypesWpfWrapper.SettingsWpfWrapper;

// ReSharper disable CheckNamespace
namespace NetControlLibrary.Views
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Interaction logic for ViewNetViewSettings.xaml
    /// </summary>
    public partial class ViewNetViewSettings
    {
        /// <summary>
        /// Read from the server through BltBlockGet once the WCF client exists or logs in, and sent
        /// back by BltSizeClick.
        /// </summary>
        public int BltBlockSize { get; set; }
        /// <summary>
        /// Saved slots, appended on the UI thread by GetConnectionList; the selected indices of
        /// SlotList and saveSlotCombo index straight into this list.
        /// </summary>
        private readonly ObservableCollection<ConnectionWpfWrapper> _actualConnections = new ObservableCollection<ConnectionWpfWrapper>();
        public ObservableCollection<ConnectionWpfWrapper> ActualConnections
        {
            get { return _actualConnections; }
        }

        /// <summary>
        /// Live connection entries; new entries are inserted at index 0 and later found by SetUuid,
        /// the uuid of the connection set they came from.
        /// </summary>
        private readonly ObservableCollection<CurrentConnection> _currentConnections = new ObservableCollection<CurrentConnection>();
        public ObservableCollection<CurrentConnection> CurrentConnections
        {
            get { return _currentConnections; }
        }

        private readonly Client _client;

        #region public methods

        /// <summary>
        /// InitializeComponent runs before SlotsCounter is set because the setter reaches the named
        /// controls; existing receivers are mirrored and subscribed before the collection
        /// subscription, so later additions arrive through ReceiversChanged.
        /// </summary>
        public ViewNetViewSettings( Client client )
        {
            _client = client;
            InitializeComponent();

            // The setter also writes the value back to Config and calls SetVisibility, which does
            // nothing here because _listItemPanel is only assigned in UniformGridLoaded.
            SlotsCounter = Config.Instance.SlotsCount;

            ConnectionControl.InitAsStandAlone();

            // Sets the UI culture of the constructing thread, which InitSlotName uses through
            // CultureInfo.CurrentUICulture when it formats default slot names.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(BraleTra.Config.Instance.CurrentLocale);

            if ( _client.Data.Receivers.Count > 0 )
            {
                foreach ( ClientDataReceiver receiver in _client.Data.Receivers )
                {
                    AddConnectionFromReceiver( receiver );
                    receiver.PropertyChanged += ConnectionChanged;
                }
            }

            _client.Data.Receivers.CollectionChanged += ReceiversChanged;
        }

        /// <summary>
        /// Add and Replace mirror and subscribe the new receivers; Remove marks their connections
        /// stale and unsubscribes; other actions such as Move or Reset fall through the switch and
        /// change nothing.
        /// </summary>
        private void ReceiversChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
        {
            switch ( e.Action )
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    foreach ( ClientDataReceiver newReceiver in e.NewItems.OfType<ClientDataReceiver>() )
                    {
                        AddConnectionFromReceiver( newReceiver );
                        newReceiver.PropertyChanged += ConnectionChanged;
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    foreach ( ClientDataReceiver newReceiver in e.NewItems.OfType<ClientDataReceiver>() )
                    {
                        AddConnectionFromReceiver( newReceiver );
                        DisconnectFromReceiver( newReceiver );
                        newReceiver.PropertyChanged += ConnectionChanged;
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    foreach ( ClientDataReceiver oldReceiver in e.OldItems.OfType<ClientDataReceiver>() )
                    {
                        DisconnectFromReceiver( oldReceiver );
                        oldReceiver.PropertyChanged -= ConnectionChanged;
                    }
                    break;
            }
        }

        /// <summary>
        /// Only StatusInfo changes matter; stale entries are marked first, then newly reported ones
        /// are added, and any exception is logged so it does not leave the receiver's event.
        /// </summary>
        private void ConnectionChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                ClientDataReceiver info = sender as ClientDataReceiver;
                if (e.PropertyName != "StatusInfo" || info == null) return;
                DisconnectFromReceiver(info);
                AddConnectionFromReceiver( info );
            }
            catch ( Exception ex ) { Log.Write( ex ); }
        }

        /// <summary>
        /// A connection is stale when it belongs to this receiver (RcSettings ID equals
        /// ReceiverId), is connected, and its SetUuid is not among the ParentUuid values the
        /// receiver now reports; for example, with reported parents A and B, a connected entry with
        /// SetUuid C gets SetDisconnected. With RcSettings null nothing matches, and the lazy query
        /// runs only inside the foreach.
        /// </summary>
        private void DisconnectFromReceiver(ClientDataReceiver receiver)
        {
            try
            {
                // все активные соединения, которые не относятся к полученному от ресивера списку - дисконнектим
                var staleConnections = CurrentConnections
                    .Where(c => receiver.StaticInfo.RcSettings != null && receiver.StaticInfo.RcSettings.ID == c.ReceiverId)
                    .Where(c => c.IsConnected)
                    .Select(c => new { c, receiverUuids = receiver.StatusInfo.ConnectionStatus.Select(rc => rc.ParentUuid).ToArray() })
                    .Where(a => !a.receiverUuids.Contains(a.c.SetUuid))
                    .Select(a => a.c);

                foreach ( CurrentConnection connection in staleConnections ) connection.SetDisconnected();
            }
            catch ( Exception ex ) { Log.Write( ex ); }
        }

        /// <summary>
        /// добавляем уже установленные подключения из полученного списка активных подключений ресивера
        /// </summary>
        /// <param name="receiver"></param>
        private void AddConnectionFromReceiver(ClientDataReceiver receiver)
        {
            // Throws before the try for a null receiver; a status is added only when, for every
            // existing entry, both its Uuid differs and its ParentUuid differs from the entry's
            // SetUuid, so a slot that already has an entry (such as a pending attempt) is skipped,
            // while with an empty list every reported status is added.
            if ( receiver == null ) throw new ArgumentNullException("receiver");

            if (receiver.StatusInfo.ConnectionStatus == null || receiver.StaticInfo == null ) return;

            try
            {    
                foreach ( BraleTra.ServiceTypes.ConnectionStatus rcConStatus in receiver.StatusInfo.ConnectionStatus.Where(
                        rc => CurrentConnections.All(
                            cc => rc.Uuid != cc.Uuid && rc.ParentUuid != cc.SetUuid ) ) )
                {
                    AddNewReceiverConnection(rcConStatus, receiver.StaticInfo.RcSettings.ID, receiver.StaticInfo.RcSettings.Vendor.ToString());
                }
            }
            catch ( Exception ex ) { Log.Write( ex ); }
        }

        /// <summary>
        /// Sends one raw element that prints the rate of the given port, tagged "bltRate", and
        /// returns the trimmed output of the first tagged element with no error, or an empty string
        /// when none comes back.
        /// </summary>
        private string GetBaudRate( UUID receiverUuid, string termPort )
        {
            var getBaudPack = new ClientDataPacket
                {
                    PackId = UUID.Random(),
                    Elements = new System.Collections.Generic.List<ClientPackElement>
                        {
                            new ClientPackElement
                            {
                                userComment = "bltRate",
                                Service = PackElementService.raw,
                                inputValue = "print,/par" + termPort + "/rate"
                            }
                        },
                };
            ClientDataPacket data = _client.ReceiverSendPack( receiverUuid, getBaudPack );
            System.Collections.Generic.IEnumerable<ClientPackElement> sucResponse = data.Elements.Where( element => element.userComment == "bltRate" && element.ErrCode == PackElementErrCode.none );
            foreach ( ClientPackElement element in sucResponse )
                return element.OutValue.Trim();
            return string.Empty;
        }

        /// <summary>
        /// Ports and slot wrappers are fetched on the calling thread, and the list is only changed
        /// inside Dispatcher.Invoke; it appends without clearing, so callers either clear first
        /// (AddSlotClick) or call only when the list is empty (OnWcfClientLogged).
        /// </summary>
        public void GetConnectionList()
        {
            if ( _client.WcfClient == null ) return;

            ConnectionWpfWrapper.GetPorts( _client );

            var connectionWrapper = new ConnectionWpfWrapper(_client);
            SettingsWpfWrapper[] connectionWraps = connectionWrapper.GetWrappersArrayFromServer();
            Dispatcher.Invoke( (Action)(
                             () => {
                                 int num = 0;
                                 // Cast throws InvalidCastException if any returned wrapper is not
                                 // a ConnectionWpfWrapper; num counts every wrapper, so a nameless
                                 // third slot gets the resource text followed by 3.
                                 foreach ( ConnectionWpfWrapper wrap in connectionWraps.Cast<ConnectionWpfWrapper>() )
                                 {
                                     wrap.UpdatePorts();
                                     ++num;
                                     if ( string.IsNullOrEmpty( wrap.Connection.Name ) )
                                         InitSlotName(wrap, num);
                                     ActualConnections.Add( wrap );
                                 }
                                 // On the first load _cashedIndex is still -1, so the first slot
                                 // is selected, and that selection caches its copy in
                                 // SlotListSelectionChanged.
                                 SlotList.SelectedIndex = _cashedIndex > -1 ? _cashedIndex : 0;
                                 ConnectionControl.Visibility = Visibility.Visible;
                                 SetVisibility();
                             } ));
        }

        private static void InitSlotName( ConnectionWpfWrapper conWrap, int index )
        {
            conWrap.Connection.Name = string.Format( CultureInfo.CurrentUICulture, "{0} {1}", LocalResources.Properties.Resources.GridViewColumn275, index );
        }

        /// <summary>
        /// Runs on a thread-pool thread queued by ConnectButtonClick; the uuid is read before the
        /// try so that any failure, including one while reading the reply, marks the entry whose
        /// SetUuid is that uuid as an error.
        /// </summary>
        private void Connect( ConnectionSet currentConnection )
        {
            UUID currentUuid = currentConnection.uuid;
            try
            {
                ForcedConnectionReply reply = _client.ConnectForce( currentConnection );
                DispachedEditConnection( reply.ConnectionStatus, reply.ReceiverStaticInfo.RcSettings.ID, reply.ReceiverStaticInfo.RcSettings.Vendor.ToString() );
            }
            catch ( Exception connectionErrException )
            {
                DispachedConnectionErrorStatus( currentUuid, connectionErrException.Message );
            }
        }

        /// <summary>
        /// Builds an entry that is already connected from a receiver report; its SetUuid is the
        /// report's ParentUuid, which DisconnectFromReceiver later checks.
        /// </summary>
        private void AddNewReceiverConnection(BraleTra.ServiceTypes.ConnectionStatus connectionStatus, string receiverId, string receiverVendor)
        {
            var connection = new CurrentConnection(connectionStatus.Info)
                                { 
                                    TempPort = connectionStatus.TermPort, 
                                    Uuid = connectionStatus.Uuid,
                                    ReceiverId = receiverId,
                                    ReceiverVendor = receiverVendor,
                                    SetUuid = connectionStatus.ParentUuid,
                                };
            connection.SetConnected();
            AddNewCurrentConnection( connection );
        }

        /// <summary>
        /// Entry for a pending attempt, with no Uuid or port yet; SetUuid holds the forced set's
        /// uuid so the result handlers can find it.
        /// </summary>
        private void AddNewCurrentConnection( ConnectionSet connectionSet, string status )
        {
            CurrentConnection connection = new CurrentConnection( Helper.GetConnectionInfo( connectionSet ) )
                                {                               
                                    SetUuid = connectionSet.uuid,
                                    Name = connectionSet.Name,
                                    Status = status,
                                };
            AddNewCurrentConnection( connection );
        }

        /// <summary>
        /// Every insertion goes through Dispatcher.Invoke because callers include thread-pool work
        /// and receiver events, and the call blocks until the entry is in the list.
        /// </summary>
        private void AddNewCurrentConnection( CurrentConnection connection )
        {
            Dispatcher.Invoke(
                    (Action)(() => CurrentConnections.Insert(0, connection))
                    );
        }

        /// <summary>
        /// Edits only the first entry whose SetUuid equals the reply's ParentUuid, because of the
        /// break, and marks it connected; with no match nothing changes.
        /// </summary>
        private void DispachedEditConnection( BraleTra.ServiceTypes.ConnectionStatus connectionStatus, string receiverId, string receiverVendor )
        {
            Dispatcher.Invoke( (Action)(
                             () => {
                                 foreach (var cur in CurrentConnections.Where(currentConnection => currentConnection.SetUuid == connectionStatus.ParentUuid))
                                 {
                                     cur.EditConnection(connectionStatus.Uuid, connectionStatus.TermPort, receiverId, receiverVendor);
                                     cur.SetConnected();
                                     break;
                                 }
                             } ) );
        }

        /// <summary>
        /// Same lookup as DispachedEditConnection, but the first matching entry gets the error
        /// message instead.
        /// </summary>
        private void DispachedConnectionErrorStatus( UUID uuid, string errorMessage )
        {
            Dispatcher.Invoke( (Action)(
                             () => {
                                 foreach (var cur in CurrentConnections.Where(currentConnection => currentConnection.SetUuid == uuid))
                                 {
                                     cur.SetError(errorMessage);
                                     break;
                                 }
                             } ) );
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Loads the slots and block size only if the WCF client already exists; the login handler
        /// is attached in both cases and covers a later login.
        /// </summary>
        private void UserControlInitialiazed( object sender, EventArgs e )
        {
            if ( _client.WcfClient != null )
            {
                GetConnectionList();
                BltBlockSize = _client.WcfClient.BltBlockGet();
            }
            _client.OnWcfClientLogged += OnWcfClientLogged;
        }

        /// <summary>
        /// Slots are reloaded only while the list is empty, so a later login does not duplicate
        /// them, but the block size is read again on every login.
        /// </summary>
        private void OnWcfClientLogged( object sender, EventArgs e )
        {
            if ( ActualConnections.Count == 0 )
                GetConnectionList();
            BltBlockSize = _client.WcfClient.BltBlockGet();
        }

        /// <summary>
        /// Works from a fresh wrapper built by GetCurrentConnection for the slot chosen in
        /// saveSlotCombo; with no slot, no settings or invalid settings, nothing is queued, and
        /// invalid settings also show an error box.
        /// </summary>
        private void ConnectButtonClick(object sender, RoutedEventArgs e)
        {
            var currentConnection = ConnectionControl.DataContext as ConnectionWpfWrapper;
            if ( currentConnection == null ) return;

            ConnectionWpfWrapper wrapper = GetCurrentConnection( currentConnection );
            if ( wrapper == null ) return;
            var settingsSetconnection = wrapper.GetSettingsFromWrapper() as ConnectionSet;
            if ( settingsSetconnection == null ) return;
            if ( !IsSettingsValid( settingsSetconnection ) )
            {
                UIUtilities.ShowErrorMessageBox(LocalResources.Properties.Resources.IncorrectConnectionSettingsString);
                return;
            }
            // The copy gets a new random uuid, so each attempt has its own entry while the saved
            // slot keeps its uuid; for USB the port list is refreshed before connecting.
            var forceConnectionSet = settingsSetconnection.CopySettings() as ConnectionSet;
            if ( forceConnectionSet != null )
            {
                forceConnectionSet.uuid = UUID.Random();
                if ( forceConnectionSet.ChannelType == ConnectionChannelType.USB )
                {
                    ConnectionWpfWrapper.GetPorts( _client );
                    currentConnection.UpdatePorts();
                }
            }

            // The waiting entry is inserted before the work is queued, so Connect's result
            // handlers can already find it by uuid.
            AddNewCurrentConnection( forceConnectionSet, LocalResources.Properties.Resources.ConnectingWaitString );
            statusTb.Text = string.Empty;
            ThreadPool.QueueUserWorkItem( a => Connect( forceConnectionSet ) );
        }

        /// <summary>
        /// Serial needs Port, TCP needs both Address and Port (an address with an empty port
        /// fails), USB needs an id starting with "USB", and any other channel type passes.
        /// </summary>
        private static bool IsSettingsValid(ConnectionSet connectionSet)
        {
            switch ( connectionSet.ChannelType )
            {
                case ConnectionChannelType.Serial:
                    return !string.IsNullOrEmpty( connectionSet.Properties["Port"] );
                case ConnectionChannelType.TCP:
                    return !string.IsNullOrEmpty( connectionSet.Properties["Address"] ) && !string.IsNullOrEmpty( connectionSet.Properties["Port"] );
                case ConnectionChannelType.USB:
                    return !string.IsNullOrEmpty(connectionSet.Properties["UsbReceiverId"]) && connectionSet.Properties["UsbReceiverId"].StartsWith("USB");
                default:
                    return true;
            }
        }

        /// <summary>
        /// Copies the edited settings into a new wrapper under the selected slot's uuid, stores it
        /// with EditSetting, and replaces the slot in the list.
        /// </summary>
        private void SaveSlotButtonClick(object sender, RoutedEventArgs e)
        {
            var connection = ConnectionControl.DataContext as ConnectionWpfWrapper;
            if ( connection == null ) return;

            // Saves into the slot selected in saveSlotCombo; with none selected nothing is saved.
            int index = saveSlotCombo.SelectedIndex;
            if ( index < 0 ) return;
            ConnectionWpfWrapper sourceConnection = ActualConnections[ index ];
            if ( sourceConnection == null ) return;

            /*
             * CAUTION
             * 
             * We should ALWAYS create a NEW ConnectionWpfWrapper from the current 'connection' instance (and not from 
             *      ActualConnections[ index ]
             *      
             * because the settings from this instance have the actual values,
             * but instance from ActualConnections[ index ] does NOT have the actual values!
             * 
             * We might use this instance if ConnectionSettingsControl would not set the values back to
             * the source object (with help of MetaData DependencyProperties), but we use this new instance
             */

            var editedConnectionWrapper = new ConnectionWpfWrapper( connection );

            // Carrying over the slot's uuid ties the new wrapper to the slot being overwritten
            // rather than to the one shown in the control.
            editedConnectionWrapper.Connection.uuid = sourceConnection.Connection.uuid;
            editedConnectionWrapper.SlotName = slotName.Text;
            editedConnectionWrapper.EditSetting();
            // Saved, it is no unsaved edit that the selection change would undo.
            editedConnectionWrapper.Edited = false;

            ActualConnections[ index ] = editedConnectionWrapper;
            // Selecting the index again makes SlotList show the replaced wrapper.
            SlotList.SelectedIndex = index;
        }

        /// <summary>
        /// Builds the same copy as SaveSlotButtonClick, but without EditSetting or any list change;
        /// returns null when no slot is selected in saveSlotCombo.
        /// </summary>
        private ConnectionWpfWrapper GetCurrentConnection( ConnectionWpfWrapper connection )
        {
            if ( connection == null ) throw new ArgumentNullException( "connection" );

            int index = saveSlotCombo.SelectedIndex;
            if ( index < 0 ) return null;
            ConnectionWpfWrapper sourceConnection = ActualConnections[ index ];
            if ( sourceConnection == null ) return null;

            /*
             * CAUTION
             * 
             * We should ALWAYS create a NEW ConnectionWpfWrapper from the current 'connection' instance (and not from 
             *      ActualConnections[ sourceConnection ]
             *      
             * because the settings from this instance have the actual values,
             * but instance from ActualConnections[ sourceConnection ] does NOT have the actual values!
             * 
             * We might use this instance if ConnectionSettingsControl would not set the values back to
             * the source object (with help of MetaData DependencyProperties), but we use this new instance
             */

            return new ConnectionWpfWrapper( connection )
                       {
                           Connection = { uuid = sourceConnection.Connection.uuid },
                           SlotName = slotName.Text,
                       };
        }

        /// <summary>
        /// Entries with a TempPort, which come from receiver reports or a successful connect, go
        /// through their receiver: if it does not allow disconnecting, a busy error is shown and
        /// nothing else happens, otherwise it disconnects with a prompt on that port. Entries
        /// without a port disconnect by SetUuid alone.
        /// </summary>
        private void DisconnectClick(object sender, RoutedEventArgs e)
        {
            var currentConnection = ((Button)sender).DataContext as CurrentConnection;
            if ( currentConnection == null ) return;

            if ( !string.IsNullOrEmpty( currentConnection.TempPort ) )
            {
                var receiver = _client.Data.FindReceiverByConnection(currentConnection.Uuid);
                if (!receiver.DisconnectAllow)
                {
                    ClientUtilities.ConnectionBusyError();
                    return;
                }

                ClientUtilities.DisconnectWithPrompt( _client, currentConnection.SetUuid, false, currentConnection.TempPort );
            }
            else
                ClientUtilities.Disconnect( _client, currentConnection.SetUuid, false );
        }

        /// <summary>
        /// Index of the last handled SlotList selection, -1 before any.
        /// </summary>
        private int _cashedIndex = -1;

        /// <summary>
        /// Repeating the same index is ignored. When leaving a slot marked Edited, the cached copy
        /// replaces it, so unsaved edits are dropped: select slot 2, edit it, select slot 4, and
        /// slot 2 is restored before slot 4 is cached. The restore runs before the new cache, which
        /// would otherwise overwrite the copy.
        /// </summary>
        private void SlotListSelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            if ( SlotList.SelectedIndex == _cashedIndex ) return;
            saveSlotCombo.SelectedIndex = SlotList.SelectedIndex;
            if ( e.RemovedItems.Count > 0 && _cashedConnection != null)
            {
                if ( _cashedIndex > -1 && _cashedIndex < ActualConnections.Count && ActualConnections[_cashedIndex].Edited )
                    ActualConnections[_cashedIndex] = _cashedConnection;
            }
            if ( e.AddedItems.Count > 0 ) CashConnection( e.AddedItems[ 0 ] as ConnectionWpfWrapper );
            _cashedIndex = SlotList.SelectedIndex;
        }

        /// <summary>
        /// A separate copy, so edits to the displayed wrapper do not reach the cache.
        /// </summary>
        private ConnectionWpfWrapper _cashedConnection;
        private void CashConnection( ConnectionWpfWrapper connectionWpfWrapper )
        {
            _cashedConnection = new ConnectionWpfWrapper( connectionWpfWrapper );
        }

        /// <summary>
        /// Shows the chosen slot's current name in the name box, where it can be changed before
        /// saving.
        /// </summary>
        private void SaveComboSelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            if ( saveSlotCombo.SelectedIndex > -1 ) slotName.Text = ActualConnections[ saveSlotCombo.SelectedIndex ].Connection.Name;
        }

        private void ConnectionListLostFocus( object sender, RoutedEventArgs e )
        {
            connectionList.UnselectAll();
        }

        /// <summary>
        /// Reloads the port list and refreshes the wrapper in the connection control.
        /// </summary>
        private void RefreshPortsClick( object sender, RoutedEventArgs e )
        {
            var connection = ConnectionControl.DataContext as ConnectionWpfWrapper;
            if ( connection == null ) return;
            ConnectionWpfWrapper.GetPorts( _client );
            connection.UpdatePorts();
        }

        private void RemoveDisconnectedClick( object sender, RoutedEventArgs e )
        {
            try
            {
                // The ToList snapshot is needed because removing items while enumerating a query
                // over the same ObservableCollection would throw.
                var removableItems = CurrentConnections.Where( c => !c.IsConnected ).ToList();

                foreach ( var removableItem in removableItems )
                    CurrentConnections.Remove( removableItem );
            }
            catch ( Exception ex ) { Log.Write( ex ); }
        }

        #endregion

        #region public properties

        private int _slotsCounter;
        /// <summary>
        /// Every set stores the value in Config and recomputes the grid rows.
        /// </summary>
        public int SlotsCounter
        {
            get { return _slotsCounter; }
            set
            {
                _slotsCounter = value;
                Config.Instance.SlotsCount = SlotsCounter;
                SetVisibility();
            }
        }

        #endregion

        #region ui slots

        private void AddSlots()
        {
            for ( int i = 0; i < 10; i++ )
            {
                var connectionSet = new ConnectionSet {
                    uuid = UUID.Random(), 
                    Enabled = true, 
                    Properties = ConnectionSet.GetTcpDictionary()
                };
                _client.ConnectAdd( connectionSet );
            }
        }

        private void AddSlotClick( object sender, RoutedEventArgs e )
        {
            // More slots are created only when the counter passes the number loaded: with 20
            // loaded, 20 to 25 adds ten TCP slots on the server and reloads all 30; 25 to 30 adds
            // none; 30 to 35 adds again.
            SlotsCounter += 5;
            if ( SlotsCounter <= ActualConnections.Count ) return;
            AddSlots();
            ActualConnections.Clear();
            GetConnectionList();
        }

        private void LessSlotClick( object sender, RoutedEventArgs e )
        {
            // Has no lower bound of its own; SetVisibility hides the button once rows drop to two.
            SlotsCounter -= 5;
        }

        private void SetVisibility()
        {
            // The panel is null until UniformGridLoaded. Rows use integer division, so a counter
            // of 15 gives 3 rows and shows lessSlots, while 10 gives 2 and hides it.
            if ( _listItemPanel == null ) return;
            _listItemPanel.Rows = SlotsCounter/5;
            lessSlots.Visibility = _listItemPanel.Rows > 2 ? Visibility.Visible : Visibility.Collapsed;
        }

        private System.Windows.Controls.Primitives.UniformGrid _listItemPanel;
        private void UniformGridLoaded( object sender, RoutedEventArgs e )
        {
            _listItemPanel = sender as System.Windows.Controls.Primitives.UniformGrid;
            SetVisibility();
        }

        #endregion

        private void BltSizeClick( object sender, RoutedEventArgs e )
        {
            // Sends on a thread-pool thread; WcfClient is read once into a local, so the null
            // check and the call use the same instance.
            ThreadPool.QueueUserWorkItem( a =>
            {
                var wcfClient = _client.WcfClient;
                if ( wcfClient != null ) wcfClient.BltBlockSet( BltBlockSize );
            } );
        }
    }
}
