using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using AuxControls;
using NetClient.ServiceTypesWpfWrapper;

using NetControlLibrary;
using NetControlLibrary.Views.Controls;
using NetHubControls.Controls;

using C1.WPF.Toolbar;

using SettingsWpfWrapper = NetClient.ServiceTypesWpfWrapper.SettingsWpfWrapper;

namespace NetHubControls.Controls {
	/// <summary>
	///     Interaction logic for GridEditControl.xaml
	/// </summary>
	public partial class GridEditControl {
		/// <summary>
		/// Copy of the settings as last loaded or saved. Cancel restores it, and Replace uses it to
		/// delete the stored entry.
		/// </summary>
		private SettingsWpfWrapper _cashedSettingsWrapper;
		public ISettingItem SettingGridItem { get; set; }
		private readonly SettingsControlFactory _settingsFactory;
		private bool _add;
		private bool _loaded;

		/// <summary>
		/// When add is true, the first Save stores a new entry. Later saves edit the entry or
		/// replace it.
		/// </summary>
		public GridEditControl(SettingsControlFactory settingsFactory, ISettingItem item, bool add) {
			SettingGridItem = item;

			InitializeComponent();
			Settings.Content = settingsFactory.CreateControl(SettingGridItem.Settings);
			// The editor binds to the item's settings, not to the grid item.
			DataContext = SettingGridItem.Settings;
			_settingsFactory = settingsFactory;
			CashDataContext();
			_add = add;

			foreach (var key in this.Resources.Keys) {
				var cm = this.Resources[key] as C1ToolbarCommand;
				if (cm == null) continue;

				var keyStr = key.ToString();
				CommandBindings.Add(new CommandBinding(cm, (sender, args) => Execute(keyStr, args), (sender, args) => args.CanExecute = true));
			}
		}

		private void Execute(string key, ExecutedRoutedEventArgs e) {
			try {
				switch (key) {
					case "cmdSave":
						Save();
						break;
					case "cmdCancel":
						Reset();
						break;
				}
			} catch (Exception ex) {
				UIUtilities.ShowErrorMessageBox(ex.Message);
			}
		}

		public void AddSettings(SettingsWpfWrapper settings) {
			try {
				settings.AddSettingsToBase();
			} catch (Exception ex) {
				Log.Write(ex);
				// A refused add goes on to Save, which shows it; the entry stays one to add.
				throw;
			}
		}

		public void EditSetting(SettingsWpfWrapper settings) {
			try {
				settings.EditSetting();
			} catch (Exception ex) {
				Log.Write(ex);
				UIUtilities.ShowErrorMessageBox(ex.Message);
			}
		}


		/// <summary>
		/// Takes a fresh copy instead of keeping a reference, so later edits to the item do not
		/// change the cache.
		/// </summary>
		private void CashDataContext() {
			_cashedSettingsWrapper = _settingsFactory.CreateSettingsWrapperCopy(SettingGridItem.Settings);
		}

		/// <summary>
		/// The cached copy, not the edited one, names the entry to delete. The edited values are
		/// then added as a new entry.
		/// </summary>
		public void Replace(SettingsWpfWrapper settings) {
			_cashedSettingsWrapper.DeleteSettingsFromBase();

			try {
				AddSettings(settings);
			} catch (Exception) {
				_cashedSettingsWrapper.AddSettingsToBase();
				throw;
			}
		}

		public void Reset() {
			ResetDataContext();
			SettingGridItem.Settings.Edited = false;
		}

		/// <summary>
		/// After the cached copy becomes the item's settings and the editor's, a new copy is
		/// cached. Otherwise the item and the cache would be the same object.
		/// </summary>
		private void ResetDataContext() {
			SettingGridItem.Settings = _cashedSettingsWrapper;
			DataContext = SettingGridItem.Settings;
			CashDataContext();
		}

		/// <summary>
		/// Storage calls run on the thread pool. Edited and the cache are updated back on the
		/// dispatcher thread.
		/// </summary>
		public void Save() {
			ThreadPool.QueueUserWorkItem(c => {
				try {
					if (_add) {
						AddSettings(SettingGridItem.Settings);
						// Later saves of this entry edit it instead of adding it again, and removing it
						// deletes it in the hub.
						_add = SettingGridItem.Added = false;
					} else if (SettingGridItem.Settings.Replace) {
						Replace(SettingGridItem.Settings);
					} else {
						EditSetting(SettingGridItem.Settings);
					}
					Dispatcher.Invoke(new Action(() => {
						SettingGridItem.Settings.Edited = false;
						CashDataContext();
					}), new object[0]);
				} catch (Exception ex) {
					Log.Write(ex);
					Dispatcher.Invoke(new Action(() => UIUtilities.ShowErrorMessageBox(ex.Message)), new object[0]);
				}
			});
		}

		private void UserControlLoaded(object sender, RoutedEventArgs e) {
			// Only the first load of an existing entry clears Edited. Added entries keep the flag.
			if (!_loaded && !_add) {
				SettingGridItem.Settings.Edited = false;
			}
			_loaded = true;
		}
	}
}
