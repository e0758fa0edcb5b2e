using System.ServiceModel;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Side of IConnectionClient that reports to the client.
    /// </summary>
    public class ConnectionProvider
    {
        [ServiceContract]
        public interface IConnectionCallback
        {
        }
    }
}
