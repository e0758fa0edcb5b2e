using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using C1.WPF.DataGrid;

using BraleTra.ServiceTypes;

using AuxControls;

using NetHubControls.Controls;

using BraleTra;

using System.Windows.Input;
using NetControlLibrary.Views.Controls;
using System.Threading;

namespace NetHubControls.Ntrip
{
  /// <summary>
  /// Interaction logic for NtripAccountsGrid.xaml
  /// </summary>
  public partial class NtripAccountsGrid : UserControl, ISettingCollection
  {
    #region members
    private ISettingGrid _settingGrid;
    private bool _loaded;
    #endregion

    #region properties
    /// <summary>
    /// A list of ASetting objects
    /// </summary>
    public SmartCollection<GridSettingItem> SettingList
    {
      // Reads through the strategy, so SetStrategy must be called before this property is used.
      get { return _settingGrid.SettingList; }
    }
    #endregion

    #region construction
    /// <summary>
    /// Constructor
    /// </summary>
    public NtripAccountsGrid()
    {
      InitializeComponent();

      foreach (var key in Resources.Keys)
      {
        C1.WPF.Toolbar.C1ToolbarCommand cmd;

        cmd = Resources[key] as C1.WPF.Toolbar.C1ToolbarCommand;

        if (cmd != null)
        {
          var keyStr = key.ToString();

          // Each toolbar command found in Resources is routed to Execute under its resource key;
          // it can always execute.
          CommandBindings.Add(
                  new CommandBinding(cmd,
                      (s, e) => { Execute(keyStr, e); },
                      (s, e) => { e.CanExecute = true; }));
        }
      }
    }

    /// <summary>
    /// Called on a command.
    /// </summary>
    /// <param name="key"></param>
    /// <param name="e"></param>
    void Execute(String key, ExecutedRoutedEventArgs e)
    {
      try
      {
        switch (key)
        {
          // Only the delete key is handled. The command parameter is expected to be the row's
          // GridSettingItem.
          case "cmdDelete":
            DeleteSettings(e.Parameter as GridSettingItem);
            break;
        }
      }
      catch (Exception ex)
      {
        // Command errors are shown to the user instead of propagating out of the command handler.
        AuxControls.UIUtilities.ShowErrorMessageBox(ex.Message);
      }
    }

    /// <summary>
    /// Set the strategy based on the incoming setting
    /// </summary>
    /// <param name="settingGgrid">responsible for managing the units, or base stations</param>
    public void SetStrategy(ISettingGrid settingGgrid)
    {
      _settingGrid = settingGgrid;
    }

    /// <summary>
    /// Delete units from the live list
    /// </summary>
    /// <param name="item"></param>
    public void DeleteSettings(GridSettingItem item)
    {
      // Only an explicit No cancels; any other result goes ahead with the delete.
      if (UIUtilities.ShowConfirmationMessageBox(
          item.Settings.DeleteConfirmationString)
          == MessageBoxResult.No)
        return;

      // The removal runs on a thread-pool thread so the UI is not blocked; Execute's catch does
      // not cover it.
      ThreadPool.QueueUserWorkItem(delegate
      {
        _settingGrid.RemoveSetting(item);
      });
    }
    #endregion

    #region UI events
    /// <summary>
    /// Rows have been added to the list, select on added items.
    /// </summary>
    /// <param name="sender">C1DataGrid</param>
    /// <param name="e">args</param>
    void GridSettingsRowsAdded(object sender, C1.WPF.DataGrid.DataGridRowsAddedEventArgs e)
    {
      var C1gridSettings = sender as C1.WPF.DataGrid.C1DataGrid;

      if (C1gridSettings == null)
        return;

      foreach (C1.WPF.DataGrid.DataGridRow itemRow in e.AddedRows)
      {
        var item = itemRow.DataItem as GridSettingItem;

        if (item == null)
          break;

        // Rows flagged as newly added get their details opened and are scrolled into view.
        if (item.Added)
        {
          itemRow.DetailsVisibility = Visibility.Visible;

          C1gridSettings.ScrollIntoView(itemRow.Index, 1);
        }
      }
    }

    /// <summary>
    /// The user control has been loaded.
    /// </summary>
    /// <param name="sender">user control</param>
    /// <param name="e">unused</param>
    void UserControlLoaded(object sender, RoutedEventArgs e)
    {
      // Loaded can fire again when the control re-enters the tree; the list is fetched only once.
      if (_loaded)
        return;

      // A hidden control waits for a later Loaded event before fetching.
      if (!IsVisible)
        return;

      progress.IsProgress = true;
      _settingGrid.RefreshSettingsList();
      progress.IsProgress = false;

      _loaded = true;
    }

    #endregion
  }
}
