/*
 * Data shapes shared by the reader and the replacer. Data bundles the parsed rules, FwPath and
 * FwParameter form the parameter tree, and ParameterRule, PathRule and PathRuleItem describe how
 * nodes marked with a rule expand.
 */
using System.Collections.Generic;

namespace NetFwBase
{
    public class Data
    {
        /// <summary>
        /// Holds PathRule objects, while ParRules holds ParameterRule objects, both typed as
        /// object.
        /// </summary>
        public List<object> PathRules;
        public List<object> ParRules;
    }

    public class FwPath
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string ReplaceRule { get; set; }
        /// <summary>
        /// Mixes FwPath and FwParameter; Sort's casts require that no other type appears here.
        /// </summary>
        public List<object> Items { get; set; }
    }

    public class FwParameter
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string ReplaceRule { get; set; }
        public string Description { get; set; }
        public bool AccessRead { get; set; }
        public bool AccessWrite { get; set; }
        public string Type { get; set; }
        public string Values { get; set; }
        public string DefaultValue { get; set; }
        public string ReferenceDescription { get; set; }

        /// <summary>
        /// Copies every property one by one. All of them are strings or bools, so changing the copy
        /// never affects the source.
        /// </summary>
        public static FwParameter Dup(FwParameter par)
        {
            return new FwParameter
            {
                Name = par.Name,
                Title = par.Title,
                ReplaceRule = par.ReplaceRule,
                Description = par.Description,
                AccessRead = par.AccessRead,
                AccessWrite = par.AccessWrite,
                Type = par.Type,
                Values = par.Values,
                DefaultValue = par.DefaultValue,
                ReferenceDescription = par.ReferenceDescription,
            };
        }
    }

    public class ParameterRule
    {
        public string Name { get; set; }
        public string SearchString { get; set; }
        /// <summary>
        /// Each string becomes a copy's Title and also replaces SearchString in that copy's Name.
        /// </summary>
        public List<string> RuleItems { get; set; }
    }

    public class PathRule
    {
        public string Name { get; set; }
        public string SearchString { get; set; }
        public List<PathRuleItem> RuleItems { get; set; }
    }

    public class PathRuleItem
    {
        public string Name { get; set; }
        public string ReplaceString { get; set; }
        public string ReplaceRule { get; set; }
        /// <summary>
        /// An empty list marks a leaf that rewrites the source items; a non-empty list builds
        /// nested child paths instead.
        /// </summary>
        public List<PathRuleItem> RuleItems { get; set; }
    }
}
