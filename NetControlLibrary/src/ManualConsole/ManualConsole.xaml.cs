/*
 * Provides a WPF command-line text box with a pop-up list of completions. Each caret move, or a
 * tap of Ctrl on its own, takes the text before the caret and strips any leading %name% prefix. It
 * then builds a tree of command completions and walks that tree against the text; the resulting
 * help tips fill a pop-up list. Print and set take their children from a tree loaded from XML when
 * the control loads, and other commands are added unless the control is crippled. Enter either
 * hands the whole line to OnEnterEvent or writes the chosen completion back into the box, putting
 * the prefix back in front.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NetFwBase;
using BraleTra;
using System.Xml.Linq;

namespace NetControlLibrary.ManualConsole
{
    /// <summary>
    /// Interaction logic for ManualConsole.xaml
    /// </summary>
    public partial class ManualConsole : UserControl
    {
        /// <summary>
        /// Built from FwBase.xml in the Loaded handler; its Items are the children offered after
        /// print and set, so Parse depends on the load having run.
        /// </summary>
        FwPath _tree;
        public event EventHandler<EventArgs> OnEnterEvent;
        public event EventHandler<EventArgs> OnHistoryHintEvent;
        /// <summary>
        /// The text before the caret, with the %...% prefix removed, as of the last Parse; the
        /// Ctrl+Space toggle rewrites the line from this value.
        /// </summary>
        private string _commandLine = "";
        /// <summary>
        /// When true, Parse offers only print and set.
        /// </summary>
        private bool _crippled;
        /// <summary>
        /// Path reached by the last descent; HidenConsole is rewritten only when this changes.
        /// </summary>
        private string _lastPath;
        /// <summary>
        /// Recreated on every Parse, so OnEnter and Ctrl+Space put back the prefix from the most
        /// recent parse.
        /// </summary>
        private CmdStatementIdentifier _si;
        /// <summary>
        /// Escape clears this so that matches stop reopening the pop-up; a bare Ctrl tap sets it
        /// again.
        /// </summary>
        private bool _forceHelpTip = true;
        /// <summary>
        /// True only while the last KeyDown was a Ctrl key itself, so that Ctrl+Space or Ctrl+J do
        /// not count as a bare Ctrl tap.
        /// </summary>
        private bool _latch;

        public ManualConsole()
        {
            InitializeComponent();
        }

        public void Init(bool crippled)
        {
            this._crippled = crippled;
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            // read XML here
            XDocument xDoc = XDocument.Load(Path.Combine(Config.AppDataPath, @"Resources\FwBase.xml"));
            // The file is read from the Resources folder under Config.AppDataPath.
            FwBaseBuilder builder = new FwBaseBuilder(xDoc);
            _tree = builder.FullTree;
        }

        public string Line
        {
            get
            {
                return this.CommandLine.Text;
            }
        }

        public void HideHint()
        {
            MyPopup.IsOpen = false;
        }

        /// <summary>
        /// Truncates using CommandLine.SelectionStart, not the selection argument. For example,
        /// text "%a%print x" with the caret at 7 becomes "%a%prin"; the prefix split then leaves
        /// "prin", with _si holding "a".
        /// </summary>
        private void Parse(string command, int selection)
        {
            command = command.Substring(0, CommandLine.SelectionStart);

            _si = new CmdStatementIdentifier();
            command = _si.Parse(command);
            
            List<object> firedPlaceItem = new List<object>();
            _commandLine = command;

            if (this._crippled)
            {
                firedPlaceItem.Add(new PlaceItemContent("print", _tree.Items) { SepB = @",/", SendOnSelect = false});
                firedPlaceItem.Add(new PlaceItemContent("set", _tree.Items) { SepB = @",/", SendOnSelect = false, SetValues = true });
            }
            else
            {
                // The "%%" entry is offered only when the line has no %name% prefix yet.
                if (!_si.IsExist)
                {
                    firedPlaceItem.Add(new PlaceItemContent("%%", new List<object>()) { SendOnSelect = false });
                }

                firedPlaceItem.Add(new PlaceItemContent("print", _tree.Items) { SepB = @",/", SendOnSelect = false });
                firedPlaceItem.Add(new PlaceItemContent("set", _tree.Items) { SepB = @",/", SendOnSelect = false, SetValues = true });

                // Shared subtree reused under list, every em and dm target, and both init targets.
                List<object> setup = new List<object>()
                {
                    new PlaceItemContent("log", null) { SendOnSelect = true },

                    new PlaceItemContent("msg", new List<object>()
                        {
                            new PlaceItemContent("def", null),
                            new PlaceItemContent("telneren", null),
                            new PlaceItemContent("cmr", null),
                            new PlaceItemContent("rtcm", null),
                            new PlaceItemContent("rtcm3", null),
                            new PlaceItemContent("binex", null),
                            new PlaceItemContent("misc", null),

                            new PlaceItemContent("rtk", new List<object>()
                                {
                                    new PlaceItemContent("telneren", new List<object>()
                                        {
                                            new PlaceItemContent("min", null), new PlaceItemContent("max", null)
                                        }) { SendOnSelect = false, SepB = "/"}
                                }) { SendOnSelect = false, SepB = "/" }
                        }) {SendOnSelect = false, SepB = "/"}
                };

                firedPlaceItem.Add(new PlaceItemContent("list", setup) { SepB = @",/", SendOnSelect = false}); //list

                // Each target leads to the setup subtree after a comma; the first target has an
                // empty name.
                List<object> targets = new List<object>()
                {
                    new PlaceItemContent("", 
                        setup) { SepB = ",", SendOnSelect = false},
                    new PlaceItemContent("cur/term",
                        setup) { SepB = ",", SendOnSelect = false},
                    new PlaceItemContent("cur/file/a",
                        setup) { SepB = ",", SendOnSelect = false},
                    new PlaceItemContent("cur/file/b",
                        setup) { SepB = ",", SendOnSelect = false},
                    new PlaceItemContent("/dev/ser/a",
                        setup) { SepB = ",", SendOnSelect = false}
                };

                firedPlaceItem.Add(new PlaceItemContent("em", targets) { SepB = @",", SendOnSelect = false}); // em
                
                firedPlaceItem.Add(new PlaceItemContent("dm", targets) { SepB = @",", SendOnSelect = false}); // dm

                firedPlaceItem.Add(new PlaceItemContent("dm", targets)); // dm

                firedPlaceItem.Add(new PlaceItemContent("create", new List<object>()
                    { }) { SepB = @",", SendOnSelect = false }); // create

                firedPlaceItem.Add(new PlaceItemContent("remove", new List<object>()

                    { }) { SepB = @",", SendOnSelect = false }); // remove

                firedPlaceItem.Add(new PlaceItemContent("init", new List<object>()
                {
                    new PlaceItemContent("dev/nvm/a", setup) { SepB = ",", SendOnSelect = true },
                    new PlaceItemContent("par", setup) { SepB = ",", SendOnSelect = true }
                }) { SepB = @",/", SendOnSelect = false}); // init

            }

            // Unnamed root holding every top-level command. The caret position goes along as
            // CursorPos.
            PlaceItem placeItem = new PlaceItem(
                                    new PlaceItemContent(string.Empty,
                                        firedPlaceItem))
                                    {
                                        Command = command,
                                        CPath = string.Empty,
                                        CursorPos = selection
                                    };

            PlaceHolder state = new PlaceHolder(placeItem);
            DescendResult descendResult = state.Descend();

      // HidenConsole mirrors the command whenever the path changes. Its width places the pop-up
      // horizontally.
      if (_lastPath != descendResult.path)
      {
        _lastPath = descendResult.path;
        HidenConsole.Text = command;
      }

      // On a successful parse, any match other than None opens the pop-up, but only while
      // _forceHelpTip is set. The list is refreshed either way, and the suggested tip is selected
      // and scrolled into view.
      if (descendResult.parsed)
            {
                switch (descendResult.match)
                {
                case MatchRes.None:
                    MyPopup.IsOpen = false;
                    break;

                default:
                    if (_forceHelpTip)
                    {
                        MyPopup.IsOpen = true;
                    }
                    break;
                }
                HelpList.ItemsSource = descendResult.helpTip;
                HelpList.SelectedItem = descendResult.selectedHelpTip;
                HelpList.ScrollIntoView(HelpList.SelectedItem);
            }
            else
            {
                MyPopup.IsOpen = false;
            }
        }

        private void HidenConsoleSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ActWidth.Text = HidenConsole.ActualWidth.ToString();
            // Keeps the pop-up 30 pixels left of the right edge of the mirrored text; a width of
            // 200 gives an offset of 170.
            MyPopup.HorizontalOffset = HidenConsole.ActualWidth - 30;
        }

        /// <summary>
        /// Preview handling runs before the TextBox sees the key; marking Up and Down handled stops
        /// the caret moving while the list cycles. With 5 items, Down from index 4 goes to 0, and
        /// Up from 0 or from no selection (-1) goes to 4.
        /// </summary>
        private void CommandLinePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (this.MyPopup.IsOpen)
            {
                if (e.Key == Key.Down)
                {
                    e.Handled = true;
                    if (HelpList.SelectedIndex == HelpList.Items.Count - 1)
                        HelpList.SelectedIndex = 0;
                    else
                        HelpList.SelectedIndex++;
                    HelpList.ScrollIntoView(HelpList.SelectedItem);
                }

                if (e.Key == Key.Up)
                {
                    e.Handled = true;
                    if (HelpList.SelectedIndex <= 0)
                        HelpList.SelectedIndex = HelpList.Items.Count-1;
                    else
                        HelpList.SelectedIndex--;
                    HelpList.ScrollIntoView(HelpList.SelectedItem);
                }

                if (e.Key == Key.Escape)
                {
                    _forceHelpTip = false;
                    MyPopup.IsOpen = false;
                }
            }
            // Enter reaches OnEnter whether or not the pop-up is open.
            if (e.Key == Key.Enter)
            {
                OnEnter();
            }
        }

        private void HelpListPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                OnEnter();
            }
        }

        private void HelpListPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OnEnter();
            CommandLine.Focus();
        }

        /// <summary>
        /// With the pop-up closed, the whole line is raised as the event's sender argument. With a
        /// PlaceItem selected, the prefix plus the item's Replace text is raised only if the item
        /// is SendOnSelect, but it always replaces the box's text.
        /// </summary>
        private void OnEnter()
        {
            if (!MyPopup.IsOpen)
            {
                if (OnEnterEvent != null)
                {
                    OnEnterEvent(this.CommandLine.Text, new EventArgs());
                }
            }
            else if (HelpList.SelectedItem is PlaceItem)
            {
                PlaceItem item = (PlaceItem)HelpList.SelectedItem;

                if (item.SendOnSelect)
                {
                    MyPopup.IsOpen = false;
                    if (OnEnterEvent != null)
                    {
                        OnEnterEvent(_si.Get()+item.Replace, new EventArgs());
                    }
                }

                // Recording the item's path means a re-parse landing on the same path leaves
                // HidenConsole alone.
                _lastPath = item.CPath;

                // concatenate
                CommandLine.Text = _si.Get() + item.Replace;

                // update cursor
                CommandLine.SelectionStart = CommandLine.Text.Length;
            }
        }

    /// <summary>
    /// Ctrl on its own only arms the latch; any other key clears it before the shortcuts are
    /// checked.
    /// </summary>
    private void CommandLineKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
      {
        _latch = true;
        return;
      }

      _latch = false;

      if (e.Key == Key.Space && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
      {
        e.Handled = true;
        // Swaps set and print in the text before the caret; anything after the caret is dropped.
        // "set a/b" becomes "print a/b", while a print line has every "print" in it replaced by
        // "set".
        if (_commandLine.StartsWith("set"))
        {
          CommandLine.Text = _si.Get() + "print" + _commandLine.Substring("set".Length);
          CommandLine.SelectionStart = CommandLine.Text.Length;
        }
        else if (_commandLine.StartsWith("print"))
        {
          CommandLine.Text = _si.Get() + _commandLine.Replace("print", "set");
          CommandLine.SelectionStart = CommandLine.Text.Length;
        }

      }
      // Ctrl+J raises OnHistoryHintEvent with a null sender and null args.
      if (e.Key == Key.J && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
      {
        e.Handled = true;
        if (OnHistoryHintEvent != null)
        {
          OnHistoryHintEvent(null, null);
        }
      }
    }

        /// <summary>
        /// Releasing Ctrl after a bare Ctrl press turns help tips back on and re-parses at the
        /// caret.
        /// </summary>
        private void CommandLineKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                if (_latch)
                {
                    _forceHelpTip = true;
                    Parse(CommandLine.Text, CommandLine.SelectionStart);
                }
            }
        }

		/// <summary>
		/// Clears any background colour on each selection change. With the caret at position 0
		/// there is no parse, so the pop-up keeps its current state.
		/// </summary>
		private void CommandLineSelectionChanged(object sender, RoutedEventArgs e)
		{
            CommandLine.Background = null;
			if (CommandLine.SelectionStart > 0)
				Parse(CommandLine.Text, CommandLine.SelectionStart);
		}
    }

    /// <summary>
    /// Splits an optional leading %name% prefix from a command and can rebuild it later.
    /// </summary>
    internal class CmdStatementIdentifier
    {
        public bool IsExist = false;
        private string _text;

        /// <summary>
        /// "%ab%set x" sets IsExist, stores "ab" and returns "set x", and "%%set" stores an empty
        /// name and returns "set". "%ab" has no closing %, so it comes back unchanged. IsExist is
        /// never reset, but the control makes a new instance for each parse.
        /// </summary>
        public string Parse(string cmd)
        {
            string result = cmd;

            if (cmd.Length > 0 && cmd.StartsWith("%"))
            {
                int idx = cmd.IndexOf("%", 1);

                if (idx > 0)
                {
                    IsExist = true;
                    _text = cmd.Substring(1, idx - 1);

                    result = cmd.Substring(idx + 1);
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the prefix with its percent signs, for example "%ab%", or returns an empty
        /// string when no prefix was found.
        /// </summary>
        public string Get()
        {
            if (!IsExist)
            {
                return string.Empty;
            }

            return string.Format("%{0}%", _text);
        }
    }
}
