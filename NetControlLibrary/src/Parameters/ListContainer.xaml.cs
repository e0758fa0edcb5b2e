/*
 * Hosts child containers. Add places each one both in GroupList for display and in a private list.
 * The Items property hides ItemsControl.Items and returns that private list, and the Get*Controls
 * methods pass it to ControlContainer helpers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Parameters
{
    public partial class ListContainer : ItemsControl, IControlContainer
    {
        private readonly List<object> _items = new List<object>();

        public ListContainer()
        {
            InitializeComponent();
        }

        #region Implementation of ControlContainer

        public string Label { get; set; }

        public object Content { get; set; }
        
        public bool IsLoaded { get; set; }

        public bool IsTabContainer { get; set; }

        public TabControl TabControl { get; set; }

        public new IEnumerable Items
        {
            get { return _items; }
            // Assignments are ignored, so Items always reflects what Add has collected.
            set { }
        }

        public bool IsCollapsed { get; set; }

        public Dictionary<string, ControlBase> GetControls()
        {
            // Uses the same helper as GetEditedControls and differs only in the boolean flag.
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

        #endregion

        public void Add(IControlContainer container)
        {
            // Both adds are needed to keep the displayed containers and the queried Items in step.
            GroupList.Items.Add(container);
            _items.Add(container);
        }
    }
}
