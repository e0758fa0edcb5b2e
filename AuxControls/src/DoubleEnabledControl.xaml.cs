/*
 * Code-behind for an editor bound to a DoubleOption, announcing each change through
 * ChangedCommand.ItemChangedCommand. Text edits and the Enter key both act on the DataContext, and
 * do nothing when it is not a DoubleOption. _harm holds the last option that was sent. The next
 * text edit unchecks and re-sends that option before sending the current one.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BraleTra.ServiceTypes;

namespace AuxControls
{
    /// <summary>
    /// Interaction logic for DoubleEnabledControl.xaml
    /// </summary>
    public partial class DoubleEnabledControl
    {
        /// <summary>
        /// Set after each send. A later text edit unchecks this option first, even when it is the
        /// current DataContext.
        /// </summary>
        private DoubleOption _harm;

        public DoubleEnabledControl()
        {
            InitializeComponent();
        }

        private void EnabledChecked(object sender, RoutedEventArgs e)
        {
        }

        private void TextBoxTextChanged(object sender, RoutedEventArgs routedEventArgs)
        {
            var option = DataContext as DoubleOption;
            if (option == null)
            {
                return;
            }

            // When _harm is this same option, it is unchecked and then sent twice. Typing into a
            // checked field therefore clears its check.
            if (_harm != null)
            {
                _harm.Checked = false;
                ChangedCommand.ItemChangedCommand.Execute(_harm, null);
            }

            ChangedCommand.ItemChangedCommand.Execute(option, null);
            _harm = option;
        }

        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            var option = DataContext as DoubleOption;
            if (option == null)
            {
                return;
            }

            // The option is unchecked and announced before parsing, so a rejected text still
            // leaves it unchecked.
            option.Checked = false;

            ChangedCommand.ItemChangedCommand.Execute(option, null);

            var tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }

            double v;
            // Invariant culture with only a decimal point allowed: "1,5" or "-2" fail and leave the
            // option unchecked with its value.
            if (!Double.TryParse(tb.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out v))
            {
                return;
            }
            // Example: "2.5" sets Value 2.5 and Checked true. The option is sent a second time,
            // now checked.
            option.Value = v;
            option.Checked = true;
            ChangedCommand.ItemChangedCommand.Execute(option, null);
            _harm = option;
        }
    }
}
