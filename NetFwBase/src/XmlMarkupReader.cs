/*
 * Turns an XML markup tree into a nested list of plain objects: categories, groups and several
 * kinds of item. GetNodes is the single dispatcher. It looks at each direct child element's name
 * and hands the element to a builder. The category, group and dependent-item builders call
 * GetNodes again on their own element, so the result nests to any depth. Item builders first build
 * a GroupItem from the shared attributes and then wrap it in the specialised type. Booleans and
 * integers that are missing or fail to parse fall back to false or 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace NetFwBase
{
    public class XmlMarkupReader
    {
        /// <summary>
        /// Root whose direct children GetCategories reads; it is set once in the constructor and
        /// not modified here.
        /// </summary>
        private readonly XContainer _markup;

        public XmlMarkupReader(XContainer root)
        {
            _markup = root;
        }

        /// <summary>
        /// Returns the root's top-level entries in document order; every recognised element kind at
        /// that level is returned, not only categories.
        /// </summary>
        public List<object> GetCategories()
        {
            return GetNodes(_markup);
        }

        /// <summary>
        /// Builds one object per direct child element whose name matches a case below; other
        /// element names and non-element nodes such as text or comments are skipped without error.
        /// Name matching is case-sensitive, and the list keeps document order.
        /// </summary>
        public List<object> GetNodes(XContainer nodes)
        {
            var lst = new List<object>();

            // Nodes() yields only immediate children; deeper levels are reached by the builders
            // that recurse back into this method.
            foreach (var xNode in nodes.Nodes().ToList().OfType<XElement>())
            {
                switch (xNode.Name.ToString())
                {
                    case "Category":
                        {
                            lst.Add(GetCatFromNode(xNode));
                            break;
                        }
                    case "Group":
                        {
                            lst.Add(GetGroupFromNode(xNode));
                            break;
                        }
                    case "GroupItem":
                        {
                            lst.Add(GetGroupItemFromNode(xNode));
                            break;
                        }
                    case "DependentItem":
                        {
                            lst.Add(GetDependentItemFromNode(xNode));
                            break;
                        }
                    case "ValueMap":

                        {
                            lst.Add(GetValueMapFromNode(xNode));
                            break;
                        }
                    case "ConditionItem":
                        {
                            lst.Add(GetConditionItemFromNode(xNode));
                            break;
                        }
                    case "HelpItem":
                        {
                            lst.Add(GetHelpItemFromNode(xNode));
                            break;
                        }
                    case "EditableArrayItem":
                        {
                            lst.Add(GetEditableArrayItemFromNode(xNode));
                            break;
                        }
                    case "ArrayIndexItem":
                        {
                            lst.Add(GetArrayIndexItemFromNode(xNode));
                            break;
                        }
                }
            }

            return lst;
        }

        /// <summary>
        /// Reads one main-to-dependent value pair. Confirmation is true only for text that
        /// bool.TryParse accepts as true, e.g. "True"; "yes" or a missing attribute gives false.
        /// </summary>
        private static object GetValueMapFromNode(XElement node)
        {
            var main = XmlBaseReader.GetNodeAttribute(node, "Main");
            var dependValue = XmlBaseReader.GetNodeAttribute(node, "Value");
            var confirmation = XmlBaseReader.GetNodeAttribute(node, "Confirmation");
            var confirmationOut = false;

            return new MapValue
                                    {
                                        MainValue = main,
                                        DependValue = dependValue,      
                                        Confirmation = string.IsNullOrEmpty(confirmation) || !bool.TryParse(confirmation, out confirmationOut) ? false : confirmationOut,
                                    };
        }

        /// <summary>
        /// Builds the GroupItem that every specialised item starts from. Label and ToolTip are
        /// assigned only when non-empty, so an absent attribute leaves whatever the GroupItem
        /// already holds instead of overwriting it.
        /// </summary>
        private static object GetGroupItemFromNode(XElement node)
        {
            var path = XmlBaseReader.GetNodeAttribute(node, "Path");
            var handler = XmlBaseReader.GetNodeAttribute(node, "Handler");
            var reset = XmlBaseReader.GetNodeAttribute(node, "Reset");

            var groupItem = new GroupItem
                                {
                                    Path = path,
                                    Handler = handler,
                                    Reset = reset
                                };

            var lbl = XmlBaseReader.GetNodeAttribute(node, "Label");
            if (!string.IsNullOrEmpty(lbl)) groupItem.Label = lbl;
            
            var tip = XmlBaseReader.GetNodeAttribute(node, "ToolTip");
            if (!string.IsNullOrEmpty(tip)) groupItem.ToolTip = tip;

            return groupItem;
        }

        /// <summary>
        /// This is an instance method because it recurses through GetNodes. Every recognised child
        /// element must be a ValueMap: any other recognised child yields a non-MapValue object,
        /// Cast throws InvalidCastException, and the whole read stops.
        /// </summary>
        private object GetDependentItemFromNode(XElement node)
        {
            var grItem = GetGroupItemFromNode(node);
            var main = XmlBaseReader.GetNodeAttribute(node, "MainItem");
            var isListStr = XmlBaseReader.GetNodeAttribute(node, "IsList");
            var visibilityStr = XmlBaseReader.GetNodeAttribute(node, "Visibility");
            var isList = false;
            var visibility = false;

            // The as-cast is needed because GetGroupItemFromNode returns object; that method
            // always creates a GroupItem, so the cast does not produce null.
            return new DependentItem(grItem as GroupItem)
            {
                MainItem = main,
                ValueMap = GetNodes(node).Cast<MapValue>().ToList(),
                IsList = string.IsNullOrEmpty(isListStr) || !bool.TryParse(isListStr, out isList) ? false : isList,
                Visibility = string.IsNullOrEmpty(visibilityStr) || !bool.TryParse(visibilityStr, out visibility) ? false : visibility,
            };
        }

        /// <summary>
        /// Condition and Level are parsed case-insensitively, e.g. "equal" gives Equal and "and"
        /// gives AND. A value naming no enum member makes Enum.Parse throw, so both attributes are
        /// effectively required.
        /// </summary>
        private static object GetConditionItemFromNode(XElement node)
        {
            var grItem = GetGroupItemFromNode(node);
            var main = XmlBaseReader.GetNodeAttribute(node, "MainItem");
            var mainValue = XmlBaseReader.GetNodeAttribute(node, "MainValue");
            var ownValue = XmlBaseReader.GetNodeAttribute(node, "OwnValue");
            var condtion = XmlBaseReader.GetNodeAttribute(node, "Condition");
            var level = XmlBaseReader.GetNodeAttribute(node, "Level");

            // An empty MainValue or OwnValue is stored as a string of two double-quote characters
            // rather than being left empty.
            return new ConditionItem(grItem as GroupItem)
            {
                MainItem = main,
                MainValue = string.IsNullOrEmpty(mainValue) ? "\"\"" : mainValue,
                OwnValue = string.IsNullOrEmpty(ownValue) ? "\"\"" : ownValue,
                Condition = (Condition)System.Enum.Parse(typeof(Condition), condtion, true),
                Level = (ConditionLevel)System.Enum.Parse(typeof(ConditionLevel), level, true),
            };
        }

        /// <summary>
        /// CheckValue and Message are stored exactly as read, with no default applied when they are
        /// empty.
        /// </summary>
        private static object GetHelpItemFromNode(XElement node)
        {
            var grItem = GetGroupItemFromNode(node);
            var checkValue = XmlBaseReader.GetNodeAttribute(node, "CheckValue");
            var mesage = XmlBaseReader.GetNodeAttribute(node, "Message");

            return new HelpItem(grItem as GroupItem)
            {
                CheckValue = checkValue,
                Message = mesage,
            };
        }

        /// <summary>
        /// Min and Max fall back to 0 when missing or non-numeric, because int.TryParse writes 0 on
        /// failure; e.g. Min="2" Max="x" gives 2 and 0. No check that Min is at most Max is made
        /// here.
        /// </summary>
        private static object GetEditableArrayItemFromNode(XElement node)
        {
            var grItem = GetGroupItemFromNode(node);
            int min = 0;
            int max = 0;
            int.TryParse(XmlBaseReader.GetNodeAttribute(node, "Min"), out min);
            int.TryParse(XmlBaseReader.GetNodeAttribute(node, "Max"), out max);

            return new EditableArrayItem(grItem as GroupItem)
            {
                Min = min,
                Max = max
            };
        }

        /// <summary>
        /// ArrItem takes the ArrayItem attribute as read; Visibility follows the same rule as
        /// elsewhere and is true only when the text parses as true.
        /// </summary>
        private static object GetArrayIndexItemFromNode(XElement node)
        {
            var groupItem = GetGroupItemFromNode(node);
            var arrayItem = XmlBaseReader.GetNodeAttribute(node, "ArrayItem");
            var visibilityStr = XmlBaseReader.GetNodeAttribute(node, "Visibility");
            var visibility = false;

            return new ArrayIndexItem(groupItem as GroupItem)
            {
                ArrItem = arrayItem,
                Visibility = string.IsNullOrEmpty(visibilityStr) || !bool.TryParse(visibilityStr, out visibility) ? false : visibility,
            };
        }

        /// <summary>
        /// Defaults are applied when Panel or Handler is empty, so a Group element carrying only a
        /// Name yields Panel "DefaultGroup", Handler "DefaultHandler", GetRecursively false, and
        /// its parsed children as Items.
        /// </summary>
        private object GetGroupFromNode(XElement node)
        {
            var name = XmlBaseReader.GetNodeAttribute(node, "Name");
            var panel = XmlBaseReader.GetNodeAttribute(node, "Panel");
            if (string.IsNullOrEmpty(panel)) panel = "DefaultGroup";

            var path = XmlBaseReader.GetNodeAttribute(node, "Path");
            
            var recursivelyStr = XmlBaseReader.GetNodeAttribute(node, "GetRecursively");
            var recursively = false;
            // A failed TryParse writes false into recursively, so an unparsable value also yields
            // false.
            if (!string.IsNullOrEmpty(recursivelyStr)) bool.TryParse(recursivelyStr, out recursively);
            
            var reset = XmlBaseReader.GetNodeAttribute(node, "Reset");
            
            var handler = XmlBaseReader.GetNodeAttribute(node, "Handler");
            if (string.IsNullOrEmpty(handler)) handler = "DefaultHandler";

            return new Group
                                {
                                    Name = name,
                                    Panel = panel,
                                    Path = path,
                                    GetRecursively = recursively,
                                    Reset = reset,
                                    Handler = handler,
                                    Items = GetNodes(node)
                                };
        }

        /// <summary>
        /// Built like a group, except the default panel is "DefaultPanel" and there is no
        /// GetRecursively flag; Items come from recursing into the category's children, which may
        /// include further categories.
        /// </summary>
        private object GetCatFromNode(XElement node)
        {
            var name = XmlBaseReader.GetNodeAttribute(node, "Name");
            var path = XmlBaseReader.GetNodeAttribute(node, "Path");
            var panel = XmlBaseReader.GetNodeAttribute(node, "Panel");
            if (string.IsNullOrEmpty(panel)) panel = "DefaultPanel";
            var handler = XmlBaseReader.GetNodeAttribute(node, "Handler");
            if (string.IsNullOrEmpty(handler)) handler = "DefaultHandler";
            var reset = XmlBaseReader.GetNodeAttribute(node, "Reset");

            return new Category
                                {
                                    Name = name,
                                    Path = path,
                                    Panel = panel,
                                    Handler = handler,
                                    Items = GetNodes(node),
                                    Reset = reset
                                };
        }
    }
}
