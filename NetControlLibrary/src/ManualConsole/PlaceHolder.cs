/*
 * Resolves a typed console command against a tree of PlaceItem nodes, one path segment at a time.
 * The constructor takes the first separator-delimited token of the item's Command as Branch and
 * the text after it as Remains, writing both back onto the caller's item. Descend gives every
 * child that same Branch and Remains and scores each with Match. When the best score reaches Full,
 * it consumes the token through SpinDown and recurses on that child. Otherwise it returns the
 * scored children as help tips.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetControlLibrary.ManualConsole
{
    internal class PlaceHolder
    {
        private readonly PlaceItem _activateItem;
        public static readonly char[] Separators = new[] { '.', ',', '/', '\\', ':' };
        public PlaceHolder(PlaceItem placeItem)
        {
            if (placeItem == null)
            {
                throw new ArgumentNullException("placeItem");
            }

            _activateItem = placeItem;

            // Example: Command "/par/net" splits to "par" and "net", so Branch is "par", IndexOf
            // gives 1, CursorPosAfter is CursorPos + 1 and Remains is "/net".
            var src = _activateItem.Command.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
            if (src.Length <= 0)
            {
                // An empty or separator-only Command leaves Remains and CursorPosAfter as they
                // were.
                _activateItem.Branch = "";
            }
            else
            {
                _activateItem.Branch = src[0];
                var i = _activateItem.Command.IndexOf(_activateItem.Branch);
                if (i >= 0)
                {
                    _activateItem.CursorPosAfter = _activateItem.CursorPos + i;
                    _activateItem.Remains = _activateItem.Command.Substring(i + _activateItem.Branch.Length);
                }
            }
        }

        public DescendResult Descend()
        {
            var result = new DescendResult();

            var pall = new List<PlaceItem>();

            if (_activateItem.Items != null && _activateItem.Items.Count > 0)
            {
                foreach (var o in _activateItem.Items)
                {
                    var b = false;
                    if (o is PlaceItemContent)
                    {
                        b = ((PlaceItemContent)o).SetValues;
                    }
                    // A child's SetValues is forced true once its parent has it; otherwise it
                    // comes from a PlaceItemContent's own flag.
                    var p = new PlaceItem(o)
                    {
                        Branch = _activateItem.Branch,
                        Remains = _activateItem.Remains,
                        SetValues = _activateItem.SetValues ? true : b,
                        CPath = _activateItem.CPath + _activateItem.AddPath()
                    };
                    pall.Add(p);
                }

                var m = pall.Max(item => item.Match());
                // On a tie the first child in Items order wins, since sorting by Display happens
                // only afterwards.
                var s = pall.First(x => x.Match() == m);
                if (s.Match() >= MatchRes.Full)
                {
                    s.SpinDown();
                    // Recursion ends at a node with no children (parsed false) or when no child
                    // reaches Full.
                    return new PlaceHolder(s).Descend();
                }
                pall.Sort((s1, s2) => s1.Display.CompareTo(s2.Display));
                result.match = s.Match();
                result.parsed = true;
                result.helpTip = pall;
                result.selectedHelpTip = s;
                result.path = s.CPath;
            }
            else
            {
                result.parsed = false;
            }
            
            return result;
        }
    }
}
