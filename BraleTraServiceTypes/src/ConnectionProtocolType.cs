/*
 * Names the protocols a connection set or remote port can use.
 */
namespace BraleTra.ServiceTypes
{
    public enum ConnectionProtocolType
    {
        Stream,
        Terminal
    }
}
