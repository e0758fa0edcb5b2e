/*
 * Turns handler names from the parameter markup into changes to the generated parameter UI. The
 * category and group parsers take a container built from markup and either return it unchanged,
 * give it a named style from the shared Resources dictionary, or wrap it in a specialised or list
 * container; several branches choose their behaviour from the receiver model string read through
 * nav. The item handlers mostly act on the last control in the list passed to them, so they depend
 * on being called right after that control is added. Resources must be assigned before any styled
 * branch runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using BraleTra.ServiceTypes;
using LocalResources;
using NetControlLibrary.Parameters.SingleConrols;
using NetFwBase;
using Constants = BraleTra.ServiceTypes.Constants;

namespace NetControlLibrary.Parameters {
    internal class GroupHandler {
        /// <summary>
        /// Shared style dictionary. Every styled branch below indexes it directly and casts the
        /// entry to Style, so it has to be set before these handlers are used.
        /// </summary>
        public static ResourceDictionary Resources;

        /// <summary>
        /// Catalog handler 
        /// </summary>
        /// <param name="handler">Handler to parse</param>
        /// <param name="cat">Main container</param>
        /// <param name="container">Control container</param>
        /// <param name="nav">Navigate params container</param>
        public static IControlContainer ParseCatHandler(String handler, Category cat, IControlContainer container, NavigateParams nav) {
            // Returns a new empty container labelled with the category name for CustomTab, an
            // adjusted or wrapped container for the port handlers and TCPO_Numbers, and the input
            // unchanged for any other name.
            switch (handler)
            {
				case "CustomTab":
                    return new ControlContainer {
                        Label = cat.Name,
                        Content = null,
                        Items = new List<object>()
                    };
				case "GSM_Port":
		            // The model is read upper-cased from receiver info. If any link in that chain
		            // throws, the error is logged and model stays empty, which matches none of the
		            // prefixes and so leads to ModemNotAvailable.
		            var model = "";
		            try {
                        model = nav.ReceiverInfo.StaticInfo.RcSettings.Model.ToUpper();
                    }
                    catch (Exception ex) {
                        Log.Write(ex);
                    }
		            // TRIUMPH1 and TRIUMPH_1M are tested first. ALPHA, SIGMA and GISMORE also keep
		            // the container, ALPHA after a ReplaceThis pass over each control's value, and
		            // any other model gets the modem-not-available wrapper.
		            if (model.StartsWith("TRIUMPH1") || model.StartsWith("TRIUMPH_1M"))
			            return container;
					if (model.StartsWith("ALPHA"))
					{
						foreach (var item in container.GetControls())
						{
							item.Value.ReplaceThis("/c/", "/b/");
						}
						return container;
					}
					else if (model.StartsWith("SIGMA"))
						return container;
					else if (model.StartsWith("GISMORE"))
						return container;
					else
						return ModemNotAvailable(cat, container);
				// UHF and FH ports share one rule set. TRIUMPH1, TRIUMPH_1M and TRIUMPH2 keep the
				// container with the /par/modem/c/mode control disabled, SIGMA keeps it after the
				// ReplaceThis pass, and ALPHA or any other model is wrapped by ModemNotAvailable.
				case "UHF_Port":
                case "FH_Port":
                    var model2 = "";
                    try
                    {
                        model2 = nav.ReceiverInfo.StaticInfo.RcSettings.Model.ToUpper();
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex);
                    }
					
					if (model2.StartsWith("TRIUMPH1") || model2.StartsWith("TRIUMPH_1M"))
					{
						foreach (var item in container.GetControls())
						{
							switch (item.Key) {
								case "/par/modem/c/mode":
									item.Value.Enabled = false;
									break;
							}
						}
						return container;
					}
					else if (model2.StartsWith("TRIUMPH2"))
					{
						foreach (var item in container.GetControls())
						{
							switch (item.Key) {
								case "/par/modem/c/mode":
									item.Value.Enabled = false;
									break;

							}
						}
						return container;
					}
					else if (model2.StartsWith("ALPHA"))
						return ModemNotAvailable(cat, container);
					else if (model2.StartsWith("SIGMA"))
					{
						foreach (var item in container.GetControls())
						{
							item.Value.ReplaceThis("/c/", "/b/");
						}
						return container;
					}
					else
						return ModemNotAvailable(cat, container);
				case "TCPO_Numbers":
                    return new TcpoControlContainer(container);
                case "DefaultHandler":
                    return container;
                default:
                    return container;
            }     
        }
        
		/// <summary>
		/// Disables every control of the original container and returns a new container labelled
		/// with the category name. Its content is a two-row grid, with the localized modem setup
		/// text on top and the original content below.
		/// </summary>
		private static IControlContainer ModemNotAvailable(NetFwBase.IContainer cat, IControlContainer container)
		{
			foreach (var item in container.GetControls())
			{
				item.Value.Enabled = false;
			}
			var returnContainer = new ControlContainer {
				Label = cat.Name,
				Items = new List<object>()
			};
			var grid = new Grid();
			grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
			// The TextBlock gets no Grid.Row, so it stays in row 0.
			grid.Children.Add(new TextBlock() { Text = LocalResources.Properties.Resources.ModemSetupString, Margin = new Thickness(10)});
			var presenter = new ContentPresenter() { Content = container.Content};
			grid.Children.Add(presenter);
			// The original content goes in the second auto-height row, under the text.
			Grid.SetRow(presenter, 1);
			returnContainer.Content = grid;
			return returnContainer;
		}

        /// <summary>
        /// Group handler
        /// </summary>
        /// <param name="handler">Handler name</param>
        /// <param name="group">Main container</param>
        /// <param name="container">Present container</param>
        /// <param name="nav">Navigate params container</param>
        /// <returns>Updated control container</returns>
        public static IControlContainer ParseHandler(String handler, IContainer group, IControlContainer container, NavigateParams nav)
        {
            // Returns the input container, a restyled version of it, or a new list or specialised
            // container built from it. It returns null for some modem stacks, and an unknown
            // handler name returns the input unchanged.
            switch (handler)
            {
                case "SessionsJobs":
                    var sessionsList = new ListContainer { Label = group.Name, GroupList = {MaxHeight = 300} };
                    // Sixteen entries, indices 0 to 15. Each is a ParSessionsJobs initialised from
                    // the same group container and its own index.
                    for (var i = 0; i <= 15; i++) {
                        var tempConteiner = new ParSessionsJobs();
                        tempConteiner.Init(container, i);
                        sessionsList.Add(tempConteiner);
                    }

                    return sessionsList;
                case "SessionsCmds":
                    var cmdsList = new ListContainer { Label = group.Name, GroupList = {MaxHeight = 150} };
                    // Commands also use indices 0 to 15. For each index, ReplaceControls is given
                    // /0 and /i, and #N in labels and tooltip descriptions becomes the index, so
                    // for i = 3 a label Session #N reads Session 3.
                    for (var i = 0; i <= 15; i++) {
                        var tempConteiner = new ParSessionsJobs();
                        tempConteiner.Init(container, i);
                        var itemTemp = ControlContainer.ReplaceControls(container.Items, "/0", "/" + i).ToList();
                        foreach (var item in itemTemp.Where(item => item != null)) {
                            item.Label = item.Label.Replace("#N", i + "");
                            // The cast requires the ToolTip of every non-null item to be a
                            // MarkupBuilder.ControlToolTip; any other type throws
                            // InvalidCastException.
                            var tooltip = (MarkupBuilder.ControlToolTip)item.ToolTip;
                            tooltip.Description = tooltip.Description.Replace("#N", i + "");
                        }
                        var tempControl = new ControlContainer {
                            Items = itemTemp,
                            ItemsSource = itemTemp
                        };
                        cmdsList.Add(tempControl);
                    }
                    return cmdsList;
                case "Notes":
                    var noteList = new ListContainer { Label = group.Name, GroupList = {MaxHeight = 150} };
                    // Notes use eight indices, 0 to 7, and replace /1 instead of /0. Each index's
                    // controls are placed side by side in one horizontal StackPanel, which becomes
                    // that row's only item source.
                    for (var i = 0; i <= 7; i++) {
                        var tempConteiner = new ParSessionsJobs();
                        tempConteiner.Init(container, i);

                        var itemTemp = ControlContainer.ReplaceControls(container.Items, "/1", "/" + i);;
                        var sp = new StackPanel{Orientation = Orientation.Horizontal};
                        foreach (var item in itemTemp.Where(o => o != null))
                        {
                            item.Label = item.Label.Replace("#N", i.ToString());
                            var tooltip = (MarkupBuilder.ControlToolTip)item.ToolTip;
                            tooltip.Description = tooltip.Description.Replace("#N", i.ToString());

                            sp.Children.Add(new ContentPresenter() { Content = item });
                        }

                        var tempControl = new ControlContainer {
                            Items = itemTemp,
                            ItemsSource = new List<object>() { sp }
                        };
                        noteList.Add(tempControl);
                    }
                    return noteList;
                case "Satellites":
                    var cont = new ParSatellites();
                    cont.Init(container);
                    return cont;
                case "PortSer":
                    var portSerList = new ListContainer(){Label = group.Name};
                    // Six serial port entries, indices 0 to 5, each initialised from the same
                    // container.
                    for (var i = 0; i <= 5; i++) {
                        var tempConteiner = new ParPortSer();
                        tempConteiner.Init(container, i);
                        portSerList.Add(tempConteiner);
                    }
                    return portSerList;
                case "PositionSystems":
                    var posSys = new PositionSystemsControl();
                    posSys.Init(container);
                    return posSys;
                case "DatumControl":
                    var datumDis = new DatumControl();
                    datumDis.Init(container);
                    return datumDis;
                case "RefPositionHandler":
                    var refPosHandler = new RefPositionHandler();
                    refPosHandler.Init(container, nav);
                    return refPosHandler;                          
                case "PositionHandler":
                    var posHandler = new PositionHandler();
                    posHandler.Init(container, group.Name, nav);
                    return posHandler;
                case "AntennaOffsetsHandler":
                    var arp = new ArpL1OffsetsControl();
                    arp.Init(container, group.Name);
                    return arp;
                case "DefaultHandler":
                    return container;
                case "NTRIPSource":
                    
                    // Hard to follow container structure
                    var stackPanel1 = (ItemsControl)container.Content;
                    // The first item of the group's ItemsControl is taken as the NTRIP source
                    // control. If it is not a ControlBase, no button is added and the container is
                    // returned as is.
                    var ntripSourceInfo = stackPanel1.Items[0] as ControlBase;
                    if (ntripSourceInfo != null)
                    {
                        var name = ntripSourceInfo.Name;
                        var port = 'a';
                        // The port letter follows tcpcl/ in the control name and is used only when
                        // one character comes before the next slash. For a name containing
                        // tcpcl/b/addr, caseNumber is b/addr, the slash is at index 1 and port
                        // becomes b; otherwise it stays a.
                        var caseNumber = name.Substring(name.IndexOf("tcpcl/") + 6);
                        if (caseNumber.IndexOf("/") == 1)
                            port = caseNumber.ElementAt(0);

                        var btn = new Button() {Content = "Source Table", Margin = new Thickness(2)};

                        // After the dialog is confirmed, the item at index 5 is treated as the
                        // mount point control. Its choices become the second field of each
                        // returned mount point, and its value is set only when the dialog selected
                        // one.
                        btn.Click += (a, b) => {
                            var dialog = new NtripSourceTableDlg(nav, port);
                            dialog.ShowDialog();
                            if (dialog.DialogResult != true)
                                return;

                            var mountPointsPath = stackPanel1.Items[5] as ControlBase;
                            if (mountPointsPath != null)
                            {
                                mountPointsPath.AvailableValues = dialog.MountPoints
                                    .Select(mp => mp[1]).ToList();
                                if (!string.IsNullOrEmpty(dialog.MountPoint))
                                    mountPointsPath.Value = dialog.MountPoint;
                            }
                        };
                        // After the group's items, which keep their places.
                        ((System.Collections.IList)stackPanel1.ItemsSource).Add(btn);
                    }
                    return container;
                // Each Blt case hides its group with the Invisible style when the receiver's
                // BltPorts lacks the matching device path. The container is returned whether or
                // not it is hidden.
                case "BltB":
                    var bltB =(ControlContainer) container;
                    if (!nav.ReceiverInfo.ModelProperties.BltPorts.Contains("/dev/blt/b"))
                        bltB.Style = (Style)Resources["Invisible"];
					return container;
				case "BltA":
                    var bltA = (ControlContainer)container;
                    if (!nav.ReceiverInfo.ModelProperties.BltPorts.Contains("/dev/blt/a"))
						bltA.Style = (Style)Resources["Invisible"];
					return container;
                case "BltSerB":
                    var serb = (ControlContainer)container;
                    if (!nav.ReceiverInfo.ModelProperties.BltPorts.Contains("/dev/ser/b"))
						serb.Style = (Style)Resources["Invisible"];
					return container;
                case "BltSerE":
                    var sere = (ControlContainer)container;
                    if (!nav.ReceiverInfo.ModelProperties.BltPorts.Contains("/dev/ser/e"))
						sere.Style = (Style)Resources["Invisible"];
					return container;
                case "BltHw":
                    var Hw = (ControlContainer)container;
                    // The hardware group is hidden only when the receiver reports no Blt ports at
                    // all.
                    if (nav.ReceiverInfo.ModelProperties.BltPorts.Count == 0)
						Hw.Style = (Style)Resources["Invisible"];
					return container;
                // The layout handlers only set a style from Resources and return the same object.
                // Each direct cast requires the container to be a ControlContainer.
                case "Wrap":
                    var wrapCol = (ControlContainer) container;
                    wrapCol.Style = (Style)Resources["WrapGroup"];
                    return container;
                case "Expand":
                    var expandCol = (ControlContainer)container;
                    expandCol.Style = (Style)Resources["ExpandGroup"];
                    return container;
                case "TabItem":
                    var tabItemCol = (ControlContainer)container;
                    tabItemCol.Style = (Style)Resources["TabItem"];
                    return container;
                case "TabStackItem":
                    var tabStackItemCol = (ControlContainer)container;
                    tabStackItemCol.Style = (Style)Resources["TabStackItem"];
                    return container;
                case "EmptyGroup":
                    var emptyGroupCol = (ControlContainer)container;
                    emptyGroupCol.Style = (Style)Resources["EmptyGroup"];
                    return container;
                case "WrapNoShared":
                    var wrapNoShared = (ControlContainer)container;
                    wrapNoShared.Style = (Style)Resources["WrapNoShared"];
                    return container;
                case "ModemWithButton":
                    try {
                        // The modem button style is applied only when the upper-cased model is
                        // listed in Constants.ModemViaBluetooth. Any failure reading the model is
                        // logged, and the container keeps its style.
                        var model = nav.ReceiverInfo.StaticInfo.RcSettings.Model.ToUpper();
                        if (Constants.ModemViaBluetooth.Contains(model))
                        {
                            var modemWithBut = (ControlContainer)container;
                            modemWithBut.Style = (Style)Resources["ModemWithButton"];
                        }
                    }
                    catch (Exception ex) {
                        Log.Write(ex);
                    }
                    return container;
                case "LinkToSpecs":
                    try {
                        // If reading the model throws, the catch logs it and HasModem is never
                        // checked, which leaves the style unchanged.
                        nav.ReceiverInfo.StaticInfo.RcSettings.Model.ToUpper();
                        if (nav.ReceiverInfo.ModelProperties.HasModem)
                        {
                            var linkToSpecs = (ControlContainer)container;
                            linkToSpecs.Style = (Style)Resources["LinkToSpecs"];
                        }
                    }
                    catch (Exception ex) {
                        Log.Write(ex);
                    }
                    return container;
                case "ExpandStack":
                    var expStack = (ControlContainer)container;
                    expStack.Style = (Style)Resources["ExpandStack"];
					// Only stacks whose label starts with Modem are adjusted. They start
					// collapsed, and the stack matching the model is expanded with
					// ExpandStackExpand: Modem b on TRIUMPH2 and ALPHA, and Modem c on any other
					// model.
					if (expStack.Label.StartsWith("Modem"))
					{
						try
						{
							expStack.IsCollapsed = true;
							string model = nav.ReceiverInfo.StaticInfo.RcSettings.Model.ToUpper();
							// The switch compares the whole model string, so a model such as
							// TRIUMPH2 with a suffix falls to the default branch.
							switch (model)
							{
								case "TRIUMPH2":
									switch (expStack.Label)
									{
										case "Modem b":
											expStack.Style = (Style)Resources["ExpandStackExpand"];
											expStack.IsCollapsed = false;
											break;
										// On TRIUMPH2 the Modem c and Modem d stacks return null
										// instead of a container.
										case "Modem d":
										case "Modem c":
											return null;
									}
									break;
								case "ALPHA":
									switch (expStack.Label)
									{
										case "Modem b":
											expStack.Style = (Style)Resources["ExpandStackExpand"];
											expStack.IsCollapsed = false;
											break;
									}
									break;
								default:
									if (expStack.Label == "Modem c")
									{
										expStack.Style = (Style)Resources["ExpandStackExpand"];
										expStack.IsCollapsed = false;
									}
									break;
							}
						}
						catch (Exception ex)
						{
							Log.Write(ex);
						}
					}
                    return container;
                default:
                    return container;
            }
        }

        /// <summary>
        /// Parameters in group
        /// </summary>
        /// <param name="items">Collection to add new controls</param>
        /// <param name="item">Single grouped parameter name and type</param>
        /// <param name="nav">Navigate params container</param>
        public static void HandleGroupItem(List<object> items, NetFwBase.GroupItem item, NavigateParams nav) {
            if (items == null)
                throw new ArgumentNullException("items");
            if (item == null)
                throw new ArgumentNullException("item");
            if (nav == null)
                throw new ArgumentNullException("nav");

            // Handler names other than PortOut and TCPStatIP add nothing to the list.
            switch (item.Handler) {
                case "PortOut":
                    ControlBase p = null;
		            // PortOut receives the first existing item as a ControlBase, or null when the
		            // list is empty or that item is of another type. The controls it builds are
		            // appended after the existing items.
		            if(items.Count > 0)
			            p = items[0] as ControlBase;
                    var portOut = new PortOutput(item, nav, p);

		            items.AddRange(portOut.GetBase().Cast<Object>());
                    break;
                case "TCPStatIP":
                    var tcpStatIP = new TcpStatIP();
                    items.AddRange(tcpStatIP.GetBase().Cast<Object>());
                    break;
            }
        }

        /// <summary>
        /// Works without grouping, use it after create control
        /// </summary>
        /// <param name="control">Control to change</param>
        /// <param name="parameter">Parameter to get other params</param>
        /// <param name="nav">Navigate params container</param>
        /// <param name="handler">Handler to parse</param>
        public static void HandleGroupItem(ControlBase control, FwParameter parameter, NavigateParams nav, String handler) {
            if (control == null)
                throw new ArgumentNullException("control");
            if (parameter == null)
                throw new ArgumentNullException("parameter");
            if (nav == null)
                throw new ArgumentNullException("nav");

            switch (handler) {
                case "AntennaHandler":
                    // The antenna list is fetched through the WCF client on a thread-pool thread,
                    // and the assignment is marshalled back through the control's Dispatcher so
                    // that it runs on the UI thread. Errors are logged and leave the available
                    // values unchanged.
                    WaitCallback calback = a => {
                        try {
                            var antennaList = nav.Client.WcfClient.GetAntennaTypes().ToList();
                            control.Dispatcher.Invoke(new Action(() => {
                                control.AvailableValues = antennaList;
                            }));
                        }
                        catch (Exception ex) {
                            Log.Write(ex);
                        }
                    };
                    // Label and style are set synchronously before the work item is queued, so the
                    // combo box appears at once and is filled in later.
                    control.Label = "Antenna type (for RTCM 2.x and 3.0)";
                    control.Style = (Style)Resources["DefaultComboBox"];
                    ThreadPool.QueueUserWorkItem(calback);
                    break;
                // The remaining handlers only change the control's style. An unlisted handler
                // leaves the control untouched.
                case "MountPointHandler":
                    control.Style = (Style)Resources["DefaultComboBox"];
                    break;
                case "PushActionHandler":
                    control.Style = (Style)Resources["PushActionComboBox"];
                    break;
				case "CheckBoxHandler":
					control.Style = (Style)Resources["GridCheckBox"];
					break;
                
            }
        }

        /// <summary>
        /// Parameter that depends on another control
        /// </summary>
        /// <param name="controlBase">Parameter control</param>
        /// <param name="groupItem">Generic container</param>
        /// <param name="nav">Navigate params container</param>
        public static void HandleDependentItem(List<object> controlBase, object groupItem, NavigateParams nav) {
            // If groupItem is not a DependentItem, dependentItem is null; the Where filter then
            // matches no control and nothing is subscribed.
            var dependentItem = groupItem as DependentItem;
            var control = new DependentControlBase(dependentItem);
            // The dependent control is the last one in the list. Each control in the list whose
            // Name equals MainItem notifies it through MainPropertyChanged.
            control.SetControlBase(controlBase.Last() as ControlBase);
            control.SetVisibility();
            // Cast<ControlBase> throws during the loop if the list holds a non-null item of
            // another type.
            var parameters = controlBase.Cast<ControlBase>().Where(c => dependentItem != null && c.Name == dependentItem.MainItem);
            foreach (var par in parameters)
            {
                par.PropertyChanged += control.MainPropertyChanged;
            }
        }

		/// <summary>
		/// Used for single items
		/// </summary>
        public static void HandleConditionItem(List<ControlBase> controlBases, ConditionItem conditionItem, NavigateParams nav) {
			// The first control named MainItem is the source of the condition. If there is none,
			// the method returns without touching the last control.
			var mainControl = controlBases.Where(c => conditionItem != null && c.Name == conditionItem.MainItem).FirstOrDefault();
			if (mainControl == null)
				return;
            // For a main control labelled Mode and a value of 2, the hint reads: works if Mode is
            // 2. The hint and OwnValue are stored on the last control.
            var s = String.Format(CultureInfo.CurrentUICulture, "works if {0} is {1}", mainControl.Label, conditionItem.MainValue);
			controlBases.Last().Condition = s;
			controlBases.Last().ConditionValue = conditionItem.OwnValue;
            // Combo boxes get the Eq or NotEq help style according to the condition. A default
            // text box with Equal gets TextBoxWithHelpEq, and every other combination, other
            // resources included, falls through to TextBoxWithHelpNotEq.
            var sRes = controlBases.Last().Resource +"WithHelp";
            if (sRes == "DefaultComboBoxWithHelp" && conditionItem.Condition == NetFwBase.Condition.Equal)
                controlBases.Last().Style = (Style)Resources["ComboBoxWithHelpEq"];
            else if (sRes == "DefaultComboBoxWithHelp" && conditionItem.Condition == NetFwBase.Condition.NotEqual)
                controlBases.Last().Style = (Style)Resources["ComboBoxWithHelpNotEq"];
            else if (sRes == "DefaultTextBoxWithHelp" && conditionItem.Condition == NetFwBase.Condition.Equal)
                controlBases.Last().Style = (Style)Resources["TextBoxWithHelpEq"];
            else
                controlBases.Last().Style = (Style)Resources["TextBoxWithHelpNotEq"];

        }

        /// <summary>
        /// Condition that contains block of parameters
        /// </summary>
        /// <param name="controlBases">Already defined controls</param>
        /// <param name="conditionItem">Control that need input</param>
        /// <param name="nav">Actual receiver</param>
        public static void HandleBlockConditionItem(List<ControlBase> controlBases, ConditionItem conditionItem, NavigateParams nav) {
            // The last control becomes the subject of the block condition. The condition is given
            // the receiver's client and Uuid and then subscribes to value changes.
            var block = new ConditionControlBase(conditionItem, nav.Client, nav.ReceiverInfo.Uuid);
            block.SetControlBase(controlBases.Last());
            block.SubcribeToValueChanged();
        }

        /// <summary>
        /// Help item
        /// </summary>
        /// <param name="control">Control to change</param>
        /// <param name="groupItem">Help item</param>
        /// <param name="nav">Navigate params container</param>
        public static void HandleHelpItem(ControlBase control, Object groupItem, NavigateParams nav) {
            if (control == null)
                throw new ArgumentNullException("control");

            // Items that are not a HelpItem are ignored, and the control is left unchanged.
            var helpItem = groupItem as HelpItem;
            if (helpItem == null)
                return;

            // Quotes arrive from the markup as "&quot;" and are shown as plain quotes.
            control.Condition = helpItem.Message.Replace("&quot;", "\"");
            control.ConditionValue = helpItem.CheckValue;
            // Help uses the NotEq variants of the help styles. A control whose Resource is neither
            // DefaultComboBox nor DefaultTextBox keeps its current style.
            var resource = control.Resource + "WithHelp";
            switch (resource)
            {
                case "DefaultComboBoxWithHelp":
                    control.Style = (Style)Resources["ComboBoxWithHelpNotEq"];
                    break;
                case "DefaultTextBoxWithHelp":
		            control.Style = (Style)Resources["TextBoxWithHelpNotEq"];
                    break;
            }
        }

        /// <summary>
        /// Array that can be deleted
        /// </summary>
        /// <param name="panelItems">Container with controls</param>
        /// <param name="item">Array parameter</param>
        public static void HandleEditableArrayItem(List<object> panelItems, EditableArrayItem item, ControlBase control) {
            // Wraps control with the item's Min and Max and puts the wrapper where the last panel
            // item was. Last throws if the list is empty.
            var arrayControl = new EditableArrayControlBase(control)  {
                Style = (Style)Resources["EditableArray"],
                Min = item.Min,
                Max = item.Max
            };
            // Remove(Last()) drops the first item equal to the last one. Add then puts the wrapper
            // at the end.
            panelItems.Remove(panelItems.Last());
            panelItems.Add(arrayControl);
        }

        /// <summary>
        /// Array index
        /// </summary>
        /// <param name="panelItems">Container with controls</param>
        /// <param name="item">Array index</param>
        /// <param name="control">Control to change</param>
        public static void HandleArrayIndexItem(List<object> panelItems, ArrayIndexItem item, ControlBase control) {
            EditableArrayControlBase valueControl = null;
            // The loop keeps the last EditableArrayControlBase in the panel, so with several
            // arrays the index binds to the most recent one. With none, the method returns without
            // effect.
            foreach (var c in panelItems.Cast<ControlBase>().Where(c => c is EditableArrayControlBase))
            {
                valueControl = c as EditableArrayControlBase;
            }
            if (valueControl == null)
                return;

            var indexControl = new ArrayIndexControlBase(valueControl, item);
            // The index control wraps the last panel item, the control created for the index
            // parameter. It then sets its visibility and subscribes to value changes, in that
            // order.
            indexControl.SetControlBase(panelItems.Last() as ControlBase);
            indexControl.SetVisibility();
            indexControl.SubcribeToValueChanged();
        }
    }
}
