/*
 * Receiver settings page. LoadParams fetches the user settings and task templates on a pool
 * thread. It then binds them on the UI thread, shows the templates in two lists with the auto-run
 * ones selected, loads the site configuration control and clears Edited. SaveParams copies the
 * template selections into the settings and sends both the settings and the site configuration.
 * The focus and change handlers set Edited only when a focused field's value differs from the
 * value it had when it got focus.
 */
#region Namespaces

#region System

using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using BraleTra.ServiceTypes;
using NetClient.ServiceTypesWpfWrapper;

#endregion

#endregion

namespace NetControlLibrary.Views
{
    public partial class ViewReceiverSettings
    {
        #region Fields

        /// <summary>
        /// Supplies the Client and ReceiverInfo that each load uses.
        /// </summary>
        public NavigateParams Nav;
        /// <summary>
        /// Holds the value the focused TextBox or ComboBox had when it got focus; it is emptied on
        /// LostFocus.
        /// </summary>
        private string _text;
        /// <summary>
        /// True only between a field's GotFocus and LostFocus. The change handlers ignore any
        /// change made while it is false, such as one from a load.
        /// </summary>
        private bool _textEdited;

        #endregion

        #region Properties

        /// <summary>
        /// False when Core.Controller.IsNetView is true. In that case no templates are fetched and
        /// the auto-run lists are never written back.
        /// </summary>
        public bool TasksAvailable { get; private set; }
        public bool BrowseAvailable { get; private set; }

        #endregion

        #region "C'tors"

        public ViewReceiverSettings(NavigateParams nav)
        {
            Nav = nav;

            TasksAvailable = !Core.Controller.IsNetView;
            BrowseAvailable = Core.Controller.IsLocalGui;

            InitializeComponent();
            // A local null stops the page from inheriting a parent's DataContext; the settings are
            // bound to userSettings instead.
            DataContext = null;

            editResourcePriority.ItemsSource =
                Enum.GetNames(typeof(RcResourcePriority))
                    .ToList();

			LoadParams();
		}

		#endregion

		#region Methods

        private void LoadParams()
        {
            SettingsWpfWrapper settings = null;

            ThreadPool.QueueUserWorkItem(delegate
                                         {
                                             try
                                             {
                                                 // The server call and the template fetch run on a
                                                 // pool thread. When tasks are unavailable, an empty
                                                 // array stands in, so both lists show nothing.
                                                 settings =
                                                     RcUserSettingsWpfWrapper.GetWrapperFromServerByUuid(Nav.Client,
                                                                                                         new UUID(
                                                                                                             Nav.
                                                                                                                ReceiverInfo.
                                                                                                                Uuid));
                                                 var templates = TasksAvailable ? Nav.Client.WcfClient.TaskTemplatesGetList() : new TaskTemplate[0];

                                                 Dispatcher.Invoke(() =>
                                                                   {
                                                                       userSettings.DataContext = settings;
                                                                       // The cast assumes the fetched wrapper is an
                                                                       // RcUserSettingsWpfWrapper.
                                                                       var user = ((RcUserSettingsWpfWrapper) settings).RcUserSettings;
                                                                       ShowTemplates(Tasks, templates, user.AutoRunTemplates);
                                                                       ShowTemplates(Tasks_b, templates, user.AutoRunTemplates_b);
                                                                       // The site configuration loads on its own thread,
                                                                       // while Edited is cleared here once binding and
                                                                       // template selection are done, so a freshly loaded
                                                                       // page counts as unchanged.
                                                                       siteConfigurationControl.LoadParams(Nav.Client,
                                                                                                           Nav.
                                                                                                              ReceiverInfo.
                                                                                                              Uuid);
                                                                       ((SettingsWpfWrapper) userSettings.DataContext).
                                                                           Edited = false;
                                                                   });
                                             }
                                             catch (Exception e)
                                             {
                                                 // A failed load is only logged; the page keeps
                                                 // whatever it showed before.
                                                 Log.Write(e);
                                             }
                                         });
        }

