using System.ComponentModel;
using BraleTra.ServiceTypes;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// One row of the connections list in ViewNetViewSettings: a connection started here (known by
    /// the uuid of the set it was started from, SetUuid) or one a receiver reports. Name, TempPort
    /// and Status are shown in the list.
    /// </summary>
    public class CurrentConnection : INotifyPropertyChanged
    {
        private string _name;
        private string _tempPort;
        private string _status;

        /// <summary>
        /// The info text (Helper.GetConnectionInfo) names the row until Name is set.
        /// </summary>
        public CurrentConnection(string info)
        {
            _name = info;
        }

        /// <summary>
        /// A connection a receiver reports: the row is named after the connection set it was
        /// opened from, as the hub tells it.
        /// </summary>
        public CurrentConnection(ConnectionInfo info)
            : this(info == null ? string.Empty : info.Name)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// The receiver port of the connection; empty until the receiver answered.
        /// </summary>
        public string TempPort
        {
            get { return _tempPort; }
            set
            {
                _tempPort = value;
                RaisePropertyChanged("TempPort");
            }
        }

        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                RaisePropertyChanged("Status");
            }
        }

        /// <summary>
        /// The connection's own uuid, as the receiver reports it.
        /// </summary>
        public UUID Uuid { get; set; }

        /// <summary>
        /// The uuid of the connection set the connection was opened from.
        /// </summary>
        public UUID SetUuid { get; set; }

        public string ReceiverId { get; set; }

        public string ReceiverVendor { get; set; }

        public bool IsConnected { get; private set; }

        public void SetConnected()
        {
            IsConnected = true;
            Status = LocalResources.Properties.Resources.ConnectedString;
        }

        public void SetDisconnected()
        {
            IsConnected = false;
            Status = LocalResources.Properties.Resources.DisconnectedString;
        }

        /// <summary>
        /// The error text replaces the status; the row counts as disconnected.
        /// </summary>
        public void SetError(string message)
        {
            IsConnected = false;
            Status = message;
        }

        /// <summary>
        /// Takes what the hub replied for the connection: its uuid, the receiver port and the
        /// receiver.
        /// </summary>
        public void EditConnection(UUID uuid, string termPort, string receiverId, string vendor)
        {
            Uuid = uuid;
            TempPort = termPort;
            ReceiverId = receiverId;
            ReceiverVendor = vendor;
        }
    }
}
