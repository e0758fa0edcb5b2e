/*
 * Adapts an FtpAccount for the settings editor and forwards add, edit, delete, list and check
 * requests to the server through Client.WcfClient. No separate edit state is kept: the wrapped
 * FtpAccount is edited directly and sent as is.
 */
using System;
using System.Linq;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace NetClient.ServiceTypesWpfWrapper
{
    public class FtpAccountWpfWrapper : SettingsWpfWrapper
    {
        public FtpAccount FtpAccount
        {
            get { return EditedSettings as FtpAccount; }
        }

        public FtpAccountWpfWrapper(EditedSettings ftpAccount, Client client)
            : base(ftpAccount, client)
        { }

        /// <summary>
        /// Default FtpAccount Wrapper
        /// </summary>
        public FtpAccountWpfWrapper(Client client)
            : this(new FtpAccount() { Uuid = UUID.Random(), ConnectionCount=10}, client)
        {
        }

        /// <summary>
        /// For account editing We always create copy of editing account
        /// </summary>
        public FtpAccountWpfWrapper(FtpAccountWpfWrapper ftpAccountWpfWrapper)
            : base(ftpAccountWpfWrapper.FtpAccount.CopySettings(), ftpAccountWpfWrapper.Client)
        { }

        public static FtpAccountWpfWrapper[] WrapFtpAccountArray(FtpAccount[] ftpAccounts, Client client)
        {
            // A null array throws. All wrappers created here share one client.
            if (ftpAccounts == null)
                throw new ArgumentNullException("ftpAccounts");

            return ftpAccounts.Select(fa => new FtpAccountWpfWrapper(fa, client)).ToArray();
        }

        public override EditedSettings GetSettingsFromWrapper()
        {
            // Returns the wrapped account itself with no conversion, so the editor's changes are
            // already in it.
            return FtpAccount;
        }

        public override string DeleteConfirmationString
        {
            get { return Resources.FtpAccountDeleteConfirmation; }
        }

        public override SettingsWpfWrapper[] GetWrappersArrayFromServer()
        {
            // Fetches the server's current list and wraps each account anew.
            return WrapFtpAccountArray(Client.WcfClient.FtpGetList(), Client);
        }

        public override void AddSettingsToBase()
        {
            Client.WcfClient.FtpAdd(GetSettingsFromWrapper() as FtpAccount);
        }

        public override void DeleteSettingsFromBase()
        {
            // Deletes by UUID only, so unsaved edits play no part.
            Client.WcfClient.FtpDelete(new UUID(FtpAccount.Uuid));
        }

        public override void EditSetting()
        {
            Client.WcfClient.FtpEdit(GetSettingsFromWrapper() as FtpAccount);
        }

        public override string ToString()
        {
            // Lets lists and combo boxes show the account name.
            return FtpAccount.Name;
        }

        public string CheckFtpaccount()
        {
            // Sends the current account to the server for checking and returns the server's string
            // reply unchanged.
            return Client.WcfClient.FtpCheck(GetSettingsFromWrapper() as FtpAccount);
        }
    }
}
