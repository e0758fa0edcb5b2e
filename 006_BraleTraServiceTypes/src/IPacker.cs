using System.Runtime.Serialization;
using System.ServiceModel;
using BraleTra.ServiceTypes.Modem;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// DataMember has no Order here, so the serializer writes members alphabetically: ErrorToPack,
    /// RawClientToCommBox, RawCommBoxToClient, Service.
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
