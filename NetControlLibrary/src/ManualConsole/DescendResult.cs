/*
 * Holds one parse step's outcome: whether it parsed, the unconsumed text, path, help tips and
 * match.
 */
using System.Collections.Generic;

namespace NetControlLibrary.ManualConsole
{
    class DescendResult
    {
        public bool parsed;
        public string remains = "";
        public string path;
        public List<PlaceItem> helpTip;
        public object selectedHelpTip;
        public MatchRes match;
    }
}
