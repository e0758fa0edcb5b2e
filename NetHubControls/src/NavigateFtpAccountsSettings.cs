/*
 * Navigation node for FTP accounts, titled from the resources and given an empty child list.
 */
using System.Collections.Generic;
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;
using NetHubControls.Views;

namespace NetHubControls
{
    public class NavigateFtpAccountsSettings : NavigateItemBase
    {
        private UserControl _control;
        
        public NavigateFtpAccountsSettings(NavigateParams nav)
            : base(nav)
        {
            Title = Resources.FtpAccountsString;
            Items = new List<object>();
        }

        public override UserControl Load()
        {
            // The view is built on the first Load, and the same instance is returned after that,
            // so its state survives reselection.
            return _control ?? (_control = new ViewFtpAccounts(Nav));
        }
    }
}
