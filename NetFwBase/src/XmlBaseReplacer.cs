/*
 * Expands a parsed parameter tree by its replacement rules. Replace first runs ReplaceRec, which
 * swaps each parameter that names a ParameterRule for one copy per rule item. Then, for each
 * top-level path, ReplacePathSearch rebuilds the paths that name a PathRule from that rule's
 * items, and MergePath folds together sibling paths that share a Title. Path Items lists are
 * reassigned in place, so the input tree is changed.
 */
using System.Collections.Generic;
using System.Linq;

namespace NetFwBase
{
    internal class XmlBaseReplacer
    {
        private readonly List<ParameterRule> _parRules;
        private readonly List<PathRule> _pathRules;

        public XmlBaseReplacer(List<ParameterRule> parRules, List<PathRule> pathRules)
        {
            _parRules = parRules;
            _pathRules = pathRules;
        }

        /// <summary>
        /// Parameters at the top level are passed through unchanged. Each top-level path can turn
        /// into zero, one or several merged paths.
        /// </summary>
        public List<object> Replace(List<object> list)
        {
            var replaced = ReplaceRec(list);
            
            var result = new List<object>();
            foreach (var item in replaced)
            {
                
                if (item is FwPath)
                {
                    var replacePathSearch = ReplacePathSearch((FwPath) item);
                    foreach (var replace in replacePathSearch)
                    {
                        MergePath(replace);
                        result.Add(replace);
                    }
                }
                else
                {
                    result.Add(item);
                }
            }
            
            return result;
        }
      
        /// <summary>
        /// Walks the tree depth first and rewrites each path's Items. Items that are neither
        /// FwParameter nor FwPath are dropped.
        /// </summary>
        public List<object> ReplaceRec(List<object> input)
        {
            var result = new List<object>();
            foreach (var item in input)
            {
                if (item is FwParameter)
                {
                    var par = (FwParameter)item;
                    if (par.ReplaceRule != "")
                        result.AddRange(ReplaceParameter(par));
                    else
                        result.Add(par);
                }

                if (item is FwPath)
                {
                    var path = (FwPath)item;
                    path.Items = ReplaceRec(path.Items);
                    result.Add(path);
                }
            }
            return result;
        }

        /// <summary>
        /// Only the first ParameterRule whose Name matches is used, because of the break. With no
        /// match the result is empty, so the parameter disappears. For example, Name "/a/N/v" with
        /// SearchString "N" and items "1" and "2" yields "/a/1/v" and "/a/2/v", with Titles "1" and
        /// "2".
        /// </summary>
        private IEnumerable<object> ReplaceParameter(FwParameter par)
        {
            var target = new List<object>();
            var rules = _parRules.Where(rule => par.ReplaceRule == rule.Name);
            foreach (var r in rules)
            {
                foreach (var s in r.RuleItems)
                {
                    var newchild = FwParameter.Dup(par);
                    newchild.Title = s;
                    newchild.Name = par.Name.Replace(r.SearchString, s);
                    // Descriptions get the item appended for names containing "/pwr/bat", or have
                    // "Band B." replaced by it for names containing "/ajm"; all other descriptions
                    // are copied as they are.
                    if (par.Name.Contains("/pwr/bat"))
                        newchild.Description = newchild.Description + " " + s;
                    else if (par.Name.Contains("/ajm"))
                        newchild.Description = newchild.Description.Replace("Band B.", s);                        
                    target.Add(newchild);                    
                }
                break;
            }
            return target;
        }

        /// <summary>
        /// Uses the first PathRule whose Name equals the path's ReplaceRule and applies each of its
        /// rule items to the path's original Items. The path itself is not kept, since results take
        /// their names from the rule items. With no matching rule the result is empty and the path
        /// vanishes.
        /// </summary>
        private IEnumerable<FwPath> ReplacePath(FwPath path)
        {
            var target = new List<FwPath>();
            foreach (var rule in _pathRules)
            {
                if (path.ReplaceRule != rule.Name) continue;
                var items = path.Items;
                foreach (var pathRuleItem in rule.RuleItems)
                {
                    target.AddRange(BuildPathByRule(pathRuleItem, items, rule.SearchString));
                }
                return target;
            }
            return target;
        }

