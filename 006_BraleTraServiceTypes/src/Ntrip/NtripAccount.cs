using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes.Ntrip
{
    /// <summary>
    /// An account NTRIP clients of the hub's caster log in with. NtripServer travels where an
    /// NtripAccount is declared (NtripAdd, NtripEdit, NtripDelete).
    /// </summary>
    [DataContract]
    [KnownType(typeof(NtripServer))]
    public class NtripAccount : NtripAccountBase
    {
        public override EditedSettings CopySettings()
        {
            return CopySettingProperties(new NtripAccount());
        }
    }
}
