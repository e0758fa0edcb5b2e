/*
 * Code-behind for a WPF view that lays out receiver parameters as nested tabs of grouped controls,
 * reads their values from the receiver and writes edits back as raw "print"/"set" command packets.
 * The constructor builds the tab model from two XML resources. Reads go through LoadParams, which
 * queues work on the thread pool, then LoadParamsSync, which builds the query packet, then
 * SendParamPack, which sends it and applies the reply on the dispatcher. Saving a configuration
 * walks every leaf tab, reloads it, and collects its settings as a Tcl script in
 * _configurationString, then writes a template plus that text to the chosen file. A ten-second
 * timer re-reads the selected tab's read-only controls, and IsLoaded flags on the containers stop
 * reloads that are not needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;
using AuxControls;
using BraleTra;
using BraleTra.ServiceTypes;
using FenvaFen;
using Log = NetControlLibrary.Log;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Timer = System.Timers.Timer;

namespace NetControlLibrary.Parameters
{
    public partial class ViewReceiverParameters
    {
        #region Fields

        /// <summary>
        /// Receiver context passed to the constructor; every packet send uses its Client and its
        /// ReceiverInfo.Uuid.
        /// </summary>
        private readonly NavigateParams _nav;

        /// <summary>
        /// Ten-second timer for the read-only refresh. It has no synchronizing object, so Elapsed
        /// runs on a pool thread. It is started on Loaded and stopped on Unloaded, at the start of
        /// every LoadParamsSync, and while the modem dialog is open.
        /// </summary>
        private readonly Timer _readOnlyRefreshTimer = new Timer(10 * 1000);

        /// <summary>
        /// Script body built up by SaveConfigurationToScript, one block per tab. A new builder is
        /// made before each configuration save starts, and FinishConfigurationScript writes it out.
        /// </summary>
        private StringBuilder _configurationString;

        /// <summary>
        /// Path picked in the save dialog; FinishConfigurationScript writes the finished script to
        /// it.
        /// </summary>
        private string _configurationScriptFile;

        /// <summary>
        /// Set by ClearParams and reset at the start of each LoadParamsSync. ConnectionChanged
        /// reloads the selected tab only while this is true, that is, after the parameters were
        /// cleared and before anything was loaded again.
        /// </summary>
        private bool _needRefresh;

        /// <summary>
        /// Group label asked for by ExpandGroup before the selected tab had loaded. ExpanderLoaded
        /// applies it as expanders appear, and UnloadedHandler clears it.
        /// </summary>
        private string _expandGroup;

        #endregion

        #region Ctor
        /// <summary>
        /// DataContext is set before InitializeComponent so the XAML bindings resolve against the
        /// receiver info from the start. FwBase.xml and ParamsMarkup.xml are loaded from the
        /// application data folder and given, with this view's Resources, to MarkupBuilder, whose
        /// tab model becomes the tab control's DataContext. A missing or malformed file makes
        /// XDocument.Load throw here. The timer handler is attached now, but the timer only starts
        /// in LoadedHandler.
        /// </summary>
        public ViewReceiverParameters(NavigateParams nav)
        {
            DataContext = nav.ReceiverInfo;
            InitializeComponent();
            _nav = nav;
            Manual.Init(nav, true);
            var fwBase = XDocument.Load(Path.Combine(Config.AppDataPath, "Resources\\FwBase.xml"));
            var markup = XDocument.Load(Path.Combine(Config.AppDataPath, "Resources\\ParamsMarkup.xml"));
            var markupBuilder = new MarkupBuilder(fwBase, markup, Resources, nav);
            tabControl.DataContext = markupBuilder.BuildTab();
            _readOnlyRefreshTimer.Elapsed += ReadOnlyParamsRefresh;
        }
        /// <summary>
        /// Runs on a timer pool thread. ClearInfo only queues its UI updates. The reload itself is
        /// marshalled with a blocking Invoke because it reads the tab selection and UI state.
        /// </summary>
        private void ReadOnlyParamsRefresh(object sender, ElapsedEventArgs e)
        {
            ClearInfo();
            Dispatcher.Invoke(ReadOnlyParamsRefresh);
        }

        /// <summary>
        /// Clears IsLoaded first, because LoadParams returns at once for a set that is already
        /// loaded. Only the read-only controls are passed, so editable values the user may be
        /// changing are not overwritten.
        /// </summary>
        private void ReadOnlyParamsRefresh()
        {
            var set = SelectedTabSet;
            if (set == null) return;
            set.IsLoaded = false;
            LoadParams(set, set.GetReadOnlyControls());
        }

        #endregion

        #region Methods

        /// <summary>
        /// Innermost selected leaf container, found by descending through nested tab containers;
        /// null when some level has nothing selected.
        /// </summary>
        private IControlContainer SelectedTabSet
        {
            get { return GetTab(tabControl); }
        }

        /// <summary>
        /// Recursive walk. If the outer tab selects a container whose IsTabContainer is true, the
        /// walk goes into that container's TabControl and returns its selected item, and so on down
        /// to a leaf. A selected item that is not an IControlContainer throws on the cast.
        /// </summary>
        private static IControlContainer GetTab(Selector tab)
        {
            if (tab.SelectedItem != null)
            {
                var st = (IControlContainer)tab.SelectedItem;
                return st.IsTabContainer ? GetTab((TabControl)st.Content) : st;
            }
            
            return null;
        }

        /// <summary>
        /// Depth-first flattening into leaf containers in item order. Tab containers are replaced
        /// by their own leaves, and items that are not IControlContainer are dropped by OfType.
        /// </summary>
        private static List<IControlContainer> GetAllTabs(ItemsControl tab)
        {
            var tabList = new List<IControlContainer>();

            foreach (var item in tab.Items.OfType<IControlContainer>())
            {
                if (item.IsTabContainer) 
                    tabList.AddRange(GetAllTabs((ItemsControl)item.Content));
                else 
                    tabList.Add(item);
            }

            return tabList;
        }

        /// <summary>
        /// SelectionChanged is a routed event, so selectors inside a tab also reach this handler.
        /// The ControlContainer check ignores those. A newly selected tab container is resolved to
        /// its selected leaf, and nothing is loaded when it has none.
        /// </summary>
        private void TabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0 || !(e.AddedItems[0] is ControlContainer)) return;
            var s = (IControlContainer) e.AddedItems[0];

            if (s.IsTabContainer)
            {
                var subSel = s.Content as Selector;
                if (subSel != null)
                    s = GetTab(subSel);

                if (s == null) return;
            }

            RefreshTab(s);
        }

        /// <summary>
        /// Throws on null and does nothing for tab containers. LoadParams then skips the work if
        /// the tab is already loaded, so repeated selection does not query the receiver again.
        /// </summary>
        public void RefreshTab(IControlContainer tab)
        {
            if (tab == null) throw new ArgumentNullException("tab");
            if (tab.IsTabContainer) return;
            LoadParams(tab, tab.GetControls());
        }
         
        public void Initialize()
        {
        }

        /// <summary>
        /// Searches from the outermost tab control.
        /// </summary>
        public void SelectTab(string tab)
        {
            SelectTab(tabControl, tab);
        }

        /// <summary>
        /// Matches a leaf by exact Label equality and selects it. On the way back out of the
        /// recursion each enclosing container is selected too, so the whole path to the leaf
        /// becomes visible. The search gives up with false at the first item that is not a
        /// ControlContainer.
        /// </summary>
        public bool SelectTab(Selector tab, string inTab)
        {
            foreach (var item in tab.Items)
            {
                var controlContainer = item as ControlContainer;
                if (controlContainer == null) return false;

                if (controlContainer.Content is Selector)
                {
                    if (!SelectTab(controlContainer.Content as Selector, inTab)) continue;

                    tab.SelectedItem = controlContainer;
                    return true;
                }

                if (controlContainer.Label != inTab) continue;

                tab.SelectedItem = item;
                return true;
            }
            return false;
        }

        /// <summary>
        /// If the selected tab's element has not loaded yet, its expanders do not exist. The group
        /// is then remembered for ExpanderLoaded instead of being applied now.
        /// </summary>
        public void ExpandGroup(string group)
        {
            var set = SelectedTabSet;
            if (set.IsTabContainer) return;

            if (!((FrameworkElement)set).IsLoaded)
            {
                _expandGroup = group;
                return;
            }

            ExpandGroupSync(set, group);
        }

        /// <summary>
        /// Expands the group whose Label equals the given name and collapses every other one. Each
        /// group's expander is found by the template name "expander". The loop stops at the first
        /// item that is not a ControlContainer or has no such expander, so later groups keep their
        /// state.
        /// </summary>
        public void ExpandGroupSync(IControlContainer control, string group)
        {
            foreach (var containers in control.Items.Cast<object>().Select(item => item as ControlContainer))
            {
                if (containers == null) return;
                var expander = containers.Template.FindName("expander", containers) as Expander;
                if (expander == null) return;
                expander.IsExpanded = containers.Label == group;
            }
        }

        /// <summary>
        /// Forces a reload of the selected leaf by clearing IsLoaded, then reloads the current
        /// sub-tab of each section inside the selected antenna tab.
        /// </summary>
        private void RefreshClick(object sender, RoutedEventArgs e)
        {
            ClearInfo();
            var set = SelectedTabSet;
            if (set == null) return;
            set.IsLoaded = false;
            DispatchedInfo(LocalResources.Properties.Resources.ParameterLoadingString);
            LoadParams(set, set.GetControls());
            
            // Читаем подсекцию
            var tc = ((ControlContainer)tabControl.SelectedItem).Content as Selector;
            // A top-level tab without nested tabs has no subsections, so there is nothing more to
            // do.
            if (tc == null) return;
            // Takes the current item of the items inside the selected nested container. The casts
            // assume the three-level antenna layout and throw if the markup is shaped differently.
            var selectedAntenna = ((ItemsControl)((ControlContainer)tc.SelectedItem).Content).Items.CurrentItem;
            if (selectedAntenna != null)
            {
                // For each ControlContainer in the selected antenna, takes the current item of its
                // content's items, meaning the sub-tab shown there. Each one is then forced to
                // reload below.
                var antennaSubTabs = ((ControlContainer) selectedAntenna).Items.OfType<ControlContainer>()
                                                    .Select(
                                                        controlContainer =>
                                                        ((ItemsControl)controlContainer.Content).Items.CurrentItem).Select(
                                                            o => o);
                foreach (var subTab in antennaSubTabs.OfType<IControlContainer>())
                {
                    subTab.IsLoaded = false;
                    LoadParams(subTab, subTab.GetControls());
                }
            }
        }

        /// <summary>
        /// Clears IsLoaded because SaveParams returns early for a loaded set. Only the edited
        /// controls of the selected leaf are sent.
        /// </summary>
        private void ApplyClick(object sender, RoutedEventArgs e)
        {
            ClearInfo();
            var set = SelectedTabSet;
            if (set == null) return;
            set.IsLoaded = false;
            SaveParams(set);
        }

        /// <summary>
        /// Exports every leaf tab's configuration to a Tcl script.
        /// </summary>
        private void SaveConfigurationClick(object sender, RoutedEventArgs e)
        {
            ClearInfo();
            var tabs = GetAllTabs(tabControl);

            // The export reloads each tab from the receiver, so edits that were not applied would
            // be lost. The user is asked first, and answering No cancels.
            if (tabs.Where(s => s.GetEditedControls().Count > 0).Any() && UIUtilities.ShowConfirmationMessageBox(LocalResources.Properties.Resources.DiscardChangesString) == MessageBoxResult.No)
            {

                return;
            }
            // An empty name means the dialog was cancelled.
            _configurationScriptFile = GetScriptName();
            if (string.IsNullOrEmpty(_configurationScriptFile)) return;
            // Disables the whole view until FinishConfigurationSave or the error path enables it
            // again.
            StartConfigurationSave();
            _configurationString = new StringBuilder();

            // Runs on a pool thread because each LoadParamsSync blocks until the receiver replies.
            // Tabs labelled LAN and WLAN are left out. The worker's UI culture is set to the
            // configured locale so the progress strings are localized. Each tab's reply is
            // applied, and its script block appended, through a synchronous Invoke, so blocks
            // appear in tab order before the next tab is read.
            ThreadPool.QueueUserWorkItem(a =>
                                             {
                                                 try
                                                 {
                                                     foreach (var set in tabs.Where(s => s.Label != "LAN" && s.Label != "WLAN"))
                                                     {
                                                         Thread.CurrentThread.CurrentUICulture = new CultureInfo(BraleTra.Config.Instance.CurrentLocale);
                                                         DispatchedInfo(set.Label + " " + LocalResources.Properties.Resources.SavingString);

                                                         LoadParamsSync(set, set.GetConfigurationControls());
                                                         var set2 = set;
                                                         Dispatcher.Invoke((Action)(() => SaveConfiguration(set2)));
                                                     }
                                                     
                                                     // Queued after every per-tab Invoke has finished, so
                                                     // the builder is complete when the file is written.
                                                     FinishConfigurationSave();
                                                 }
                                                 catch (Exception ex)
                                                 {
                                                     // On any failure the error is logged and shown, and
                                                     // the view is enabled again. No script file is
                                                     // written in this case.
                                                     Log.Write(ex);
                                                     DispatchedStatus(ex.Message);
                                                     Dispatcher.BeginInvoke((Action)(() => { InfoText.Text = string.Empty; IsEnabled = true; }));
                                                 }
                                             });
        }

        /// <summary>
        /// Suggests the first four characters of the receiver ID as the file name, so an ID of
        /// "ABCDEFG" gives "ABCD". Shorter IDs are used as they are. The dialog adds the "tcl"
        /// extension. Any result other than Cancel counts as accepted.
        /// </summary>
        private string GetScriptName()
        {
            var initName = _nav.ReceiverInfo.StaticInfo.RcSettings.ID;
            if (!string.IsNullOrEmpty(initName) && initName.Length > 4)
            {
                initName = initName.Substring(0, 4);
            }
            var dlg = new SaveFileDialog
                          {
                              Filter = LocalResources.Properties.Resources.ScriptFileString,
                              Title = LocalResources.Properties.Resources.SaveConfigurationString,
                              InitialDirectory = Config.Instance.LastPathLoadedScript,
                              AddExtension = true,
                              DefaultExt = "tcl",
                              FileName = initName
                          };

            return (dlg.ShowDialog() != System.Windows.Forms.DialogResult.Cancel) ? dlg.FileName : string.Empty;
        }

        /// <summary>
        /// Turns one tab's configuration controls into script lines. It skips null or disabled
        /// controls, keys under "/cur/file/" and keys containing "/out/dev/". Stand-alone controls
        /// supply their own elements through ApplyConfiguration. The packet is only used to collect
        /// elements here and is never sent.
        /// </summary>
        private void SaveConfiguration(IControlContainer set)
        {
            if (set == null) throw new ArgumentNullException("set");

            var packet = new ClientDataPacket
                                {
                                    PackId = UUID.Random(), 
                                    Elements = new List<ClientPackElement>()
                                };

            var controls = set.GetConfigurationControls();
            foreach (KeyValuePair<string, ControlBase> controlBase in controls)
            {
                string key = controlBase.Key;

                if ((controlBase.Value == null) || !controlBase.Value.Enabled) continue;
                if (key.StartsWith("/cur/file/")) continue;
                if (key.Contains("/out/dev/")) continue;

                if (controlBase.Value.IsStandAlone)
                {
                    packet.Elements.AddRange(controlBase.Value.ApplyConfiguration());
                    continue;
                }

                // An empty value becomes a pair of quotes so the "set" command keeps a third
                // field. This also writes the quotes back into the control's Value.
                if (string.IsNullOrEmpty(controlBase.Value.Value)) controlBase.Value.Value = "\"\"";
                // Line breaks inside a value are removed so each command stays on one script line.
                var inputValue = string.Format("set,{0},{1}", key, controlBase.Value.Value.Replace("\r\n", ""));
                // Rewrites the gps segment of these paths to an empty segment, so a key such as
                // "/par/ref/pos/gps/x" is sent as "/par/ref/pos//x". SendParamPack later
                // recognises such elements by the "//".
                inputValue = inputValue.Replace("ref/pos/gps/", "ref/pos//");
                inputValue = inputValue.Replace("ref/arp/gps/", "ref/arp//");
                packet.Elements.Add(new ClientPackElement
                                        {
                                            Control = key,
                                            Service = PackElementService.raw,
                                            inputValue = inputValue,
                                            isList = controlBase.Value.IsList,
                                            userComment = controlBase.Key
                                        });
            }

            // A new List starts with zero Capacity, so a nonzero Capacity means at least one
            // element was added. Each line becomes "%key% command" with inner quotes escaped, for
            // example "%/par/x% set,/par/x,on", which keeps the Tcl string literal intact.
            if (packet.Elements.Capacity > 0)
                SaveConfigurationToScript(packet.Elements.Select(e => "%" + e.userComment + "% " + e.inputValue.Replace("\"", "\\\"") + "\r\n").ToList(), set.Label);
        }

        /// <summary>
        /// Appends one block: a "puts" line announcing the label, then all commands inside a quoted
        /// "set commands" string, then a "sendBlock" call that prints its result. Null elements or
        /// an empty label throw, and an empty list appends nothing. The builder must already exist,
        /// which SaveConfigurationClick ensures.
        /// </summary>
        private void SaveConfigurationToScript(List<string> elements, string label)
        {
            if (elements == null) throw new ArgumentNullException("elements");
            if (string.IsNullOrEmpty(label)) throw new ArgumentNullException("label");

            if (elements.Count() <= 0) return;
            _configurationString.AppendLine();
            _configurationString.AppendLine("puts \"Setup " + label + "...\"");
            _configurationString.AppendLine("set commands \"");
            foreach (string element in elements)
            {
                _configurationString.Append(element);
            }
            _configurationString.AppendLine("\"");
            _configurationString.AppendLine("puts [sendBlock $commands]");
        }

        /// <summary>
        /// Runs on the UI thread from FinishConfigurationSave. It appends the closing message,
        /// reads ReceiverConfig.tcl from the resources folder and replaces " BOARD " with the
        /// quoted board version. It then writes the template followed by the collected blocks to
        /// the chosen file, replacing any existing content. Errors are logged and their message
        /// replaces the "saved" text already shown.
        /// </summary>
        private void FinishConfigurationScript()
        {
            try
            {
                _configurationString.AppendLine();
                _configurationString.AppendLine("puts \"Script finished\"");

                string scriptText;
                using (var sr = new StreamReader(Path.Combine(Config.AppResourcesPath, "ReceiverConfig.tcl")))
                {
                    scriptText = sr.ReadToEnd();
                    scriptText = scriptText.Replace(" BOARD ", " \"" + _nav.ReceiverInfo.StaticInfo.RcSettings.BoardVer + "\" ");
                    sr.Close();
                }

                using (var sw = new StreamWriter(_configurationScriptFile))
                {
                    sw.Write(scriptText);
                    sw.Write(_configurationString.ToString());
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                InfoText.Text = ex.Message;
            }
        }

        /// <summary>
        /// Sends only edited controls, and only for a leaf set whose IsLoaded was cleared
        /// beforehand. Stand-alone controls apply themselves and add nothing to the packet.
        /// </summary>
        private void SaveParams(IControlContainer set)
        {
            if (set.IsTabContainer) return;

            if (set.IsLoaded) return;

            var packet = new ClientDataPacket
            {
                PackId = UUID.Random(),
                Elements = new List<ClientPackElement>()
            };

            var controls = set.GetEditedControls();
            foreach (KeyValuePair<string, ControlBase> controlBase in controls)
            {
                string key = controlBase.Key;

                if (controlBase.Value.IsStandAlone)
                {
                    controlBase.Value.Apply();
                    continue;
                }

                // Array controls are applied first, then each value is sent under a 1-based index
                // suffix. A key "/par/a" with two values gives "set,/par/a/1,v1" and
                // "set,/par/a/2,v2". The gps path rewrite is not applied to these.
                var editableArrayControlBase = controlBase.Value as EditableArrayControlBase;
                if (editableArrayControlBase != null)
                {
                    controlBase.Value.Apply();
                    for (int i = 0; i < editableArrayControlBase.Values.Count; i++)
                    {
                        packet.Elements.Add(new ClientPackElement
                                                    {
                                                        Control = key,
                                                        Service = PackElementService.raw,
                                                        inputValue = string.Format("set,{0}/{1},{2}\r\n", key, i + 1, editableArrayControlBase.Values[i].Value),
                                                        isList = controlBase.Value.IsList
                                                    });
                    }

                }
                else
                {

                    var inputValue = string.Format("set,{0},{1}\r\n", key, controlBase.Value.Value);
                    inputValue = inputValue.Replace("ref/pos/gps/", "ref/pos//");
                    inputValue = inputValue.Replace("ref/arp/gps/", "ref/arp//");

                    packet.Elements.Add(new ClientPackElement
                                            {
                                                Control = key,
                                                Service = PackElementService.raw,
                                                inputValue = inputValue,
                                                isList = controlBase.Value.IsList
                                            });
                }
            }

            // Sent on a pool thread with save set to true, so the reply clears errors and change
            // flags without overwriting the values the user entered.
            if (packet.Elements.Capacity > 0)
            {
                 ThreadPool.QueueUserWorkItem(a =>
                                                {
                                                    SendParamPack(true, controls, packet, set);
                                                });
            }
        }

        /// <summary>
        /// Returns the first RefPositionHandler among the container's items, or null if there is
        /// none. Any exception while enumerating also yields null.
        /// </summary>
        private static RefPositionHandler GetRefPosition(IControlContainer controlContainer)
        {
            try
            {
                return controlContainer.Items.OfType<RefPositionHandler>().FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Does nothing for tab containers or sets already loaded. When the receiver is
        /// disconnected or has no channels, it shows the channel status instead of querying. It
        /// must be called on the UI thread because it sets text directly.
        /// </summary>
        private void LoadParams(IControlContainer set, Dictionary<string, ControlBase> controls)
        {
            if (set.IsTabContainer) return;

            if (set.IsLoaded) return;

            if (!_nav.ReceiverInfo.StatusInfo.Connected || !_nav.ReceiverInfo.StatusInfo.HasChannels)
            {
                StatusText.Text = _nav.ReceiverInfo.StatusInfo.ChannelStatus;
                return;
            }

            InfoText.Text = LocalResources.Properties.Resources.ParameterLoadingString;
            ThreadPool.QueueUserWorkItem(a =>
                                             {
                                                 const int ItemCountPerPack = 35;

                                                 // Sets under 50 controls, or any set when CheckBlt
                                                 // returns false, are read in one packet. Otherwise
                                                 // the set is read in packs of 35: for 80 controls
                                                 // that is 35, 35 and 10. IsLoaded is cleared before
                                                 // each pack because every reply sets it, so the set
                                                 // counts as loaded only after the last pack.
                                                 if (!_nav.ReceiverInfo.CheckBlt() || controls.Count < 50)
                                                 {
                                                     LoadParamsSync(set, controls);
                                                 }
                                                 else
                                                 {
                                                     var skipCounter = 0;
                                                     while (skipCounter < controls.Count)
                                                     {
                                                         set.IsLoaded = false;
                                                         IEnumerable<KeyValuePair<string, ControlBase>> subControls = controls.Skip(skipCounter).Take(ItemCountPerPack);
                                                         skipCounter += ItemCountPerPack;

                                                         var subsetControls = subControls.ToDictionary(controlBase => controlBase.Key, controlBase => controlBase.Value);
                                                         LoadParamsSync(set, subsetControls);
                                                     }
                                                 }
                                                 // Runs after all packs have been read.
                                                 ClearInfo();
                                             });
        }

        /// <summary>
        /// Blocks until the receiver replies, so it is called from worker threads. The timer is
        /// stopped so no refresh overlaps this read, and _needRefresh is reset because the data is
        /// being reloaded.
        /// </summary>
        private void LoadParamsSync(IControlContainer set, IDictionary<string, ControlBase> controls)
        {
            _readOnlyRefreshTimer.Stop();
            _needRefresh = false;

            var packet = new ClientDataPacket
                             {
                                 PackId = UUID.Random(),
                                 Elements = new List<ClientPackElement>()
                             };

            try
            {
                foreach (var controlBase in controls.Where(control => !control.Value.IsStandAlone))
                {
                    // Write-only parameters cannot be read back. They are shown masked and marked
                    // unchanged instead of being queried.
                    if (controlBase.Value.Access == Access.W)
                    {
                        controlBase.Value.Value = "********";
                        controlBase.Value.IsChanged = false;
                        continue;
                    }

                    var key = controlBase.Key;
                    var sendParam = string.Format("print,{0}", key);
                    // The datums parameter is queried with "list" instead of "print".
                    if (key == RefPositionHandler.DatumsParam)
                        sendParam = sendParam.Replace("print", "list");
                    packet.Elements.Add(new ClientPackElement
                    {
                        Control = key,
                        Service = PackElementService.raw,
                        inputValue = sendParam,
                        isList = controlBase.Value.IsList
                    });
                }

                if (packet.Elements.Count > 0)
                {
                    SendParamPack(false, controls, packet, set);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            finally
            {
                // The timer restarts on the UI thread only while the view is still loaded, so it
                // stays off after Unloaded.
                Dispatcher.Invoke(new Action(() => { if (IsLoaded) _readOnlyRefreshTimer.Start(); }));
            }
        }

        /// <summary>
        /// Sends the packet and waits for the reply, then applies it on the UI thread with a
        /// blocking Invoke. Reply elements are matched to controls by their Control key, and
        /// unmatched ones are skipped. When save is false the returned values are written into the
        /// controls. In both modes the change flags and errors are cleared for successful elements
        /// and the set is marked loaded. Any exception ends up in the status text.
        /// </summary>
        private void SendParamPack(bool save, IDictionary<string, ControlBase> controls, ClientDataPacket packet, IControlContainer tabSet)
        {
            try
            {
                if (_nav != null)
                {
                    var reply = _nav.Client.ReceiverSendPack(_nav.ReceiverInfo.Uuid, packet);
                    Dispatcher.Invoke(new Action(() =>
                    {
                        RefPositionHandler refPositionControl = null;

                        var resetRequired = false;
                        var resetParam = string.Empty;
                        foreach (var element in reply.Elements)
                        {
                            ControlBase controlBase;
                            if (!controls.TryGetValue(element.Control, out controlBase)) continue;

                            // "//" appears only in the rewritten gps paths, so the reference
                            // position handler is looked up once the first such element is seen.
                            if (element.inputValue.Contains("//"))
                            {
                                if (refPositionControl == null) refPositionControl = GetRefPosition(tabSet);
                            }

                            // Each control is enabled again by default, so one disabled by an
                            // earlier reply recovers. ResetRequired flags are combined across the
                            // whole reply, and the input of the last such element decides the
                            // prompt ResetReceiver shows.
                            controlBase.Enabled = true;
                            resetRequired |= controlBase.ResetRequired;
                            if (controlBase.ResetRequired) resetParam = element.inputValue;
                            switch (element.ErrCode)
                            {
                                case PackElementErrCode.receiver:
                                    // The receiver rejected the path itself, so the control is
                                    // disabled. An error text appears only when the user had
                                    // changed it, since unchanged controls simply are not
                                    // supported by the model.
                                    if (element.OutRaw.IndexOf("{2,,wrong 1st parameter}") > 0)
                                    {
                                        controlBase.Error = controlBase.IsChanged
                                                                ? "Parameter is readonly for the model. Please refresh."
                                                                : "";
                                        controlBase.Enabled = false;
                                        continue;
                                    }
                                    controlBase.Error = "Receiver: " + element.OutRaw;
                                    continue;
                                case PackElementErrCode.system:
                                    controlBase.Error = "System: " + element.ErrData;
                                    continue;
                            }
                            if (element.OutValue == null)
                            {
                                controlBase.Error = "System: Null value";
                                continue;
                            }

                            // On load the trimmed reply becomes the control's value. On save the
                            // entered value is kept and only the flags are reset.
                            if (!save)
                            {
                                controlBase.IsChanged = false;
                                controlBase.Value = element.OutValue.Trim();
                            }
                            controlBase.IsChanged = false;
                            controlBase.Error = "";

                            // Переключаем типы смещений для антенн от списка доступных
                            if (element.inputValue.Contains("ant/id"))
                            {
                                // The reference position handler is given the antenna ID value. If
                                // that changes the antenna type and its offsets container is an
                                // ArpL1OffsetsControl, the offsets are cleared and read again for
                                // the new type.
                                var pos = GetRefPosition(tabSet);
                                if (pos != null)
                                {
                                    pos.SetAntennaType(controlBase.Value);
                                    if (pos.AntennaTypeChanged)
                                    {

                                        var offsetControl = pos.GetOffsetsContainer();
                                        var l1OffsetControl = offsetControl as ArpL1OffsetsControl;
                                        if (l1OffsetControl != null)
                                        {
                                            l1OffsetControl.ClearOffsets();
                                            LoadParams(offsetControl, offsetControl.GetControls());
                                        }
                                    }
                                }
                            }
                        }

                        // Marks the set loaded after each reply, which is why LoadParams clears
                        // the flag before every pack.
                        tabSet.IsLoaded = true;

                        if (save)
                        {
                            if (resetRequired)
                                ResetReceiver(resetParam);

                            // After a save that touched gps position paths, the reference position
                            // group is re-read so values derived on the receiver show up. This is
                            // skipped when any of its controls reports an error, which keeps the
                            // error visible.
                            if (refPositionControl == null) return;

                            var values = refPositionControl.GetControls();
                            if (values.Values.Any(value => !string.IsNullOrEmpty(value.Error))) return;
                            refPositionControl.IsLoaded = false;
                            LoadParams(refPositionControl, values);
                        }
                    }));
                }
            }catch (Exception ex)
            {
                DispatchedStatus(ex.Message);
            }
        }

        /// <summary>
        /// Runs on the UI thread inside SendParamPack's Invoke. Changes under "asic/frq" or
        /// "/par/blt" get their own warning text, and any other parameter gets the generic one.
        /// Only a Yes answer marks the receiver's action as ChangeParam and resets it through
        /// ClientUtilities.
        /// </summary>
        private void ResetReceiver(string param)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(BraleTra.Config.Instance.CurrentLocale);
            string message;
            if (param.Contains("asic/frq"))
            {
                message = LocalResources.Properties.Resources.AsicFrequencyChangeString;
            }
            else if (param.Contains("/par/blt"))
            {
                message = LocalResources.Properties.Resources.BltChangeString;
            }
            else
            {
                message = LocalResources.Properties.Resources.ParamChangeString;
            }
            var result = UIUtilities.ShowConfirmationMessageBox(message, LocalResources.Properties.Resources.ActionQuestionString);
            if (result != MessageBoxResult.Yes)
                return;
            Dispatcher.BeginInvoke((Action)(() => _nav.ReceiverInfo.CurrentAction = NetClient.ReceiverAction.ChangeParam));
            NetControlLibrary.Views.ClientUtilities.ResetReceiver(_nav.Client, _nav.ReceiverInfo.Uuid);
        }

        /// <summary>
        /// Queued with BeginInvoke so it can be called from any thread without waiting.
        /// </summary>
        private void DispatchedStatus(string data)
        {
            Dispatcher.BeginInvoke((Action)(() => StatusText.Text = data));
        }

        private void DispatchedInfo(string data)
        {
            Dispatcher.BeginInvoke((Action)(() => InfoText.Text = data));
        }

        /// <summary>
        /// Clears both text lines; it is safe to call from worker threads because both updates are
        /// only queued.
        /// </summary>
        private void ClearInfo()
        {
            DispatchedInfo(string.Empty);
            DispatchedStatus(string.Empty);
        }

        /// <summary>
        /// Queued so the pool thread that performs the save can run without waiting for the UI.
        /// </summary>
        private void StartConfigurationSave()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                InfoText.Text = LocalResources.Properties.Resources.PleaseWaitString;
                IsEnabled = false;
            }));
        }

        /// <summary>
        /// The script file is written on the UI thread, and the view is enabled again afterwards.
        /// </summary>
        private void FinishConfigurationSave()
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                InfoText.Text = LocalResources.Properties.Resources.ConfigurationSavedString;
                FinishConfigurationScript();
                IsEnabled = true;
            }));
        }

        #endregion

        #region UI Events

        /// <summary>
        /// When the owning parameter's value is "on", every other element in the enclosing
        /// StackPanel is disabled. Any other value enables them again.
        /// </summary>
        private void PushActionSelectionChanged(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox == null) return;

            var element = UiHelper.FindVisualParent<ControlBase>((DependencyObject)sender);
            var stackPanel = UiHelper.FindVisualParent<StackPanel>((DependencyObject)sender);

            foreach (var child in stackPanel.Children.Cast<UIElement>().Where(child => child != element))
            {
                child.IsEnabled = element.Value != "on";
            }
        }

        /// <summary>
        /// Subscribes to receiver status changes, loads the selected tab and starts the periodic
        /// refresh. UnloadedHandler undoes each step.
        /// </summary>
        private void LoadedHandler(object sender, RoutedEventArgs e)
        {
            if (_nav == null) return;
            _nav.ReceiverInfo.PropertyChanged += ConnectionChanged;
            RefreshTab(SelectedTabSet);
            _readOnlyRefreshTimer.Start();
        }

        /// <summary>
        /// Marks every container in the tab tree as not loaded, recursing into nested tab controls,
        /// and sets _needRefresh. Each container is then read again the next time it is shown or
        /// refreshed.
        /// </summary>
        private void ClearParams(ItemsControl control)
        {
            _needRefresh = true;
            foreach (var ctrl in from ctrl in control.Items.Cast<IControlContainer>() where ctrl != null select ctrl)
            {
                ctrl.IsLoaded = false;
                if (ctrl.IsTabContainer)
                    ClearParams(ctrl.Content as TabControl);
            }
        }

        /// <summary>
        /// Marks everything for reloading, unsubscribes from the receiver, stops the timer and
        /// drops any pending group expansion.
        /// </summary>
        private void UnloadedHandler(object sender, RoutedEventArgs e)
        {
            ClearParams(tabControl);
            ClearInfo();
            if (_nav != null) _nav.ReceiverInfo.PropertyChanged -= ConnectionChanged;
            _readOnlyRefreshTimer.Stop();
            _expandGroup = string.Empty;
        }

        /// <summary>
        /// Reacts only to StatusInfo changes raised by a ClientDataReceiver. When the connection or
        /// the channels are lost, all tabs are marked unloaded and the status is shown. Once the
        /// receiver is back and _needRefresh is still set, the selected tab is reloaded on the UI
        /// thread. Exceptions are ignored.
        /// </summary>
        private void ConnectionChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var receiver = sender as NetClient.ClientDataReceiver;
                if (e.PropertyName != "StatusInfo" || receiver == null) return;
                if (!_nav.ReceiverInfo.StatusInfo.Connected || !_nav.ReceiverInfo.StatusInfo.HasChannels)
                {
                    ClearParams(tabControl);
                    DispatchedStatus(_nav.ReceiverInfo.StatusInfo.ChannelStatus);
                    return;
                }
                if (_needRefresh)
                {
                    ClearInfo();
                    Dispatcher.Invoke(new Action(() => RefreshTab(SelectedTabSet)));
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Opens the external modem dialog for the port set in the clicked group, whose
        /// ControlContainer is the button's templated parent. The receiver must be connected,
        /// CheckBltMode must report the mode on, and the group's modem settings must pass
        /// CheckBltBussy. The refresh timer is paused while the modal dialog is open.
        /// </summary>
        private void ExternalModemClick(object sender, RoutedEventArgs e)
        {
            if (!_nav.ReceiverInfo.StatusInfo.Connected)
            {
                UIUtilities.ShowErrorMessageBox(LocalResources.Properties.Resources.ReceiverDisconnectedString);
                return;
            }
            var templatedParent = (ControlContainer)((FrameworkElement)sender).TemplatedParent;
            var port = GetBltPort(templatedParent);
            if (!CheckBltMode())
            {
                UIUtilities.ShowErrorMessageBox(LocalResources.Properties.Resources.ReceiverBltOffString);
                return;
            }
            if (!CheckBltBussy(templatedParent))
                UIUtilities.ShowErrorMessageBox(string.Format(CultureInfo.CurrentUICulture,
                                                    LocalResources.Properties.Resources.ReceiverModemNotReadyErrorString, Environment.NewLine,
                                                    Environment.NewLine));
            else
            {
                UIUtilities.ShowInfoMessageBox(LocalResources.Properties.Resources.ConnectModemString);
                _readOnlyRefreshTimer.Stop();
                var modem = new ExternalModemWindow(_nav.Client, _nav.ReceiverInfo, port);
                modem.Init();
                modem.ShowDialog();
                _readOnlyRefreshTimer.Start();
            }
        }

        /// <summary>
        /// Returns false when any "Modem Mode" control is not "off", or any control labelled
        /// "Receiver Port…" does not contain "/blt/". Otherwise it returns true, including when no
        /// such controls exist. Items that are not ControlBase are skipped.
        /// </summary>
        private static bool CheckBltBussy(IControlContainer container)
        {
            foreach (var controlBase in container.Items.Cast<object>().Select(item =>
                item as ControlBase).Where(controlBase =>
                !(controlBase == null )))
            {
                if (controlBase.Label == "Modem Mode" && controlBase.Value != "off") return false;
                if (controlBase.Label.StartsWith("Receiver Port") && !controlBase.Value.Contains("/blt/"))
                    return false;
            }
            return true;

        }

        /// <summary>
        /// Sends the single BLT query built by GreisParamUtilities and checks the first reply
        /// element. The result is true only when that element has no error and its trimmed value is
        /// not "off". An empty reply gives false, the default for bool.
        /// </summary>
        private bool CheckBltMode()
        {
            var packet = new ClientDataPacket { PackId = UUID.Random(), Elements = new List<ClientPackElement> { GreisParamUtilities.GetBltClientPack() } };
            var reply = _nav.Client.ReceiverSendPack(_nav.ReceiverInfo.Uuid, packet);
            return reply.Elements.Select(element => element.ErrCode == PackElementErrCode.none && element.OutValue.Trim() != "off").FirstOrDefault();
        }

        /// <summary>
        /// Value of the first control labelled "Receiver Port…", or an empty string. The search
        /// stops at the first item that is not a ControlBase.
        /// </summary>
        private static string GetBltPort(ControlContainer container)
        {
            foreach (var controlBase in container.Items.Cast<object>().Select(item => item as ControlBase))
            {
                if (controlBase == null)
                    return string.Empty;
                if (controlBase.Label.StartsWith("Receiver Port"))
                    return controlBase.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Finds the groups in the selected tab whose Label equals the expander's Tag, marks them
        /// expanded and loads their controls. LoadParams skips groups that are already loaded, so
        /// expanding a group again does not query the receiver.
        /// </summary>
        private void ExpandEvent(object sender, RoutedEventArgs e)
        {
            var expander = sender as Expander;
            if (expander == null) return;
            var set = SelectedTabSet;
            if (set == null) return;
            foreach (var control in set.Items.Cast<object>().Select(item => item as IControlContainer).Where(control => control != null && control.Label == expander.Tag.ToString()))
            {
                control.IsCollapsed = !expander.IsExpanded;
                DispatchedInfo(LocalResources.Properties.Resources.ParameterLoadingString);
                LoadParams(control, control.GetControls());
            }
        }

        /// <summary>
        /// Only records the collapsed state; nothing is sent to the receiver.
        /// </summary>
        private void CollapseEvent(object sender, RoutedEventArgs e)
        {
            var expander = sender as Expander;
            if (expander == null) return;
            var set = SelectedTabSet;
            if (set == null) return;
            foreach (var control in set.Items.Cast<object>().Select(item => item as IControlContainer).Where(control => control != null && control.Label == expander.Tag.ToString()))
            {
                control.IsCollapsed = !expander.IsExpanded;
            }
        }

        /// <summary>
        /// Switches the window's NavigatePanel to the radio spectrum page for this receiver. The
        /// last character of the enclosing expander's Tag is then stored as ModemDriver, so a Tag
        /// ending in "B" gives 'B'.
        /// </summary>
        private void GoToSpectrums(object sender, RoutedEventArgs e)
        {
            var window = UiHelper.GetParentWindow(this);
            if (window == null) return;
            var panel = (UiHelper.FindChild<UserControl>(window, "NavigatePanel")) as NetControlLibrary.Views.INavigatePanel;
            if (panel == null) return;
            panel.NavigateToStatus(_nav.ReceiverInfo.StaticInfo.uuid, "radioSpectrum");
            var hLink = sender as System.Windows.Documents.Hyperlink;
            if (hLink == null) return;
            var parentControl = UiHelper.FindVisualParent<Expander>(hLink.TemplatedParent);
            if (parentControl == null) return;
            _nav.ReceiverInfo.ModemDriver = parentControl.Tag.ToString().LastOrDefault();
        }

        /// <summary>
        /// Applies a group deferred by ExpandGroup to each expander as it loads: the one whose Tag
        /// matches is expanded and the rest are collapsed. The value is not cleared here, so it
        /// keeps applying until the view unloads.
        /// </summary>
        private void ExpanderLoaded(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_expandGroup)) return;
            var expander = sender as Expander;
            if (expander == null) return;

            expander.IsExpanded = expander.Tag.ToString() == _expandGroup;
        }

        /// <summary>
        /// Each time the drop-down opens, asks the receiver to print the NTRIP source table as a
        /// list.
        /// </summary>
        private void ComboBoxOnDropDownOpened(object sender, EventArgs e)
        {
            var packet = new ClientDataPacket
                             {
                                 PackId = UUID.Random(),
                                 Elements = new List<ClientPackElement>()
                                            {
                                                new ClientPackElement
                                                    {
                                                        Control = "Source table",
                                                        inputValue = "print,/par/net/tcpcl/a/ntrip/table",
                                                        userComment = "Source table",
                                                        isList = true
                                                    }
                                            }
                             };

            _nav.Client.ReceiverSendPack(_nav.ReceiverInfo.Uuid, packet);
        }

        /// <summary>
        /// Sets the tooltip to the full text, so a clipped value can still be read.
        /// </summary>
        private void TextBlockMouseMove(object sender, MouseEventArgs e)
        {
            var textBlock = sender as TextBlock;
            if (textBlock != null)
                textBlock.ToolTip = textBlock.Text;
        }

        /// <summary>
        /// Flags the row's StringObject as deleted, then lets the enclosing editable array control
        /// carry out Delete.
        /// </summary>
        private void DeleteTemplateClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null) return;
            var listBoxItem = UiHelper.FindVisualParent<ListBoxItem>(button);
            var stringObject = listBoxItem.DataContext as StringObject;
            if (stringObject != null) stringObject.Deleted = true;
            var parentControl = UiHelper.FindVisualParent<ControlBase>(button);

            var arrayControl = parentControl as EditableArrayControlBase;
            if (arrayControl == null) return;
            
            arrayControl.Delete();
        }

        /// <summary>
        /// Adds a new entry to the editable array control that contains the button.
        /// </summary>
        private void AddArrayClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null) return;
            var parentControl = UiHelper.FindVisualParent<ControlBase>(button);

            var arrayControl = parentControl as EditableArrayControlBase;
            if (arrayControl == null) return;

            arrayControl.AddNew();
        }

        /// <summary>
        /// Sets the Editing flag on the StringObject bound to the ListBoxItem that contains the
        /// element.
        /// </summary>
        private static void SetEditing(DependencyObject elem, bool val)
        {
            var listBoxItem = UiHelper.FindVisualParent<ListBoxItem>(elem);
            var stringObject = listBoxItem.DataContext as StringObject;
            if (stringObject != null) stringObject.Editing = val;
        }

        /// <summary>
        /// Marked handled so the click does not bubble further up the list item.
        /// </summary>
        private void EditTemplateClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var button = sender as Button;
            if (button == null) return;
            SetEditing(button, true);
        }

        /// <summary>
        /// Ends editing of the row and marks the owning array control as changed.
        /// </summary>
        private void OkTemplateClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null) return;
            SetEditing(button, false);
            var listBox = UiHelper.FindVisualParent<ListBox>(button);
            var parentControl = UiHelper.FindVisualParent<ControlBase>(listBox);

            var arrayControl = parentControl as EditableArrayControlBase;
            if (arrayControl == null) return;
            arrayControl.IsChanged = true;
        }

        /// <summary>
        /// A radio button inside an array's list tells the owning editable array control to update
        /// its index through SetIndex.
        /// </summary>
        private void FreqChecked(object sender, RoutedEventArgs e)
        {
            var radioButton = sender as RadioButton;
            var listBox = UiHelper.FindVisualParent<ListBox>(radioButton);
            if (listBox == null) return;
            var parentControl = UiHelper.FindVisualParent<ControlBase>(listBox);

            var arrayControl = parentControl as EditableArrayControlBase;
            if (arrayControl == null) return;
            arrayControl.SetIndex();
        }

       

        #endregion
    }
}
