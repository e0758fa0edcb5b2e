using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Navigation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using NetClient;
using BraleTra.ServiceTypes;
using NetControlLibrary.Views;
using C1.WPF;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// The NavigationPanel is the root of the first treeview column, which displays the receivers and terminal
    /// access, etc.
    /// </summary>
    public partial class NavigationPanel : UserControl, INavigatePanel
    {
        /// <summary>
        /// Null until Init runs, so NavigateToStatus and NavigateToParams must only be called after
        /// Init.
        /// </summary>
        private NavigateReceivers _navigateReceivers;
        private readonly ObservableCollection<object> _netViewRootList = new ObservableCollection<object>();
        public bool NavigateLocked = false;
        private Client _client = null;

        //used as a mediator (indirect mediator) for now...
        public event EventHandler<TreeViewSelectedItemChangedEventArgs> NavigationPanelSelectedItemChanged;

        public TreeView Tree
        {
            get { return TreeViewPanel; }
        }

        private ObservableCollection<object> NetViewRootList
        {
            get { return _netViewRootList; }
        }

        public NavigationPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize with a NetClient
        /// </summary>
        /// <param name="client">Client for this NavigationPanel</param>
        public void Init(Client client)
        {
            _client = client;
            // Init adds the roots each time it runs, so calling it twice lists every root twice.
            InitAsNetView();
        }

        /// <summary>
        /// The client exists and we want to navigate how.
        /// </summary>
        private void InitAsNetView()
        {
            // One NavigateParams instance is shared by all root nodes, so they all see the same
            // client.
            var par = new NavigateParams
            {
                Client = _client
            };
            var settings = new NavigateNetViewSettings(par);
            NetViewRootList.Add(settings);

            _navigateReceivers = new NavigateReceivers(par) { IsExpanded = true };
            NetViewRootList.Add(_navigateReceivers);

            var modems = new NavigateModems(par);
            NetViewRootList.Add(modems);

            var help = new NavigateHelp(par);
            NetViewRootList.Add(help);

            // Exactly one root starts selected. It is marked before the tree is bound, so the
            // two-way IsSelected binding in the item style selects its TreeViewItem when that item
            // is created.
            if (Config.Instance.DisplayHelpOnStart)
            {
                help.IsSelected = true;
            }
            else
            {
                settings.IsSelected = true;
            }

            // The tree's ItemsSource binds to the DataContext itself, so this collection becomes
            // the list of root nodes.
            TreeViewPanel.DataContext = NetViewRootList;
        }

        // external controls call these directly
        #region "Mediator"

        private bool _termAdded;

        /// <summary>
        /// Indirect Mediator Reviever
        /// </summary>
        private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // publish as a new event
            // adapt the old WPF event to our own internal version
            if (NavigationPanelSelectedItemChanged != null)
            {
                // The original sender is forwarded, so handlers receive the TreeView, not this
                // panel.
                NavigationPanelSelectedItemChanged(sender, new TreeViewSelectedItemChangedEventArgs { NewValue = e.NewValue, OldValue = e.OldValue });
            }
        }

        private void TreeViewItemUnselected(object sender, RoutedEventArgs e)
        {
        }

        public void ShowTerminal()
        {
            // The flag is never cleared, so every call after the first does nothing.
            if (_termAdded) return;

            _termAdded = true;      //only allow one terminal

            // The terminal is appended after help and selected at once, which raises the
            // selection-changed event.
            var term = new NavigateTerminal { IsExpanded = true };
            NetViewRootList.Add(term);
            term.IsSelected = true;
        }

        public void ShowMetrics()
        {
            NavigateToTab("Metrics");
        }

        /// If we're given a uuid, publish to RS receiver with that uuid
        public void NavigateToStatus(UUID uuid, string status)
        {
            NavigateReceiver navReceiver = GetNavigateReceiver(uuid, _navigateReceivers);
            NavigateToStatus(navReceiver, status);
        }
        /// If we're given a uuid, publish to RS receiver with that uuid
        public void NavigateToParams(UUID uuid, string tab, string group)
        {
            NavigateReceiver navReceiver = GetNavigateReceiver(uuid, _navigateReceivers);
            NavigateToParams(navReceiver, tab, group);
        }

        /// <summary>
        /// Selects the first node, depth first from the roots, whose Tag or Title is the tab name.
        /// </summary>
        public void NavigateToTab(string tab)
        {
            var roots = TreeViewPanel.DataContext as IEnumerable;
            var node = roots == null ? null : FindNode(roots, tab);
            if (node != null)
                node.IsSelected = true;
        }

        #endregion "Mediator"

        #region "Helpers"

        /// <summary>
        /// A node's children are its View when it has one (receivers, modems, terminals, hubs),
        /// its Items otherwise; the parents of the found node are expanded.
        /// </summary>
        private static INavigateItem FindNode(IEnumerable nodes, string tab)
        {
            foreach (var node in nodes.OfType<INavigateItem>())
            {
                if (node.Tag == tab || node.Title == tab)
                    return node;
                var view = node.GetType().GetProperty("View");
                var children = view != null ? view.GetValue(node, null) as IEnumerable : node.Items;
                var found = children == null ? null : FindNode(children, tab);
                if (found == null)
                    continue;
                node.IsExpanded = true;
                return found;
            }
            return null;
        }

        public static NavigateReceiver GetNavigateReceiver(UUID uuid, NavigateReceivers navReceivers)
        {
            // Each child is expected to be a NavigateReceiver. The first child that is not one
            // ends the search with null.
            foreach (var nav in navReceivers.Collection.Select(nav => nav as NavigateReceiver))
            {
                if (nav == null)
                {
                    return null;
                }
                if (nav.Context.StaticInfo.uuid == uuid)
                {
                    return nav;
                }
            }
            return null;
        }

        /// <summary>
        /// The receiver must not be null; a failed lookup from GetNavigateReceiver gives null.
        /// </summary>
        public static void NavigateToParams(NavigateReceiver receiver, string tab, string group)
        {
            receiver.IsSelected = true;
            receiver.NavigateToParams(tab, group);
        }

        public static void NavigateToStatus(NavigateReceiver receiver, string status)
        {
            receiver.IsSelected = true;
            receiver.NavigateToStatus(status);
        }
        #endregion "Helpers"

        #region "Event Handlers"

        private void HyperlinkRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // The link is opened by the system's default handler. Setting Handled stops the event
            // from routing further.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        #endregion

        private void NetBrowserClick(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("http://www.dravirix.example/jgnss/products/software/netbrowser.html"));

            e.Handled = true;
        }
    }

    public class TreeViewSelectedItemChangedEventArgs : EventArgs
    {
        public object NewValue;
        public object OldValue;
    }
}
