/*
 * Opens a serial port from the set's settings and hands the port's stream to the base driver.
 * Where a setting is missing or does not parse, it falls back to 115200 baud, 8 data bits, no
 * parity and one stop bit. Close shuts the port only after the base has closed.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// A device on a serial port, with the set's port name, speed and framing.
    /// </summary>
    public class DriverSer : Driver
    {
        private SerialPort _port;

        public DriverSer(ConnectionSet set) : base(set)
        {
        }

        protected override CurrTermType TermType
        {
            get { return CurrTermType.serial; }
        }

        protected virtual string PortName
        {
            get { return Property(Constants.PortProperty); }
        }

        protected override System.IO.Stream Open()
        {
            // RtsEnable is on only for the exact text "True"; "true", "False" or an empty value
            // leave it off.
            _port = new SerialPort(PortName, Number(Constants.BaudRateProperty, 115200), Choice(Constants.ParityProperty, Parity.None),
                                   Number(Constants.DataBitsProperty, 8), Choice(Constants.StopBitsProperty, StopBits.One))
                {
                    RtsEnable = Property(Constants.RtsEnableProperty) == bool.TrueString
                };
            _port.Open();
            return _port.BaseStream;
        }

        private int Number(string name, int otherwise)
        {
            int value;
            // Parsed as an invariant-culture integer, so "115200" works in any locale and any text
            // that fails to parse keeps the default.
            return int.TryParse(Property(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : otherwise;
        }

        private T Choice<T>(string name, T otherwise) where T : struct
        {
            T value;
            // Case-insensitive, so "even" gives Parity.Even; text that does not parse keeps the
            // default.
            return Enum.TryParse(Property(name), true, out value) ? value : otherwise;
        }

        public override void Close()
        {
            base.Close();
            if (_port != null) _port.Close();
        }
    }
}
