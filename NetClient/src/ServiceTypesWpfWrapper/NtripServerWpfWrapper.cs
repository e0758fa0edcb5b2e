using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Ntrip;

namespace NetClient.ServiceTypesWpfWrapper
{
	/// <summary>
	/// Editor of the caster's NTRIP server accounts: NtripServer is an NtripAccount, so they are
	/// added, edited and deleted as NTRIP accounts, and listed apart.
	/// </summary>
	public class NtripServerWpfWrapper : NtripAccountWpfWrapper
	{
		public override NtripAccountBase NtripAccount
		{
			get { return EditedSettings as NtripServer; }
		}

		public NtripServerWpfWrapper(EditedSettings ntripServer, Client client) : base(ntripServer, client)
		{
		}

		public NtripServerWpfWrapper(Client client) : base(new NtripServer(), client)
		{
		}

		public NtripServerWpfWrapper(NtripServerWpfWrapper ntripServerWpfWrapper) : base(ntripServerWpfWrapper)
		{
		}

		public override NtripAccountBaseWpfWrapper CreateNewWrapper(NtripAccountBase ntripAccount, Client client)
		{
			return new NtripServerWpfWrapper(ntripAccount as NtripServer, client);
		}

		public override SettingsWpfWrapper[] GetWrappersArrayFromServer()
		{
			return WrapNtripAccountArray(Client.WcfClient.NtripServerGetList(), Client);
		}
	}
}
