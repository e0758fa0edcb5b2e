using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using BraleTra.ServiceTypes.Modem;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// DataMember has no Order here, so the serializer writes members alphabetically: Elements,
    /// ErrorToPack, PackId, RawClientToCommBox, RawCommBoxToClient, Service, Timeout.
    /// </summary>
    [DataContract]
    public class ClientDataPacket
    {
        [DataMember]
        public byte[] RawClientToCommBox { get; set; }
        [DataMember]
        public PackElementService Service { get; set; }
        [DataMember]
        public byte[] RawCommBoxToClient { get; set; }
        [DataMember]
        public PackElementErrCode ErrorToPack { get; set; }
        /// <summary>
        /// Identifies the packet; the reply carries the same PackId.
        /// </summary>
        [DataMember]
        public UUID PackId { get; set; }
        /// <summary>
        /// The commands, run in this order; the reply holds them with their replies filled in.
        /// </summary>
        [DataMember]
        public List<ClientPackElement> Elements { get; set; } = new List<ClientPackElement>();
        /// <summary>
        /// Milliseconds to wait for the receiver's reply to each command; 0 leaves it to the hub.
        /// </summary>
        [DataMember]
        public int Timeout { get; set; }
    }

    public interface IPacker
    {
        ClientDataPacket SendClientPack(ClientDataPacket packet);
    }

    /// <summary>
    /// raw is 0, so a packet with Service unset reads as raw.
    /// </summary>
    public enum PackElementService
    {
        raw,
        set,
        get
    }

    /// <summary>
    /// none is 0, so a fresh packet reports no error.
    /// </summary>
    public enum PackElementErrCode
    {
        none = 0,
        system = 1,
        receiver = 2
    }
}
