/*
 * Edits one user's remote-control settings and presents the protected channels as the full channel
 * list with flags. The constructor builds that list from RcChannel.GetAllRcChannels and flags the
 * channels whose Param is in the stored settings. SetProtectedChannels writes the flags back, and
 * EditSetting sends the settings to the server under the constructor's UUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraleTra.ServiceTypes;

namespace NetClient.ServiceTypesWpfWrapper
{
    /// <summary>
    /// Wrapper for RcUserSettings in WPF of ControlPanel
    /// bound to server data.
    /// </summary>
    public class RcUserSettingsWpfWrapper : SettingsWpfWrapper
    {
        /// <summary>
        /// Property for data binding.
        /// </summary>
        public RcUserSettings RcUserSettings
        {
            get { return EditedSettings as RcUserSettings; }
        }

        private readonly UUID _uuid;

        public RcUserSettingsWpfWrapper(EditedSettings rcUserSettings, Client client, UUID uuid)
            : base(rcUserSettings, client)
        {
            _uuid = uuid;
            ProtectedChannels = RcChannel.GetAllRcChannels().ToList();
            FillProtectedChannels();
        }

        public static SettingsWpfWrapper GetWrapperFromServerByUuid(Client client, UUID uuid)
        {
            return new RcUserSettingsWpfWrapper(client.WcfClient.RcUserSettingsLoad(uuid), client, uuid);
        }

        public override string DeleteConfirmationString
        {
            get { return String.Empty; }
        }

        public override EditedSettings GetSettingsFromWrapper()
        {
            return RcUserSettings;
        }

        public override void EditSetting()
        {
            Client.WcfClient.RcUserSettingsSave(_uuid, RcUserSettings);
        }

        
        public List<RcChannel> ProtectedChannels { get; set; }

        public void FillProtectedChannels()
        {
            // Only sets flags and never clears them. Example: channels a, b and c with stored
            // params [c] flag just c.
            foreach (var channel in ProtectedChannels
                                        .SelectMany(pc => RcUserSettings.ProtectedChannels
                                                              .Where(param => pc.Param == param),
                                                    (pc, param) => pc))
                channel.IsProtected = true;
        }

        /// <summary>
        /// EditSetting does not call this, so flag changes reach the server only if this runs
        /// first. Example: flags on a and c give [a, c], in the order of the full channel list.
        /// </summary>
        public void SetProtectedChannels()
        {
            RcUserSettings.ProtectedChannels =
                ProtectedChannels.Where(pc => pc.IsProtected).Select(pc => pc.Param).ToArray();

        }
    }
}
