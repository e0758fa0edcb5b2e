using BraleTra.ServiceTypes;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// A receiver on USB, which the system shows as a serial port; the set names that port as
    /// the receiver's USB id (Channeler lists them).
    /// </summary>
    public class DriverUsbIo : DriverSer
    {
        public DriverUsbIo(ConnectionSet set) : base(set)
        {
        }

        protected override CurrTermType TermType
        {
            get { return CurrTermType.usb; }
        }

        protected override string PortName
        {
            get { return Property(Constants.IdProperty); }
        }
    }
}
