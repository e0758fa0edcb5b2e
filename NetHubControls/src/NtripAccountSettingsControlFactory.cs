/*
 * Two factories for the settings framework, one for Ntrip client accounts and one for Ntrip
 * servers, each pairing its own WPF wrapper type with its own editing control and a display name.
 */
using System.Windows.Controls;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;
using NetControlLibrary;
using LocalResources.Properties;

namespace NetHubControls
{
    public class NtripAccountSettingsControlFactory : SettingsControlFactory
    {
        public override SettingsWpfWrapper CreateNewWrapper(Client client)
        {
            return new NtripAccountWpfWrapper(client);
        }

        public override SettingsWpfWrapper CreateSettingsWrapperCopy(SettingsWpfWrapper settingsWpfWrapper)
        {
            // Copying relies on the as cast, so a wrapper of any other type reaches the copy
            // constructor as null.
            return new NtripAccountWpfWrapper(settingsWpfWrapper as NtripAccountWpfWrapper);
        }

        public override UserControl CreateControl(SettingsWpfWrapper settingsWrapper)
        {
            return new NetHubControls.Ntrip.NtripAccountSettingsControl();
        }

        /// <summary>
        /// The display name joins the fixed prefix "Ntrip " with a localized resource string, so
        /// the second part follows the current resource culture.
        /// </summary>
        public override string SettingsName { get { return "Ntrip " + Resources.ClientString; } }
    }

    public class NtripServerSettingsControlFactory : SettingsControlFactory
    {
        public override SettingsWpfWrapper CreateNewWrapper(Client client)
        {
            return new NtripServerWpfWrapper(client);
        }

        public override SettingsWpfWrapper CreateSettingsWrapperCopy(SettingsWpfWrapper settingsWpfWrapper)
        {
            // As with accounts, a wrapper that is not an NtripServerWpfWrapper reaches the copy
            // constructor as null.
            return new NtripServerWpfWrapper(settingsWpfWrapper as NtripServerWpfWrapper);
        }

        public override UserControl CreateControl(SettingsWpfWrapper settingsWrapper)
        {
            return new NetHubControls.Ntrip.NtripServerSettingsControl();
        }

        /// <summary>
        /// Uses the same prefix as the account factory and differs only in the appended resource
        /// string.
        /// </summary>
        public override string SettingsName { get { return "Ntrip " + Resources.TextBlock278; } }
    }
}
