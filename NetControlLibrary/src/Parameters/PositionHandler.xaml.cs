using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using BraleTra.ServiceTypes;
using LocalResources.Properties;
using TextBlock = System.Windows.Controls.TextBlock;

namespace NetControlLibrary.Parameters
{
    /// <summary>
    /// Логика взаимодействия для PositionHandler.xaml
    /// </summary>  
    public partial class PositionHandler : IControlContainer
    {
        /// <summary>
        /// Static, so the ellipsoid list is shared by every panel in the process and never cleared.
        /// </summary>
        private static readonly List<Ellipsoid> Ellipsoids = new List<Ellipsoid>();

        private NavigateParams _nav;

        public PositionHandler()
        {
            InitializeComponent();
        }

        public string Label { get; set; }

        public object Content { get; set; }

        public bool IsLoaded { get; set; }

        public bool IsTabContainer { get; set; }

        public TabControl TabControl { get; set; }

        private readonly List<object> _items = new List<object>();

        /// <summary>
        /// Reads return the list filled by Init; assignments are ignored.
        /// </summary>
        public System.Collections.IEnumerable Items
        {
            get { return _items; }
            set { }
        }

        public bool IsCollapsed { get; set; }

        public RefPositionHandler RefPosition { get; set; }

        private PositionControl _geodeticControl;

        private CartesianPositionControl _cartesianControl;

        public Dictionary<string, ControlBase> GetControls()
        {
            return ControlContainer.getControls(Items, false);
        }

        public Dictionary<string, ControlBase> GetEditedControls()
        {
            // DataContext must be a boxed int. 0 selects the geodetic control and any other value
            // selects the Cartesian one. Init must have added both controls, otherwise indexing
            // _items throws.
            var item = (int)RefPosition.DataContext == 0 ? (ControlBase)_items[0] : (ControlBase)_items[1];
            return ControlContainer.getControls(new List<object> { item }, true);
        }

        public Dictionary<string, ControlBase> GetConfigurationControls()
        {
            return ControlContainer.GetConfigurationControls(Items);
        }

        public Dictionary<string, ControlBase> GetReadOnlyControls()
        {
            return ControlContainer.GetReadOnlyControls(Items);
        }

        public bool IsArp { get; set; }

        public void Init(IControlContainer container, string groupName, NavigateParams nav)
        {
            _nav = nav;
            Label = groupName;
            var dict = container.GetControls();
            var clist = dict.Values.ToList();
            // With fewer than two controls the method returns before creating either position
            // control. InitDatums, the setters and the button handlers would then hit null fields.
            if (clist.Count < 2)
                return;
            // The first dictionary value feeds the geodetic control and the second feeds the
            // Cartesian one. The mode check below looks only at the first key.
            _geodeticControl = new PositionControl(clist[0].ToolTip, clist[0].Name);
            _items.Add(_geodeticControl.GetBase());
            GeodeticGroup.Content = _geodeticControl;
            _cartesianControl = new CartesianPositionControl(clist[1].ToolTip, clist[1].Name);
            _items.Add(_cartesianControl.GetBase());
            CartesianGroup.Content = _cartesianControl;
            // A first key containing "arp" (case-sensitive) puts the panel in ARP mode, where only
            // "From ARP" stays visible. Otherwise only "From ARP" is hidden.
            if (dict.Keys.First().Contains("arp"))
            {
                GetPosition.Visibility            = Visibility.Collapsed;
                GetPositionFromApc.Visibility     = Visibility.Collapsed;
                IsArp                             = true;
                return;
            }
            GetPositionFromArp.Visibility = Visibility.Collapsed;
        }

        public void InitDatums(List<string> datums)
        {
            // Init must have created both position controls before this is called.
            if (datums == null) throw new ArgumentNullException("datums");

            _geodeticControl.SetDatums(datums);
            _cartesianControl.SetDatums(datums);
        }

