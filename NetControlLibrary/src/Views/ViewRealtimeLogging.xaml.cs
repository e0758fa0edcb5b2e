/*
 * Shows the realtime logging view. The parameterless constructor only builds the UI. The
 * navigation constructor also builds a ScheduleJob, whose folder comes from
 * Config.Instance.LastRtFolder and whose other settings are fixed, and passes it with nav to
 * rtLogging.Init.
 */
using AuxControls;
using BraleTra.ServiceTypes;
using System;
using System.Windows.Controls;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// Interaction logic for ViewRealtimeLogging.xaml
    /// </summary>
    public partial class ViewRealtimeLogging : UserControl
    {
        public ViewRealtimeLogging()
        {
            InitializeComponent();

        }
        public ViewRealtimeLogging(NavigateParams nav)
        {
            var rtParams = new ScheduleJob
            {
                Path = Config.Instance.LastRtFolder,
                Period = 900,
                Interval = 1,
                FileCount = 0,
                Prefics = "log",
                Messages = OutputMessages.None,
                MessagesTimeout = 10000,
                Rinex = false,
                RinexSettings = new RinexSettings()
            };
            // A failure in InitializeComponent is only shown in a message box. Construction
            // continues, and rtLogging.Init is still called.
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                UIUtilities.ShowErrorMessageBox(e.Message);
            }
            rtLogging.Init(nav,rtParams);
        }
    }
}
