/*
 * Concrete wrapper for NtripAccount settings: it narrows NtripAccount to that type and creates
 * wrappers of its own kind, including one around a new empty account.
 */
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Ntrip;

namespace NetClient.ServiceTypesWpfWrapper
{
	public class NtripAccountWpfWrapper : NtripAccountBaseWpfWrapper
	{
		public override NtripAccountBase NtripAccount
		{
			get { return EditedSettings as NtripAccount; }
		}

		public NtripAccountWpfWrapper(EditedSettings ntripAccount, Client client) : base(ntripAccount, client)
		{
		}

		public NtripAccountWpfWrapper (Client client) : base(new NtripAccount (), client)
		{			
		}

		public NtripAccountWpfWrapper(NtripAccountBaseWpfWrapper ntripAccountWpfWrapper) : base(ntripAccountWpfWrapper)
		{
		}

		public override NtripAccountBaseWpfWrapper CreateNewWrapper(NtripAccountBase ntripAccount, Client client)
		{
			// An account that is not an NtripAccount becomes null through the as cast.
			return new NtripAccountWpfWrapper(ntripAccount as NtripAccount, client);
		}
	}
}
