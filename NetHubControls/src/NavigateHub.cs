/*
 * Root navigation node for one hub. Its constructor adds a fixed list of child nodes in order:
 * map, receivers, metrics, tests, settings, accounts, logs, notifications and terminal. All of
 * them except the terminal share the same navigation parameters. Load returns a help view built
 * once up front. The receivers node is passed in so the map can use it too.
 */
using System.Collections.Generic;
using System.Windows;
using NetHubControls.Views;
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;
using NetControlLibrary.Views;

namespace NetHubControls
{
    public class NavigateHub : NavigateItemBase
    {
        private readonly ViewIntro2 _helpControl;

        public NavigateHub(NavigateParams nav,
                           NavigateReceivers navReceivers)
            : base(nav) 
        {
            
            Title = Resources.HubString;

            // Built once here, so Load returns this same help instance every time.
            _helpControl = new ViewIntro2(new HubViewIntro(nav){IsNetHub = true});

            Items = new List<object>();
            
            Nav = nav;
            
            // The map is given the same receivers node that is added right after it, and
            // NetMonitor navigates to the map's tab by this Tag.
            var navMap = new NavigateMap(nav, navReceivers) {Tag = "JM"};

            Items.Add(navMap);

            Items.Add(navReceivers);

            // The receivers' metrics ("go to metrics" of a receiver's cycle slips selects this
            // node by its title) and their automatic spectrum tests.
            Items.Add(new NavigateMetrics(nav));

            Items.Add(new NavigateTests(nav));
    
            Items.Add(new NavigateGeneralSettings(nav));

            Items.Add(new NavigateConnectionsSettings(nav));

            Items.Add(new NavigateTasks(nav));    

            Items.Add(new NavigateFtpAccountsSettings(nav));

            Items.Add(new NavigateNtripCaster(nav));

            Items.Add(new NavigateReceiversAccounts(nav));

            Items.Add(new NavigateUsersSettings(nav));

            Items.Add(new NavigateSystemLog(nav));

            Items.Add(new NavigateUserLog(nav));

            Items.Add(new NavigateNotifications(nav));

            // The terminal node takes no navigation parameters and is set expanded but invisible.
            var navTerminal = new NavigateTerminal
            {
                IsExpanded = true,
                IsInvisible = true,
                Tag = @"Term"
            };

            Items.Add(navTerminal);

            // Selects the receivers node at start only when the configuration does not ask for
            // help to be shown first.
            navReceivers.IsSelected = !Config.Instance.DisplayHelpOnStart;
        }


        public override UserControl Load()
        {
            return _helpControl;
        }

    }

}
