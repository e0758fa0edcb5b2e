using NetClient.ServiceTypesWpfWrapper;

namespace NetHubControls.Controls
{
	/// <summary>
	/// A grid item holding the settings its editor works on.
	/// </summary>
	public interface ISettingItem
	{
		SettingsWpfWrapper Settings { get; set; }
	}
}
