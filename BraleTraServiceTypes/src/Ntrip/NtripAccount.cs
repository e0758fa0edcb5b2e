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
        [DataMember]
        private NtripOptions _ntripOptions = new NtripOptions();

        /// <summary>
        /// The account's limits (expiry date, connections); an account stored without them gets
        /// the defaults, switched off.
        /// </summary>
        public NtripOptions NtripOptions
        {
            get { return _ntripOptions ?? (_ntripOptions = new NtripOptions()); }
            set { _ntripOptions = value; }
        }

        public override EditedSettings CopySettings()
        {
            return CopyWithOptions(new NtripAccount());
        }

        /// <summary>
        /// The copy has options of its own, so that editing it leaves the source's as they are.
        /// </summary>
        protected EditedSettings CopyWithOptions(NtripAccount copy)
        {
            CopySettingProperties(copy);
            copy.NtripOptions = (NtripOptions)Utilities.JsonDeserializeFromString(typeof(NtripOptions), Utilities.JsonSerializeToString(NtripOptions));
            return copy;
        }
    }
}
