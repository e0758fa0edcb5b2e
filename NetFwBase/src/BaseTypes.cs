/*
 * Plain data classes for containers and items. Category and Group hold a mixed Items list of
 * Objects. GroupItem is the base for five subclasses that add dependency, condition, help,
 * editable-array and array-index fields. Each subclass constructor copies only Path, Handler and
 * Reset from the GroupItem it is given, so Label and ToolTip stay null. Constants lists the path
 * names that XmlBaseReader.Sort leaves unordered.
 */
using System;
using System.Collections.Generic;

namespace NetFwBase
{
    public static class Constants
    {
        /// <summary>
        /// Sort returns before it reorders or recurses when a path's Name equals one of these, so
        /// that path's whole subtree keeps its document order.
        /// </summary>
        public static readonly string[] NotSortParams = { "inf", "ppp", "link", "raw", "scan", "dev" };
    }



    /// <summary>
    /// Container whose Type field is "c"; unlike Group, it cannot be marked as recursive.
    /// </summary>
    public class Category : IContainer, IReset
    {
        // component type
        public string Type = "c";

        public string Name { get; set; }

        public string Path { get; set; }

        public string Panel { get; set; }

        /// <summary>
        /// Always reads false, and any assignment is discarded, whereas Group stores the value.
        /// </summary>
        public bool GetRecursively { get { return false; } set{} }

        public string Handler { get; set; }
        
        /// <summary>
        /// Typed as Object so that items of different classes can sit in one list; it is null until
        /// something assigns it.
        /// </summary>
        public List<Object> Items { set; get; }
        
        public string Reset {get;set;}
    }
    
    /// <summary>
    /// Container whose Type field is "g", with a GetRecursively flag that it stores.
    /// </summary>
    public class Group : IContainer, IReset
    {
        // component type
        public string Type = "g";

        public string Name { get; set; }

        public string Panel { get; set; }
        
        public string Path { get; set; }
        
        public bool GetRecursively { get; set; }

        public string Handler { get; set; }
        
        public List<Object> Items { set; get; }

        public string Reset {get;set;}
    }
    
    public class GroupItem : IReset
    { 

        public string Path { get; set; }
       
        public string Handler { get; set; }

        public string Reset {get;set;}

        public string Label {get;set;}
        public string ToolTip {get;set;}
    }

    public class DependentItem : GroupItem

    {
        /// <summary>
        /// Copies only Path, Handler and Reset; Label and ToolTip are not carried over, as in the
        /// other GroupItem subclass constructors.
        /// </summary>
        public DependentItem(GroupItem groupItem)
        {
            Path = groupItem.Path;
            Handler = groupItem.Handler;
            Reset = groupItem.Reset;
        }

        public string MainItem { get; set; }
        /// <summary>
        /// Each MapValue in this list pairs a MainValue with a DependValue and a Confirmation flag.
        /// </summary>
        public List<MapValue> ValueMap { get; set; }
        public bool IsList { get; set; }
        public bool Visibility { get; set; }
    }
    
    public class MapValue
    {
        public string MainValue { get; set; }
        public string DependValue { get; set; }
        public bool Confirmation { get; set; }
    }
    
    public class ConditionItem: GroupItem
    {
        public ConditionItem(GroupItem groupItem)
        {
            Path = groupItem.Path;
            Handler = groupItem.Handler;
            Reset = groupItem.Reset;
        }

        public string MainItem { get; set; }
        public string MainValue { get; set; }
        public string OwnValue { get; set; }

        public Condition Condition { get; set; }
        public ConditionLevel Level { get; set; }
    }
    
    public class HelpItem : GroupItem
    {
        public HelpItem(GroupItem groupItem)
        {
            Path = groupItem.Path;
            Handler = groupItem.Handler;
            Reset = groupItem.Reset;
        }

        public string CheckValue { get; set; }
        public string Message { get; set; }
    }
    
    public class EditableArrayItem : GroupItem
    {
        public EditableArrayItem(GroupItem groupItem)
        {
            Path = groupItem.Path;
            Handler = groupItem.Handler;
            Reset = groupItem.Reset;
        }
        
        /// <summary>
        /// Min and Max default to 0 until they are set.
        /// </summary>
        public int Min { get; set; }
        public int Max { get; set; }
    }
    
    public class ArrayIndexItem : GroupItem
    {
        public string ArrItem { get; set; }
        
        public bool Visibility { get; set; }

        public ArrayIndexItem(GroupItem groupItem)
        {
            Path = groupItem.Path;
            Handler = groupItem.Handler;
            Reset = groupItem.Reset;
        }
    }
}
