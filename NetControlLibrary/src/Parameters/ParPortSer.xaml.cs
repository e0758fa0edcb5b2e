/*
 * A group box for one serial port, found by index, that exposes its child parameter controls as an
 * IControlContainer. Init names the group and fills the item list from the layout. The
 * Get*Controls methods then pass that list to the shared ControlContainer helpers. Before Init
 * runs, the list is empty, so those helpers see no controls.
 */
using System.Windows.Controls;
using System.Collections.Generic;

namespace NetControlLibrary.Parameters
{
	public partial class ParPortSer: IControlContainer
	{
		/// <summary>
		/// Starts empty and is replaced as a whole by Init.
		/// </summary>
		private List<object> _items = new List<object>();
		public ParPortSer ()
		{
			this.InitializeComponent();
		}

		public string Label { get; set; }

		public object Content { get; set; }

		public bool IsLoaded { get; set; }

		public bool IsTabContainer { get; set; }

		public TabControl TabControl { get; set; }

		public System.Collections.IEnumerable Items
		{
			get { return _items; }
			// Assignments are ignored; Items always reflects the list built by Init.
			set {}
		}
		
		public System.Collections.Generic.Dictionary<string, ControlBase> GetControls()
		{
			return ControlContainer.getControls(Items);
		}

		public System.Collections.Generic.Dictionary<string, ControlBase> GetEditedControls()
		{
			return ControlContainer.getControls(Items, true);
		}

        public System.Collections.Generic.Dictionary<string, ControlBase> GetConfigurationControls()
        {
            return ControlContainer.GetConfigurationControls(Items);
        }

        public bool IsCollapsed { get; set; }


        public System.Collections.Generic.Dictionary<string, ControlBase> GetReadOnlyControls()
        {
            return ControlContainer.GetReadOnlyControls(Items);
        }

		public void Init(IControlContainer container, int index)
		{
			// "/a" and the port suffix are passed to the search, so index 1 gives "/b".
			_items = Helper.ParSearchControls(this.LayoutRoot, container, "/a", "/" + IndexToChar(index));
			this.Group.Header = "Serial " + IndexToChar(index);
			Label = "Serial "+ IndexToChar(index);
		}

		private static char IndexToChar(int index)
		{
			// Maps 0 to 'a', 1 to 'b' and so on, by adding the code of 'a'.
			return (char)(index + 97);
		}
	}
}
