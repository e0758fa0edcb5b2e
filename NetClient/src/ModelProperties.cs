using System.Collections.Generic;
using System.Linq;
using BraleTra.ServiceTypes;

namespace NetClient
{
    /// <summary>
    /// What a receiver is equipped with, from the devices its status lists: a Bluetooth device
    /// (B) gives its Bluetooth ports, a UHF (U) or other modem (M) device a modem.
    /// </summary>
    public class ModelProperties
    {
        public ModelProperties(IEnumerable<Device> devices)
        {
            var present = devices.Where(d => d.state != DeviceState.unavailable && d.state != DeviceState.unknown)
                                 .Select(d => d.symbol).ToList();
            BltPorts = present.Contains(DeviceType.B)
                           ? new List<string> { Constants.BltA, Constants.BltB, Constants.BltSerB, Constants.BltSerE }
                           : new List<string>();
            HasModem = present.Contains(DeviceType.U) || present.Contains(DeviceType.M);
        }

        public ICollection<string> BltPorts { get; private set; }
        public bool HasModem { get; private set; }
    }
}
