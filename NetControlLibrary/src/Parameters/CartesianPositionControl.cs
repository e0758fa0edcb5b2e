/*
 * Edits a Cartesian position as four fields: a system name plus X, Y and Z. The nested
 * CartesianBaseControl holds one ControlBase per field, serves as DataContext of the XAML view,
 * and exposes all four fields as one string Value of the form {sys,x,y,z}, built by SetCartesian
 * and split by ParseCartesian. A change in any field marks the composite as changed, and clearing
 * the composite's IsChanged clears every field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using static NetControlLibrary.Parameters.MarkupBuilder;

namespace NetControlLibrary.Parameters
{
    /// <summary>
    /// Interaction logic for CartesianPositionControl.xaml
    /// </summary>
    public partial class CartesianPositionControl : UserControl
    {
        public class CartesianBaseControl : ControlBase
        {
            public ControlBase Sys { get; set; }
            public ControlBase X { get; set; }
            public ControlBase Y { get; set; }
            public ControlBase Z { get; set; }

            private readonly List<ControlBase> _list = new List<ControlBase>();
            
            public CartesianBaseControl(object toolTip)
            {
                ToolTip = toolTip;
                Sys = new ControlBase();
                X = new ControlBase();
                Y = new ControlBase();
                Z = new ControlBase();

                _list = new List<ControlBase> { Sys, X, Y, Z };
                foreach (var c in _list)
                {
                    c.PropertyChanged += c_PropertyChanged;
                }
                // The system field starts with an empty choice list until SetDatums supplies one.
                Sys.AvailableValues = new List<string>();
                Z.Error = "error";
            }

            private void c_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (e.PropertyName != "IsChanged") return;
                var c = sender as ControlBase;
                if (c == null) return;
                // Only a field that turns changed is passed upward; a field reset to unchanged
                // leaves the composite as it is.
                if (!c.IsChanged) return;
                IsChanged = true;
            }

            public override string Value
            {
                get
                {
                    double x;
                    // TryParse leaves 0 when the text is empty or not a number, so such a field is
                    // written as +0.00000000.
                    Double.TryParse(X.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out x);
                    double y;
                    Double.TryParse(Y.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out y);
                    double z;
                    Double.TryParse(Z.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out z);

                    return SetCartesian(Sys.Value, x, y, z);
                }
                set 
                {
                    var values = ParseCartesian(value);
                    // A string without four matching parts gives an empty array, and the fields
                    // keep their current values.
                    if (values.Length < 4) return;

                    Sys.Value = values[0];
                    // Plus signs are stripped, so "+1.50000000" is shown as "1.50000000".
                    X.Value = values[1].Replace("+","");
                    Y.Value = values[2].Replace("+", "");
                    Z.Value = values[3].Replace("+", "");
                }
            }

            public override bool IsChanged
            {
                get
                {
                    return _isChanged;
                }
                set
                {
                    _isChanged = value;
                    // Clearing cascades to all four fields; setting true leaves them alone.
                    if (!value)
                    {
                        foreach (var controlBase in _list)
                        {
                            controlBase.IsChanged = false;
                        }
                    }
                    RaisePropertyChanged("IsChanged");
                }
            }

            public bool CheckControls()
            {
                // Checks only that no field is null or empty, not that the numbers parse.
                return (!string.IsNullOrEmpty(Sys.Value)) && (!string.IsNullOrEmpty(X.Value)) && (!string.IsNullOrEmpty(Y.Value)) && (!string.IsNullOrEmpty(Z.Value));
            } 
        }

        public Cartesian Cartesian
        {
            get
            {
                // Double.Parse throws on empty or non-numeric fields. Callers can call
                // CheckControls first to rule out empty fields.
                return new Cartesian()
                {
                    X = Double.Parse(_baseControl.X.Value, CultureInfo.InvariantCulture),
                    Y = Double.Parse(_baseControl.Y.Value, CultureInfo.InvariantCulture),
                    Z = Double.Parse(_baseControl.Z.Value, CultureInfo.InvariantCulture),
                    EllipsoidString = _baseControl.Sys.Value,
                };
            }
        }

        private readonly CartesianBaseControl _baseControl;

        public CartesianPositionControl(object toolTip, String name)
        {
            _baseControl = new CartesianBaseControl(toolTip) { Name = name };
            DataContext = _baseControl;
            InitializeComponent();
        }

        public ControlBase GetBase()
        {
            return _baseControl;
        }

        public void SetDatums(List<String> datums)
        {
            _baseControl.Sys.AvailableValues = datums;
        }

        public bool CheckControls()
        {
            return _baseControl.CheckControls();
        }

        public static string[] ParseCartesian(string data)
        {
            var re = new Regex("{(.+?),(.+?),(.+?),(.+?)}");
            var match = re.Match(data);
            // Example: "{W,+1.5,-2,+3}" yields W, +1.5, -2 and +3. The lazy groups stop at the
            // first comma or closing brace, and only the first match in the text is used.
            if (!match.Success) return new string[0];
            return new List<string> { match.Groups[1].Value, match.Groups[2].Value, match.Groups[3].Value, match.Groups[4].Value }.ToArray();
        }

        public static string SetCartesian(Cartesian cartesian)
        {
            return SetCartesian(cartesian.EllipsoidString, cartesian.X, cartesian.Y, cartesian.Z);
        }

        private static string SetCartesian(string sys, double x, double y, double z)
        {
            // Example: sys "W" with x 1.5, y -2 and z 3 gives
            // "{W,+1.50000000,-2.00000000,+3.0000}". X and Y get eight decimals and Z gets four,
            // every value is signed, and zero is shown as positive.
            return String.Format(CultureInfo.InvariantCulture, "{{{0},{1:+0.00000000;-0.00000000},{2:+0.00000000;-0.00000000},{3:+0.0000;-0.0000}{4}}}", sys, x, y, z, string.Empty);
        }
    }
}
