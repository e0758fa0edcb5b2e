/*
 * Navigation node for a map of the hub's receivers. It builds the map view once on the first Load
 * and passes centring and spectrum-layer requests on to it.
 */
using System.Windows;
using NetHubControls.Views;
using NetControlLibrary;
using System.Windows.Controls;

namespace NetHubControls
{
    public class NavigateMap : NavigateItemBase
    {
        private readonly NavigateReceivers _navigateReceivers;
        private UserControl _control;

        public NavigateMap(NavigateParams nav, NavigateReceivers navigateReceivers)
            : base(nav)  
        {
            _navigateReceivers = navigateReceivers;
            
            Title = LocalResources.Properties.Resources.MapString;
            Items = new System.Collections.Generic.List<object>();

 
        }
        public override UserControl Load()
        {
             return _control?? (_control = new ViewMap(Nav, _navigateReceivers));
        }

        /// <summary>
        /// Expects Load to have run first, because the view is only created there; NetMonitor calls
        /// Load before this.
        /// </summary>
        public void CenterTo(Point center)
        {
            (_control as ViewMap).CenterToPoint(center);
        }

        /// <summary>
        /// Does nothing until Load has created the view.
        /// </summary>
        public void ChangeSpectrumLayerVisibility()
        {
            var view = _control as ViewMap;
            view?.ChangeSpectrumLayerVisibility();
        }
    }

}
