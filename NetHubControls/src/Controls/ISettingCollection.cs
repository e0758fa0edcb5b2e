using BraleTra.ServiceTypes;

namespace NetHubControls.Controls
{
	/// <summary>
	/// A control that lists settings as grid items.
	/// </summary>
	public interface ISettingCollection
	{
		SmartCollection<GridSettingItem> SettingList { get; }
	}
}
