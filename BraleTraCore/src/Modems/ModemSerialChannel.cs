using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Modem;
using ModemManage.Drivers;

namespace BraleTra.Core.Modems
{
    /// <summary>
    /// A modem on a serial port of the hub's machine, reached through ModemSerialDriver: put in
    /// command mode with the commands of its kind (JLink's or the AW modems'), then asked command
    /// lines, each answered by the modem's reply or its error.
    /// </summary>
    public class ModemSerialChannel : ModemChannelBase, IModemDriver
    {
        private const int ReplyTimeout = 2000;
        private static readonly string[][] Modes = { new[] { Constants.JlCmdOn, Constants.JlCmdOff }, new[] { Constants.AwCmdOn, Constants.AwCmdOff } };
        private readonly ModemSerialDriver _driver = new ModemSerialDriver();
        private string[] _mode;
        private string _reply;
        private string _error;

        public ModemSerialChannel(string port)
        {
            Port = port;
            _driver.CalbackDriver = this;
        }

        public string Port { get; private set; }

        public bool IsJLink
        {
            get { return _mode == Modes[0]; }
        }

        /// <summary>
        /// Opens the port and puts the modem in command mode; false when no modem answers.
        /// </summary>
        public bool Open(IRcEvent events)
        {
            foreach (var mode in Modes)
            {
                if (!_driver.ModemDriverScan(Port, mode[0], mode[1], events)) continue;
                _mode = mode;
                return true;
            }
            return false;
        }

        public string Command(string command)
        {
            _reply = null;
            _error = null;
            _driver.Send(command);
            _driver.WaitAnswer(ReplyTimeout, command);
            if (_error != null) throw new BraleTraException(_error);
            return _reply;
        }

        /// <summary>
        /// Puts the modem back in data mode and closes the port.
        /// </summary>
        public void Close()
        {
            if (_mode != null) _driver.Send(_mode[1]);
            _driver.DriverClose();
        }

        public void OnData(string data)
        {
            _reply = data;
        }

        public void OnError(string error)
        {
            _error = error;
        }
    }
}
