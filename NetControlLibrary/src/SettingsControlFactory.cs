/*
 * Lets the settings list create the editor control, a blank wrapper and a wrapper copy for one
 * kind of settings without knowing that kind. The connection factory fills these with
 * ConnectionWpfWrapper and ConnectionSettingsControl and takes its display name from the
 * resources.
 */
using System.Windows;
using System.Windows.Controls;
using LocalResources.Properties;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;
using NetControlLibrary.Views.Connections;

namespace NetControlLibrary
{
    public abstract class SettingsControlFactory
    {
        public abstract string SettingsName { get; }
        public abstract SettingsWpfWrapper CreateNewWrapper(Client client);
        public abstract UserControl CreateControl(SettingsWpfWrapper settingsWrapper);
        public abstract SettingsWpfWrapper CreateSettingsWrapperCopy(SettingsWpfWrapper settingsWpfWrapper);
    }

    public class ConnectionSettingsControlFactory : SettingsControlFactory
    {
        public override SettingsWpfWrapper CreateNewWrapper(Client client)
        {
            return new ConnectionWpfWrapper(client);
        }

        public override SettingsWpfWrapper CreateSettingsWrapperCopy(SettingsWpfWrapper settingsWpfWrapper)
        {
            // Casting with as gives null when the argument is not a ConnectionWpfWrapper, and that
            // null is passed on to the copy constructor.
            return new ConnectionWpfWrapper(settingsWpfWrapper as ConnectionWpfWrapper);
        }

        public override UserControl CreateControl(SettingsWpfWrapper settingsWrapper)
        {
            // The wrapper argument is not used; a new, unbound control is returned on every call.
            return new ConnectionSettingsControl();
        }

        public override string SettingsName
        {
            get
            {
                return Resources.ConnectionString;
            }
        }
    }
}
