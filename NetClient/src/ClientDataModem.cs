/*
 * Holds one modem's identity, version strings and connection state as bindable properties, and
 * each setter raises PropertyChanged with its own property name. The static-info Init overload
 * fills identity and versions, and the status Init overload fills the connection flag and a fresh
 * list of statuses. Both overloads set uuid, and each leaves the other's fields untouched, so they
 * can be called in either order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ComponentModel;
using BraleTra.ServiceTypes;
using System.Runtime.CompilerServices;
using BraleTra.ServiceTypes.Modem;

namespace NetClient
{
    public class ClientDataModem : INotifyPropertyChanged{
        /// <summary>
        /// Does nothing when no handler is subscribed; the string passed must match the property's
        /// name for bound views to refresh.
        /// </summary>
        protected void raisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A plain field written by both Init overloads, so changing it raises no notification.
        /// </summary>
        public UUID uuid;
        #region Properties

        /// <summary>
        /// The backing fields are public, so writing one directly skips the setter and raises no
        /// PropertyChanged.
        /// </summary>
        public string _Name;
        public  string Name
        {
            get {  return _Name; }
            set { _Name = value; raisePropertyChanged("Name"); }
        }

        public string _ProductID;
        public string ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; raisePropertyChanged("ProductID"); }
        }

        public string _SerialNum;
        public string SerialNum
        {
            get { return _SerialNum; }
            set { _SerialNum = value; raisePropertyChanged("SerialNum"); }
        }

        public string _HardwareVer;
        public string HardwareVer
        {
            get { return _HardwareVer; }
            set { _HardwareVer = value; raisePropertyChanged("HardwareVer"); }
        }

        public string _SoftwareVer;
        public string SoftwareVer
        {
            get { return _SoftwareVer; }
            set { _SoftwareVer = value; raisePropertyChanged("SoftwareVer"); }
        }

        public string _BootLoaderVer;
        public string BootLoaderVer
        {
            get { return _BootLoaderVer; }
            set { _BootLoaderVer = value; raisePropertyChanged("BootLoaderVer"); }
        }

        public Boolean _Connected;
        public Boolean Connected
        {
            get { return _Connected; }
            // Raises the event on every assignment, even when the value is unchanged.
            set { _Connected = value; raisePropertyChanged("Connected"); }
        }

        /// <summary>
        /// Only replacing the whole list notifies; adding or removing items in it raises nothing.
        /// </summary>
        public List<ConnectionStatus> _ConnectionStatus;
        public List<ConnectionStatus> ConnectionStatus
        {
            get { return _ConnectionStatus; }
            set { _ConnectionStatus = value; raisePropertyChanged("ConnectionStatus"); }
        }

        #endregion Properties

        /// <summary>
        /// Unlike the status overload, info is not asserted non-null here; six setters fire
        /// notifications, while uuid does not.
        /// </summary>
        public void Init(ModemStaticInfo info)
        {
            uuid = info.uuid;
            Name = info.Name;
            ProductID = info.ProductID;
            SerialNum = info.SerialNum;
            HardwareVer = info.HardwareVer;
            SoftwareVer = info.SoftwareVer;
            BootLoaderVer = info.BootLoaderVer;
        }
        public void Init(ModemStatusInfo info)
        {
            // Debug.Assert is active only in debug builds; in other builds a null info throws at
            // the next line instead.
            Debug.Assert(info != null, "cannot initialize with a null object ModemStatusIno");
            uuid = info.UUID;
            Connected = info.Connected;
            // ToList builds a new list, so later changes to info's collection do not alter this
            // one, though the elements are shared.
            ConnectionStatus = info.ConnectionStatus.ToList();
        }
    }
}
