using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes.Ntrip
{
    /// <summary>
    /// An account an NTRIP server (a source of corrections) logs in to the caster with.
    /// </summary>
    [DataContract]
    public class NtripServer : NtripAccount
    {
        public override EditedSettings CopySettings()
        {
            return CopyWithOptions(new NtripServer());
        }
    }
}
