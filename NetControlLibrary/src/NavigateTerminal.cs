/*
 * Terminal node that lists open terminal controls as child nodes in View and maps each control to
 * its node. AddControl wraps a control and selects it. RemoveControl looks the control up, moves
 * selection to this node and drops the child. The node is built with null parameters, so Nav stays
 * null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using NetControlLibrary.Views.Terminal;
using LocalResources.Properties;

namespace NetControlLibrary
{
    /// <summary>
    /// The terminal node
    /// </summary>
    public class NavigateTerminal : NavigateItemBase
    {
        public NavigateTerminal()
            : base(null)
        {
            Title = Resources.TerminalString;
        }

        private readonly ObservableCollection<object> _view = new ObservableCollection<object>();

        /// <summary>
        /// Collection of terminal controls
        /// </summary>
        public ObservableCollection<object> View
        {
            get { return _view; }
        }

        private readonly Dictionary<object, object> _itemsToControls = new Dictionary<object, object>();

        public void AddControl(TerminalControl control)
        {
            var navigateTerminalControl = new NavigateTerminalControl(control, control.Info);
            View.Add(navigateTerminalControl);
            // Adding the same control twice throws ArgumentException from the dictionary.
            _itemsToControls.Add(control, navigateTerminalControl);
            navigateTerminalControl.IsSelected = true;
        }

        public void RemoveControl(TerminalControl control)
        {
            // An unknown control is ignored.
            if(_itemsToControls.ContainsKey(control))
            {
                var item = _itemsToControls[control];
                _itemsToControls.Remove(control);
                if (View.Contains(item))
                {
                    // Selection moves to this parent node before the child is removed.
                    IsSelected = true;
                    View.Remove(item);
                }
            }
        }

        private System.Windows.Controls.UserControl _control;
        public override System.Windows.Controls.UserControl Load()
        {
            return _control ?? (_control = new ViewTerminal(this));
        }
    }
}
