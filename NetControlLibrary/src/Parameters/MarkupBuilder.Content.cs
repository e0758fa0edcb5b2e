using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NetFwBase;
using GroupItem = NetFwBase.GroupItem;

namespace NetControlLibrary.Parameters
{
  public partial class MarkupBuilder
  {
    /// <summary>
    /// Container of a leaf category or of a group: its items in markup order, a control per
    /// parameter and a container per nested group. Content is an ItemsControl over the same
    /// list, so the templates show it and Items.CurrentItem follows a tab strip bound to it; it
    /// starts at the first nested group container (none when there is none), as the refresh reads
    /// it. The style is the one named by Panel, when the resources hold it.
    /// </summary>
    private ControlContainer GetContent(IContainer cat)
    {
      var items = new List<object>();
      foreach (var item in cat.Items ?? new List<object>())
      {
        var group = item as Group;
        if (group != null)
        {
          // A group handler may drop the group (null), e.g. a modem the model lacks.
          var groupContainer = GroupHandler.ParseHandler(group.Handler, group, GetContent(group), _nav);
          if (groupContainer != null)
          {
            items.Add(groupContainer);
          }
          continue;
        }

        var groupItem = item as GroupItem;
        if (groupItem != null)
        {
          AddGroupItem(items, groupItem, cat);
        }
      }

      var container = new ControlContainer
      {
        Label = cat.Name,
        Items = items,
        Content = new ItemsControl { ItemsSource = items }
      };
      ((ItemsControl)container.Content).Items.MoveCurrentTo(items.OfType<ControlContainer>().FirstOrDefault());
      var style = _resources[cat.Panel ?? string.Empty] as Style;
      if (style != null)
      {
        container.Style = style;
      }
      return container;
    }

    /// <summary>
    /// One control per parameter under the item's path (a folder path gives its parameters, all
    /// levels when the owner asks for it), each followed by what the item's kind asks for; a
    /// handler named on the item then runs on each control and on the whole list.
    /// </summary>
    private void AddGroupItem(List<object> items, GroupItem item, IContainer owner)
    {
      var reset = IsReset(item.Reset) || IsReset(((IReset)owner).Reset);
      var hasHandler = !string.IsNullOrEmpty(item.Handler);
      foreach (var parameter in FindParamsByNode(FindNodeByPath(item.Path ?? string.Empty), owner.GetRecursively))
      {
        AddToPanel(items, new[] { parameter });
        var control = (ControlBase)items.Last();
        if (!string.IsNullOrEmpty(item.Label))
        {
          control.Label = item.Label;
        }
        if (!string.IsNullOrEmpty(item.ToolTip))
        {
          ((ControlToolTip)control.ToolTip).Description = item.ToolTip;
        }
        control.ResetRequired = reset;
        if (hasHandler)
        {
          GroupHandler.HandleGroupItem(control, parameter, _nav, item.Handler);
        }

        // The handlers below take the new control as the last one of the list.
        if (item is DependentItem)
        {
          GroupHandler.HandleDependentItem(items.OfType<ControlBase>().Cast<object>().ToList(), item, _nav);
        }
        else if (item is ConditionItem)
        {
          var conditionItem = (ConditionItem)item;
          var controls = items.OfType<ControlBase>().ToList();
          if (conditionItem.Level == ConditionLevel.Block)
            GroupHandler.HandleBlockConditionItem(controls, conditionItem, _nav);
          else
            GroupHandler.HandleConditionItem(controls, conditionItem, _nav);
        }
        else if (item is HelpItem)
        {
          GroupHandler.HandleHelpItem(control, item, _nav);
        }
        else if (item is EditableArrayItem)
        {
          GroupHandler.HandleEditableArrayItem(items, (EditableArrayItem)item, control);
        }
        else if (item is ArrayIndexItem)
        {
          GroupHandler.HandleArrayIndexItem(items.OfType<ControlBase>().Cast<object>().ToList(), (ArrayIndexItem)item, control);
        }
      }

      // PortOut and TCPStatIP add controls of their own (their items have no parameter path).
      if (hasHandler)
      {
        GroupHandler.HandleGroupItem(items, item, _nav);
      }
    }

    /// <summary>
    /// Reset="true" marks parameters whose change needs a receiver reset.
    /// </summary>
    private static bool IsReset(string reset)
    {
      bool result;
      return bool.TryParse(reset, out result) && result;
    }
  }
}