        public void SetCartesianPosition(Cartesian cartesianValue)
        {
            try
            {
                // Conversion errors are shown to the user instead of propagating. The error text
                // is cleared only when the value was accepted.
                _cartesianControl.GetBase().Value = CartesianPositionControl.SetCartesian(cartesianValue);
                _cartesianControl.GetBase().Error = string.Empty;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        public void SetGeodeticPosition(Geodetic geodeticValue)
        {
            try
            {
                _geodeticControl.GetBase().Value = PositionControl.SetGeodeticCoordinates(geodeticValue);
                _geodeticControl.GetBase().Error = string.Empty;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        private void GetPositionClick(object sender, RoutedEventArgs e)
        {
            // Any missing link in this chain, or a disconnected receiver, makes the button do
            // nothing.
            if (_nav == null || _nav.ReceiverInfo == null || !_nav.ReceiverInfo.StatusInfo.Connected || _nav.ReceiverInfo.StaticInfo.RcSettings.GeoPoint == null) return;
            var lat = Coordinates.DDtoDMSStruct(_nav.ReceiverInfo.StaticInfo.RcSettings.GeoPoint.LatDouble, Coordinates.CoordinateType.Latitude);
            var lon = Coordinates.DDtoDMSStruct(_nav.ReceiverInfo.StaticInfo.RcSettings.GeoPoint.LonDouble, Coordinates.CoordinateType.Longitude);
            double alt;
            // Alt arrives as text. An unparseable value becomes height 0 rather than failing.
            if (!double.TryParse(_nav.ReceiverInfo.StaticInfo.RcSettings.GeoPoint.Alt, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out alt))
                alt = 0;
            // Doubled braces emit literal ones, giving "{W84,<lat>,<lon>,<alt>}". Seconds are
            // re-parsed and written with six decimals and height with four, so an alt of 150.5
            // ends as "150.5000". Ss must parse with the invariant culture, or Double.Parse throws
            // out of the click handler.
            _geodeticControl.GetBase().Value = string.Format(CultureInfo.InvariantCulture, "{{{0},{1}{2}d{3}m{4:0.000000}s,{5}{6}d{7}m{8:0.000000}s,{9:0.0000}}}", "W84",
                lat.Heading, lat.DD, lat.Mm, Double.Parse(lat.Ss, CultureInfo.InvariantCulture), lon.Heading, lon.DD, lon.Mm, Double.Parse(lon.Ss, CultureInfo.InvariantCulture), alt);
            _geodeticControl.GetBase().Error = "";
            _cartesianControl.GetBase().Value = string.Format(CultureInfo.InvariantCulture, "{{{0},{1}}}", "W84", _nav.ReceiverInfo.StaticInfo.CartesianPoint);
            _cartesianControl.GetBase().Error = "";
        }

        private void GetPositionFromArpClick(object sender, RoutedEventArgs e)
        {
            if (RefPosition == null) return;
            // Mode 1 uses the Cartesian fields only if they pass validation; otherwise it falls
            // through to the geodetic fields. The error box appears only when both fail.
            if ((int)RefPosition.DataContext == 1 && _cartesianControl.CheckControls())
            {
                // The ellipsoid has to be resolved before the value is handed to RefPosition,
                // since the offset math reads Ellipsoid, not EllipsoidString.
                SetEllipsoidCartesian();
                RefPosition.GetPositionFromArpCartesian(_cartesianControl.Cartesian);
            }
            else if (_geodeticControl.CheckControls())
            {
                SetEllipsoidGeodetic();
                RefPosition.GetPositionFromArpGeodetic(_geodeticControl.Geodetic);
            }
            else
                UIUtilities.ShowErrorMessageBox(LocalResources.Properties.Resources.FieldsFillString);
        }

        private void GetPositionFromApcClick(object sender, RoutedEventArgs e)
        {
            if (RefPosition == null) return;
            if ((int)RefPosition.DataContext == 1 && _cartesianControl.CheckControls())
            {
                SetEllipsoidCartesian();
                RefPosition.GetPositionFromApcCartesian(_cartesianControl.Cartesian);
            }
            else if (_geodeticControl.CheckControls())
            {
                SetEllipsoidGeodetic();
                RefPosition.GetPositionFromApcGeodetic(_geodeticControl.Geodetic);
            }
            else
                UIUtilities.ShowErrorMessageBox(LocalResources.Properties.Resources.FieldsFillString);
        }

        private void SetEllipsoidCartesian()
        {
            // "W84" is skipped because CoordinateSystem already defaults to WGS 84, which also
            // avoids a receiver query.
            if (_cartesianControl.Cartesian.EllipsoidString != "W84")
                _cartesianControl.Cartesian.Ellipsoid = GetEllipsoid(_cartesianControl.Cartesian.EllipsoidString);
        }

        private void SetEllipsoidGeodetic()
        {
            if (_geodeticControl.Geodetic.EllipsoidString != "W84")
                _geodeticControl.Geodetic.Ellipsoid = GetEllipsoid(_geodeticControl.Geodetic.EllipsoidString);
        }

        private Ellipsoid GetEllipsoid(string ellipsoidString)
        {
            // The lookup only matches entries that carry a name. The WGS 84 fallback from
            // GetDatumEllipsoid or ParseDatumEll has no name, so after a failed lookup the
            // receiver is asked again on the next call and another entry is added.
            var result = Ellipsoids.Where(ell => ell.nameStr == ellipsoidString).FirstOrDefault(ell => true);
            if (result == default(Ellipsoid))
            {
                var ell = GetDatumEllipsoid(ellipsoidString);
                Ellipsoids.Add(ell);
                return ell;
            }
            return result;
        }

        private Ellipsoid GetDatumEllipsoid(string ellipsoidString)
        {
            var strings = new string[0];
            // The receiver is asked only while connected. Any failure is logged and falls back to
            // WGS 84, and only the first returned string is parsed. _nav must have been set by
            // Init.
            if (_nav.ReceiverInfo.StatusInfo.Connected)
            {
                try
                {
                    strings = LogFilesUtilities.GetDatumEll(_nav.Client, _nav.ReceiverInfo.Uuid, ellipsoidString);
                }
                catch (Exception ex)
                {
                    Log.Write(ex.Message);
                }
            }
            if (strings.Length != 0)
                return ParseDatumEll(strings[0], ellipsoidString);
            return Ellipsoid.ELL_WGS_84;
        }

        public static Ellipsoid ParseDatumEll(string ell, string name)
        {
            var rx = new System.Text.RegularExpressions.Regex(@"{(.+?),(.+?),(.+?)}");
            var m = rx.Match(ell);
            // Group 1 is skipped. Groups 2 and 3 are read as semi-major axis and inverse
            // flattening, and the name comes from the caller. For "{name,6378245.0,298.3}" this
            // yields a = 6378245.0 and 1/f = 298.3. A string with no braced triple gives WGS 84,
            // and a non-numeric field makes double.Parse throw.
            return m.Success ? new Ellipsoid( double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture), name) : Ellipsoid.ELL_WGS_84;
        }
    }

    /// <summary>
    /// Измерения (геодезия), Система Координат
    /// </summary>
    public class CoordinateSystem
    {
        private Ellipsoid _ellipsoid = Parameters.Ellipsoid.ELL_WGS_84;

        /// <summary>
        /// Измерения (геодезия), Система Координат>ЭЛЛИПСОИД
        /// </summary>
        public Ellipsoid Ellipsoid
        {
            get { return _ellipsoid; }
            set { _ellipsoid = value; }
        }

        public string EllipsoidString { get; set; }
    }

    /// <summary>
    /// Измерения (геодезия), Система Координат>ПРЯМОУГОЛЬНАЯ
    /// </summary>
    public class Cartesian : CoordinateSystem
    {
        /// <summary>
        /// Измерения (геодезия), Система Координат>ПРЯМОУГОЛЬНАЯ, [1-я координата] Х
        /// </summary>
        public double X { get; set; }
        /// <summary>
        /// Измерения (геодезия), Система Координат>ПРЯМОУГОЛЬНАЯ, [2-я координата] Y
        /// </summary>
        public double Y { get; set; }
        /// <summary>
        /// Измерения (геодезия), Система Координат>ПРЯМОУГОЛЬНАЯ, [3-я координата] Z
        /// </summary>
        public double Z { get; set; }
    }

    /// <summary>
    /// Измерения (геодезия), Система Координат>ГЕОДЕЗИЧЕСКАЯ
    /// </summary>
    public class Geodetic : CoordinateSystem
    {
        /// <summary>
        /// Измерения (геодезия), Система Координат>ГЕОДЕЗИЧЕСКАЯ, [1-я координата] ШИРОТА (град)
        /// </summary>
        public double BDeg { get; set; }
        /// <summary>
        /// Измерения (геодезия), Система Координат>ГЕОДЕЗИЧЕСКАЯ, [2-я координата] ДОЛГОТА (град)
        /// </summary>
        public double LDeg { get; set; }
        /// <summary>
        /// Измерения (геодезия), Система Координат>ГЕОДЕЗИЧЕСКАЯ, [3-я координата] ВЫСОТА (м)
        /// </summary>
        public double H { get; set; }

        /// <summary>
        /// Latitude and longitude stay 0.
        /// </summary>
        public Geodetic(double h)
        {
            H = h;
        }

        /// <summary>
        /// Angles come in as radians and are stored as degrees; BRad and LRad convert back on every
        /// read.
        /// </summary>
        public Geodetic(double bRad, double lRad, double h)
        {
            BDeg = Transformation.RadiansToDegrees(bRad);
            LDeg = Transformation.RadiansToDegrees(lRad);
            H = h;
        }

        public double BRad { get { return Transformation.DegreesToRadians(BDeg); } }

        public double LRad { get { return Transformation.DegreesToRadians(LDeg); } }
    }

    /// <summary>
    /// ENU (Восток-Север-Вверх) координаты
    /// </summary>
    public class ENU
    {
        /// <summary>
        /// Координата в направлении на Север (м)
        /// </summary>
        public double N { get; set; }
        /// <summary>
        /// Координата в направлении на Восток (м)
        /// </summary>
        public double E { get; set; }
        /// <summary>
        /// Координата в направлении на вверх (м)
        /// </summary>
        public double U { get; set; }
    }

    /// <summary>
    /// Utility class for ENU offset calculations
    /// </summary>
    public static class GeodeticUtilities
    {
        /// <summary>
        /// Adding an ENU offset to the cartesian point
        /// </summary>
        /// <param name="coordinates">Coordinates object in Cartesian coordinates</param>
        /// <param name="offsets">Object contains offsets data in ENU format</param>
        /// <returns>
        /// Cartesian system coordinates object
        /// </returns>
        public static Cartesian AddOffsetsToCartesian(Cartesian coordinates, ENU offsets)
        {
            if (coordinates == null) throw new ArgumentNullException("coordinates");
            if (offsets == null) throw new ArgumentNullException("offsets");

            double dX, dY, dZ;
            // The rotation is evaluated at the unshifted point, using that point's ellipsoid.
            ENUtoXYZOffsets(coordinates.X, coordinates.Y, coordinates.Z, offsets.N, offsets.E, offsets.U, out dX, out dY, out dZ, coordinates.Ellipsoid);

            // The result is a new object with the default WGS 84 ellipsoid and no EllipsoidString.
            // The input's ellipsoid is not carried over, so set it again before chaining another
            // conversion.
            return new Cartesian { X = coordinates.X + dX, Y = coordinates.Y + dY, Z = coordinates.Z + dZ };
        }

        /// <summary>
        /// Deduction of the ENU offset from the cartesian point
        /// </summary>
        /// <param name="coordinates">Coordinates object in Cartesian coordinates</param>
        /// <param name="offsets">Object contains offsets data in ENU format</param>
        /// <returns>
        /// Cartesian system coordinates object
        /// </returns>
        public static Cartesian DeductOffsetsFromCartesian(Cartesian coordinates, ENU offsets)
        {
            if (coordinates == null) throw new ArgumentNullException("coordinates");
            if (offsets == null) throw new ArgumentNullException("offsets");

            double dX, dY, dZ;
            ENUtoXYZOffsets(coordinates.X, coordinates.Y, coordinates.Z, offsets.N, offsets.E, offsets.U, out dX, out dY, out dZ, coordinates.Ellipsoid);

            return new Cartesian { X = coordinates.X - dX, Y = coordinates.Y - dY, Z = coordinates.Z - dZ };
        }

        /// <summary>
        /// Adding an ENU offset to the geodetic point
        /// </summary>
        /// <param name="coordinates">Coordinates object in Geodetic coordinates</param>
        /// <param name="offsets">Object contains offsets data in ENU format</param>
        /// <returns>
        /// Geodetic system coordinates
        /// </returns>
        public static Geodetic AddOffsetsToGeodetic(Geodetic coordinates, ENU offsets)
        {
            if (coordinates == null) throw new ArgumentNullException("coordinates");
            if (offsets == null) throw new ArgumentNullException("offsets");

            double x, y, z;
            Transformation.BLHtoXYZ(coordinates.BRad, coordinates.LRad, coordinates.H, out x, out y, out z, coordinates.Ellipsoid.SemiMajorAxis, coordinates.Ellipsoid.Flattening);
            var c = AddOffsetsToCartesian(new Cartesian { X = x, Y = y, Z = z }, offsets);
            double b, l, h;
            Transformation.XYZtoBLH(c.X, c.Y, c.Z, out b, out l, out h, coordinates.Ellipsoid.SemiMajorAxis, coordinates.Ellipsoid.Flattening);

            // As with the Cartesian variants, the returned point carries the default WGS 84
            // ellipsoid, not the input's.
            return new Geodetic(b, l, h);
        }

        /// <summary>
        /// Deduction of an ENU offset from the geodetic point
        /// </summary>
        /// <param name="coordinates">Coordinates object in Geodetic coordinates</param>
        /// <param name="offsets">Object contains offsets data in ENU format</param>
        /// <returns>
        /// Geodetic system coordinates
        /// </returns>
        public static Geodetic DeductOffsetsFromGeodetic(Geodetic coordinates, ENU offsets)
        {
            if (coordinates == null) throw new ArgumentNullException("coordinates");
            if (offsets == null) throw new ArgumentNullException("offsets");

            double x, y, z;
            Transformation.BLHtoXYZ(coordinates.BRad, coordinates.LRad, coordinates.H, out x, out y, out z, coordinates.Ellipsoid.SemiMajorAxis, coordinates.Ellipsoid.Flattening);
            var c = DeductOffsetsFromCartesian(new Cartesian { X = x, Y = y, Z = z }, offsets);
            double b, l, h;
            Transformation.XYZtoBLH(c.X, c.Y, c.Z, out b, out l, out h, coordinates.Ellipsoid.SemiMajorAxis, coordinates.Ellipsoid.Flattening);

            return new Geodetic(b, l, h);
        }

        public static void ENUtoXYZOffsets(double x, double y, double z, double dn, double de, double du, out double dX, out double dY, out double dZ, Ellipsoid el)
        {
            var m = Transformation.dENUdXYZ(x, y, z, el.SemiMajorAxis, el.Flattening);

            // The rows of m map XYZ to ENU, so summing down a column applies the transpose.
            // Because the rotation is orthonormal, the transpose turns an ENU offset back into
            // XYZ. At latitude 0 and longitude 0 this gives dX = du, dY = de and dZ = dn, so a 2 m
            // up offset adds 2 m to X.
            dX = m[0, 0] * de + m[1, 0] * dn + m[2, 0] * du;
            dY = m[0, 1] * de + m[1, 1] * dn + m[2, 1] * du;
            dZ = m[0, 2] * de + m[1, 2] * dn + m[2, 2] * du;
        }
    }

    /// <summary>
    /// Измерения (геодезия), Система Координат>ЭЛЛИПСОИД
    /// </summary>
    public class Ellipsoid
    {
        /// <summary>
        /// Airy 1830
        /// http://en.wikipedia.org/wiki/Airy_ellipsoid
        /// http://proj.maptools.org/ellps.html
        /// http://msc.fema.gov/IA/help/metadata_tool/en/setup/SpatialRef/e_airy.htm
        /// </summary>
        public static readonly Ellipsoid ELL_AIRY_1830 = new Ellipsoid(6377563.396, 299.3249646);

        /// <summary>
        /// Airy Modified
        /// http://proj.maptools.org/ellps.html
        /// http://msc.fema.gov/IA/help/metadata_tool/en/setup/SpatialRef/e_airy_mod.htm
        /// </summary>
        public static readonly Ellipsoid ELL_AIRY_MODIFIED_1849 = new Ellipsoid(6377340.189, 299.3249646);

        /// <summary>
        ///  Australian National Spheroid
        ///  http://en.wikipedia.org/wiki/Australian_National_Spheroid
        ///  http://proj.maptools.org/ellps.html
        ///  http://www.zsrv.dlib.indiana.edu/VPF/style/dcs/ANS/EN/IS-VPFREF-ISO2_1_TMP-ANSP-v1.xml
        ///  http://msc.fema.gov/IA/help/metadata_tool/en/setup/SpatialRef/e_authal.htm
        /// </summary>
        public static readonly Ellipsoid ELL_AUSTRALIAN_NATIONAL_SPHEROID = new Ellipsoid(6378160, 298.25);

        /// <summary>
        /// Bessel 1841
        /// http://en.wikipedia.org/wiki/Bessel_ellipsoid
        /// </summary>
        public static readonly Ellipsoid ELL_BESSEL_1841 = new Ellipsoid(6377397.155, 299.1528128);

        /// <summary>
        /// Bessel Modified
        /// http://proj.maptools.org/ellps.html
        /// http://www.zsrv.dlib.indiana.edu/VPF/style/dcs/BRT/EN/IS-VPFREF-ISO2_1_TMP-BRTP-v1.xml
        /// http://msc.fema.gov/IA/help/metadata_tool/en/setup/SpatialRef/e_bessel_mod.htm
        /// </summary>
        public static readonly Ellipsoid ELL_BESSEL_MODIFIED = new Ellipsoid(6377492.018, 299.1528128);

        /// <summary>
        /// Bessel Namibia (GLM)
        /// </summary>
        public static readonly Ellipsoid ELL_BESSEL_NAMIBIA_GLM = new Ellipsoid(6377483.86528042, 299.1528128);

        /// <summary>
        /// Clarke 1858
        /// http://en.wikipedia.org/wiki/Clarke_ellipsoid
        /// </summary>
        public static readonly Ellipsoid ELL_CLARKE_1858 = new Ellipsoid(6378293.64520876, 294.260676369261);

        /// <summary>
        /// Clarke 1866
        /// http://spatialreference.org/ref/epsg/4027/
        /// http://proj.maptools.org/ellps.html
        /// </summary>
        public static readonly Ellipsoid ELL_CLARKE_1866 = new Ellipsoid(6378206.4, 294.978698213898);

        /// <summary>
        /// Clarke 1866 (Michigan)
        /// </summary>
        public static readonly Ellipsoid ELL_CLARKE_1866_MICHIGAN = new Ellipsoid(6378450.04754889, 294.978697164674);

        /// <summary>
        /// Clarke 1880 (Benoit)
        /// </summary>
        public static readonly Ellipsoid ELL_CLARKE_1880_BENOIT = new Ellipsoid(6378300.789, 293.466315538981);

        /// <summary>
        /// Clarke 1880 (IGN)
        /// http://en.wikipedia.org/wiki/Clarke_Ellipsoid_of_1880
        /// </summary>
        public static readonly Ellipsoid ELL_CLARKE_1880_IGN = new Ellipsoid(6378249.2, 293.466021293627);

        /// <summary>
        /// Clarke 1880 (RGS)
        /// </summary>
        public static readonly Ellipsoid ELL_CLARKE_1880_RGS = new Ellipsoid(6378249.145, 293.465);

        /// <summary>
        /// Clarke 1880 (Arc)
        /// </summary>
        public static readonly Ellipsoid ELL_CLARKE_1880_ARC = new Ellipsoid(6378249.145, 293.4663077);

        /// <summary>
        /// Clarke 1880 (SGA 1922)
        /// </summary>
        public static readonly Ellipsoid ELL_CLARKE_1880_SGA_1922 = new Ellipsoid(6378249.2, 293.46598);

        /// <summary>
        /// Everest 1830 (1937 Adjustment)
        /// http://proj.maptools.org/ellps.html
        /// http://spatialreference.org/ref/epsg/4042/
        /// </summary>
        public static readonly Ellipsoid ELL_EVEREST_1830_1937_ADJUSTMENT = new Ellipsoid(6377276.345, 300.8017);

        /// <summary>
        /// Everest 1830 (1967 Definition)
        /// http://en.wikipedia.org/wiki/Everest_Ellipsoid
        /// </summary>
        public static readonly Ellipsoid ELL_EVEREST_1830_1967_DEFINITION = new Ellipsoid(6377298.556, 300.8017);

        /// <summary>
        /// Everest 1830 (Modified)
        /// http://proj.maptools.org/ellps.html
        /// http://en.wikipedia.org/wiki/Everest_Ellipsoid
        /// http://spatialreference.org/ref/sr-org/7008/
        /// </summary>
        public static readonly Ellipsoid ELL_EVEREST_1830_MODIFIED = new Ellipsoid(6377304.063, 300.8017);

        /// <summary>
        /// GRS 1980(IUGG, 1980)
        /// http://spatialreference.org/ref/epsg/1024/
        /// http://proj.maptools.org/ellps.html
        /// http://en.wikipedia.org/wiki/GRS_80
        /// http://msc.fema.gov/IA/help/metadata_tool/en/setup/SpatialRef/e_grs80_authalic.htm
        /// </summary>
        public static readonly Ellipsoid ELL_GRS_1980 = new Ellipsoid(6378137.0, 298.257222101);

        /// <summary>
        /// Helmert 1906
        /// http://proj.maptools.org/ellps.html
        /// </summary>
        public static readonly Ellipsoid ELL_HELMERT_1906 = new Ellipsoid(6378200, 298.3);

        /// <summary>
        /// Indonesian National Spheroid
        /// http://en.wikipedia.org/wiki/Indonesian_Spheroid
        /// http://proj.maptools.org/ellps.html
        /// http://www.zsrv.dlib.indiana.edu/VPF/style/dcs/IND/EN/IS-VPFREF-ISO2_1_TMP-INDO-v1.xml
        /// </summary>
        public static readonly Ellipsoid ELL_INDONESIAN_NATIONAL_SPHEROID = new Ellipsoid(6378160, 298.247);

        /// <summary>
        /// International 1924
        /// http://proj.maptools.org/ellps.html
        /// </summary>
        public static readonly Ellipsoid ELL_INTERNATIONAL_1924 = new Ellipsoid(6378388.0, 297.0);

        /// <summary>
        /// Krassowsky 1940
        /// http://spatialreference.org/ref/epsg/4024/
        /// http://proj.maptools.org/ellps.html
        /// http://msc.fema.gov/IA/help/metadata_tool/en/setup/SpatialRef/e_krass.htm
        /// Year-400 as per NIMA error at http://msc.fema.gov/
        /// </summary>
        public static readonly Ellipsoid ELL_KRASSOWSKY_1940 = new Ellipsoid(6378245.0, 298.3);

        /// <summary>
        /// NWL-9D
        /// </summary>
        public static readonly Ellipsoid ELL_NWL_9D = new Ellipsoid(6378145.0, 298.25);

        /// <summary>
        /// Plessis 1817
        /// http://proj.maptools.org/ellps.html
        /// </summary>
        public static readonly Ellipsoid ELL_PLESSIS_1817 = new Ellipsoid(6376523.0, 308.64);

        /// <summary>
        /// Struve 1860
        /// http://spatialreference.org/ref/epsg/4028/
        /// http://proj.maptools.org/ellps.html
        /// http://msc.fema.gov/IA/help/metadata_tool/en/setup/SpatialRef/e_str.htm
        /// </summary>
        public static readonly Ellipsoid ELL_STRUVE_1860 = new Ellipsoid(6378298.3, 294.73);

        /// <summary>
        /// War Office
        /// http://proj.maptools.org/ellps.html
        /// </summary>
        public static readonly Ellipsoid ELL_WAR_OFFICE = new Ellipsoid(6378300, 296.0);

        /// <summary>
        /// WGS 84
        /// http://ru.wikipedia.org/wiki/WGS84
        /// http://rea.earthdata.nasa.gov/kml/reference-ellipsoids/
        /// </summary>
        public static readonly Ellipsoid ELL_WGS_84 = new Ellipsoid(6378137, 298.257223563);

        /// <summary>
        /// GEM 10C
        /// https://en.wikipedia.org/wiki/Geodetic_Earth_Model_2010
        /// </summary>
        public static readonly Ellipsoid ELL_GEM_10C = new Ellipsoid(6378137, 298.257223563);

        /// <summary>
        /// OSU86F
        /// </summary>
        public static readonly Ellipsoid ELL_OSU86F = new Ellipsoid(6378136.2, 298.257223563);

        /// <summary>
        /// OSU91A
        /// </summary>
        public static readonly Ellipsoid ELL_OSU91A = new Ellipsoid(6378136.3, 298.257223563);

        /// <summary>
        /// Clarke 1880 mod.
        /// </summary>
        public static readonly Ellipsoid ELL_CLARKE_1880 = new Ellipsoid(6378249.14480801, 293.465);

        /// <summary>
        /// Clarke 1880 (International Foot).
        /// </summary>
        public static readonly Ellipsoid ELL_CLARKE_1880_INTERNATIONAL_FOOT = new Ellipsoid(6378306.3696, 293.46630765563);

        /// <summary>
        /// GRS 1967
        /// </summary>
        public static readonly Ellipsoid ELL_GRS_1967 = new Ellipsoid(6378160, 298.247167427);

        /// <summary>
        /// Average Terrestrial System 1977
        /// </summary>
        public static readonly Ellipsoid ELL_AVERAGE_TERRESTRIAL_SYSTEM_1977 = new Ellipsoid(6378135, 298.257);

        /// <summary>
        /// Everest 1830 Definition
        /// https://en.wikipedia.org/wiki/Everest_Ellipsoid
        /// </summary>
        public static readonly Ellipsoid ELL_EVEREST_1830_DEFINITION = new Ellipsoid(6377299.36559538, 300.8017);

        /// <summary>
        /// WGS 72
        /// https://en.wikipedia.org/wiki/WGS_72
        /// http://rea.earthdata.nasa.gov/kml/reference-ellipsoids/
        /// </summary>
        public static readonly Ellipsoid ELL_WGS_72 = new Ellipsoid(6378135, 298.26);

        /// <summary>
        /// Everest 1830 (1962 Definition).
        /// </summary>
        public static readonly Ellipsoid ELL_EVEREST_1830_1962_DEFINITION = new Ellipsoid(6377301.243, 300.8017255);

        /// <summary>
        /// Everest 1830 (1975 Definition).
        /// </summary>
        public static readonly Ellipsoid ELL_EVEREST_1830_1975_DEFINITION = new Ellipsoid(6377299.151, 300.8017255);

        /// <summary>
        /// GRS 80 sphere
        /// </summary>
        public static readonly Ellipsoid ELL_GRS_1980_AUTHALIC_SPHERE = new Ellipsoid(6371007.0, double.PositiveInfinity);

        /// <summary>
        /// Clarke 1866 sphere
        /// </summary>
        public static readonly Ellipsoid ELL_CLARKE_1866_AUTHALIC_SPHERE = new Ellipsoid(6370997.0, double.PositiveInfinity);

        /// <summary>
        /// International 1924 sphere
        /// </summary>
        public static readonly Ellipsoid ELL_INTERNATIONAL_1924_AUTHALIC_SPHERE = new Ellipsoid(6371228.0, double.PositiveInfinity);

        /// <summary>
        /// Hughes 1980
        /// </summary>
        public static readonly Ellipsoid ELL_HUGHES_1980 = new Ellipsoid(6378273, 298.279411123064);

        public static readonly Ellipsoid ELL_XIAN_1980 = new Ellipsoid(6378140.0, 298.257);

        public static readonly Ellipsoid ELL_GRS_1967_SAD69 = new Ellipsoid(6378160, 298.25);

        public static readonly Ellipsoid ELL_DANISH_1876 = new Ellipsoid(6377019.27, 300.0);

        public static readonly Ellipsoid ELL_HOUGH_1960 = new Ellipsoid(6378270.0, 297.0);

        public static readonly Ellipsoid ELL_EVEREST_1830_RSO_1969 = new Ellipsoid(6377295.664, 300.8017);

        public static readonly Ellipsoid ELL_PZ_90 = new Ellipsoid(6378136, 298.257839303);

        /// <summary>
        /// Semi major axis
        /// </summary>
        internal double semiMajorAxis;

        /// <summary>
        /// Inverse flattening
        /// </summary>
        internal double inverseFlattening;

        /// <summary>
        /// Only the three-argument constructor sets this. None of the static presets has a name, so
        /// none of them is ever found by the name lookup in PositionHandler.
        /// </summary>
        internal string nameStr;

        /// <summary>
        /// Указан собственный эллипсоид
        /// </summary>
        public Ellipsoid(double a, double invF)
        {
            semiMajorAxis = a;
            inverseFlattening = invF;
        }

        /// <summary>
        /// Указан собственный эллипсоид, имя
        /// </summary>
        public Ellipsoid(double a, double invF, string name)
            : this(a, invF)
        {
            nameStr = name;
        }

        public string NameStr { get { return nameStr; } }

        /// <summary>
        /// Большая полуось эллипсоида (м) (Semimajor axis)
        /// </summary>
        public double SemiMajorAxis
        {
            get
            {
                return semiMajorAxis;
            }
        }

        /// <summary>
        /// Малая полуось эллипсоида (м) (Semiminor axis)
        /// </summary>
        public double SemiMinorAxis
        {
            get
            {
                // With a = 6378137 and inverse flattening 298.257223563 this gives about
                // 6356752.314 m. An inverse flattening of infinity makes flattening 0, so the
                // sphere presets have equal axes.
                return semiMajorAxis * (1 - 1 / inverseFlattening);
            }
        }

        /// <summary>
        /// Эллиптичность
        /// </summary>
        public double Flattening
        {
            get
            {
                return (1 / (inverseFlattening));
            }
        }

        /// <summary>
        /// Обратная величина эллиптичности
        /// </summary>
        public double InverseFlattening
        {
            get
            {
                return inverseFlattening;
            }
        }
    }

    /// <summary>
    /// Класс для работы с измерениями>Геодезия>Система координат
    /// </summary>
    public class Transformation
    {
        /// <summary>
        /// Public and mutable. XYZtoBLH and Geod both use it as the threshold for treating a
        /// coordinate as zero.
        /// </summary>
        public static double EPSILON = 1.0E-15;

        /// <summary>
        /// Перевод XYZ --> BLH
        /// Формулы взяты с сайта http://geographiclib.sourceforge.net/1.18/geocentric.html
        /// </summary>
        public static void XYZtoBLH(double x, double y, double z, out double b, out double l, out double h, double a, double flattening)
        {
            b = 0;
            l = 0;

            //Проверка дабла на пренадлежность 0
            if (Math.Abs(x - 0) < EPSILON && Math.Abs(y - 0) < EPSILON && Math.Abs(z - 0) < EPSILON)
            {
                // At the geocentre the height is minus the semi-major axis, with latitude and
                // longitude 0.
                h = -a;
                return;
            }

            // e2 is the first eccentricity squared, f(2 - f). For WGS 84, f ≈ 0.0033528 gives e2 ≈
            // 0.0066944. ep2 here is 1 - e2.
            double e2 = flattening * (2 - flattening);
            double ep2 = 1 - e2;
            double r = x * x + y * y;

            if (Math.Abs(r - 0) < EPSILON)
            {
                // On the polar axis the iteration below would divide by zero, so latitude is set
                // to π/2 and longitude stays 0. Height is measured from the semi-minor axis, since
                // a·sqrt(1 - e2) = a(1 - f).
                b = Math.Acos(0);
                h = z - a * Math.Sqrt(ep2);
                return;
            }

            double rp = Math.Sqrt(r);

            // The iteration works on tan(latitude). It starts from the geocentric value z/p and
            // repeats until the value changes by no more than 1e-12, with no iteration cap.
            double zeta = z / rp;
            double plambda = a * e2 / rp;

            double zetaOld = 0;
            double znew = zeta;

            while (Math.Abs(znew - zetaOld) > 0.000000000001)
            {
                zetaOld = znew;
                znew = zeta + plambda * zetaOld / Math.Sqrt(1 + ep2 * zetaOld * zetaOld);
            }

            // Atan keeps the latitude in (-π/2, π/2); Atan2 below gives longitude in (-π, π].
            b = Math.Atan(znew);

            l = Math.Atan2(y, x);

            double sinp = Math.Sin(b);
            double n = a / Math.Sqrt(1 - e2 * sinp * sinp);
            // n is the prime-vertical radius of curvature. h1 is the height of the point above
            // where the ellipsoid normal meets the polar axis, so the distance along the normal
            // minus n is the ellipsoidal height.
            double h1 = z + n * e2 * sinp;
            h = Math.Sqrt(r + h1 * h1) - n;
        }

        /// <summary>
        /// Перевод BLH --> XYZ
        ///  B - широта, задается в радианах
        ///  L - долгота, задается в радианах
        ///  h - высота в ТГК (в зависимости от зоны определяется эллипсоидом)
        /// </summary>
        public static void BLHtoXYZ(double b, double l, double h, out double x, out double y, out double z, double a, double f)
        {
            //a - Большая полуось эллипсоида (м)
            //f - Эллиптичность
            double e2 = f * (2 - f);
            // For b = 0, l = 0, h = 0 this gives x = a and y = z = 0.
            double sinb = Math.Sin(b);
            double n = a / Math.Sqrt(1 - e2 * sinb * sinb);
            double p = n + h;

            // z must be computed before p is scaled by cos(b) on the next line; swapping the two
            // lines would put the cosine into z. At the pole (b = π/2, h = 0) z comes out as a(1 -
            // f), the semi-minor axis.
            z = (p - n * e2) * sinb;
            p *= Math.Cos(b);
            x = p * Math.Cos(l);
            y = p * Math.Sin(l);
        }

        /// <summary>
        /// Перевод дифференциалов из геоцентрических координат XYZ в топоцентрические ENU (возвращается out параметрами)
        /// </summary>
        public static void dENUdXYZ(double x, double y, double z, out double ex, out double ey, out double ez, out double nx, out double ny, out double nz, out double ux, out double uy, out double uz, double a, double f)
        {
            double bb, ll, hh;
            // Only the latitude and longitude of the point are used; height does not enter the
            // rotation.
            XYZtoBLH(x, y, z, out bb, out ll, out hh, a, f);

            double sinb = Math.Sin(bb);
            double cosb = Math.Cos(bb);
            double sinl = Math.Sin(ll);
            double cosl = Math.Cos(ll);

            ex = -sinl;
            nx = -sinb * cosl;
            ux = cosb * cosl;
            ey = cosl;
            ny = -sinb * sinl;
            uy = cosb * sinl;
            ez = 0;
            nz = cosb;
            uz = sinb;
        }

        /// <summary>
        /// Перевод дифференциалов из геоцентрических координат XYZ в топоцентрические ENU (возвращается в матрице 3x3)
        /// </summary>
        public static double[,] dENUdXYZ(double x, double y, double z, double a, double f)
        {
            double bb, ll, hh;
            XYZtoBLH(x, y, z, out bb, out ll, out hh, a, f);

            double sinb = Math.Sin(bb);
            double cosb = Math.Cos(bb);
            double sinl = Math.Sin(ll);
            double cosl = Math.Cos(ll);

            // The row index selects E, N, U and the column index selects x, y, z.
            double[,] m = new double[3, 3];
            m[0, 0] = -sinl;//ex
            m[1, 0] = -sinb * cosl;//nx
            m[2, 0] = cosb * cosl;//ux
            m[0, 1] = cosl;//ey
            m[1, 1] = -sinb * sinl;//ny
            m[2, 1] = cosb * sinl;//uy
            m[0, 2] = 0;//ez
            m[1, 2] = cosb;//nz
            m[2, 2] = sinb;//uz
            return m;
        }

        /// <summary>
        /// Перевод дифференциалов из топоцентрические ENU в геоцентрических координат XYZ (возвращается out параметрами)
        /// </summary>
        public static void dXYZdENU(double b, double l, double h, out double xe, out double xn, out double xu, out double ye, out double yn, out double yu, out double ze, out double zn, out double zu)
        {
            double sinb = Math.Sin(b);
            double cosb = Math.Cos(b);
            double sinl = Math.Sin(l);
            double cosl = Math.Cos(l);

            xe = -sinl;
            ye = cosl;
            ze = 0;

            xn = -sinb * cosl;
            yn = -sinb * sinl;
            zn = cosb;

            xu = cosb * cosl;
            yu = cosb * sinl;
            zu = sinb;
        }

        /// <summary>
        /// Перевод дифференциалов из топоцентрические ENU в геоцентрических координат XYZ (возвращается матрицей 3x3)
        /// </summary>
        public static double[,] dXYZdENU(double b, double l, double h)
        {
            double sinb = Math.Sin(b);
            double cosb = Math.Cos(b);
            double sinl = Math.Sin(l);
            double cosl = Math.Cos(l);

            // This is the transpose of dENUdXYZ: rows are x, y, z and columns are e, n, u. It
            // takes latitude and longitude in radians directly, and h is not used.
            double[,] m = new double[3, 3];
            m[0, 0] = -sinl;
            m[0, 1] = -sinb * cosl;
            m[0, 2] = cosb * cosl;

            m[1, 0] = cosl;
            m[1, 1] = -sinb * sinl;
            m[1, 2] = cosb * sinl;

            m[2, 0] = 0;
            m[2, 1] = cosb;
            m[2, 2] = sinb;
            return m;
        }


        #region конвертация - перевод градусов в радианы и обратно
        /// <summary>
        /// Convert degrees to radians.
        /// </summary>
        /// <param name="degrees">Denotes degrees to be converted into radians.</param>
        /// <returns>degrees * PI / 180.</returns>
        public static double DegreesToRadians(double degrees)
        {
            // For example, 180 degrees gives π.
            return degrees * Math.PI / 180;
        }

        /// <summary>
        /// Convert radians to degrees.
        /// </summary>
        /// <param name="radians">Denotes radians to be converted into degrees.</param>
        /// <returns>radians * 180 / PI.</returns>
        public static double RadiansToDegrees(double radians)
        {
            return radians * 180 / Math.PI;
        }
        #endregion конвертация - перевод градусов в в радианы

        /// <summary>
        /// Ferrari's method for cubic equation solving.
        /// </summary>
        /// <param name="r">Parameter from convert function.</param>
        /// <param name="z">Parameter from convert function.</param>
        /// <param name="b">Out parameter. Minor lattitude.</param>
        /// <param name="h">Out parameter. Height.</param>
        public static bool Geod(double r, double z, out double b, out double h, double a, double flattening)
        {
            double cd, cp;

            // t1 is the semi-minor axis a(1 - f), carrying the sign of z.
            double t1 = Dsign(a - a * flattening, z);

            // On the polar axis nothing is solved: both outputs are 0, and false is the only
            // signal.
            if (Math.Abs(r - 0) < EPSILON)
            {
                b = 0;
                h = 0;
                return false;
            }

            double p = ((z + t1) * t1 / a - a) / r;
            double q = ((z - t1) * t1 / a + a) / r;
            double p2;
            double g = (p * q + 1) * 4 / 3;
            double h2 = (p * p - q * q) * 2;
            double discr = g * g * g + h2 * h2;

            if (discr >= 0)
            {
                p2 = Math.Sqrt(discr) + h2;
                // Exp(Log|p2|/3) is a real cube root of the magnitude. Dsign restores the sign, so
                // a negative p2 yields a negative root.
                p2 = Dsign(Math.Exp(Math.Log(Math.Abs(p2)) / 3), p2);
                cd = g / p2 - p2;
                cd = -(h2 + h2 + cd * cd * cd) / (g * 3);
            }
            else
            {
                // With a negative discriminant the cubic has three real roots, and the
                // trigonometric form picks one of them.
                cd = Math.Sqrt(-g) * 2 * Math.Cos(Math.Acos(h2 / g / Math.Sqrt(-g)) / 3);
            }

            double s = (p + Math.Sqrt(p * p + cd)) * 0.5;

            double tt = Math.Sqrt(s * s + (q - cd * s) / (s + s - p)) - s;

            cp = (1 - tt * tt) * a / (t1 * 2 * tt);

            b = Math.Atan(cp);

            h = (r - a * tt) * Math.Cos(b) + (z - t1) * Math.Sin(b);

            return true;
        }

        /// <summary>
        /// Перевод XYZ --> BLH
        /// Формулы взяты с сайта http://geographiclib.sourceforge.net/1.18/geocentric.html
        /// и Копия Автоматически распознанного: http://www.sernam.ru/book_gps.php?id=68
        /// </summary>
        public static void XYZtoBLHAccurate(double x, double y, double z, out double b, out double l, out double h, double a, double flattening)
        {
            // The flag from Geod is not used here, so a point on the polar axis comes back with
            // latitude 0 and height 0.
            Geod(Math.Sqrt(x * x + y * y), z, out b, out h, a, flattening);
            l = Math.Atan2(y, x);
        }

        public static double Dsign(double x, double y)
        {
            // Returns the magnitude of x with the sign of y; a y of 0 or -0 gives a positive
            // result. For example, Dsign(3, -2) is -3.
            return (y < 0) ? -Math.Abs(x) : Math.Abs(x);
        }
    }
}
