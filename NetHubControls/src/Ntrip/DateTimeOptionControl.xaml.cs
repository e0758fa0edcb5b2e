using System;
using System.Windows.Controls;

namespace NetHubControls.Ntrip
{
    /// <summary>
    /// A date option, such as an account's expiry date.
    /// </summary>
    public partial class DateTimeOptionControl
    {
        public event EventHandler OptionChanged;

        public DateTimeOptionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised on every change of the date. Listeners get no value and must read it from the
        /// option.
        /// </summary>
        private void DatePickerSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OptionChanged != null)
                OptionChanged(this, EventArgs.Empty);
        }
    }
}
