/*
 * Links an ARP and an APC position handler through a set of east/north/up antenna offsets. When
 * either position is set, the other is derived and pushed into its handler. Init takes the
 * position handlers and the offsets control from a parent container and places them in ArpGroup,
 * ApcGroup and ArpL1OffsetsGroup. It gives each handler a back reference and subscribes to an
 * extra list control for the datum parameter. When that control receives a value, the datum names
 * are parsed and handed to both handlers. GetControls returns this extra control only while it is
 * still empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace NetControlLibrary.Parameters
{
    /// <summary>
    /// Interaction logic for RefPositionHandler.xaml
    /// </summary>
    public partial class RefPositionHandler : ItemsControl, IControlContainer
    {
        public static string DatumsParam = "/par/pos/datum";
        private readonly List<Object> _items = new List<Object>();
        /// <summary>
        /// Kept outside _items, so only GetControls exposes it, and only while its Value is null or
        /// empty.
        /// </summary>
        private readonly ControlBase _datumsControl = new ControlBase { Name = DatumsParam, IsList = true };

        public RefPositionHandler()
        {
            InitializeComponent();
            DataContext = 0;
            Label = "Reference Position";
        }

        #region IControlContainer Members

        public string Label { get; set; }
        public new object Content { get; set; }
        public bool IsLoaded { get; set; }
        public bool IsTabContainer { get; set; }
        public TabControl TabControl { get; set; }
        public new System.Collections.IEnumerable Items
        {
            get { return _items; }
            set { }
        }

        public bool IsCollapsed { get; set; }

        /// <summary>
        /// Once the datum control has a value, it is no longer added, so later calls return just
        /// the controls gathered from the position handlers.
        /// </summary>
        public Dictionary<string, ControlBase> GetControls()
        {
            var resultDictionary = ControlContainer.getControls(Items);

            if (string.IsNullOrEmpty(_datumsControl.Value))
            {
                resultDictionary.Add(DatumsParam, _datumsControl);
            }

            return resultDictionary;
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

        /// <summary>
        /// Handlers with IsArp go to ArpGroup and all others to ApcGroup; if several match, the
        /// last one wins the slot, but every handler is added to _items. The offsets control is not
        /// added to _items, so it never appears in this container's queries.
        /// </summary>
        public void Init(IControlContainer container, NavigateParams nav)
        {
            foreach (var phContainer in container.Items.OfType<PositionHandler>())
            {
                if (phContainer.IsArp)
                {
                    ArpGroup.Content = phContainer;
                }
                else
                {
                    ApcGroup.Content = phContainer;
                }
                
                _items.Add(phContainer);
                phContainer.RefPosition = this;
            }

            foreach (var offsetsContainer in container.Items.OfType<ArpL1OffsetsControl>())
            {
                ArpL1OffsetsGroup.Content = offsetsContainer;
            }

            // Subscribed only after the groups are filled, so DatumsPropertyChanged always finds
            // the handlers Init placed.
            _datumsControl.PropertyChanged += DatumsPropertyChanged;
        }

        /// <summary>
        /// Reacts only to a non-empty Value change and passes the same parsed list to whichever of
        /// the two handlers is present.
        /// </summary>
        private void DatumsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Value")
            {
                return;
            }
            var control = sender as ControlBase;
            if (control == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(control.Value))
            {
                return;
            }
            var datums = ParseDatums(control.Value);
            var positionHandler = ArpGroup.Content as PositionHandler;
            if (positionHandler != null)
            {
                positionHandler.InitDatums(datums);
            }

            positionHandler = ApcGroup.Content as PositionHandler;
            if (positionHandler != null)
            {
                positionHandler.InitDatums(datums);
            }
        }

        /// <summary>
        /// Derives the APC position by adding the current offsets to the given ARP position and
        /// keeps the input's ellipsoid string; it does nothing when no APC handler is set.
        /// </summary>
        public void GetPositionFromArpGeodetic(Geodetic geodeticValue)
        {
            if (geodeticValue == null)
            {
                throw new ArgumentNullException("geodeticValue");
            }
            var positionHandler = ApcGroup.Content as PositionHandler;
            if (positionHandler == null)
            {
                return;
            }
            var enu = GetEnu();
            var apc = GeodeticUtilities.AddOffsetsToGeodetic(geodeticValue, enu);
            apc.EllipsoidString = geodeticValue.EllipsoidString;
            positionHandler.SetGeodeticPosition(apc);
        }

        public void GetPositionFromArpCartesian(Cartesian cartesianValue)
        {
            if (cartesianValue == null)
            {
                throw new ArgumentNullException("cartesianValue");
            }
            var positionHandler = ApcGroup.Content as PositionHandler;
            if (positionHandler == null)
            {
                return;
            }
            var enu = GetEnu();
            var apc = GeodeticUtilities.AddOffsetsToCartesian(cartesianValue, enu);
            apc.EllipsoidString = cartesianValue.EllipsoidString;
            positionHandler.SetCartesianPosition(apc);
        }

        /// <summary>
        /// Inverse of the ARP path: the offsets are subtracted from the APC position to get the ARP
        /// position, which is written into the ARP handler.
        /// </summary>
        public void GetPositionFromApcGeodetic(Geodetic geodeticValue)
        {
            if (geodeticValue == null)
            {
                throw new ArgumentNullException("geodeticValue");
            }
            var positionHandler = ArpGroup.Content as PositionHandler;
            if (positionHandler == null)
            {
                return;
            }
            var enu = GetEnu();
            var arp = GeodeticUtilities.DeductOffsetsFromGeodetic(geodeticValue, enu);
            arp.EllipsoidString = geodeticValue.EllipsoidString;
            positionHandler.SetGeodeticPosition(arp);
        }

        public void GetPositionFromApcCartesian(Cartesian cartesianValue)
        {
            if (cartesianValue == null)
            {
                throw new ArgumentNullException("cartesianValue");
            }
            var positionHandler = ArpGroup.Content as PositionHandler;
            if (positionHandler == null)
            {
                return;
            }
            var enu = GetEnu();
            var arp = GeodeticUtilities.DeductOffsetsFromCartesian(cartesianValue, enu);
            arp.EllipsoidString = cartesianValue.EllipsoidString;
            positionHandler.SetCartesianPosition(arp);
        }

        /// <summary>
        /// Clears IsLoaded on the offsets control before returning it; the result is null when no
        /// offsets control was placed by Init.
        /// </summary>
        public IControlContainer GetOffsetsContainer()
        {
            var ctl = ArpL1OffsetsGroup.Content as ArpL1OffsetsControl;
            if (ctl != null)
            {
                ctl.IsLoaded = false;
            }

            return ctl;
        }

        /// <summary>
        /// Without an offsets control, a default-constructed ENU is used in place of offsets read
        /// from the control.
        /// </summary>
        private ENU GetEnu()
        {
            var enuGroup= ArpL1OffsetsGroup.Content as ArpL1OffsetsControl;
            return enuGroup != null ? new ENU{E = enuGroup.Easting, N = enuGroup.Northing, U = enuGroup.HeightOffset} : new ENU();
        }

        /// <summary>
        /// False when no offsets control is placed.
        /// </summary>
        public bool AntennaTypeChanged
        {
            get
            {
                var ctl = ArpL1OffsetsGroup.Content as ArpL1OffsetsControl;

                return ctl != null && ctl.AntennaTypeChanged;
            }
        }

        public void SetAntennaType(string antennaType)
        {
            var ctl = ArpL1OffsetsGroup.Content as ArpL1OffsetsControl;
            if (ctl != null)
            {
                ctl.AntennaType = antennaType;
            }
        }

        /// <summary>
        /// Keeps the text before the first non-empty piece of each line that contains "=". For
        /// example, "W84 = a\r\nfoo\r\nUSER=b" splits into three lines; "foo" is dropped, and the
        /// result is ["W84", "USER"].
        /// </summary>
        public static List<string> ParseDatums(string datums)
        {
            var arrayString = datums.Split(new []{"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
            return arrayString.Where(str => str.Contains("=")).Select(str => str.Split(new []{"="}, StringSplitOptions.RemoveEmptyEntries)[0].Trim()).ToList();
        }
    }
}
