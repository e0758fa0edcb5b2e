/*
 * Propagates a change in one control's value to the wrapped dependent control. When the main
 * control's Value changes, each matching entry of the dependent item's value map is applied, after
 * asking the user to confirm where the entry requires it. The last accepted main value is kept so
 * that a refusal can roll back. SetVisibility separately shows or collapses the wrapped control
 * from the item's flag.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using BraleTra.ServiceTypes;
using NetFwBase;
using AuxControls;
using C1.WPF;

namespace NetControlLibrary.Parameters
{
  class DependentControlBase : ControlBaseDecorator
  {
    private readonly DependentItem _dependentItem;
    private string _currentValue;

    public DependentControlBase(DependentItem dependentItem)
    {
      _dependentItem = dependentItem;
    }

    public void MainPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
			// Only Value changes drive the mapping; other property notifications are ignored.
			if (e.PropertyName != "Value")
				return;

      var control = sender as ControlBase;
      if (control == null || ControlBase == null)
        return;

			// The first Value notification only records the starting value, so no mapping or
			// confirmation happens on the initial load.
			if(string.IsNullOrEmpty(_currentValue))
			{
				_currentValue = control.Value;
				return;
			}

      Dispatcher.Invoke(new Action(() =>
        {
          foreach (var map in _dependentItem.ValueMap.Where(val => val.MainValue == control.Value))
          {
            if (map.Confirmation)
            {
              if (UIUtilities.ShowConfirmationMessageBox(string.Format(CultureInfo.CurrentUICulture, LocalResources.Properties.Resources.DependentConfirmationString, ControlBase.Name, map.DependValue, control.Name, control.Value)) == MessageBoxResult.No)
              {
                // Refusing restores the last accepted main value and returns before _currentValue
                // is updated, so later maps in the loop are not applied.
                control.Value = _currentValue;
								control.IsChanged = false;
                return;
              }
            }
            if (_dependentItem.IsList)
            {
              // For list values, every 'n' and then every 'y' character in the whole string is
              // replaced with the mapped value, but only when the string contains "n," or "y,".
              if (ControlBase.Value.Contains("n,") || ControlBase.Value.Contains("y,"))
              {
                ControlBase.Value = ControlBase.Value.Replace("n", map.DependValue);
                ControlBase.Value = ControlBase.Value.Replace("y", map.DependValue);
              }
            }
            else
            {
              ControlBase.Value = map.DependValue;
            }
          }
					_currentValue = control.Value;
        }));
    }

    public void SetVisibility()
    {
      if (ControlBase == null)
        return;

      ControlBase.Visibility = _dependentItem.Visibility ? Visibility.Visible : Visibility.Collapsed;
    }
  }
}
