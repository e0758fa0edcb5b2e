/*
 * Turns the rules XML and the parameters XML into object trees. Rule elements become ParameterRule
 * and PathRule objects, and nested Path and Parameter elements become FwPath and FwParameter.
 * GetDescriptionTree returns the parameter tree as parsed. GetFullTree passes the parameter tree
 * through XmlBaseReplacer with the parsed rules to expand nodes marked with a rule. Both of these
 * trees are sorted by Title, and every public call re-reads the XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace NetFwBase
{
    internal class XmlBaseReader
    {
        private readonly XContainer _xParameters;
        private readonly XContainer _xRules;
        /// <summary>
        /// GetRulesNodes fills these fields and replaces them with new lists on every call, so a
        /// Data object returned earlier keeps its own lists.
        /// </summary>
        private List<object> _parRules = new List<object>();
        private List<object> _pathRules = new List<object>();
        
        public XmlBaseReader(XContainer parameters, XContainer rules)
        {
            _xParameters = parameters;
            _xRules = rules;
        }

        public Data GetRulesTree()
        {
            // Used only for its side effect of refilling the two fields; the combined list it
            // returns is discarded here.
            GetRulesNodes(_xRules);
            return new Data { PathRules = _pathRules, ParRules = _parRules };
        }

        public FwPath GetDescriptionTree()
        {
            // ReplaceRule values are kept on the nodes but not applied, so this tree still holds
            // the unexpanded templates.
            var result = new FwPath { Items = GetBaseNodes(_xParameters) };
            Sort(result);
            return result;
        }

        public FwPath GetFullTree()
        {
            var all = GetBaseNodes(_xParameters);
            // Also resets the rule fields, just as GetRulesTree does.
            var rules = GetRulesNodes(_xRules);
            var parRules = new List<ParameterRule>();
            var pathRules = new List<PathRule>();
            
            foreach (var rule in rules)
            {
                if (rule is ParameterRule)
                    parRules.Add((ParameterRule)rule);
                if (rule is PathRule)
                    pathRules.Add((PathRule)rule);
            }
            
            var replacer = new XmlBaseReplacer(parRules, pathRules);
            all = replacer.Replace(all);
            var result = new FwPath { Items = all };
            Sort(result);
            return result;
        }

        /// <summary>
        /// Every child node must be an element or the foreach cast throws; elements named anything
        /// other than ReplaceParameter or ReplacePath are skipped.
        /// </summary>
        private List<object> GetRulesNodes(XContainer rules)
        {
            _parRules = new List<object>();
            _pathRules = new List<object>();
            var result = new List<object>();
            foreach (XElement node in rules.Nodes().ToList())
            {
                if (node.Name.ToString() == "ReplaceParameter")
                {
                    var name = GetNodeAttribute(node, "Name");
                    var searchstring = GetNodeAttribute(node, "SearchString");
                    // The Cast likewise needs element-only children. Each Parameter child
                    // contributes its Name attribute, for example Name="1" gives "1", and other
                    // children are ignored.
                    var items = node.Nodes().ToList().Cast<XElement>()
                        .Where(parameterRule => parameterRule.Name == "Parameter")
                        .Select(parameterRule => GetNodeAttribute(parameterRule, "Name")).ToList();

                    var parRule = new ParameterRule
                    {
                        Name = name,
                        SearchString = searchstring,
                        RuleItems = items
                    };
                    result.Add(parRule);
                    _parRules.Add(parRule);
                }

                if (node.Name.ToString() == "ReplacePath")
                {
                    var name = GetNodeAttribute(node, "Name");
                    var searchstring = GetNodeAttribute(node, "SearchString");
                    // Each Path child becomes a PathRuleItem tree through GetPathRuleItem.
                    var items =
                        node.Nodes().ToList().Cast<XElement>().Where(parameterRule => parameterRule.Name == "Path")
                            .Select((XElement parameterRule) => GetPathRuleItem(parameterRule)).ToList();

                    var pathRule = new PathRule
                    {
                        Name = name,
                        SearchString = searchstring,
                        RuleItems = items
                    };
                    result.Add(pathRule);
                    _pathRules.Add(pathRule);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a PathRuleItem and recurses into nested Path children to any depth. A leaf gets
        /// an empty list, not null, and BuildPathByRule relies on this to tell leaves from inner
        /// nodes. The replace rule is read from the attribute spelled ReplaseRule.
        /// </summary>
        private static PathRuleItem GetPathRuleItem(XElement parameterRule)
        {
            var result = new PathRuleItem
            {
                Name = GetNodeAttribute(parameterRule, "Name"),
                ReplaceString = GetNodeAttribute(parameterRule, "ReplaceString"),
                ReplaceRule = GetNodeAttribute(parameterRule, "ReplaseRule"),
                RuleItems = new List<PathRuleItem>()
            };
            
            var buildPathByRule = parameterRule.Nodes().ToList().Cast<XElement>().Where(ruleItem => ruleItem.Name == "Path").Select(ruleItem => GetPathRuleItem(ruleItem));
            
            foreach (var pathItem in buildPathByRule)
            {
                result.RuleItems.Add(pathItem);
            }
            
            return result;
        }

        /// <summary>
        /// Keeps document order and turns only Path and Parameter elements into objects, ignoring
        /// elements with other names; nesting comes from GetPathFromNode calling back here.
        /// </summary>
        private static List<object> GetBaseNodes(XContainer nodes)
        {
            var result = new List<object>();
            foreach (XElement node in nodes.Nodes().ToList())
            {
                switch (node.Name.ToString())
                {
                    case "Path":
                        result.Add(GetPathFromNode(node));
                        break;
                    case "Parameter":
                        result.Add(GetParameterFromNode(node));
                        break;
                }
            }

            return result;
        }

        private static FwPath GetPathFromNode(XElement node)
        {
            // Title and Name are both taken from the Name attribute; a missing attribute gives "".
            var pathName = GetNodeAttribute(node, "Name");
            return new FwPath
            {
                Title = pathName,
                Name = pathName,
                ReplaceRule = GetNodeAttribute(node, "ReplaceRule"),
                Items = GetBaseNodes(node)
            };
        }

        private static FwParameter GetParameterFromNode(XElement node)
        {
            // The Title comes from the PathName attribute, while Name comes from Name.
            var title = GetNodeAttribute(node, "PathName");
            var name = GetNodeAttribute(node, "Name");
            var parameter = new FwParameter
            {
                Title = title,
                Name = name,
                ReplaceRule = GetNodeAttribute(node, "ReplaceRule"),
                Description = GetNodeElement(node, "Description"),
            };
            // Access is optional, and without it both flags stay false. When it is present, Read
            // and Write must each parse as a bool; a missing attribute yields "", which makes
            // Boolean.Parse throw FormatException.
            var accessElement = node.Element("Access");
            if (accessElement != null)
            {
                parameter.AccessRead = Boolean.Parse(GetNodeAttribute(accessElement, "Read"));
                parameter.AccessWrite = Boolean.Parse(GetNodeAttribute(accessElement, "Write"));
            }

            parameter.Type = GetNodeElement(node, "Type");
            parameter.Values = GetNodeElement(node, "Values");
            parameter.DefaultValue = GetNodeElement(node, "DefaultValue");
            parameter.ReferenceDescription = GetNodeElement(node, "ReferenceDescription");
            return parameter;
        }

        /// <summary>
        /// Returns "" rather than null for a missing attribute, and the replacer tests ReplaceRule
        /// against "" to mean that no rule applies.
        /// </summary>
        public static string GetNodeAttribute(XElement element, string attribute)
        {
            var result = "";
            var xAttribute = element.Attribute(attribute);
            if (xAttribute != null)
            {
                result = xAttribute.Value;
            }
            return result;
        }

        /// <summary>
        /// Value joins all the text inside the element, including text in any descendants; a
        /// missing element gives "".
        /// </summary>
        public static string GetNodeElement(XContainer element, string elementName)
        {
            var result = "";
            var xElement = element.Element(elementName);
            if (xElement != null)
            {
                result = xElement.Value;
            }
            return result;
        }

        /// <summary>
        /// Orders each path's items by Title in place and then recurses into the child paths.
        /// </summary>
        private static void Sort(FwPath path)
        {
            if (path == null) return;
            if (Constants.NotSortParams.Contains(path.Name))
                return;

            // When both titles parse as int they compare as numbers, so "2" sorts before "10",
            // which a string comparison would reverse. Otherwise the comparison is a
            // culture-sensitive string CompareTo. Every item must be an FwParameter or an FwPath,
            // because anything else fails the FwPath cast.
            path.Items.Sort((s1, s2) =>
                {
                    var value1 = s1 is FwParameter
                        ? ((FwParameter)s1).Title
                        : ((FwPath)s1).Title;

                    var value2 = s2 is FwParameter
                        ? ((FwParameter)s2).Title
                        : ((FwPath)s2).Title;
                    try
                    {
                        int int1, int2;
                        if (int.TryParse(value1, out int1) && int.TryParse(value2, out int2))
                            return int1.CompareTo(int2);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }

                    return value1.CompareTo(value2);
                }
            );
            foreach (var item in path.Items.OfType<FwPath>())
            {
                Sort(item);
            }
        }
    }
}
