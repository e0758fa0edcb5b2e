/*
 * Wraps the RINEX conversion settings for WPF binding. It parses the stored command line into flag
 * dictionaries and keyed string options, exposes them with change notifications, and rebuilds the
 * command line from them. Each constructor runs Init, which parses the three flag groups before
 * the string options, because InitStringArguments reads BoolArguments["-BDU"]. Init then derives
 * the version flags and recombines the command line. The chosen version decides which flag groups
 * are written back, and edits reach the owning task template only while Edited is set.
 */
#region Using

using System.Collections.Generic;
using System.Linq;
using LocalResources;
using BraleTra.ServiceTypes;
using System;

#endregion

namespace NetClient.ServiceTypesWpfWrapper
{
    /// <summary>
    /// Holds no copy of the settings: every property reads and writes the RinexSettings object
    /// behind EditedSettings, so recombining the command line updates that object directly.
    /// </summary>
    public class RinexSettingsWrapper4Wpf : SettingsWpfWrapper
    {
        #region Private fields

        /// <summary>
        /// Set only by the task-template constructor; GetWrappersArrayFromServer returns null when
        /// it is null.
        /// </summary>
        private readonly TaskTemplateWrapper4Wpf _taskTemplate;
        private string _convertResult;

        #endregion

        #region Public properties

        /// <summary>
        /// Because of the as cast, this is null when EditedSettings is some other type, and then
        /// every member that reads it throws.
        /// </summary>
        public RinexSettings RinexSettings
        {
            get { return EditedSettings as RinexSettings; }
        }

        public string CommandLine
        {
            get { return RinexSettings.CommandLine; }
            set { RinexSettings.CommandLine = value; RaisePropertyChanged("CommandLine"); }
        }

        /// <summary>
        /// False only for "-V" code "0"; while true, CombainBoolArguments writes the 2.11 flag
        /// group.
        /// </summary>
        public bool IsVersionMore210
        {
            get { return _isVersionMore210; }
            set { _isVersionMore210 = value; RaisePropertyChanged("IsVersionMore210"); }
        }

        /// <summary>
        /// Both flags start true and are set from "-V" during Init and whenever Version is set.
        /// </summary>
        private bool _isVersionMore210 = true;

        /// <summary>
        /// False for codes "0" and "1"; "1e" falls into SetIsVersion's default case, so 2.11
        /// extended also writes the 2.12 flag group.
        /// </summary>
        public bool IsVersionMore211
        {
            get { return _isVersionMore211; }
            set { _isVersionMore211 = value; RaisePropertyChanged("IsVersionMore211"); }
        }

        private bool _isVersionMore211 = true;

        /// <summary>
        /// SetDecimation uses the first entry, "1", as the default.
        /// </summary>
        public string[] Decimations
        {
            get { return new[] { "1", "5", "10", "15", "30" }; }
        }

        /// <summary>
        /// Each value is true when the key appears as a whole space-separated token of the command
        /// line.
        /// </summary>
        public Dictionary<string, bool> BoolArguments { get; private set; } //Version 2.10
        public Dictionary<string, bool> BoolVersion211Arguments { get; private set; }
        public Dictionary<string, bool> BoolVersion212Arguments { get; private set; }

        /// <summary>
        /// Options that take a value; an empty string means absent, and CombainStringArguments
        /// skips such entries.
        /// </summary>
        public Dictionary<string, string> StringArguments { get; private set; }


        /// <summary>
        /// The Version getter returns entries by index, so their order must match its switch.
        /// </summary>
        public List<string> Versions { get { return new List<string>() { "2.10", "2.11", "2.11 extended", "2.12" }; } }

