using NetClient.ServiceTypesWpfWrapper;

namespace NetHubControls.Controls
{
	/// <summary>
	/// A grid item holding the settings its editor works on.
	/// </summary>
	public interface ISettingItem
	{
		SettingsWpfWrapper Settings { get; set; }

		/// <summary>
		/// True while the item was added in the grid and not yet saved in the hub.
		/// </summary>
		bool Added { get; set; }
	}
}
