using System.Collections.Generic;
using System.Linq;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Modem;
using LocalResources.Properties;

namespace BraleTra.Core.Modems
{
    /// <summary>
    /// The modems the hub met on the serial ports of its machine, each with the port it is on
    /// and its state: pairing one with a receiver's Bluetooth port, running packets of command
    /// lines on one.
    /// </summary>
    public class ModemManager : IModems
    {
        public static ModemManager Instance { get; private set; }

        static ModemManager()
        {
            Instance = new ModemManager();
        }

        private readonly Dictionary<UUID, ModemSerialChannel> _channels = new Dictionary<UUID, ModemSerialChannel>();
        private readonly Dictionary<UUID, ModemStaticInfo> _modems = new Dictionary<UUID, ModemStaticInfo>();

        private ModemManager()
        {
        }

        public void AddConnection(ModemChannelBase channel, ModemStaticInfo info)
        {
            lock (_modems)
            {
                _channels[info.uuid] = (ModemSerialChannel)channel;
                _modems[info.uuid] = info;
            }
        }

        public void ReceiverStatusUpdate(ModemStatusInfo statusInfo)
        {
            Hub.Instance.ModemsChanged(new[] { statusInfo });
        }

        public ModemStaticInfo[] List()
        {
            lock (_modems) return _modems.Values.ToArray();
        }

        /// <summary>
        /// Opens the modem's port, puts it in command mode and tells what it is; a modem met on
        /// the port before keeps its uuid.
        /// </summary>
        private ModemSerialChannel Open(string port, IRcEvent events)
        {
            var channel = new ModemSerialChannel(port);
            if (!channel.Open(events))
            {
                channel.Close();
                throw new BraleTraException(Resources.ModemNotDetectedString + " " + port);
            }
            var info = channel.Command(channel.IsJLink ? Constants.JlInfo : Constants.AwInfo) ?? string.Empty;
            UUID uuid;
            lock (_modems) uuid = _channels.Where(c => c.Value.Port == port).Select(c => c.Key).FirstOrDefault() ?? UUID.Random();
            var lines = info.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            AddConnection(channel, new ModemStaticInfo { uuid = uuid, Name = lines.FirstOrDefault() ?? port, ProductID = channel.IsJLink ? Constants.JLink : string.Join(" ", lines.Skip(1)) });
            ReceiverStatusUpdate(new ModemStatusInfo { UUID = uuid, Connected = true });
            return channel;
        }

        /// <summary>
        /// Closes the modem's port; the clients see the modem disconnected.
        /// </summary>
        private void Close(ModemSerialChannel channel)
        {
            channel.Close();
            UUID uuid;
            lock (_modems) uuid = _channels.Where(c => c.Value.Port == channel.Port).Select(c => c.Key).First();
            ReceiverStatusUpdate(new ModemStatusInfo { UUID = uuid, Connected = false });
        }

        /// <summary>
        /// Pairs the modem on the serial port with the receiver's Bluetooth port (the modem is
        /// the master and dials the receiver's address), or unpairs it; the steps reach the
        /// clients as the receiver's events.
        /// </summary>
        public void Pair(string serialPort, string bltPort, Rc.Receiver receiver, bool pair)
        {
            IRcEvent events = new ReceiverEvents(receiver.Uuid);
            events.SetEvent(Constants.ModemPairingModuleName, pair ? EventCode.Pairing : EventCode.Unpairing, serialPort);
            ModemSerialChannel channel = null;
            try
            {
                channel = Open(serialPort, events);
                var address = Constants.EmptyAddr;
                if (pair)
                {
                    var reply = receiver.Command("print,/par" + bltPort + "/addr");
                    if (!Channels.GreisProtocol.IsReply(reply)) throw new BraleTraException(Resources.ReceiverModemBluetoothPortError + " " + reply);
                    address = Channels.GreisProtocol.Body(reply).Trim().Trim('"').Replace(":", string.Empty);
                }
                var commands = channel.IsJLink
                    ? pair
                        ? new[] { Constants.JlDstaddr + " " + address + "\r\n", Constants.JlMasterOn, Constants.JlRoute, Constants.JlBtOn }
                        : new[] { Constants.JlDstaddr + " " + address + "\r\n", Constants.JlMasterOff, Constants.JlRouteOff, Constants.JlBtOff }
                    : pair
                        ? new[] { Constants.AwBtOff, Constants.AwBrPin, Constants.AwMasterOn, Constants.AwDstaddr + " " + address + "\r\n", Constants.AwBtYes, Constants.AwBtOn, Constants.AwSave }
                        : new[] { Constants.AwBtOff, Constants.AwMasterOff, Constants.AwDstaddr + " " + address + "\r\n", Constants.AwSave };
                foreach (var command in commands) channel.Command(command);
                if (channel.IsJLink)
                {
                    events.SetEvent(Constants.ModemPairingModuleName, EventCode.Reseting, Resources.ModemResetingString);
                    channel.Command(Constants.JlReset);
                }
                events.SetEvent(Constants.ModemPairingModuleName, pair ? EventCode.Paired : EventCode.Unpaired, serialPort);
            }
            catch (System.Exception ex)
            {
                events.SetEvent(Constants.ModemPairingModuleName, EventCode.ModemError, ex.Message);
            }
            finally
            {
                if (channel != null) Close(channel);
            }
        }

        /// <summary>
        /// Runs each element's command line on the modem and fills in its reply or its error.
        /// </summary>
        public ClientDataPacket SendPack(UUID uuid, ClientDataPacket packet)
        {
            ModemSerialChannel known;
            lock (_modems)
                if (!_channels.TryGetValue(uuid, out known)) throw new ClientPointException(Resources.ModemNotFoundError);
            var channel = Open(known.Port, new ReceiverEvents(uuid));
            try
            {
                foreach (var element in packet.Elements)
                {
                    try
                    {
                        element.OutRaw = channel.Command((element.inputValue ?? string.Empty).TrimEnd('\r', '\n') + "\r\n");
                        element.OutValue = element.OutRaw;
                        element.ErrCode = PackElementErrCode.none;
                    }
                    catch (BraleTraException ex)
                    {
                        element.ErrCode = PackElementErrCode.receiver;
                        element.ErrData = ex.Message;
                    }
                }
            }
            finally
            {
                Close(channel);
            }
            return packet;
        }

        /// <summary>
        /// A step of a modem's work told to the clients as an event of the receiver (or modem).
        /// </summary>
        private class ReceiverEvents : IRcEvent
        {
            private readonly UUID _uuid;

            public ReceiverEvents(UUID uuid)
            {
                _uuid = uuid;
            }

            public void SetEvent(string eventModuleName, EventCode code, string message)
            {
                Hub.Instance.ReceiverEvent(new ReceiverEventInfo { uuid = _uuid, Code = code, Module = eventModuleName, Message = message });
            }
        }
    }
}
