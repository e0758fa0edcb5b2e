/*
 * Tree node for one receiver. It takes the receiver data from NavigateParams as Context, builds a
 * fixed set of child nodes that all share the same parameters, and creates the status view lazily.
 * NavigateToStatus and NavigateToParams steer the status view or the parameters child to a given
 * place.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows;
using NetClient;
using NetControlLibrary.Core;
using NetControlLibrary.Parameters;
using NetControlLibrary.Views;
using System.Windows.Controls;
using BraleTra;
using LocalResources.Properties;
using System.Linq;

namespace NetControlLibrary
{
    /// <summary>
    /// Navigation node class that represents a specific receiver
    /// </summary>
    public class NavigateReceiver : NavigateItemBase
    {
        
        public NavigateReceiver(NavigateParams nav) : base(nav)
        {
            // Sets the UI culture of the whole current thread from the configured locale before
            // the children read their titles from Resources.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(BraleTra.Config.Instance.CurrentLocale);
            Context = nav.ReceiverInfo;
            // The child order sets the tree order: parameters, options, files, manual commands,
            // realtime logging, streaming.
            var items = new List<object>();
            Items = items;
            items.Add(new NavigateReceiverParameters(nav));
            items.Add(new NavigateReceiverOptions(nav));
            items.Add(new NavigateReceiverFiles(nav));
            items.Add(new NavigateReceiverManualMode(nav));
            items.Add(new NavigateRealtimeLogging(nav));
            items.Add(new NavigateReceiverStreaming(nav));
            // Initial expansion follows Controller.IsNetView.
            IsExpanded = Controller.IsNetView;

        }

        /// <summary>
        /// Gets and sets context object
        /// </summary>
        public ClientDataReceiver Context { get; set; }

        private ViewReceiverStatus _control;

        public override UserControl Load()
        {
            return _control ?? (_control = new ViewReceiverStatus(Nav));
        }

        public void NavigateToStatus(string status)
        {
            // Called first so that _control exists before its spectrum tab is selected.
            Load();
            _control.radioSpectrum.IsSelected = true;
        }

        public void NavigateToParams(string tab, string group)
        {
            // Only the first parameters child is used; if there is none, nothing happens.
            foreach (var item in Items.OfType<NavigateReceiverParameters>())
            {
                item.NavigateToParams(tab, group);
                return;
            }
        }
        
    }
}
