/*
 * Edits a receiver's site configuration. LoadParams fetches a wrapper from the server on a pool
 * thread and sets it as DataContext on the UI thread. SaveParams sends an
 * RcSiteConfigurationWpfWrapper back in the background, and picking a profile file marks the
 * settings as edited. Saving and the profile button do nothing until the DataContext is an
 * RcSiteConfigurationWpfWrapper.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using BraleTra.ServiceTypes;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;

namespace NetControlLibrary.Views
{
    public partial class SiteConfigurationControl : UserControl
    {
        #region C'tors

        public SiteConfigurationControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        public void LoadParams(Client client, UUID receiverUuid)
        {
            // The antenna status list holds the enum's member names as strings.
            antennaStatus.ItemsSource =
                Enum.GetNames(typeof(RcAntennaStatus))
                    .ToList();

            SettingsWpfWrapper settings = null;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    settings = RcSiteConfigurationWpfWrapper.GetWrapperFromServerByUuid(client, receiverUuid);

                    // DataContext belongs to the UI thread, so it is set through
                    // Dispatcher.Invoke. A failed fetch is only logged and leaves the earlier
                    // DataContext in place.
                    Dispatcher.Invoke(() => { DataContext = settings; });
                }
                catch (Exception e)
                {
                    Log.Write(e);
                }
            });
        }

        public void SaveParams()
        {
            var settings = DataContext as RcSiteConfigurationWpfWrapper;

            if (settings == null)
                return;

            ThreadPool.QueueUserWorkItem(delegate
                                         {
                                             try
                                             {
                                                 settings.EditSetting();
                                             }
                                             catch (Exception e)
                                             {
                                                 Log.Write(e);
                                                 // The error box is shown on the UI thread; Edited is
                                                 // not changed here.
                                                 Dispatcher.Invoke(() => UIUtilities.ShowErrorMessageBox(e.Message));
                                             }
                                         });
        }

        private void RnxProfileButtonClick(object sender, RoutedEventArgs e)
        {
            var siteConfiguration = DataContext as RcSiteConfigurationWpfWrapper;

            if (siteConfiguration == null)
                return;

            var openFile = new System.Windows.Forms.OpenFileDialog();

            // Any result other than OK, such as Cancel, leaves ProfilePath unchanged.
            if (openFile.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            siteConfiguration.ProfilePath = openFile.FileName;
            ((SettingsWpfWrapper) DataContext).Edited = true;

            // Also marks as edited the settings of the UserControl that UiHelper.FindVisualParent
            // returns, if its DataContext is a SettingsWpfWrapper, so the hosting view treats the
            // change as unsaved.
            var userControl = UiHelper.FindVisualParent<UserControl>(this);
            var settings = userControl.DataContext as SettingsWpfWrapper;
            if (settings != null)
                settings.Edited = true;
        }
        #endregion

    }
}
