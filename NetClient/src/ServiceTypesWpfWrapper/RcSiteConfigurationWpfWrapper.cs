/*
 * Lets the control panel edit one site configuration, identified by the UUID given at
 * construction, and save it back under that same UUID. Building the wrapper makes a synchronous
 * server call for the antenna type list, so GetWrapperFromServerByUuid costs two round trips: the
 * load and that list.
 */
using System;
using System.Collections.Generic;
using BraleTra.ServiceTypes;

namespace NetClient.ServiceTypesWpfWrapper
{
    /// <summary>
    /// Default ControlPanel profile   
    /// </summary>
    public class RcSiteConfigurationWpfWrapper : SettingsWpfWrapper
    {
        private readonly UUID _uuid;
        public RcSiteConfiguration RcSiteConfiguration
        {
            // Null when the wrapped settings are not an RcSiteConfiguration.
            get { return EditedSettings as RcSiteConfiguration; }
        }

        public string ProfilePath
        {
            get { return RcSiteConfiguration.ProfilePath; }
            set
            {
                RcSiteConfiguration.ProfilePath = value;
                RaisePropertyChanged("ProfilePath");
            }
        }
 
        public RcSiteConfigurationWpfWrapper(EditedSettings rcSiteConfiguration, Client client, UUID uuid)
            : base(rcSiteConfiguration, client)
        {
            _uuid = uuid;
            AntennaList = client.WcfClient.GetAntennaTypes();

        }

        public IEnumerable<string> AntennaList { get; set; }

        public string AntennaStatus
        {
            get { return RcSiteConfiguration.AntennaStatus.ToString(); }
            // Enum.Parse throws ArgumentException for a string that is not an RcAntennaStatus
            // name; unlike ProfilePath, this setter raises no change notification.
            set { RcSiteConfiguration.AntennaStatus = (RcAntennaStatus)Enum.Parse(typeof(RcAntennaStatus), value); }
        }

        public static SettingsWpfWrapper GetWrapperFromServerByUuid(Client client, UUID uuid)
        {
            return new RcSiteConfigurationWpfWrapper(client.RcSiteConfigurationLoad(uuid), client, uuid);
        }

        public override string DeleteConfirmationString
        {
            get { return string.Empty; }
        }

        public override EditedSettings GetSettingsFromWrapper()
        {
            return RcSiteConfiguration;
        }

        public override void EditSetting()
        {
            // Saves under the UUID passed to the constructor, not one read from the settings.
            Client.WcfClient.RcSiteConfigurationSave(_uuid, RcSiteConfiguration);
        }
    }
}
