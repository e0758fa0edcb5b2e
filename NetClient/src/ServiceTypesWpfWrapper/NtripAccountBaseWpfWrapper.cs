/*
 * Wraps an NTRIP account settings object for editing and maps the list, add, delete and edit
 * actions onto the matching calls of the client's WCF service. Subclasses pick the concrete
 * account type through CreateNewWrapper, which WrapNtripAccountArray uses to wrap each account the
 * server returns.
 */
using System;
using System.Linq;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Ntrip;
using LocalResources.Properties;

namespace NetClient.ServiceTypesWpfWrapper
{
	public abstract class NtripAccountBaseWpfWrapper : SettingsWpfWrapper
	{
		public virtual NtripAccountBase NtripAccount
		{
			get { return EditedSettings as NtripAccountBase; }
		}

		protected NtripAccountBaseWpfWrapper(EditedSettings ntripAccount, Client client)
			: base(ntripAccount, client)
		{
		}

		/// <summary>
		/// Wraps whatever CopySettings returns for the source wrapper's account, and reuses the
		/// source's client.
		/// </summary>
		protected NtripAccountBaseWpfWrapper(NtripAccountBaseWpfWrapper ntripAccountWpfWrapper) :
			base(ntripAccountWpfWrapper.NtripAccount.CopySettings(), ntripAccountWpfWrapper.Client)
		{
		}

		public NtripAccountBaseWpfWrapper[] WrapNtripAccountArray(NtripAccountBase[] ntripAccounts, Client client)
		{
			if (ntripAccounts == null)
			{
				throw new ArgumentNullException("ntripAccounts");
			}
			// Each account is wrapped by the subclass's CreateNewWrapper, so the result keeps the
			// input's length and order.
			return ntripAccounts.Select(account => CreateNewWrapper(account, client)).ToArray();
		}

		public abstract NtripAccountBaseWpfWrapper CreateNewWrapper(NtripAccountBase ntripAccount, Client client);

		public override EditedSettings GetSettingsFromWrapper()
		{
			return NtripAccount;
		}

		public override string DeleteConfirmationString
		{
			get
			{
				return Resources.NtripAccountDeleteConfirmation;
			}
		}

		public override SettingsWpfWrapper[] GetWrappersArrayFromServer()
		{
			return WrapNtripAccountArray(Client.WcfClient.NtripGetList(), Client);
		}

		public override void AddSettingsToBase()
		{
			var result = Client.WcfClient.NtripAdd(GetSettingsFromWrapper() as NtripAccount);

			// A false result from the service becomes an exception carrying the not-unique account
			// message, so callers see the failure only by catching it.
			if (!result)
			{
				throw new BraleTraException(Resources.NotUniqueNtripAccountError);
			}

		}

		public override void DeleteSettingsFromBase()
		{
			Client.WcfClient.NtripDelete(GetSettingsFromWrapper() as NtripAccount);
		}

		public override void EditSetting()
		{
			Client.WcfClient.NtripEdit(GetSettingsFromWrapper() as NtripAccount);
		}

		public override string ToString()
		{
			return NtripAccount.Login;
		}
	}
}
