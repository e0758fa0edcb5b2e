/*
 * A user control that gathers the parameter controls under its layout root for one job and exposes
 * them through the container interface. Init must run first: until then the item list is empty, so
 * every getter returns what ControlContainer builds from no items.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


namespace NetControlLibrary.Parameters
{
	public partial class ParSessionsJobs : UserControl, IControlContainer
    {
        List<object> _items = new List<object>();
        public ParSessionsJobs()
        {
            this.InitializeComponent();
        }

        #region IControlContainer Members

        public string Label { get; set; }
        public object Content { get; set; }
        public bool IsLoaded { get; set; }
        public bool IsTabContainer { get; set; }
        public TabControl TabControl { get; set; }
        public System.Collections.IEnumerable Items
        {
            get
            {
                return _items;
            }
            set
            {

            }
        }
        public bool IsCollapsed { get; set; }

        #endregion

        public Dictionary<string, ControlBase> GetControls()
        {
            // Passes false here, while GetEditedControls passes true, to the same helper over the
            // same items.
            return ControlContainer.getControls(Items, false);
        }

        public Dictionary<string, ControlBase> GetEditedControls()
        {
            return ControlContainer.getControls(Items, true);
        }

        public Dictionary<string, ControlBase> GetConfigurationControls()
        {
            return ControlContainer.GetConfigurationControls(Items);
        }

        public Dictionary<string, ControlBase> GetReadOnlyControls()
        {
            return ControlContainer.GetReadOnlyControls(Items);
        }


        public void Init(IControlContainer container, int index)
        {
            // For index 3 this passes "/3" as the last argument and sets the label to "Job 3"; the
            // list replaces any earlier one.
            this._items = Helper.ParSearchControls(LayoutRoot, container, "/0", "/" + index);
            JobLabel.Text = "Job " + index;
        }
    }
}
