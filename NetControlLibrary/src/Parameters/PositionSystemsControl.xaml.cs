/*
 * Splits the single "/par/pos/sys" parameter control, whose value is a braced comma-separated
 * list, into seven per-system child controls and joins their values back into that list. Init
 * finds the parameter among the container's controls, creates the children inside XAML-declared
 * containers and subscribes to both sides. When the parameter's Value changes, SetElementsValues
 * parses it into the children with the updating flag set, so the children's own change events do
 * not write back. When a child's Value changes, SysPropertyChanged rebuilds the string using the
 * entry count from the last parse. Init must run first, because until then the child fields and
 * the parameter control are null.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace NetControlLibrary.Parameters
{
	/// <summary>
	/// Interaction logic for PositionSystemsControl.xaml
	/// </summary>
	public partial class PositionSystemsControl : ItemsControl, IControlContainer
	{
		#region private
		/// <summary>
		/// Child controls in list order: gps is entry 0, glo 1, gal 2, sbas 3, qzss 4, compass 5,
		/// irnss 6.
		/// </summary>
		private ControlBase gps, glo, gal, sbas, qzss, compass, irnss;
		/// <summary>
		/// Holds only the parameter control once Init finds it; Items and every Get*Controls method
		/// read this list, so it stays empty if Init returned early.
		/// </summary>
		private readonly List<object> _items = new List<object>();
        private ControlBase control;
        /// <summary>
        /// True while SetElementsValues assigns child values, so SysPropertyChanged ignores those
        /// assignments instead of rewriting the parameter mid-parse.
        /// </summary>
        private bool updating;
        /// <summary>
        /// Entry count of the last parsed value; it starts at 4, so child edits made before any
        /// value arrives produce a four-entry list.
        /// </summary>
        private int _sysCount = 4;

		#endregion

		#region ctor
		public PositionSystemsControl()
		{
			InitializeComponent();
		}
		#endregion

		#region IControlContainer

		public string Label { get; set;}

		public object Content { get; set; }

		public bool IsLoaded{ get; set;}

		public bool IsTabContainer{ get; set;}

		public TabControl TabControl{get; set;}

		/// <summary>
		/// The setter discards what is assigned, so Items always returns _items.
		/// </summary>
		public System.Collections.IEnumerable Items { set { } get { return _items; } }

        public bool IsCollapsed { get; set; }

        public Dictionary<string, ControlBase> GetControls()
        {
            // GetControls and GetEditedControls call the same helper over Items and differ only in
            // the boolean argument.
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

        public void Init(IControlContainer container)
        {
            Label = "Position Systems";

            var dict = container.GetControls();

            // Without this key Init stops before creating children or subscribing to events,
            // leaving the children null and Items empty.
            if (!dict.ContainsKey("/par/pos/sys"))
                return;

            control = dict["/par/pos/sys"];
            control.Name = "/par/pos/sys";

		    // Each child is a fresh ControlBase placed as the Content of its XAML container; only
		    // its tooltip differs.
		    gps = new ControlBase();
            gps_Container.Content = gps;
            gps.ToolTip = "Enable GPS System";

            glo = new ControlBase();
            glo_Container.Content = glo;
            glo.ToolTip = "Enable GLONASS System";

            gal = new ControlBase();
            gal_Container.Content = gal;
            gal.ToolTip = "Enable Galileo System";

            sbas = new ControlBase();
            sbas_Container.Content = sbas;
            sbas.ToolTip = "Enable SBAS(WAAS, EGNOS) System";

		    qzss = new ControlBase();
            qzss_Container.Content = qzss;
            qzss.ToolTip = "Enable QZSS System";

            compass = new ControlBase();
            compass_Container.Content = compass;
            compass.ToolTip = "Enable BeiDou System";

            irnss = new ControlBase();
            irnss_Container.Content = irnss;
            irnss.ToolTip = "Enable IRNSS System";


			// Only the parameter control is listed, so the Get*Controls methods report it and not
			// the seven children.
			_items.Add(control);
		
			// Subscribed after all children exist, because ControlPropertyChanged writes to every
			// child.
			control.PropertyChanged += ControlPropertyChanged;
            gps.PropertyChanged += SysPropertyChanged;
		    glo.PropertyChanged += SysPropertyChanged;
            gal.PropertyChanged += SysPropertyChanged;
            sbas.PropertyChanged += SysPropertyChanged;
		    qzss.PropertyChanged += SysPropertyChanged;
		    compass.PropertyChanged += SysPropertyChanged;
		    irnss.PropertyChanged += SysPropertyChanged;
		}

        private void SysPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (updating)
                return;

            if (e.PropertyName != "Value")
                return;

            // Example: after parsing "{y,n,y,y,n,y}" the count is 6, so any child edit produces
            // "{gps,glo,gal,sbas,qzss,compass}" and irnss is left out; any count other than 5, 6
            // or 7 uses the four-entry form. Doubled braces in the format strings are literal
            // braces.
            switch(_sysCount)
            {
                case 5:
                    control.Value = string.Format("{{{0},{1},{2},{3},{4}}}", gps.Value, glo.Value, gal.Value, sbas.Value, qzss.Value);
                    break;
                case 6:
                    control.Value = string.Format("{{{0},{1},{2},{3},{4},{5}}}", gps.Value, glo.Value, gal.Value, sbas.Value, qzss.Value, compass.Value);
                    break;
                case 7:
                    control.Value = string.Format("{{{0},{1},{2},{3},{4},{5},{6}}}", gps.Value, glo.Value, gal.Value, sbas.Value, qzss.Value, compass.Value, irnss.Value);
                    break;
                default:
                    control.Value = string.Format("{{{0},{1},{2},{3}}}", gps.Value, glo.Value, gal.Value, sbas.Value);
                    break;
            }

        }

        private void ControlPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Value":
                    SetElementsValues(((ControlBase)sender).Value);
                    break;
                case "IsChanged":
                    SetElementsIsChanged(((ControlBase)sender).IsChanged);
                    break;
                case "Error":
                    // Copies the parameter's error text into the Error element of the XAML.
                    Error.Text = ((ControlBase)sender).Error;
                    break;
                case "Enabled":
                    break;
            }
        }

        private void SetElementsIsChanged(bool value)
        {
			// Only clearing propagates: when the parameter stops being changed every child is
			// reset, while becoming changed leaves the children as they are.
			if (value)
				return;

			gps.IsChanged = false;
			glo.IsChanged = false;
		    gal.IsChanged = false;
			sbas.IsChanged = false;
			qzss.IsChanged = false;
			compass.IsChanged = false;
			irnss.IsChanged = false;
        }

        private void SetElementsValues(string value)
        {
			// A null or empty value leaves the children and _sysCount as they were.
			if (string.IsNullOrEmpty(value))
				return;

            // Strips the first and last characters. Example: "{y,n,y,n,y}" becomes "y,n,y,n,y",
            // splits into 5 entries and sets _sysCount to 5.
            var val1 = value.Substring(1);
            val1 = val1.Substring(0, val1.Length - 1);
            var data = val1.Split(',');
            _sysCount = data.Length;

            updating = true;
            // The three optional children are disabled on every parse, whatever the entry count.
            qzss.IsEnabled = false;
		    compass.IsEnabled = false;
		    irnss.IsEnabled = false;
            switch (_sysCount)
            {
                // With four entries the optional systems are set to "n"; with five or six the
                // entries past the count keep their previous values, and counts outside 4 to 7 set
                // none of them.
                case 4:
                    qzss.Value = "n";
                    compass.Value = "n";
                    irnss.Value = "n";
                    break;
                case 5:
                    qzss.Value = data[4];
                    break;
                case 6:
                    qzss.Value = data[4];
                    compass.Value = data[5];
                    break;
                case 7:
                    qzss.Value = data[4];
                    compass.Value = data[5];
                    irnss.Value = data[6];
                    break;
            }

			// The first four entries are always assigned, so a list with fewer than four entries
			// throws IndexOutOfRangeException here while updating is still true.
			gps.Value = data[0];
			glo.Value = data[1];
            gal.Value = data[2];
			sbas.Value = data[3];
            // Child events raised by the assignments above were ignored, so the parameter value is
            // not rebuilt from its own parse.
            updating = false;
        }

        #endregion
	}
}
