/*
 * Edits one settings item by showing the editor the factory builds for a wrapper, binding that
 * wrapper as DataContext and keeping a factory copy of it as the last saved state. Save writes the
 * current DataContext on a pool thread, either as a new item, as a replace or as an edit. It then
 * returns to the dispatcher to clear Edited and take a fresh copy. Reset and Cancel fall back to
 * the copy. Delete confirms first, deletes on a pool thread and removes the list's selected entry.
 * Errors are logged and shown in a message box.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using NetClient.ServiceTypesWpfWrapper;
using UserControl = System.Windows.Controls.UserControl;

namespace NetControlLibrary
{
  /// <summary>
  /// Interaction logic for SetupControl.xaml
  /// </summary>
  public partial class SetupControl : UserControl, ISettings
  {
    private ISettingsList _settingsList;
    /// <summary>
    /// Copy taken in Init and again after each successful save; Reset, Replace and the delete
    /// prompt all use it.
    /// </summary>
    private SettingsWpfWrapper _settingsWrapper;
    private SettingsControlFactory _settingsFactory;
    /// <summary>
    /// True only when built from a client; cleared after the first successful add, so later saves
    /// go through replace or edit.
    /// </summary>
    private bool _add;
    /// <summary>
    /// Marks that the first Loaded event has been handled.
    /// </summary>
    private bool _loaded;

    public SetupControl( ISettingsList settingsList, SettingsControlFactory settingsFactory, SettingsWpfWrapper settingsWrapper )
    {
      InitializeComponent();
      Init( settingsList, settingsFactory, settingsWrapper, false );
    }

    public SetupControl( ISettingsList settingsList, SettingsControlFactory settingsFactory, NetClient.Client client )
    {
      InitializeComponent();
      // A fresh wrapper for the client marks this control as adding a new item.
      var settingsWrapper = settingsFactory.CreateNewWrapper( client );
      Init( settingsList, settingsFactory, settingsWrapper, true );
    }

    private void Init( ISettingsList settingsList, SettingsControlFactory settingsFactory, SettingsWpfWrapper settingsWrapper, bool add )
    {
      _settingsList = settingsList;
      Settings.Content = settingsFactory.CreateControl( settingsWrapper );
      // Must be set before CashDataContext, which copies through this field.
      _settingsFactory = settingsFactory;
      DataContext = settingsWrapper;
      CashDataContext();
      _add = add;
    }

    public void AddSettings( SettingsWpfWrapper settings )
    {
      try {
        settings.AddSettingsToBase();
      }
      catch( Exception ex ) {
        Log.Write( ex );
        // When the cached copy is an NtripAccountWpfWrapper, the error goes to the caller instead
        // of a message box.
        if( _settingsWrapper is NtripAccountWpfWrapper )
          throw;

        UIUtilities.ShowErrorMessageBox( ex.Message );
      }
    }

    public void DeleteSettings( SettingsWpfWrapper settings )
    {
      // The prompt text comes from the saved copy, not from the argument.
      if( UIUtilities.ShowConfirmationMessageBox( _settingsWrapper.DeleteConfirmationString ) == MessageBoxResult.No )
        return;

      // The delete runs off the UI thread; the list update and any error box go back through
      // Dispatcher.Invoke.
      ThreadPool.QueueUserWorkItem(a => {
        try {
          settings.DeleteSettingsFromBase();
          Dispatcher.Invoke(_settingsList.RemoveSelectedFromList);
        } catch( Exception ex ) {
          Log.Write( ex );
          Dispatcher.Invoke(
            () => UIUtilities.ShowErrorMessageBox( ex.Message ) );
        }
      });
    }

    public void EditSetting( SettingsWpfWrapper settings )
    {
      try {
        settings.EditSetting();
      }
      catch( Exception ex ) {
        Log.Write( ex );
        UIUtilities.ShowErrorMessageBox( ex.Message );
      }
    }

    /// <summary>
    /// Stores a factory copy of the current DataContext as the saved state and clears Edited on the
    /// live object.
    /// </summary>
    private void CashDataContext()
    {
      var settings = DataContext as SettingsWpfWrapper;
      _settingsWrapper = _settingsFactory.CreateSettingsWrapperCopy( settings );
      if( settings != null )
        settings.Edited = false;
    }

    /// <summary>
    /// Deletes the saved copy first; if adding the new one fails, the saved copy is added back and
    /// the exception is rethrown to the caller.
    /// </summary>
    public void Replace( SettingsWpfWrapper settings )
    {
      _settingsWrapper.DeleteSettingsFromBase();
      try {
        settings.AddSettingsToBase();
      }
      catch( Exception ) {
        _settingsWrapper.AddSettingsToBase();
        throw;
      }
    }

    public void DeleteSettings()
    {
      var settings = DataContext as SettingsWpfWrapper;
      if( settings != null ) {
        DeleteSettings( settings );
      }
    }

    /// <summary>
    /// Makes the saved copy the live DataContext and takes a new copy of it; the cast throws if
    /// DataContext is not a SettingsWpfWrapper.
    /// </summary>
    public void Reset()
    {
      ResetDataContext();
      ( (SettingsWpfWrapper)DataContext ).Edited = false;
    }

    private void ResetDataContext()
    {
      DataContext = _settingsWrapper;
      CashDataContext();
    }

    public void Save()
    {
      // DataContext is read on the UI thread before the work is queued.
      var settings = (SettingsWpfWrapper)DataContext;

      ThreadPool.QueueUserWorkItem( a => {
        try {
          if( _add ) {
            settings.AddSettingsToBase();
            _add = false;
          } else if( settings.Replace )
            Replace( settings );
          else
            EditSetting( settings );

          // Back on the UI thread, Edited is cleared on whatever DataContext holds at that point,
          // and the copy is retaken.
          Dispatcher.Invoke(() => {
            ((SettingsWpfWrapper)DataContext).Edited = false;
            CashDataContext();
          });
        }
        catch( Exception ex ) {
          Log.Write( ex );
          Dispatcher.Invoke(
            () => UIUtilities.ShowErrorMessageBox( ex.Message ) );
        }
      } );
    }

    private void ButtonOkClick(object sender, RoutedEventArgs e)
    {
      Save();
    }

    private void ButtonCancelClick(object sender, RoutedEventArgs e)
    {
      try {
        Reset();
      }
      catch( Exception ) {
        // If the reset throws, the selected entry is removed from the list, when one exists.
        if( _settingsList != null )
          _settingsList.RemoveSelectedFromList();
      }
    }

    private void ButtonDeleteClick(object sender, RoutedEventArgs e)
    {
      DeleteSettings();
    }

    private void ButtonCloseClick(object sender, RoutedEventArgs e)
    {
      _settingsList.Unselect( this );
    }

    public void Unselect()
    {
      // Unselect is passed on only when the editor implements ISelectable.
      ISelectable selectable = Settings.Content as ISelectable;
      if( selectable == null )
        return;

      selectable.Unselect();
    }

    private void UserControlLoaded( object sender, RoutedEventArgs e )
    {
      var settings = DataContext as SettingsWpfWrapper;
      // Only the first Loaded event clears Edited; later loads leave it as it is.
      if( settings != null && !_loaded )
        settings.Edited = false;

      _loaded = true;
    }
  }
}
