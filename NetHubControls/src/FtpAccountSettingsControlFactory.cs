/*
 * Supplies the settings framework with what it needs to edit FTP account settings: a new wrapper
 * bound to a client, a copy of an existing wrapper, the editing control and a display name.
 */
using System.Windows.Controls;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;
using NetControlLibrary;

namespace NetHubControls
{
    public class FtpAccountSettingsControlFactory : SettingsControlFactory
    {
        public override SettingsWpfWrapper CreateNewWrapper(Client client)
        {
            return new FtpAccountWpfWrapper(client);
        }
        public override SettingsWpfWrapper CreateSettingsWrapperCopy(SettingsWpfWrapper settingsWpfWrapper)
        {
            // The as cast yields null for any wrapper that is not an FtpAccountWpfWrapper, and
            // that null is what the copy constructor then receives.
            return new FtpAccountWpfWrapper(settingsWpfWrapper as FtpAccountWpfWrapper);
        }
        public override UserControl CreateControl(SettingsWpfWrapper settingsWrapper)
        {
            return new FtpAccountSettingsControl();
        }
        public override string SettingsName { get { return "FTP Account"; } }
    }
}
