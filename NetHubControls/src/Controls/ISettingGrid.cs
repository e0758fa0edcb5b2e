namespace NetHubControls.Controls
{
	/// <summary>
	/// Keeps the settings a grid lists in step with the hub: fetches them, and deletes one there
	/// and from the list.
	/// </summary>
	public interface ISettingGrid : ISettingCollection
	{
		void RefreshSettingsList();
		void RemoveSetting(GridSettingItem item);
	}
}
