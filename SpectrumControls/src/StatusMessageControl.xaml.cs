/*
 * Shows a message and a status code and implements IStatusable; each setter goes through
 * Dispatcher.Invoke, so callers on any thread update the text on the control's UI thread and wait
 * until it is done.
 */
using System;
using System.Windows.Controls;
using BraleTra.ServiceTypes;

namespace SpectrumControls
{
    /// <summary>
    /// Interaction logic for StatusMessageControl.xaml
    /// </summary>
    public partial class StatusMessageControl : UserControl, IStatusable
    {
        public StatusMessageControl()
        {
            InitializeComponent();
        }

        public void ClearStatuses()
        {
            SetMessage(string.Empty);
            SetStatus(string.Empty);
        }

        #region IStatusable Members

        public void SetMessage(string message)
        {
            Dispatcher.Invoke(() => { statusMessage.Text = message; });
        }

        public void SetMessage(Exception ex)
        {
            Dispatcher.Invoke(() => { statusMessage.Text = ex.Message; });
            // An exception shows its message and sets the code to the Error name.
            SetStatus(EventCode.Error.ToString());
        }

        public void SetStatus(string status)
        {
            Dispatcher.Invoke(() => { statusCode.DataContext = status; });
        }

        #endregion
    }
}
