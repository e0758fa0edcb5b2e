/*
 * Lets the settings framework create, copy and edit task templates by pairing
 * TaskTemplateWrapper4Wpf with the TaskTemplateControl editor and a localized name.
 */
using System.Windows.Controls;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;
using NetControlLibrary;
using LocalResources.Properties;

namespace NetHubControls
{
    public class TaskTemplateControlFactory : SettingsControlFactory
    {
        public override SettingsWpfWrapper CreateNewWrapper(Client client)
        {
            return new TaskTemplateWrapper4Wpf(client);
        }
        public override SettingsWpfWrapper CreateSettingsWrapperCopy(SettingsWpfWrapper settingsWpfWrapper)
        {
            // The as cast passes null to the copy constructor when the argument is some other
            // wrapper type.
            return new TaskTemplateWrapper4Wpf(settingsWpfWrapper as TaskTemplateWrapper4Wpf);
        }
        public override UserControl CreateControl(SettingsWpfWrapper settingsWrapper)
        {
            return new NetHubControls.TasksControls.TaskTemplateControl();
        }
        /// <summary>
        /// Unlike the Ntrip factories, this name is a single localized resource string with no
        /// fixed prefix.
        /// </summary>
        public override string SettingsName { get { return Resources.TemplateString; } }
    }
}
