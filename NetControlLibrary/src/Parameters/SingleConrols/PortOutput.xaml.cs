/*
 * Builds a WPF control that chooses which correction message set a receiver port outputs and at
 * what period, and turns that choice into raw "dm" and "em" pack elements. The nested Base is the
 * view's DataContext and owns two child controls: Output, which holds a set name picked from the
 * BaseCorrectionSet values that have a named OutMsgSet, and Period. A separate list control, named
 * after the port's ":on" path, passes the receiver's current settings to
 * Base.OutListControlPropertyChanged. That handler matches them against the known sets or falls
 * back to a user-defined value, then clears the change flags. User edits on Output or Period mark
 * Base as changed. Apply sends a packet on a thread-pool thread and marshals the results back
 * through the Dispatcher, while ApplyConfiguration only returns the elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using AuxControls;

using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Messages;

using NetFwBase;
using Constants = BraleTra.ServiceTypes.Constants;

namespace NetControlLibrary.Parameters.SingleConrols
{
    /// <summary>
    /// Interaction logic for PortOutput.xaml
    /// </summary>
    public partial class PortOutput
    {
        #region Nested Messages class

        /// <summary>
        /// Holds the port's binding state: Output and Period are edited separately, while Value
        /// keeps the raw user-defined list read from the receiver.
        /// </summary>
        private class Base : ControlBase
        {
            #region Class members

            /// <summary>
            /// May be null, in which case SendParamPack returns without sending anything.
            /// </summary>
            private readonly NavigateParams _nav;
            // List of OutMsgSet objects

            private readonly List<OutMsgSet> _msgSet = new List<OutMsgSet>();
            // The port that should contain some data
            private readonly string _port;

            #endregion

            #region Member properties

            public ControlBase Output { get; set; }
            public ControlBase Period { get; set; }

            #endregion

            #region Construction region

            public Base(NavigateParams nav, string port)
            {
                this._nav = nav;
                this._port = port;
                Output = new ControlBase();
                Period = new ControlBase();
                Output.PropertyChanged += CPropertyChanged;
                Period.PropertyChanged += CPropertyChanged;

                // fill the correction set names and enum types
                var corrNames = new List<string>();
                // Only BaseCorrectionSet values whose OutMsgSet has a non-empty Name become
                // choices, and _msgSet keeps the same order as corrNames, so the lookups below by
                // name take the first set with that name.
                foreach (var msgSet in 
                        (Enum.GetValues(typeof(BaseCorrectionSet)) as IEnumerable<BaseCorrectionSet>).ToList()
                        .Select(type => new OutMsgSet(type))
                        .Where(set => !string.IsNullOrEmpty(set.Name)))
                {
                    corrNames.Add(msgSet.Name);
                    // add message set to the list of local message sets
                    _msgSet.Add(msgSet);
                }

                Output.AvailableValues = corrNames;
                // A tooltip that is already set is kept; otherwise the default tooltip names the
                // port.
                if (ToolTip == null || string.IsNullOrEmpty(ToolTip.ToString()))
                    ToolTip = Constants.OutputTooltip + _port;
            }

            #endregion

            #region ControlBase overloads

            /// <summary>
            /// Unlike OutControlBase.Value, this setter raises no PropertyChanged; it only stores
            /// the raw list and sets the change flag.
            /// </summary>
            public override string Value {
                get { return _value; }
                set {
                    _value = value;
                    IsChanged = true;
                }
            }

            #region Private methods

            /// <summary>
            /// Calculates the bandwidth for the given correction set and interval set in the period box.
            /// </summary>
            /// <returns>Length in byts</returns>
            private int CalculateLength() {
                // A Period that doesn't parse counts as 1. For example, SetMaxLength 1200 with
                // Period "2" gives 600; with no set named Output.Value, FirstOrDefault yields 0
                // and callers show no traffic line.
                double period;
                if (!double.TryParse(Period.Value, out period))
                    period = 1;
                return (int)_msgSet.Where(set => set.Name == Output.Value).Select(set => set.SetMaxLength / period).FirstOrDefault();
            }

            private string GetDescription() {
                return
                        _msgSet.Where(set => set.Name == Output.Value).Select(set => set.Description).
                            FirstOrDefault();
            }

            /// <summary>
            /// Handles the change event for the base controls (Output name and Period)
            /// </summary>
            private void CPropertyChanged(object sender, PropertyChangedEventArgs e) {
                // Only IsChanged notifications that turn a child's flag on count here, so clearing
                // the flags after loading from the receiver, as OutListControlPropertyChanged and
                // SendParamPack do, triggers nothing.
                if(e.PropertyName != "IsChanged")
                    return;
                if(!((ControlBase)sender).IsChanged)
                    return;
                
                IsChanged = true;
                // Period is enabled again because SetUserDefined disables it, and a user change
                // may leave the user-defined state.
                Period.Enabled = true;
                SetToolTip();
            }

            private void SetToolTip() {
                // With no period or no output, the tooltip falls back to the port default;
                // otherwise it shows the set description plus the rate from CalculateLength.
                if (Period.Value == null || Output.Value == Constants.OutputNone) {
                    ToolTip = Constants.OutputTooltip + _port;
                    return;
                }
                ToolTip = GetDescription();
                var max = CalculateLength();
                if (max > 0)
                    ToolTip += "\r\n Max traffic: " + max + " bit/s.";
            }

            /// <summary>
            /// Handles the changes to the list of current settings for the associated port port/par/out/dev/[port]:on.
            /// Gets called after we request the configuration.
            /// </summary>
            public void OutListControlPropertyChanged(object sender, PropertyChangedEventArgs e) {
                // Only the "Value" notification carries a new list; OutControlBase raises it on
                // every assignment.
                if(e.PropertyName != "Value")
                    return;
                Error = string.Empty;

                var messages = new List<OutMsg>();
                var value = ((ControlBase)sender).Value;
                // Everything up to and including the first '=' is dropped; with no '=', IndexOf
                // gives -1, indx becomes 0 and the whole string is kept.
                var indx = value.IndexOf("=") + 1;
                if (indx > 0)
                    value = value.Substring(indx);
                // Each match has the form Type/Id={rate,rest}: group 1 must parse as a MessageType
                // or Enum.Parse throws, group 2 is the message id, group 3 the rate, and group 4
                // is read nowhere. Parsed messages are always marked as not using a default rate.
                var re = new Regex("([A-Za-z0-9]+?)/([A-Za-z0-9]+?)={(.+?),(.+?)}");
                for(var m = re.Match(value); m.Success; m = m.NextMatch()) {
                    var type = (MessageType)Enum.Parse(typeof(MessageType), m.Groups[1].Value);
                    var id = m.Groups[2].Value;
                    var rate = m.Groups[3].Value;
                    messages.Add(new OutMsg {
                        Type = type,
                        MsgID = id,
                        Rate = rate,
                        IsDefaultRate = false
                    });
                }

                double p = 0;
                // Non-empty text that yields no matches can't be mapped to a set, so it is kept as
                // raw user-defined text; "{}" still goes through the set comparison.
                if (messages.Count == 0 && value != "{}") {
                    SetUserDefined(value);
                } else {
                    // Compare decides whether the parsed messages equal a set and returns its
                    // period in p. A set that fails falls through to SetUserDefined, so if none
                    // matches the control ends up user-defined; a match found later overwrites
                    // Output and Period and stops the loop.
                    foreach (var set in _msgSet) {
                        if (set.Compare(messages, out p)) {
                            Output.Value = set.Name;
                            // Clearing the flags marks these values as the receiver's own, so the
                            // IsChanged getter, which reads these two children, reports no pending
                            // edit.
                            Output.IsChanged = false;
                            Period.Value = p.ToString();
                            Period.IsChanged = false;
                            Period.Enabled = true;
                            break;
                        }

                        SetUserDefined(value);
                    }
                }

                // Here the tooltip shows the raw list text rather than the set description that
                // SetToolTip uses.
                if (Output.Value != Constants.OutputNone) {
                    ToolTip = value;
                    int max = CalculateLength();
                    if (max > 0)
                        ToolTip += "\r\n Max traffic: " + CalculateLength() + " bit/s.";
                }
                else
                    ToolTip = Constants.OutputTooltip + _port;
            }

            /// <summary>
            /// Period is forced to "1" and disabled until CPropertyChanged sees a user change. The
            /// stripped text stored in Value is what ApplyConfiguration later sends for a
            /// user-defined output.
            /// </summary>
            private void SetUserDefined(string value) {
                Output.Value = Constants.UserDefined;
                Output.IsChanged = false;
                Period.Value = "1";
                Period.IsChanged = false;
                Period.Enabled = false;
                Value = value.Replace("\r", string.Empty).Replace("\n", string.Empty);
            }

            #endregion

            #endregion

            #region Methods

            /// <summary>
            /// The getter reads only the two children, so Base counts as changed while either
            /// Output or Period holds an edit that hasn't been cleared.
            /// </summary>
            public override bool IsChanged {
                get { return Output.IsChanged || Period.IsChanged; }
            }

            #region Send methods

            /// <summary>
            /// Applies the sentence constructor.
            /// </summary>
            public override void Apply() {
                // get name of the set chosen by the user
                var setValue = Output.Value;
                // Only the first set named Output.Value is used, and the method returns after
                // queuing it. The "dm" element always comes first, and the "em" element is added
                // only for a real set, so choosing none sends just "dm".
                foreach (var set in _msgSet.Where(set => set.Name == setValue)) {
                    var packet = new ClientDataPacket
                    {
                        PackId = UUID.Random(),
                        Elements = new List<ClientPackElement>
                            {
                                new ClientPackElement
                                {
                                    Control = "dm",
                                    Service = PackElementService.raw,
                                    inputValue = "dm,dev/" + _port
                                }
                            }
                    };
                    if (set.Type != BaseCorrectionSet.none)
                        packet.Elements.Add(new ClientPackElement
                        {
                            Control = "em",
                            Service = PackElementService.raw,
                            inputValue = set.BuildCustomRequest(_port, Period.Value)
                        });
                    // Sending runs on a thread-pool thread so the receiver round trip doesn't
                    // block the UI; results come back through the Dispatcher.
                    ThreadPool.QueueUserWorkItem(a => SendParamPack(packet, set.Type));
                    return;
                }

                // Reached only when no set carries the chosen name.
                Error = "Invalid correction set";
            }

            /// <summary>
            /// Applies the configuration for accessing control dictionary on receiver.
            /// </summary>
            public override List<ClientPackElement> ApplyConfiguration() {
                // Builds the same element pairs as Apply, but with BuildRequest and user comments,
                // and sends nothing.
                var list = new List<ClientPackElement>();
                // get name of the set chosen by the user
                var setValue = Output.Value;
                foreach(var set in _msgSet.Where(set => set.Name == setValue)) {
                    list.Add(new ClientPackElement {
                        Control = "dm",
                        Service = PackElementService.raw,
                        inputValue = "dm,dev/" + _port,
                        userComment = "dm,dev/" + _port
                    });
                    if (set.Type != BaseCorrectionSet.none)
                        list.Add(new ClientPackElement {
                            Control = "em",
                            Service = PackElementService.raw,
                            inputValue = set.BuildRequest(_port, Period.Value),
                            userComment = "em " + _port
                        });
                }
                // A user-defined output adds the stored raw list with each '=' turned into ':'.
                if (Output.Value == Constants.UserDefined)
                    list.Add(new ClientPackElement {
                        Control = "em",
                        Service = PackElementService.raw,
                        inputValue = "em,/dev/" + _port + "," + Value.Replace("=", ":"),
                        userComment = "em " + _port
                    });
                return list;
            }

            /// <summary>
            /// Sends a parameter pack to the receiver and updates internal variables.
            /// </summary>
            private void SendParamPack(ClientDataPacket packet, BaseCorrectionSet type) {
                try {
                    if (_nav == null)
                        return;
                    // The call blocks this worker thread until the receiver answers; a reply that
                    // arrives first clears any earlier error.
                    var rcvrPack = _nav.Client.ReceiverSendPack(_nav.ReceiverInfo.Uuid, packet);
                    DispatchedStatus(string.Empty);
                    foreach (var v in rcvrPack.Elements) {
                        switch (v.Control) {
                            // For none there is no "em" reply, so the "dm" reply alone clears the
                            // flags.
                            case "dm":
                                if (type == BaseCorrectionSet.none)
                                    Dispatcher.Invoke(new Action(() => {
                                        Output.IsChanged = false;
                                        Period.IsChanged = false;
                                    }));
                                break;
                            case "em":
                                // The first failing "em" element stops processing and leaves the
                                // flags set, so the edit still counts as pending.
                                if (v.ErrCode == PackElementErrCode.receiver) {
                                    DispatchedStatus("Receiver: " + v.OutRaw);
                                    return;
                                }
                                if (v.ErrCode == PackElementErrCode.system) {
                                    DispatchedStatus("System: " + v.ErrData);
                                    return;
                                }
                                // Dispatcher.Invoke waits for the UI thread, because the children
                                // are bound to the view.
                                Dispatcher.Invoke(new Action(() => {
                                    Output.IsChanged = false;
                                    Period.IsChanged = false;
                                }));
                                break;
                        }
                    }
                }
                catch (Exception ex) {
                    // Any exception, including one from the send, becomes the Error text.
                    DispatchedStatus(ex.Message);
                }
            }

            private void DispatchedStatus(string data) {
                // BeginInvoke queues the update without waiting, so Error may change after this
                // method returns.
                Dispatcher.BeginInvoke(new Action(() => Error = data));
            }

            #endregion

            #region Get Methods

            /// <summary>
            /// Gets the description for the given message set name.
            /// </summary>
            /// <param name="name">Message set name.</param>
            public string GetMessageDescription(string name) {
                // Falls back to the name itself when no set has that name.
                foreach (var set in _msgSet.Where(set => set.Name == name))
                    return set.Description;
                return name;
            }

            #endregion

            #endregion
        }

        #endregion

        #region Class variables

        private readonly Base _baseControl;
        private readonly ControlBase _outListControl;

        #endregion

        #region Construction

        /// <summary>
        /// item.Path serves as the port. Base becomes the DataContext, and the list control's Value
        /// changes are routed into Base for parsing.
        /// </summary>
        public PortOutput(NetFwBase.GroupItem item, NavigateParams nav, INotifyPropertyChanged imodeControl) {
            InitializeComponent();

            _baseControl = new Base(nav, item.Path) {
                IsStandAlone = true,
                Name = "OutPort:" + item.Path,
                Content = this
            };


            DataContext = _baseControl;
            _outListControl = new OutControlBase {
                Name = "/par/out/dev/" + item.Path + ":on",
                IsList = true
            };
            _outListControl.PropertyChanged += _baseControl.OutListControlPropertyChanged;

            // imodeControl is optional; when given, its Enabled changes enable or disable the
            // whole control.
            if (imodeControl != null)
                imodeControl.PropertyChanged += EnabledChanged;
        }

        private void EnabledChanged(object sender, PropertyChangedEventArgs e) {
            var item = sender as ControlBase;
            // Only a ControlBase sender is followed.
            if (item == null)
                return;
            if(e.PropertyName == "Enabled")
                IsEnabled = item.Enabled;
        }

        /// <summary>
        /// Returns Base and the list control, in that order.
        /// </summary>
        public List<ControlBase> GetBase() {
            return new List<ControlBase> {_baseControl, _outListControl};
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e) {
            // The combo box is looked up inside the output element by name; if none is found, the
            // items get no tooltips.
            var comboBox = UiHelper.FindChild<ComboBox>(output, "avalCombo");

            if (comboBox == null)
                return;

            _comboBox = comboBox;
            comboBox.ItemContainerGenerator.StatusChanged += ItemContainerGeneratorStatusChanged;
        }

        private void ItemContainerGeneratorStatusChanged(object sender, EventArgs e) {
            // Containers exist only after generation finishes; each item then gets its set
            // description, or its own text when no set has that name.
            if (_comboBox.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
                return;
            foreach(var cbi in from object item in _comboBox.Items
                               select (ComboBoxItem)_comboBox.ItemContainerGenerator.ContainerFromItem(item) into container
                               where container.Content != null
                               select container) {
                cbi.ToolTip = _baseControl.GetMessageDescription(cbi.Content.ToString());
            }
        }

        private ComboBox _comboBox;

        #endregion
    }
}
