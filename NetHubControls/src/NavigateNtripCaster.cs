/*
 * Navigation node titled for NTRIP accounts, with an empty child list.
 */
using System.Collections.Generic;
using NetHubControls.Views;
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;

namespace NetHubControls
{
    public class NavigateNtripCaster : NavigateItemBase
    {
        private UserControl _control;
        
        public NavigateNtripCaster(NavigateParams nav)
            : base(nav)
        {
            Title = Resources.NtripAccountsString;
            Items = new List<object>();
        }
       

        public override UserControl Load()
        {
           // Built on the first Load and reused after that, which keeps the view's state between
           // selections.
           return _control ?? (_control = new ViewNtripAccounts(Nav));

        }
       
    }
}
