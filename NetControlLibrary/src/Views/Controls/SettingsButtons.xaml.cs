/*
 * Code-behind for a button bar that forwards add and refresh clicks to the ISettingsList given at
 * construction.
 */
using System.Windows;

namespace NetControlLibrary.Views.Controls
{
	/// <summary>
	/// Interaction logic for SettingsButtons.xaml
	/// </summary>
	public partial class SettingsButtons
	{
		private readonly ISettingsList _settingsList;
		public SettingsButtons(ISettingsList settingsList)
		{
			InitializeComponent ();
			_settingsList = settingsList;
			// Appends the list's SettingsName to the caption set in XAML, so the button shows that
			// text followed by the name.
			Add.Content += _settingsList.SettingsName;
		}

		private void AddClick(object sender, RoutedEventArgs e)
		{
			_settingsList.AddSettings();
		}

		private void RefreshClick(object sender, RoutedEventArgs e)
		{
			_settingsList.RefreshSettingsList();
		}
	}
}
