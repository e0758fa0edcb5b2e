using System.ServiceModel;

namespace BraleTra.Core
{
    /// <summary>
    /// An error the hub tells the client of, with its text.
    /// </summary>
    public class ClientPointException : FaultException
    {
        public ClientPointException(string message) : base(message)
        {
        }
    }
}
