/*
 * Builds default NTRIP account options: one option described "Auto", an expiry thirty days after
 * construction in UTC, and ten connections. The nested "Option = { ... }" initializers set
 * Description on the Option object each wrapper already holds.
 */
using System;
using LocalResources.Properties;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace BraleTra.ServiceTypes.Ntrip
{
    public class NtripOptions
    {
        public Option[] Options { get; set; }
        public DateTimeOption ExpirDate { get; set; }
        public IntOption ConnectCount { get; set; }


        public NtripOptions()
        {
            Options = new Option[] {new Option {Description = "Auto"}};
            ExpirDate = new DateTimeOption { Value = DateTime.UtcNow + TimeSpan.FromDays(30), Option = { Description = "ExpirationDate" } };
            ConnectCount = new IntOption { Option = { Description = "ConnectionsCount" }, Value = 10 };
        }
    }

}
