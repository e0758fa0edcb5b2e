/*
 * Edits a list of CAN id rows, each with in and out ids and counts, held as the list view's items.
 * The data property turns the rows into an XML string and back through CanXmlUtilities. Adding a
 * row, deleting a row or typing in a box raises OnChange, so the owner knows the content changed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BraleTra.ServiceTypes;

namespace NetControlLibrary.Views.Connections
{
    /// <summary>
    /// Interaction logic for ConnectionSetupCanIds.xaml
    /// </summary>
    public partial class ConnectionSetupCanIds
    {
        /// <summary>
        /// Raised with a null sender and null arguments, so handlers can only learn that something
        /// changed.
        /// </summary>
        public event EventHandler<EventArgs> OnChange;

        public ConnectionSetupCanIds()
        {
            InitializeComponent();
        }

        public string data
        {
            get
            {
                // Serializes the rows in display order; every item in the list must be a
                // CanIdContent for the cast to succeed.
                return CanXmlUtilities.SerializeToXmlString(listView.Items.Cast<CanXmlUtilities.CanIdContent>().ToArray());
            }
            set
            {
                var include = CanXmlUtilities.DeserializePropertiesFromXml(value);
                // An empty result is replaced with one blank row, so the list is never empty after
                // data is set.
                if (include.Count == 0)
                {
                    include.Add(InitCanId());
                }

                listView.Items.Clear();
                foreach (var command in include)
                {
                    listView.Items.Add(command);
                }
            }
        }

        private static CanXmlUtilities.CanIdContent InitCanId()
        {
            return new CanXmlUtilities.CanIdContent { InId = string.Empty, InCount = string.Empty, OutId = string.Empty, OutCount = string.Empty };
        }

        private void AddClick(object sender, RoutedEventArgs e)
        {
            listView.Items.Add(InitCanId());
            if (OnChange != null)
            {
                OnChange(null, null);
            }
        }

        private void DeleteClick(object sender, RoutedEventArgs e)
        {
            var control = (Button)sender;
            // Removal depends on the button's Content being that row's item; the row is found by
            // that reference.
            listView.Items.Remove(control.Content);
            if (OnChange != null)
            {
                OnChange(null, null);
            }
        }

        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (OnChange != null)
            {
                OnChange(null, null);
            }
        }
    }
}
