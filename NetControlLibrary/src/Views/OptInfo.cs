using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// One receiver option as "print,/par/opts" gives it: its id and the raw current, purchased and
    /// leased values. Its description comes from Options.xml in the resources folder, a list of
    /// &lt;Option id="..." description="..."/&gt; under &lt;Options&gt;; an option the file does
    /// not list has an empty description.
    /// </summary>
    public class OptInfo
    {
        private const string OptionsFileName = "Options.xml";

        private static readonly object DescriptionsLocker = new object();
        private static Dictionary<string, string> _descriptions;

        /// <summary>
        /// The receiver prints the options as one group, "/par/opts={ID={...},ID={...}}", so an id
        /// comes with what stands before it up to a brace or comma; that is dropped here.
        /// </summary>
        public OptInfo(string option, string cur, string purchased, string leased)
        {
            Option = option.Substring(option.LastIndexOfAny(new[] { '{', ',' }) + 1).Trim(' ', '\r', '\n');
            CurrentRaw = cur;
            PurchasedRaw = purchased;
            LeasedRaw = leased;

            string description;
            Description = Descriptions.TryGetValue(Option, out description) ? description : string.Empty;
        }

        public string Option { get; private set; }
        public string CurrentRaw { get; private set; }
        public string PurchasedRaw { get; private set; }
        public string LeasedRaw { get; private set; }
        public string Date { get; set; }
        public string Description { get; private set; }

        /// <summary>
        /// Read from the file once, at the first option; a missing file throws and is read again
        /// at the next option.
        /// </summary>
        private static Dictionary<string, string> Descriptions
        {
            get
            {
                lock (DescriptionsLocker)
                {
                    if (_descriptions == null)
                    {
                        XDocument doc = XDocument.Load(Path.Combine(BraleTra.Config.ResourcesDirectoryName, OptionsFileName));
                        _descriptions = doc.Root.Elements("Option")
                            .ToDictionary(e => (string)e.Attribute("id"), e => (string)e.Attribute("description"));
                    }
                    return _descriptions;
                }
            }
        }
    }
}
