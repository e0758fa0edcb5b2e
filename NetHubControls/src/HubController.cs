using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Threading;
using AuxControls;
using FenvaFen.ServiceReference1;
using NetControlLibrary;
using NetControlLibrary.Core;
using NetControlLibrary.Views;
using NetHubControls.Core;
using VelsaLix;

namespace NetHubControls
{
    /// <summary>
    /// Sets the hub administration going: the pool of clients logged in to the hubs, the hubs'
    /// root in the navigation tree, and the view of the node selected there.
    /// </summary>
    public class HubController : Controller
    {
        private static readonly HubController TheInstance = new HubController();
        private ClientPool _pool;

        public static HubController Instance
        {
            get { return TheInstance; }
        }

        /// <summary>
        /// The hub that runs in this program, when one does.
        /// </summary>
        public Host Host { get; set; }

        /// <summary>
        /// The hubs logged in to so far; empty until Create has run.
        /// </summary>
        public ObservableCollection<NavigateHub> Hubs
        {
            get { return _pool == null ? new ObservableCollection<NavigateHub>() : _pool.Collection; }
        }

        /// <summary>
        /// The panel must be a NavigationPanel: its tree gets the hubs' root, which fills as the
        /// pool's logins complete.
        /// </summary>
        public new void Create(Dispatcher dispatcher, INavigatePanel navigatePanel, UserControl control)
        {
            base.Create(dispatcher, navigatePanel, control);
            FillAvailableTypes();
            _pool = new ClientPool(dispatcher);
            ((NavigationPanel)navigatePanel).Tree.DataContext = new ObservableCollection<object>
                {
                    new NavigateHubs(_pool.Collection) { IsExpanded = true }
                };
            navigatePanel.NavigationPanelSelectedItemChanged += NavigationPanelSelectedItemChanged;
        }

        public new void Stop()
        {
            if (_pool != null)
                _pool.Stop();
        }

        /// <summary>
        /// Compacts the database of the hub that runs in this program, its services stopped
        /// meanwhile.
        /// </summary>
        public static void CompressDb()
        {
            Instance.Host.CompressDb();
        }

        /// <summary>
        /// Empties a statistics table of the hub ("SystemLog", "Tasks" or "NtripClients"); a
        /// failure is logged and shown through the dispatcher.
        /// </summary>
        public static void ClearStat(string table, ClientPointClient client, Dispatcher dispatcher)
        {
            try
            {
                client.ClearTable(table);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                dispatcher.Invoke(new Action(() => UIUtilities.ShowErrorMessageBox(ex.Message)));
            }
        }
    }
}
