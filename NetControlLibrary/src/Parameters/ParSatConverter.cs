/*
 * Keeps a control's text value, written as a brace-wrapped comma list such as "{y,n,y}", in step
 * with a fixed number of boolean slots plus one "All" slot. When a control is given, its Value
 * changes are parsed into the slots, and edits to enabled slots are written back into the control
 * as a new list string. The "All" slot is recomputed after each change, and a user change to it is
 * copied into every enabled slot. Without a control, every slot is collapsed and nothing is ever
 * written. The two lock objects guard parsing into the slots and writing back to the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace NetControlLibrary.Parameters
{
    public class ParSatConverter
    {
        /// <summary>
        /// Stays null when the converter is built without a control, and every write-back path
        /// checks for that.
        /// </summary>
        public readonly ControlBase Control;
        private readonly object _lockControlValue = new object();
        private readonly object _lockListItemValue = new object();

        /// <summary>
        /// One boolean slot that raises PropertyChanged for Value and Enabled only; Comment and
        /// Visible raise nothing.
        /// </summary>
        public class SatListItem : INotifyPropertyChanged
        {
            private bool _value;

            public SatListItem()
            {
                Visible = Visibility.Visible;
            }

            protected void RaisePropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            #region INotifyPropertyChanged Members

            public event PropertyChangedEventHandler PropertyChanged;

            public bool Value
            {
                get
                {
                    return _value;
                }
                set
                {
                    _value = value;
                    RaisePropertyChanged("Value");
                }
            }

            #endregion

            public string Comment { get; set; }
            public Visibility Visible { get; set; }

            private bool _enabled;

            public bool Enabled
            {
                get { return _enabled; }
                set
                {
                    _enabled = value;
                    RaisePropertyChanged("Enabled");
                }
            }

        }

        public ParSatConverter(ControlBase control, int size)
        {
            if (control != null)
            {
                var items = new List<SatListItem>();
                for (var i = 0; i < size; i++)
                {
                    var item = new SatListItem { Comment = control.Comment, Enabled = control.IsEnabled };
                    items.Add(item);
                }
                Items = items;

                AllItems = new SatListItem();
                // The handler is attached before Enabled is set, but it ignores any property other
                // than Value, so that assignment pushes nothing into the items.
                AllItems.PropertyChanged += AllItemsPropertyChanged;

                AllItems.Comment = control.Comment;
                AllItems.Enabled = control.IsEnabled;
                Control = control;
                control.PropertyChanged += ControlPropertyChanged;
                // An empty or null control value skips parsing, so the items keep Enabled from
                // control.IsEnabled and stay unsubscribed from ItemPropertyChanged.
                if (!string.IsNullOrEmpty(control.Value))
                {
                    ControlPropertyChanged(control, new PropertyChangedEventArgs("Value"));
                }
            }
            else
            {
                // With no control, Control stays null, so ItemPropertyChanged and SetAllControl
                // return at once and the collapsed items never reach any control.
                var items = new List<SatListItem>();
                for (var i = 0; i < size; i++)
                {
                    var item = new SatListItem { Visible = Visibility.Collapsed };
                    items.Add(item);
                }
                AllItems = new SatListItem { Visible = Visibility.Collapsed };
                Items = items;
            }

            SetAllControl();
        }

        public SatListItem AllItems { get; set; }

        private void ControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Value")
            {
                return;
            }
            lock (_lockListItemValue)
            {
                // Control.Value must be non-null here because Replace is called on it; the
                // constructor only calls this after checking for null or empty.
                ControlBase control = (ControlBase)sender;
                var value = control.Value;
                // Line breaks and braces are removed before splitting, so "{y, n,\r\ny}" becomes
                // "y, n,y", which splits into "y", " n", "y" and gives true, false, true.
                var values = value.Replace("\r\n", "");
                values = values.Replace("{", "");
                values = values.Replace("}", "");
                var result = values.Split(new[] { ',' });

                var i = 0;
                foreach (var item in Items)
                {
                    // Detaching first means setting item.Value below does not trigger a write-back
                    // into the control that is being read. Detaching and then reattaching also
                    // leaves exactly one subscription when this runs again.
                    item.PropertyChanged -= ItemPropertyChanged;
                    if (i < result.Length)
                    {
                        // Only "y" after trimming counts as true, so "Y", "n" or an empty entry
                        // all become false. Entries beyond Items.Count are ignored.
                        item.Value = result[i].Trim() == "y";
                        item.Enabled = true;
                    }
                    else
                    {
                        // Slots beyond the parsed count are disabled until a longer value comes.
                        item.Enabled = false;
                    }
                    // Item edits reach the control only after this method has first attached
                    // this handler.
                    item.PropertyChanged += ItemPropertyChanged;
                    i++;
                }
            }
            SetAllControl();
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Control == null)
            {
                return;
            }
            GetValueFromControl();
            SetAllControl();
        }

        /// <summary>
        /// Builds the list only from enabled items, in list order. If the first two slots are
        /// enabled and set true and false and the third is disabled, the result is "{y,n}". With no
        /// enabled slot the result is "{}".
        /// </summary>
        private void GetValueFromControl()
        {
            lock (_lockControlValue)
            {
                var value = "{";
                foreach (var item in Items.Where(t => t.Enabled))
                {
                    value += (item.Value ? "y" : "n");
                    value += ",";
                }
                // Removes the comma left after the last entry.
                value = value.TrimEnd(new[] { ',' });
                value += "}";
                Control.Value = value;
            }

        }

        public List<SatListItem> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        private List<SatListItem> _items = new List<SatListItem>();

        /// <summary>
        /// The "All" cell is set when every enabled slot is; _setAll keeps that from being taken as
        /// the user setting them all.
        /// </summary>
        private void SetAllControl()
        {
            if (Control == null)
            {
                return;
            }
            // The All slot is true only when at least one slot is enabled and all enabled slots
            // are true, so zero enabled slots gives false.
            var enabled = Items.Where(t => t.Enabled).ToList();
            _setAll = true;
            AllItems.Value = enabled.Count > 0 && enabled.All(t => t.Value);
            _setAll = false;
        }

        private bool _setAll;

        /// <summary>
        /// Each item.Value assignment raises ItemPropertyChanged, which takes _lockControlValue
        /// again on the same thread. C# locks are re-entrant, so this does not deadlock, but the
        /// control is rewritten once per enabled item.
        /// </summary>
        private void AllItemsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Value" || _setAll)
            {
                return;
            }

            lock (_lockControlValue)
            {
                foreach (var item in Items.Where(t => t.Enabled))
                {
                    item.Value = ((SatListItem)sender).Value;
                }
            }
        }
    }
}
