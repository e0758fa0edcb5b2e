/*
 * Links an index editor to an EditableArrayControlBase in both directions. Array index changes
 * appear one-based in the editor, and the editor's value, error and changed flag are pushed back
 * to the array control.
 */
namespace NetControlLibrary.Parameters
{
    using System.ComponentModel;
    using AuxControls;
    using NetFwBase;
    using System;
    using System.Windows;

    internal class ArrayIndexControlBase : ValueEventControlBase
    {
        private readonly ArrayIndexItem _arrayIndexItem;
        private readonly EditableArrayControlBase _arrayControl;

        public ArrayIndexControlBase(EditableArrayControlBase arrayControl, ArrayIndexItem arrayIndexItem)
        {
            _arrayControl = arrayControl;
            _arrayControl.PropertyChanged += IndexPropertyChanged;
            _arrayIndexItem = arrayIndexItem;
        }

        private void IndexPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Index")
                return;
            // Shown one-based: index 0 appears as "1".
            ControlBase.Value = (_arrayControl.Index + 1).ToString();
        }

        public override void OwnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                switch (e.PropertyName)
                {
                    case ("Value"):
                        // Converts back to zero-based, so "3" requests index 2; a non-numeric
                        // value throws, and the catch below logs it.
                        _arrayControl.CheckFreq(Int32.Parse(ControlBase.Value) - 1, ControlBase.IsChanged);
                        break;
                    case ("Error"):
                        _arrayControl.Error = ControlBase.Error;
                        break;
                    case ("IsChanged"):
                        _arrayControl.IsChanged = ControlBase.IsChanged;
                        break;
                }
            }
            catch (Exception ex) { Log.Write(ex); }
        }

        /// <summary>
        /// Shows or collapses the editor according to the item's Visibility flag; does nothing
        /// until a control is attached.
        /// </summary>
        public void SetVisibility()
        {
            if (ControlBase == null)
                return;
            ControlBase.Visibility = _arrayIndexItem.Visibility ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
