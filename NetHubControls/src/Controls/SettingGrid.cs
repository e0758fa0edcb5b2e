using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using AuxControls;
using BraleTra.ServiceTypes;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;
using NetControlLibrary;

namespace NetHubControls.Controls
{
	/// <summary>
	/// One kind of the hub's settings (connection slots, task templates, FTP accounts) as the
	/// items of a grid: fetched from the hub, added, and deleted there and from the list. The
	/// list changes on the thread that made this object.
	/// </summary>
	public class SettingGrid : ISettingGrid, ISettingsList
	{
		private readonly SettingsControlFactory _controlFactory;
		private readonly SettingsWpfWrapper _settingWrapper;
		private readonly Client _client;
		private readonly Dispatcher _dispatcher;
		private readonly SmartCollection<GridSettingItem> _settingList = new SmartCollection<GridSettingItem>();

		/// <summary>
		/// The control that shows the items gets this object as its DataContext, so that its grid
		/// binds to SettingList.
		/// </summary>
		public SettingGrid(SettingsControlFactory controlFactory, SettingsWpfWrapper settingWrapper, Client client, ISettingCollection collection)
		{
			_controlFactory = controlFactory;
			_settingWrapper = settingWrapper;
			_client = client;
			_dispatcher = Dispatcher.CurrentDispatcher;

			var element = collection as FrameworkElement;
			if (element != null)
				element.DataContext = this;
		}

		public SmartCollection<GridSettingItem> SettingList
		{
			get { return _settingList; }
		}

		public string SettingsName
		{
			get { return string.Format(CultureInfo.CurrentCulture, " {0}", _controlFactory.SettingsName); }
		}

		/// <summary>
		/// Asks the hub on the calling thread; the list holds the answer when this returns.
		/// </summary>
		public void RefreshSettingsList()
		{
			var settings = _settingWrapper.GetWrappersArrayFromServer();
			_dispatcher.Invoke(new Action(() =>
			{
				SettingList.Clear();
				SettingList.AddRange(settings.Select(s => GridSettingItem.CreateNewItem(_controlFactory, s, false)).ToList());
			}));
		}

		/// <summary>
		/// A new item, stored in the hub when its editor saves it.
		/// </summary>
		public void AddSettings()
		{
			SettingList.Add(GridSettingItem.CreateNewItem(_controlFactory, _controlFactory.CreateNewWrapper(_client), true));
		}

		/// <summary>
		/// Deletes the item's settings in the hub (an item not yet saved there is only dropped), then
		/// from the list; a failure is logged and shown, and the item stays.
		/// </summary>
		public void RemoveSetting(GridSettingItem item)
		{
			try
			{
				if (!item.Added) item.Settings.DeleteSettingsFromBase();
				_dispatcher.Invoke(new Action(() => SettingList.Remove(item)));
			}
			catch (Exception ex)
			{
				NetControlLibrary.Log.Write(ex);
				_dispatcher.Invoke(new Action(() => UIUtilities.ShowErrorMessageBox(ex.Message)));
			}
		}

		/// <summary>
		/// The grid's items are removed through RemoveSetting; a grid has no selected editor.
		/// </summary>
		public void RemoveSelectedFromList()
		{
		}

		public void Unselect(SetupControl setupControl)
		{
		}
	}
}
