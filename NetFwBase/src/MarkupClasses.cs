/*
 * Declares the comparison kinds and levels a condition rule is parsed into, and interfaces for
 * markup containers holding child items and for elements carrying a reset value.
 */
using System.Collections.Generic;

namespace NetFwBase
{
    public enum Condition
    {
        Equal,
        NotEqual,
        AND
    }

    public enum ConditionLevel
    {
        Block,
        Confirmation
    }

    public interface IContainer
    {
        string Name { get; set; }

        string Path { get; set; }

        string Panel { get; set; }

        bool GetRecursively { get; set; }
        string Handler { get; set; }
        List<object> Items { get; set; }
    }

    public interface IReset
    {
        string Reset { get; set; }
    }
}
