/*
 * Holds the serializable settings of one connection slot, with its channel's settings as
 * name-to-text pairs, and builds the default pairs for each channel type. Every default is stored
 * as text, so readers parse what they need. The serial defaults match the fallbacks the serial
 * driver uses when a value fails to parse.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Settings of one connection slot. Properties holds the channel's settings by name; the
    /// Get*Dictionary methods give the names and defaults of each channel type, in the order the
    /// editors read them by position.
    /// </summary>
    [DataContract]
    public class ConnectionSet : EditedSettings
    {
        public ConnectionSet()
        {
            // Runs only for sets built in code; the data contract serializer does not call
            // constructors, so a read set's Properties come from its data.
            Properties = new Dictionary<string, string>();
        }

        /// <summary>
        /// Data member names follow the property names, so renaming a property changes the
        /// serialized form.
        /// </summary>
        [DataMember]
        public UUID uuid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public ConnectionChannelType ChannelType { get; set; }

        [DataMember]
        public ConnectionProtocolType ProtocolType { get; set; }

        [DataMember]
        public Dictionary<string, string> Properties { get; set; }

        public override EditedSettings CopySettings()
        {
            return CopySettingProperties(new ConnectionSet());
        }

        public static Dictionary<string, string> GetTcpDictionary()
        {
            // Each call builds a new dictionary, so a caller may fill in values without changing
            // the defaults others get.
            return new Dictionary<string, string>
                       {
                           {Constants.AddressProperty, string.Empty},
                           {Constants.PortProperty, string.Empty},
                           {Constants.LogicalPortProperty, string.Empty},
                           {Constants.PasswordProperty, string.Empty},
                           {Constants.SslProperty, false.ToString()},
                           {Constants.RawProperty, false.ToString()}
                       };
        }

        public static Dictionary<string, string> GetSerDictionary()
        {
            // RtsEnable's default "False" keeps RTS off, since the serial driver turns it on only
            // for "True".
            return new Dictionary<string, string>
                       {
                           {Constants.PortProperty, string.Empty},
                           {Constants.BaudRateProperty, "115200"},
                           {Constants.DataBitsProperty, "8"},
                           {Constants.ParityProperty, "None"},
                           {Constants.StopBitsProperty, "One"},
                           {Constants.RtsEnableProperty, false.ToString()}
                       };
        }

        public static Dictionary<string, string> GetUsbDictionary()
        {
            // A single Id setting, empty until chosen.
            return new Dictionary<string, string> {{Constants.IdProperty, string.Empty}};
        }

        /// <summary>
        /// The identifier list (Ids) is the sixth entry, index 5.
        /// </summary>
        public static Dictionary<string, string> GeCanDictionary()
        {
            // The baud rate is text such as "250K", not a number; the three message flags start
            // off.
            return new Dictionary<string, string>
                       {
                           {Constants.CanChannelNumberProperty, "0"},
                           {Constants.CanBaudRate, "250K"},
                           {Constants.CanExtMessage, false.ToString()},
                           {Constants.CanErrMessage, false.ToString()},
                           {Constants.CanRemReqMessage, false.ToString()},
                           {Constants.IDS, string.Empty}
                       };
        }

        /// <summary>
        /// uuid, ProtocolType and Info of the remote port, in this order.
        /// </summary>
        public static Dictionary<string, string> GeRemoteDictionary()
        {
            // The protocol type is kept as the enum's name, starting at Stream.
            return new Dictionary<string, string>
                       {
                           {Constants.UUIDProperty, UUID.Zero.ToString()},
                           {Constants.ProtocoltypeProperty, ConnectionProtocolType.Stream.ToString()},
                           {Constants.INFOProperty, string.Empty}
                       };
        }
    }
}
