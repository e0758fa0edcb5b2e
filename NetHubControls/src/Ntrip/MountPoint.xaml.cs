/*
 * Marks the bound settings wrapper as edited and to be replaced whenever the user changes the
 * mount point form. The text box, check box, expiry date and connection count handlers all lead to
 * SetEdited.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NetClient.ServiceTypesWpfWrapper;

namespace NetHubControls.Ntrip
{
    /// <summary>
    /// Interaction logic for MountPoint.xaml
    /// </summary>
    public partial class MountPoint
    {
        public MountPoint()
        {
            InitializeComponent();
            // expDate and connCount raise their own OptionChanged event, so they are subscribed
            // here in code rather than through routed text or click events.
            expDate.OptionChanged += OptionChanged;
            connCount.OptionChanged += OptionChanged;
        }

        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            SetEdited(true, true);
        }

        private void CheckBoxClick(object sender, RoutedEventArgs e)
        {
            SetEdited(true, true);
        }

        private void OptionChanged(object sender, EventArgs eventArgs)
        {
            SetEdited(true, true);
        }

        /// <summary>
        /// Does nothing while the DataContext is not a SettingsWpfWrapper, for example before a
        /// wrapper is bound.
        /// </summary>
        private void SetEdited(bool edit, bool replace)
        {
            var w = DataContext as SettingsWpfWrapper;
            if (w == null) return;
            w.Edited = edit;
            w.Replace = replace;
        }
    }
}