        /// <summary>
        /// Does nothing until a load has set the DataContext. Both writes run in the background
        /// without waiting, so Edited is cleared before either write has finished; a failed write
        /// of the settings sets it again.
        /// </summary>
        private void SaveParams()
        {
            var settings = (RcUserSettingsWpfWrapper) userSettings.DataContext;

            if (settings == null)
                return;

            // The ticked ports and the chosen templates go into the settings before they are sent.
            settings.SetProtectedChannels();
            // When tasks are unavailable, the stored auto-run lists are left as they are and are
            // not replaced with empty ones.
            if (TasksAvailable)
            {
                settings.RcUserSettings.AutoRunTemplates = ChosenTemplates(Tasks);
                settings.RcUserSettings.AutoRunTemplates_b = ChosenTemplates(Tasks_b);
            }

            ThreadPool.QueueUserWorkItem(delegate
                                         {
                                             try
                                             {
                                                 settings.EditSetting();
                                             }
                                             catch (Exception e)
                                             {
                                                 Log.Write(e);
                                                 Dispatcher.Invoke(() =>
                                                     {
                                                         settings.Edited = true;
                                                         AuxControls.UIUtilities.ShowErrorMessageBox(e.Message);
                                                     });
                                             }
                                         });
            
            // The site configuration is saved separately; its failures show an error box but do
            // not set Edited again.
            siteConfigurationControl.SaveParams();

            ((SettingsWpfWrapper) userSettings.DataContext).Edited = false;
        }

        /// <summary>
        /// The templates, with those the settings run automatically selected.
        /// </summary>
        private static void ShowTemplates(ListBox list, TaskTemplate[] templates, UUID[] autoRun)
        {
            // Clears any earlier selection before reselecting. For example, with templates T1, T2
            // and T3 and autoRun holding only T2's id, only T2 ends up selected.
            list.ItemsSource = templates;
            list.SelectedItems.Clear();
            foreach (var template in templates.Where(t => autoRun.Any(uuid => uuid == new UUID(t.TemplateId))))
                list.SelectedItems.Add(template);
        }

        private static UUID[] ChosenTemplates(ListBox list)
        {
            // Converts each selected template's TemplateId to a UUID; an empty selection gives an
            // empty array.
            return list.SelectedItems.Cast<TaskTemplate>().Select(t => new UUID(t.TemplateId)).ToArray();
        }

        #endregion

        #region Events

        private void RefreshClick(object sender, RoutedEventArgs e)
        {
            LoadParams();
        }

        private void SaveClick(object sender, RoutedEventArgs e)
        {
            SaveParams();
        }

        #region Value (Edited) Handlers

        private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Acts only while a field has focus and Edited is still false. Once Edited is set,
            // choosing the original value again does not clear it. For example, with _text "High",
            // choosing "Low" sets Edited.
            if (userSettings.DataContext == null || ((SettingsWpfWrapper) userSettings.DataContext).Edited || !_textEdited)
                return;

            var val = ((ComboBox) sender).SelectedItem;

            if (val == null)
                return;

            var edited = val.ToString();
            ((SettingsWpfWrapper) userSettings.DataContext).Edited = edited != _text;
        }

        private void TextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBox;
            var cb = sender as ComboBox;

            // Shared by TextBoxes and ComboBoxes. A ComboBox with no selection leaves _text as it
            // was, which is empty after a LostFocus.
            if (tb != null)
                _text = tb.Text;
            if (cb != null)
                if (cb.SelectedItem != null)
                    _text = cb.SelectedItem.ToString();

            _textEdited = true;
        }

        private void TextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving a field ends tracking, so later changes made in code do not mark the page.
            _text = string.Empty;
            _textEdited = false;
        }

        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // Uses the same gating as the combo box handler: it compares the current text with the
            // text the field had at focus.
            if (userSettings.DataContext == null || ((SettingsWpfWrapper) userSettings.DataContext).Edited || !_textEdited)
                return;
            string edited = ((TextBox) sender).Text;
            ((SettingsWpfWrapper) userSettings.DataContext).Edited = edited != _text;
        }

        private void CheckBoxClicked(object sender, RoutedEventArgs e)
        {
            // Any click marks the page edited, even one that restores the original state.
            if (userSettings.DataContext == null)
                return;
            ((SettingsWpfWrapper) userSettings.DataContext).Edited = true;
        }
        #endregion

        #endregion
    }
}
