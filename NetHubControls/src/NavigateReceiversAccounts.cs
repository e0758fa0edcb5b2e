/*
 * Navigation node titled from the TCP accounts resource. It has no children and builds a new
 * accounts view on every Load.
 */
using System.Collections.Generic;
using NetHubControls.Views;
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;

namespace NetHubControls
{
    public class NavigateReceiversAccounts : NavigateItemBase
    {
        public NavigateReceiversAccounts(NavigateParams nav)
            : base(nav)
        {
            Title = Resources.TcpAccountsString;
            Items = new List<object>();
        }


        public override UserControl Load()
        {
            return new ViewReceiversAccounts(Nav);
        }
    }
}