        /// <summary>
        /// Maps between display names and "-V" codes. Both directions send unknown input to 2.12:
        /// the getter returns "2.12" for code "2" or any unlisted code, and the setter writes "2"
        /// for any unlisted name, e.g. "2.12". Codes "3" and "4" give names that are not in
        /// Versions.
        /// </summary>
        public string Version
        {
            get 
            {
                // StringArguments is null until InitStringArguments assigns it; that method may
                // call the setter, but only after the assignment.
                if (StringArguments == null) return string.Empty;

                switch (StringArguments["-V"])
                {
                    case "0": return Versions[0];
                    case "1": return Versions[1];
                    case "1e": return Versions[2];
                    case "3": return "3.0";
                    case "4": return "3.1";
                }
                return Versions[3];
            }
            set 
            {
                if (StringArguments == null) return;

                switch (value)
                {
                    case "2.10": StringArguments["-V"] = "0"; break;
                    case "2.11": StringArguments["-V"] = "1"; break;
                    case "2.11 extended": StringArguments["-V"] = "1e"; break;
                    case "3.0": StringArguments["-V"] = "3"; break;
                    case "3.1": StringArguments["-V"] = "4"; break;
                    default: StringArguments["-V"] = "2"; break;
                }
                // Keeps IsVersionMore210/211 in step with the new code, so the next recombination
                // includes the matching flag groups.
                SetIsVersion();
                RaisePropertyChanged("Version");
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called after every change to "-V". Only "0" and "1" clear flags; "1e", "2", "3", "4" and
        /// empty set both.
        /// </summary>
        private void SetIsVersion()
        {
            switch (StringArguments["-V"])
            {
                case "0":
                    IsVersionMore210 = false;
                    IsVersionMore211 = false;
                    break;
                case "1":
                    IsVersionMore210 = true;
                    IsVersionMore211 = false;
                    break;
                default:
                    IsVersionMore210 = true;
                    IsVersionMore211 = true;
                    break;
            }
        }

        /// <summary>
        /// Matches exact tokens, so "-L1P" in the command line sets only "-L1P" and not "-L1".
        /// Throws when CommandLine is null.
        /// </summary>
        private void InitBoolArguments()
        {
            if (RinexSettings.CommandLine == null) throw new Exception("RinexSettings.CommandLine");
            var s = RinexSettings.CommandLine.Split(' ');
            BoolArguments = new Dictionary<string, bool>()
                {
                    {"-G", s.Contains("-G")},
                    {"-R", s.Contains("-R")},
                    {"-W", s.Contains("-W")},
                    {"-E", s.Contains("-E")},
                    {"-Q", s.Contains("-Q")},

                    {"-J", s.Contains("-J")},
                    {"-C1", s.Contains("-C1")},
                    {"-C2", s.Contains("-C2")},
                    {"-L1", s.Contains("-L1")},
                    {"-L2", s.Contains("-L2")},
                    {"-D1", s.Contains("-D1")},
                    {"-D2", s.Contains("-D2")},
                    {"-S1", s.Contains("-S1")},
                    {"-S2", s.Contains("-S2")},
                    {"-P1", s.Contains("-P1")},
                    {"-P2", s.Contains("-P2")},
                    
                    {"-1EE", s.Contains("-1EE")},
                    {"-AEE", s.Contains("-AEE")},
                    {"-CO", s.Contains("-CO")},
                    {"-L1P", s.Contains("-L1P")}, 
                    {"-L2C", s.Contains("-L2C")}, 
                    {"-SPR", s.Contains("-SPR")},
                    {"-IEE", s.Contains("-IEE")},
                    {"-Z", s.Contains("-Z")},
                    {"-DF", s.Contains("-DF")},
                    {"-DZ", s.Contains("-DZ")},  
                    {"-D1P", s.Contains("-D1P")},
                    {"-D2C", s.Contains("-D2C")},
                    {"-UAS", s.Contains("-UAS")},
                    {"-FN", s.Contains("-FN")},
                    {"-BDU", s.Contains("-BDU")}, 
                };
        }

        /// <summary>
        /// The 2.11 flag group, parsed the same way; it is written only while IsVersionMore210
        /// holds.
        /// </summary>
        private void InitBoolVersion211Arguments()
        {
            if (RinexSettings.CommandLine == null) throw new Exception("RinexSettings.CommandLine");
            var s = RinexSettings.CommandLine.Split(' ');
            BoolVersion211Arguments = new Dictionary<string, bool>()
            {
                { "-C5", s.Contains("-C5") },
                { "-L5", s.Contains("-L5") },
                { "-D5", s.Contains("-D5") },
                { "-S5", s.Contains("-S5") } 
            };
        }

        /// <summary>
        /// The 2.12 flag group, written only while IsVersionMore211 holds. Its "-DB" key also
        /// exists in StringArguments, and Init settles which one applies.
        /// </summary>
        private void InitBoolVersion212Arguments()
        {
            if (RinexSettings.CommandLine == null) throw new Exception("RinexSettings.CommandLine");
            var s = RinexSettings.CommandLine.Split(' ');
            BoolVersion212Arguments = new Dictionary<string, bool>()
            {
                { "-C6", s.Contains("-C6") },
                { "-C7", s.Contains("-C7") },
                { "-C8", s.Contains("-C8") },
                { "-CA", s.Contains("-CA") },
                { "-CB", s.Contains("-CB") }, 
                { "-CC", s.Contains("-CC") },
                { "-CD", s.Contains("-CD") },

                { "-L6", s.Contains("-L6") },
                { "-L7", s.Contains("-L7") },
                { "-L8", s.Contains("-L8") },
                { "-LA", s.Contains("-LA") },
                { "-LB", s.Contains("-LB") }, 
                { "-LC", s.Contains("-LC") },
                { "-LD", s.Contains("-LD") },

                { "-D6", s.Contains("-D6") },
                { "-D7", s.Contains("-D7") },
                { "-D8", s.Contains("-D8") },
                { "-DA", s.Contains("-DA") },
                { "-DB", s.Contains("-DB") }, 
                { "-DC", s.Contains("-DC") },
                { "-DD", s.Contains("-DD") },

                { "-S6", s.Contains("-S6") },
                { "-S7", s.Contains("-S7") },
                { "-S8", s.Contains("-S8") },
                { "-SA", s.Contains("-SA") },
                { "-SB", s.Contains("-SB") }, 
                { "-SC", s.Contains("-SC") },
                { "-SD", s.Contains("-SD") }
            };
        }

        /// <summary>
        /// Fills StringArguments from the command line. For "-i in.jps -o out -V 1" the segments "i
        /// in.jps ", "o out " and "V 1" give -i="in.jps", -o="out" and -V="1". A repeated key joins
        /// its values with a space, so "-g 1 -g 2" gives "1 2".
        /// </summary>
        private void InitStringArguments()
        {
            if (RinexSettings.CommandLine == null) throw new Exception("RinexSettings.CommandLine");

            StringArguments = new Dictionary<string, string>()
                {
                    {"-i", string.Empty},
                    {"-o", string.Empty},
                    {"-n", string.Empty},
                    {"-g", string.Empty},
                    {"-r", string.Empty},
                    {"-w", string.Empty},
                    {"-e", string.Empty},
                    {"-p", string.Empty},
                    
                    { "-DB", string.Empty },
                    { "-OBS", string.Empty },
                    { "-TS", string.Empty },
                    
                    {"-V", string.Empty},

                    { "-DCM" , string.Empty }
                };

            // Splitting on "-" also cuts at any hyphen inside a value; the text after it is then
            // read as a key, and dropped if that key is unknown.
            var split = RinexSettings.CommandLine.Split(new[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var s in split)
            {
                var arguments = s.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);

                // A bare flag such as "G " yields one part and is skipped, so flags never enter
                // this dictionary.
                if (arguments.Length < 2) continue;

                var key = "-" + arguments[0];

                // Only the keys listed above are kept; all other options are dropped here.
                if (!StringArguments.Keys.Contains(key)) continue;

                StringArguments[key] = string.IsNullOrEmpty(StringArguments[key])
                    ? arguments[1].Trim()
                    : string.Join(" ", new[] { StringArguments[key], arguments[1].Trim() });
            }

            // With no "-V", the Version setter picks 2.11 (code "1") and updates the flags. A
            // stored "1" together with the -BDU flag is read as 2.11 extended.
            if (string.IsNullOrEmpty(StringArguments["-V"]))
                Version = "2.11";
            else if (StringArguments["-V"] == "1" && BoolArguments["-BDU"])
                StringArguments["-V"] = "1e";
        }
        #endregion

        #region Public fields

        /// <summary>
        /// Stored and announced only; nothing in this class reads it.
        /// </summary>
        public string ConvertResult
        {
            get { return _convertResult; }
            set { _convertResult = value; RaisePropertyChanged("ConvertResult"); }
        }
        public bool IsHatanaka
        {
            get { return RinexSettings.IsHatanaka; }
            set { RinexSettings.IsHatanaka = value; RaisePropertyChanged("IsHatanaka"); }
        }

        public bool IsHatanakaCompress
        {
            get { return RinexSettings.IsHatanakaCompress; }
            set { RinexSettings.IsHatanakaCompress = value; RaisePropertyChanged("IsHatanakaCompress"); }
        }

        public bool ZCompr
        {
            get { return RinexSettings.ZCompr; }
            set { RinexSettings.ZCompr = value; RaisePropertyChanged("ZCompr"); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Init needs the command line to be non-null, or construction throws.
        /// </summary>
        public RinexSettingsWrapper4Wpf(EditedSettings rinexSettings, Client client)
            : base(rinexSettings, client)
        {
            Init();
        }

        /// <summary>
        /// The chained constructor has already run Init once; this second run re-parses the command
        /// line it recombined.
        /// </summary>
        public RinexSettingsWrapper4Wpf(TaskTemplateWrapper4Wpf taskTemplate)
            : this(taskTemplate.TaskTemplate.RinexConvertSettings, taskTemplate.Client)
        {
            _taskTemplate = taskTemplate;
            Init();
        }

        /// <summary>
        /// Copies state through the base constructor and then parses it like the others.
        /// </summary>
        public RinexSettingsWrapper4Wpf(SettingsWpfWrapper rinexSettingsWpfWrapper) : base(rinexSettingsWpfWrapper)
        {
            Init();
        }

        /// <summary>
        /// The order matters: BoolArguments must exist before InitStringArguments reads it, and
        /// SetIsVersion must run before CombainCommandLine picks the flag groups.
        /// </summary>
        private void Init()
        {
            InitBoolArguments();
            InitBoolVersion211Arguments();
            InitBoolVersion212Arguments();
            InitStringArguments();
            // When "-DB" carries a value, the 2.12 flag is on only if the token occurs twice. "-DB
            // x" becomes the option alone; "-DB -DB 5" becomes the flag plus the option with "5".
            if (!string.IsNullOrEmpty(StringArguments["-DB"]))
                BoolVersion212Arguments["-DB"] = RinexSettings.CommandLine.Split(' ').Count(a => a == "-DB") > 1;
            SetIsVersion();

            // Rewrites the command line in canonical form at once, so flag order and unknown
            // options may change even if the user edits nothing.
            CombainCommandLine();
        }

        #endregion

        #region Public methods

        public override string DeleteConfirmationString
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Returns one new wrapper built from the template, not this instance.
        /// </summary>
        public override SettingsWpfWrapper[] GetWrappersArrayFromServer()
        {
            return _taskTemplate != null
                ? new RinexSettingsWrapper4Wpf[] { new RinexSettingsWrapper4Wpf(_taskTemplate) }
                : null;
        }

        public override EditedSettings GetSettingsFromWrapper()
        {
            return RinexSettings;
        }

        /// <summary>
        /// Publishes the settings object to the template only when edited. Failures are logged and
        /// not rethrown, so Edited stays set if the assignment throws.
        /// </summary>
        public override void AddSettingsToBase()
        {
            try
            {
                if (!Edited) return;

                _taskTemplate.TaskTemplate.RinexConvertSettings = RinexSettings;
                _taskTemplate.Edited = true;

                Edited = false;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Clears the template's RINEX settings under the same Edited guard and logging.
        /// </summary>
        public override void DeleteSettingsFromBase()
        {
            try
            {
                if (!Edited) return;

                _taskTemplate.TaskTemplate.RinexConvertSettings = null;
                _taskTemplate.Edited = true;

                Edited = false;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Rebuilds the command line first so that the template gets text matching the current
        /// dictionaries.
        /// </summary>
        public override void EditSetting()
        {
            try
            {
                if (!Edited) return;

                CombainCommandLine();

                _taskTemplate.RinexSettings = RinexSettings;
                _taskTemplate.Edited = true;

                Edited = false;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Extended 2.11 is stored as "-V 1" plus the -BDU flag. For code "1e" the "1e" text
        /// becomes "1" and -BDU stays; for any other version -BDU is removed from the flags.
        /// </summary>
        public void CombainCommandLine()
        {
            var bools = CombainBoolArguments();
            var strings = CombainStringArguments();

            if (StringArguments["-V"] == "1e")
                strings = strings.Replace("1e", "1");
            else
                if (BoolArguments["-BDU"])
                    bools = bools.Replace("-BDU", string.Empty);

            CommandLine = string.Join(" ", new[] { bools, strings }).Trim();
        }

        /// <summary>
        /// Joins the set flags in dictionary order: base flags, then the version groups. With "-V
        /// 1" the 2.11 group is written but the 2.12 group is not. Trim drops the extra spaces left
        /// by empty groups.
        /// </summary>
        private string CombainBoolArguments()
        {
            var addString211 = string.Empty;
            var addString212 = string.Empty;

            if (IsVersionMore210)
                addString211 = string.Join(" ", BoolVersion211Arguments.Keys.Where(key => BoolVersion211Arguments[key]).ToArray());
            if (IsVersionMore211)
                addString212 = string.Join(" ", BoolVersion212Arguments.Keys.Where(key => BoolVersion212Arguments[key]).ToArray());

            var arguments = string.Join(" ", BoolArguments.Keys.Where(key => BoolArguments[key]).ToArray());

            return string.Join(" ", new[] { arguments, addString211, addString212 }).Trim();
        }

        /// <summary>
        /// Writes each non-empty option as "key value". For -g, -r, -w and -e the value is split on
        /// spaces, commas, semicolons and periods, and each piece becomes its own option, e.g. -g
        /// "3,5 7" becomes "-g 3 -g 5 -g 7".
        /// </summary>
        private string CombainStringArguments()
        {
            var strings = new List<string>();
            foreach (var key in StringArguments.Keys.Where(key => !string.IsNullOrEmpty(StringArguments[key])))
            {
                if (key != "-g" || !BoolArguments["-G"]) //Если стоит флаг -G, то "-g" в команду не включаем
                {
                    // Likewise -r, -w and -e are left out when their uppercase flag is set.
                    if (key != "-r" || !BoolArguments["-R"])
                        if (key != "-w" || !BoolArguments["-W"])
                            if (key != "-e" || !BoolArguments["-E"])
                            {
                                if (key == "-g" || key == "-r" || key == "-w" || key == "-e")
                                {
                                    var arguments = StringArguments[key].Split(new[] { ' ', ',', ';', '.' });
                                    strings.AddRange(arguments.Where(s => !string.IsNullOrEmpty(s)).Select(s => string.Join(" ", new[] { key, s })));
                                }
                                else
                                    strings.Add(string.Join(" ", new[] { key, StringArguments[key] }));
                            }
                }
            }
            // The result keeps the dictionary's key order, not the order of the original command
            // line.
            return string.Join(" ", strings.ToArray());
        }

        /// <summary>
        /// An empty value drops "-DCM" from the next recombination. The event names the whole
        /// dictionary, since writing an entry raises no notification by itself.
        /// </summary>
        public void ClearDecimation()
        {
            StringArguments["-DCM"] = string.Empty;
            RaisePropertyChanged("StringArguments");
        }

        /// <summary>
        /// Sets the default interval only when none is chosen, so an existing value such as "30" is
        /// kept.
        /// </summary>
        public void SetDecimation()
        {
            if (StringArguments["-DCM"] != string.Empty) return;

            StringArguments["-DCM"] = Decimations[0];
            RaisePropertyChanged("StringArguments");
        }
        #endregion
    }
}
