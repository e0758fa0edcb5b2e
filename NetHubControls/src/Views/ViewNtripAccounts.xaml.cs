/*
 * Hosts an NtripSubscribersView, built from the navigation parameters, inside the ntripSubscriber
 * element.
 */
using System;
using NetControlLibrary;
using NetHubControls.Ntrip;

namespace NetHubControls.Views
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class ViewNtripAccounts : UserControl
    {
        public ViewNtripAccounts(NavigateParams nav)
        {
            try
            {
                InitializeComponent();
                // Must follow InitializeComponent, which creates ntripSubscriber; any failure is
                // only logged, so the view can end up without its content.
                ntripSubscriber.Content = new NtripSubscribersView(nav);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }
    }
}
