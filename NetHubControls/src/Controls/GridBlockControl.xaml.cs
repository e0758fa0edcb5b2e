using System.ComponentModel;
using NetControlLibrary;

namespace NetHubControls.Controls
{
	/// <summary>
	/// A grid row's view of its settings; GridEditControl edits them in the row's details.
	/// </summary>
	public partial class GridBlockControl
	{
		/// <summary>
		/// Shows the item's settings through the factory's editor, again when the item gets other
		/// settings (a cancelled edit). A new item shows its settings as first made.
		/// </summary>
		public GridBlockControl(SettingsControlFactory settingsFactory, ISettingItem item, bool add)
		{
			InitializeComponent();
			Settings.Content = settingsFactory.CreateControl(item.Settings);
			DataContext = item.Settings;

			var notifying = item as INotifyPropertyChanged;
			if (notifying != null)
				notifying.PropertyChanged += (s, e) =>
				{
					if (e.PropertyName == "Settings")
						DataContext = item.Settings;
				};
		}
	}
}
