using System;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// A device on a port that a remote port program offers the hub (the set's uuid property names
    /// the port): the connection goes through RemoteConnectPoint.
    /// </summary>
    public class DriverRemote : Driver
    {
        public DriverRemote(ConnectionSet set) : base(set)
        {
        }

        protected override CurrTermType TermType
        {
            get { return CurrTermType.remote; }
        }

        protected override System.IO.Stream Open()
        {
            UUID port;
            try
            {
                port = UUID.Parse(Property(Constants.UUIDProperty));
            }
            catch (Exception)
            {
                throw new BraleTraException(Resources.RemotePortUnavailable);
            }
            return RemoteConnectPoint.Connect(port, GreisProtocol.DefaultTimeout);
        }
    }
}
