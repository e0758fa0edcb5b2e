using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace NetControlLibrary.Parameters
{
    /// <summary>
    /// A tab or a group of the parameters editor. Items holds its controls and nested containers,
    /// Content what its template shows (a TabControl of sub-tabs, or an ItemsControl of the items).
    /// </summary>
    public class ControlContainer : ItemsControl, IControlContainer, INotifyPropertyChanged
    {
        private string _label;
        private object _content;
        private IEnumerable _items = new List<object>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A container without a style of its own takes the one keyed by its type in the resources
        /// around it, also when it is a subclass.
        /// </summary>
        public ControlContainer()
        {
            SetResourceReference(StyleProperty, typeof(ControlContainer));
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Tab header and group caption; it notifies, because TcpoControlContainer relabels groups
        /// at run time.
        /// </summary>
        public string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                RaisePropertyChanged("Label");
            }
        }

        public object Content
        {
            get { return _content; }
            set
            {
                _content = value;
                RaisePropertyChanged("Content");
            }
        }

        /// <summary>
        /// The controls and nested containers; hides ItemsControl.Items, which stays what the
        /// template shows through ItemsSource.
        /// </summary>
        public new IEnumerable Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged("Items");
            }
        }

        /// <summary>
        /// Set once the values have been read from the receiver; FrameworkElement.IsLoaded keeps its
        /// own meaning.
        /// </summary>
        bool IControlContainer.IsLoaded { get; set; }

        public bool IsTabContainer { get; set; }

        public bool IsCollapsed { get; set; }

        public Dictionary<string, ControlBase> GetControls()
        {
            return getControls(Items);
        }

        public Dictionary<string, ControlBase> GetEditedControls()
        {
            return getControls(Items, true);
        }

        public Dictionary<string, ControlBase> GetConfigurationControls()
        {
            return GetConfigurationControls(Items);
        }

        public Dictionary<string, ControlBase> GetReadOnlyControls()
        {
            return GetReadOnlyControls(Items);
        }

        /// <summary>
        /// Controls keyed by Name, in item order; a nested container contributes what its own
        /// GetControls (or GetEditedControls) returns. With editedOnly only changed controls are
        /// taken. A name met again keeps the first control.
        /// </summary>
        public static Dictionary<string, ControlBase> getControls(IEnumerable items, bool editedOnly = false)
        {
            return Collect(items,
                           control => !editedOnly || control.IsChanged,
                           container => editedOnly ? container.GetEditedControls() : container.GetControls());
        }

        /// <summary>
        /// What a configuration script sets: enabled read-write controls.
        /// </summary>
        public static Dictionary<string, ControlBase> GetConfigurationControls(IEnumerable items)
        {
            return Collect(items,
                           control => control.Enabled && control.Access == Access.Rw,
                           container => container.GetConfigurationControls());
        }

        /// <summary>
        /// What the periodic refresh reads again: read-only controls.
        /// </summary>
        public static Dictionary<string, ControlBase> GetReadOnlyControls(IEnumerable items)
        {
            return Collect(items,
                           control => control.Access == Access.R,
                           container => container.GetReadOnlyControls());
        }

        /// <summary>
        /// One renamed copy per item (ControlBase.Replace); an item that is not a control gives
        /// null in its place.
        /// </summary>
        public static IEnumerable<ControlBase> ReplaceControls(IEnumerable items, string search, string replace)
        {
            if (items == null) return new List<ControlBase>();
            return items.Cast<object>()
                        .Select(item => item is ControlBase ? ((ControlBase)item).Replace(search, replace) : null)
                        .ToList();
        }

        /// <summary>
        /// The keys stay the original names, the values are renamed copies: the templates name their
        /// places after the original (first port, job 0) parameters.
        /// </summary>
        public static Dictionary<string, ControlBase> ReplaceControls(Dictionary<string, ControlBase> controls, string search, string replace)
        {
            return controls.ToDictionary(pair => pair.Key, pair => pair.Value.Replace(search, replace));
        }

        private static Dictionary<string, ControlBase> Collect(IEnumerable items,
            System.Func<ControlBase, bool> take,
            System.Func<IControlContainer, Dictionary<string, ControlBase>> nested)
        {
            var result = new Dictionary<string, ControlBase>();
            if (items == null) return result;
            foreach (var item in items)
            {
                var control = item as ControlBase;
                if (control != null)
                {
                    if (control.Name != null && take(control) && !result.ContainsKey(control.Name))
                        result.Add(control.Name, control);
                    continue;
                }

                var container = item as IControlContainer;
                if (container == null) continue;
                foreach (var pair in nested(container).Where(pair => !result.ContainsKey(pair.Key)))
                {
                    result.Add(pair.Key, pair.Value);
                }
            }
            return result;
        }
    }
}
