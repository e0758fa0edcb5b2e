/*
 * Gives one node of the console command tree a uniform shape and scores it against the current
 * token. The constructor fills its fields according to the runtime type of the wrapped object: a
 * path, a parameter or a PlaceItemContent. PlaceHolder sets Branch, Remains and Command, calls
 * Match to rank siblings, and calls SpinDown to pass the unmatched text on to the chosen child.
 * AddPath and Replace join SepA, Display and SepB into the text appended to the accumulated CPath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetFwBase;

namespace NetControlLibrary.ManualConsole
{
    /// <summary>
    /// Plain node used for entries such as the ":on" switch and enumerated parameter values; the
    /// PlaceItem constructor copies its fields.
    /// </summary>
    internal class PlaceItemContent
    {
        public PlaceItemContent(string title, List<object> items)
        {
            Title = title;
            Items = items;
        }

        public string Title;
        public List<object> Items;
        public string SepA = "";
        public string SepB;
        public string Image;
        public bool SendOnSelect = true;

        /// <summary>
        /// Значения
        /// </summary>
        public bool SetValues;
    }

    internal class PlaceItem
    {
        public string CPath { get; set; }
        public string Display { get; set; }
        public string ToolTip { set; get; }
        public string Image { get; set; }
        public string SepA;
        public string SepB;
        public object Content;
        public string Command;
        public string Branch;
        public string Remains;
        public bool SendOnSelect { get; set; }

        /// <summary>
        /// Значения
        /// </summary>
        private bool _setValues;

        /// <summary>
        /// Значения
        /// </summary>
        public bool SetValues
        {
            get { return _setValues; }
            // Turning this on for a parameter stops sending on select and sets SepB to a comma.
            // For the "enumerated" type it also adds one child per comma-separated value, so "low,
            // high" gives "low" and "high" after Trim.
            set
            {
                _setValues = value;
                if (Content is FwParameter)
                {
                    var p = (FwParameter)Content;
                    if (value)
                    {
                        SendOnSelect = false;
                        if (p.Type == "enumerated")
                        {
                            foreach (var v in p.Values.Split(','))
                            {
                                Items.Add(
                                    new PlaceItemContent(v.Trim(), new List<object>())
                                    {
                                        Image = "ico_value.png"
                                    });
                            }
                        }
                        SepB = ",";
                    }
                    else
                    {
                        SendOnSelect = true;
                    }
                }
            }
        }

        public PlaceItem(object init)
        {
            // Init runs first, so every item starts with empty strings and a new Items list that
            // the type-specific branches below can add to.
            Init();
            Content = init;
            if (init is FwPath)
            {
                SepB = "/";
                Image = "ico_path.png";
                var cnt = (FwPath)init;
                Display = cnt.Title;
                ToolTip = null;
                // A path always offers ":on" as its first child, ahead of its own items.
                Items.Add(new PlaceItemContent(":on", new List<object>()));
                // ReSharper disable PossibleMultipleEnumeration
                foreach (var item in cnt.Items)
                {
                    Items.Add(item);
                }
                SendOnSelect = false;
                // ReSharper restore PossibleMultipleEnumeration
            }

            if (init is FwParameter)
            {
                Image = "ico_property.png";
                var cnt = (FwParameter)init;
                Display = cnt.Title;
                ToolTip = cnt.Description;
            }

            if (init is PlaceItemContent)
            {
                var cnt = (PlaceItemContent)init;
                Image = cnt.Image ?? "ico_path.png";
                // The item shares the content's Items list rather than keeping the new one.
                Items = cnt.Items;
                Display = cnt.Title;
                SepA = cnt.SepA;
                SepB = cnt.SepB;
                ToolTip = null;
                SendOnSelect = cnt.SendOnSelect;
                // Set last through the property; Content here is not a parameter, so this only
                // stores the flag.
                SetValues = cnt.SetValues;
            }
        }

        public int CursorPos;
        public int CursorPosAfter;
        public List<object> Items;

        private void Init()
        {
            SepA = "";
            SepB = "";
            Branch = "";
            Command = "";
            Remains = "";
            if (Items == null)
            {
                Items = new List<object>();
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first hit wins. A Display containing "/" is compared
        /// against Branch plus Remains, so Display "a/b" with Branch "a" and Remains "/b" gives
        /// FullPar.
        /// </summary>
        public MatchRes Match()
        {
            // item path and parameter
            if (Display.Contains("/"))
            {
                if (Display == (Branch + Remains))
                {
                    return MatchRes.FullPar;
                }
                return Display.StartsWith(Branch + Remains) ? MatchRes.Part : MatchRes.None;
            }
            
            // parameter value
            if (Content is FwParameter)
            {
                // A parameter followed by a comma, as in Branch "gain" with Remains ",5", gives
                // FullPar.
                if (Display == Branch && Remains.Length > 0 && Remains[0] == ',')
                {
                    return MatchRes.FullPar;
                }
            }

            // path without parameter
            else if (Display == Branch && Remains.Length > 0 && PlaceHolder.Separators.Contains(Remains[0]))
            {
                // Only non-parameter items reach this test; a name followed by any separator, as
                // in Branch "net" with Remains "/x", gives FullPath.
                return MatchRes.FullPath;
            }

            if (Display == Branch)
            {
                return MatchRes.Full;
            }
            if (Display.StartsWith(Branch))
            {
                return MatchRes.Part;
            }
            if (Branch == "")
            {
                return MatchRes.Part;
            }
            return MatchRes.None;    
        }

        public string AddPath()
        {
            return SepA + Display + SepB;
        }

        public void SpinDown()
        {
            // Leaves only the text after this item's token as the Command for the next PlaceHolder
            // level.
            Command = Remains;
        }

        public string Replace => CPath + (SepA + Display + SepB);
    }
}