        /// <summary>
        /// A leaf rule item gets a copy of remainsItems in which parameter names have searchString
        /// replaced by ReplaceString. An inner item instead holds the paths built from its
        /// children, all of them from the same remainsItems. For example, leaf "A" with
        /// ReplaceString "1" and SearchString "N" turns parameter "/p/N" into "/p/1" under path
        /// "A".
        /// </summary>
        private IEnumerable<FwPath> BuildPathByRule(PathRuleItem rule, IEnumerable<object> remainsItems, string searchString)
        {
            var target = new List<FwPath>();
            var newpath = new FwPath
            {
                Title = rule.Name,
                Name = rule.Name,
                ReplaceRule = rule.ReplaceRule,
                Items = new List<object>()
            };
            if (rule.RuleItems.Count == 0)
            {
                newpath.Items = BiuldReplaceTree(remainsItems, searchString, rule.ReplaceString);        
            }
            else
            {
                foreach (var fwPath in rule.RuleItems.SelectMany(ruleItem => BuildPathByRule(ruleItem, remainsItems, searchString)))
                {
                    newpath.Items.Add(fwPath);
                }                
            }
            // A built path that names a rule is expanded again, this time with its own new Items
            // as the source.
            if (newpath.ReplaceRule != "")
                target.AddRange(ReplacePath(newpath));
            else
                target.Add(newpath);
            return target;
        }

        /// <summary>
        /// Expands the path if it names a rule, then does the same for every child path of each
        /// result; parameters stay where they are.
        /// </summary>
        private IEnumerable<FwPath> ReplacePathSearch(FwPath path)
        {
            var list = new List<FwPath>();
            if (path.ReplaceRule != "")
            {
                list.AddRange(ReplacePath(path));
            }
            else
            {
                list.Add(path);
            }
            
            foreach (var path1 in list)
            {
                var res = new List<object>();
                foreach (var item in path1.Items)
                {
                    if (item is FwPath)
                    {
                        res.AddRange(ReplacePathSearch((FwPath)item).Cast<object>());
                    }
                    else
                    {
                        res.Add(item);
                    }                    
                }
                path1.Items = res;                
            }
                        
            return list;
        }
        
        /// <summary>
        /// Builds a new tree: parameters are duplicated with searchString replaced in their Name,
        /// and paths are rebuilt with their Title, Name and ReplaceRule unchanged.
        /// </summary>
        private static List<object> BiuldReplaceTree(IEnumerable<object> localTree, string searchString, string replaceString)
        {
            var result = new List<object>();
            foreach (var o in localTree)
            {
                if (o is FwParameter)
                {
                    var par = (FwParameter)o;
                    var newpar = FwParameter.Dup(par);
                    newpar.Name = par.Name.Replace(searchString, replaceString);
                    result.Add(newpar);
                }
                if (o is FwPath)
                {
                    var path = (FwPath)o;
                    var newpath = new FwPath
                    {
                        Title = path.Title,
                        Name = path.Name,
                        ReplaceRule = path.ReplaceRule,
                        Items = BiuldReplaceTree(path.Items, searchString, replaceString)
                    };
                    result.Add(newpath);
                }
            }
            return result;
        }

        /// <summary>
        /// Sibling paths with the same Title merge into the first one, which gets the later ones'
        /// items appended. Parameters are keyed by Name, so two parameters with the same Name, or a
        /// parameter Name that equals a path Title, make Dictionary.Add throw. Recursion runs after
        /// merging, so the combined children are merged as well.
        /// </summary>
        private static void MergePath(FwPath path)
        {
            var result = new Dictionary<string, object>();
            foreach (var o in path.Items)
            {
                if (o is FwPath)
                {
                    var paf = (FwPath)o;
                    if (result.ContainsKey(paf.Title))
                    {
                        ((FwPath)result[paf.Title]).Items.AddRange(paf.Items);
                    }
                    else
                        result.Add(paf.Title, paf);
                }
                else
                    result.Add(((FwParameter)o).Name, o);
            }
            path.Items = result.Values.ToList();
            foreach (var item in path.Items.OfType<FwPath>())
            {
                MergePath(item);
            }
        }
    }
}
