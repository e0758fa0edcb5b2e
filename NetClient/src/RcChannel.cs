using System.Collections.Generic;
using System.Linq;

namespace NetClient
{
    /// <summary>
    /// A port of a receiver that remote users can be kept from (RcUserSettings.ProtectedChannels
    /// holds the Params of the protected ones).
    /// </summary>
    public class RcChannel
    {
        public string Param { get; set; }
        public bool IsProtected { get; set; }

        public static IEnumerable<RcChannel> GetAllRcChannels()
        {
            var ports = new[] { "/dev/ser/a", "/dev/ser/b", "/dev/ser/c", "/dev/ser/d", "/dev/usb/a",
                                "/dev/blt/a", "/dev/tcp/a", "/dev/tcp/b", "/dev/tcp/c", "/dev/tcp/d", "/dev/tcp/e" };
            return ports.Select(port => new RcChannel { Param = port });
        }

        public override string ToString()
        {
            return Param;
        }
    }
}
