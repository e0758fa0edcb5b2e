/*
 * Lets the user save, save as, switch and delete grid templates. Each template records the grid
 * columns with format, type, tag and min/max, the visible receiver rows, and an epochs value.
 * Templates live in MetricStatus.Templates, and changes copy that list into
 * Config.MetricTemplates. The current template's name goes to one Config entry in NetView mode and
 * another in hub mode. The text box suggests "Template_N", taking the first free N counting up
 * from the template count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using C1.WPF.FlexGrid;
using BraleTra.ServiceTypes;
using LocalResources.Properties;
using NetControlLibrary.Core;
using NetControlLibrary.Views.CycleSlips;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace NetControlLibrary.Views.Controls
{
  public partial class MetricTemplateControl
  {
    public MetricsTest MetricStatus { get; set; }
    public ExpressionFlexGrid Grid { get; private set; }

    public MetricTemplateControl(ExpressionFlexGrid grid, MetricsTest metricStatus)
    {
      Grid = grid;
      MetricStatus = metricStatus;
      InitializeComponent();
    }

    /// <summary>
    /// Snapshots the grid under the current name and copies it into every template with that name.
    /// It then stores the list and name and refreshes the suggestion.
    /// </summary>
    private void SaveTemplate(object sender, RoutedEventArgs routedEventArgs)
    {
      var gridTemplate = GetTemplate(MetricStatus.Template.Name);
      foreach (var template in MetricStatus.Templates.Where(t => t.Name == MetricStatus.Template.Name))
      {
        template.Columns = gridTemplate.Columns;
        template.Receivers = gridTemplate.Receivers;
        template.EpochsAcc = gridTemplate.EpochsAcc;
      }
      UpdateTemplates(MetricStatus.Template.Name);
      SetTbTemplate();
    }

    private void SaveTemplateAs(object sender, RoutedEventArgs e)
    {
      // A Yes answer on an existing name makes that template the current one and goes to the plain
      // save; any other answer saves nothing. A new name adds a new template below.
      if (MetricStatus.Templates.Any(t => t.Name == tbTemplate.Text))
      {
        if (UIUtilities.ShowConfirmationMessageBox(string.Format(CultureInfo.InvariantCulture, "Template {0} will be overwritten?", tbTemplate.Text)) == MessageBoxResult.Yes)
        {
          MetricStatus.Template = MetricStatus.Templates.First(t => t.Name == tbTemplate.Text);
          SaveTemplate(null, null);
        }
        return;
      }
      // A new name makes the snapshot current and appends it to the list.
      var newTemplate = GetTemplate(tbTemplate.Text);
      MetricStatus.Template = newTemplate;
      MetricStatus.Templates.Add(newTemplate);
      UpdateTemplates(MetricStatus.Template.Name);
      SetTbTemplate();
    }

    private GridTemplate GetTemplate(string name)
    {
      // Type is stored as its full name, and a missing tag becomes an empty string.
      var columns = Grid.Columns.Select
          (col => new GridColumn
          {
            ColumnName = col.ColumnName,
            DataType = col.DataType.FullName,
            Format = col.Format,
            Tag = col.Tag == null ? string.Empty : col.Tag.ToString(),
          }).ToList();

      foreach (var column in columns)
      {
        // Every column name must be a key in ColumnMin and ColumnMax.
        column.Min = Grid.ColumnMin[column.ColumnName];
        column.Max = Grid.ColumnMax[column.ColumnName];
      }
      return new GridTemplate
      {
        Name = name,
        Columns = columns,
        Receivers = Grid.Rows.Where(row => row.Visible && row.Tag != null).Select(row => (UUID) row.Tag).ToList(),
        EpochsAcc = MetricStatus.Template.EpochsAcc
      };
    }

    private void UpdateTemplates(string name)
    {
      Config.Instance.MetricTemplates = MetricStatus.Templates.ToList();
      SaveTemplateToConfig(name);
    }

    private void SetTbTemplate()
    {
      // Runs on the control's dispatcher because it sets the text box.
      Dispatcher.Invoke(() => SetNewTemplateName(MetricStatus.Templates.Count));
    }

    private static void SaveTemplateToConfig(string name)
    {
      if (Controller.IsNetView)
        Config.Instance.MetricTemplate = name;
      else
        Config.Instance.HubMetricTemplate = name;
    }

    private void SetTemplate()
    {
      MetricStatus.SetTemplate(Controller.IsNetView ? Config.Instance.MetricTemplate : Config.Instance.HubMetricTemplate);
    }

    private void TemplateChanged(object sender, SelectionChangedEventArgs e)
    {
      // Only the first newly selected item counts.
      if (e.AddedItems.Count == 0)
        return;
      var gridTemplate = e.AddedItems[0] as GridTemplate;
      if (gridTemplate == null)
        return;
      // Stores the name of MetricStatus.Template, not of the item just selected.
      SaveTemplateToConfig(MetricStatus.Template.Name);
      // Selecting the template whose name is in the text box, for example one just added by Save
      // As, does not rebuild the grid. It only moves the suggestion to the next free name.
      if (tbTemplate != null && gridTemplate.Name == tbTemplate.Text)
      {
        SetNewTemplateName(Config.Instance.MetricTemplates.Count);
        return;
      }
      // The grid columns are replaced by the template's columns; receiver visibility is applied
      // only outside NetView.
      Grid.DeleteAllColumns();
      Grid.AddAggregateColumns(gridTemplate.Columns.ToList());
      if (!Controller.IsNetView)
        Grid.RowsSetVisible(gridTemplate.Receivers);
      UpdateTemplates(MetricStatus.Template.Name);
    }

    private void DeleteTemplateClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button) || ((Button) sender).Tag == null)
        return;
      if (UIUtilities.ShowConfirmationMessageBox(string.Format(CultureInfo.CurrentUICulture, LocalResources.Properties.Resources.MetricTemplateDeleteConfirmation, ((Button) sender).Tag)) != MessageBoxResult.Yes)
        return;
      // The template is found by the button's tag. Only the list is written back; the stored
      // current-template name stays as it was.
      var template = MetricStatus.Templates.Where(t => t.Name == ((Button) sender).Tag.ToString()).FirstOrDefault();
      MetricStatus.Templates.Remove(template);
      Config.Instance.MetricTemplates = MetricStatus.Templates.ToList();
    }

    public void SetNewTemplateName(int count)
    {
      // Example: with three templates, two of them named Template_3 and Template_4, the method
      // tries 3, then 4, and suggests Template_5.
      var templateName = "Template_" + count;
      if (!MetricStatus.Templates.Any(t => t.Name == templateName))
      {
        tbTemplate.Text = templateName;
        return;
      }
      count++;
      SetNewTemplateName(count);
    }

    private void UserControlLoaded(object sender, RoutedEventArgs e)
    {
      // The starting count is read from the Config list, not from MetricStatus.
      SetNewTemplateName(Config.Instance.MetricTemplates.Count);
    }
  }
}
