/*
 * Turns a markup document and a tree of FwPath and FwParameter nodes into WPF control containers.
 * Each constructor uses the first node of the markup as the root for XmlMarkupReader, builds the
 * nested tree with FwBaseBuilder, and puts the resources on GroupHandler. BuildTab walks the
 * markup categories recursively: a category with sub-categories becomes a TabControl container,
 * and any other category goes to GetContent; a category handler may then replace the result.
 * BuildControl picks a combo box, text box or text block for each parameter from its access flags
 * and type, and BuildToolTip fills its tooltip. FindNodeByPath resolves a slash path against the
 * same tree.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using NetFwBase;

namespace NetControlLibrary.Parameters
{
  /// <summary>
  /// грязный and быдлокодный класс, genereting current markup and manage this
  /// </summary>
  public partial class MarkupBuilder
  {
    /// <summary>
    /// FwBase initialized for markup
    /// </summary>
    private readonly XmlMarkupReader _xmlMarkupReader;


    /// <summary>
    /// Resources with settings controls
    /// </summary>
    private readonly ResourceDictionary _resources;

    /// <summary>
    /// FullTree for Fwbase FwPaths and FwParameters. FwBase transtofirmed to nests instead flat list
    /// </summary>
    private readonly FwPath _fwTree;

    /// <summary>
    /// Only the second constructor sets this, so builders made with the first one pass null to
    /// GroupHandler.ParseCatHandler.
    /// </summary>
    private readonly NavigateParams _nav;

    public MarkupBuilder(XDocument fwBase, XDocument markupBase, ResourceDictionary resources)
    {
      // ToList()[0] throws ArgumentOutOfRangeException on a document with no nodes, and the cast
      // throws InvalidCastException if the first node is not a container.
      var markupRoot = (XContainer)markupBase.Nodes().ToList()[0];
      _xmlMarkupReader = new XmlMarkupReader(markupRoot);
      _resources = resources;
      // The value is stored on GroupHandler rather than on this instance, so it is shared by all
      // builders and the most recently constructed one wins.
      GroupHandler.Resources = resources;
      var fwBaseBuilder = new FwBaseBuilder(fwBase);
      _fwTree = fwBaseBuilder.FullTree;
    }

    public MarkupBuilder(XDocument fwBase, XDocument markupBase, ResourceDictionary resources, NavigateParams nav)
    {
      var markupRoot = (XContainer)markupBase.Nodes().ToList()[0];
      _xmlMarkupReader = new XmlMarkupReader(markupRoot);
      _resources = resources;
      var fwBaseBuilder = new FwBaseBuilder(fwBase);
      _fwTree = fwBaseBuilder.FullTree;
      GroupHandler.Resources = resources;
      _nav = nav;
    }

    /// <summary>
    /// build tab by markupbase
    /// </summary>
    public List<IControlContainer> BuildTab()
    {
      var categories = _xmlMarkupReader.GetCategories();
      return categories.OfType<Category>().Select(GetTabFromCat).ToList();
    }

    /// <summary>
    /// Recurses through the sub-categories, so nesting in the markup gives nested TabControls whose
    /// items are the child containers.
    /// </summary>
    IControlContainer GetTabFromCat(Category cat)
    {
      IControlContainer container;
      var tabs = cat.Items.OfType<Category>().ToList();
      if (tabs.Count > 0)
      {
        var tabControl = new TabControl { Style = (Style)_resources["TabControlStyle"] };
        tabControl.ItemsSource = tabs.Select(GetTabFromCat).ToList();
        container = new ControlContainer { Label = cat.Name, IsTabContainer = true, Content = tabControl };
      }
      else
      {
        container = GetContent(cat);
      }

      // Any handler other than the empty string lets GroupHandler wrap or replace the container
      // built above.
      if (cat.Handler != "")
      {
          container = GroupHandler.ParseCatHandler(cat.Handler, cat, container, _nav);
      }

      return container;
    }

    /// <summary>
    /// Builds one control per parameter with BuildControl and appends them in order to the given
    /// item list.
    /// </summary>
    private void AddToPanel(List<object> items, IEnumerable<FwParameter> list)
    {
      items.AddRange(list.Select(BuildControl).Cast<object>());
    }


    /// <summary>
    /// Tooltip data for a parameter control; ToString always starts with Description and then Name,
    /// and adds an Access, Default Value, Type or Values line, and the reference text, only when
    /// that field is non-empty.
    /// </summary>
    public class ControlToolTip
    {
      public string Name;
      public string Description;
      public string Access;
      public string Type;
      public string Values;
      public string DefaultValue;
      public string ReferenceDescription;

      /// <summary>
      /// Field-by-field copy; since every field is a string, the copy can be changed without
      /// affecting the source.
      /// </summary>
      public ControlToolTip Dup()
      {
          return new ControlToolTip { Name = Name, Description = Description, Type = Type, Access = Access, Values = Values, DefaultValue = DefaultValue, ReferenceDescription = ReferenceDescription};
      }

      public override string ToString()
      {
          string toolTip = Description + "\r\n" + Name;
          if (!string.IsNullOrEmpty(Access))
          {
              toolTip += "\r\nAccess: " + Access;
          }

          if (!string.IsNullOrEmpty(DefaultValue))
          {
              toolTip += "\r\nDefault Value: " + DefaultValue;
          }
          if (!string.IsNullOrEmpty(Type))
          {
              toolTip += "\r\nType: " + Type;
          }
          if (!string.IsNullOrEmpty(Values))
          {
              toolTip += "\r\nValues: " + Values;
          }
          if (!string.IsNullOrEmpty(ReferenceDescription))
          {
              // Tab characters are removed from the reference text before it is appended.
              toolTip += "\r\n" + ReferenceDescription.Replace("\t", string.Empty);
          }
          return toolTip; 
      }
    }

    /// <summary>
    /// A FwParameter node yields just itself. A FwPath yields its direct parameters in Items order,
    /// plus, when recursive, those of nested paths depth-first at the place each sub-path appears.
    /// Any other object yields an empty list.
    /// </summary>
    private static IEnumerable<FwParameter> FindParamsByNode(object node, bool recursively)
    {
      var parameters = new List<FwParameter>();
      if (node is FwPath)
      {
        foreach (object mi in ((FwPath)node).Items)
        {
          if (mi is FwPath)
          {
            if (recursively) { parameters.AddRange(FindParamsByNode(mi, true)); };
          }
          if (mi is FwParameter)
          {
            parameters.Add((FwParameter)mi);
          }
        }
      }
      if (node is FwParameter)
      {
        parameters.Add((FwParameter)node);
      }

      return parameters;
    }


    /// <summary>
    /// Read plus write with type enumerated, boolean or datum_id gives a combo box. Other
    /// read-write types give an Rw text box, write-only gives a W text box, and read-only or no
    /// access gives a text block.
    /// </summary>
    private ContentPresenter BuildControl(FwParameter parameter)
    {
      ContentPresenter cp;
      if (parameter.AccessRead)
      {
        if (parameter.AccessWrite)
        {
          switch (parameter.Type)
          {
            case "enumerated":
            case "boolean":
            case "datum_id":
              // Values is split on commas and each item trimmed, so "on, off" offers "on" and
              // "off".
              var vals = parameter.Values.Split(',').ToList();
              var availablValues = new List<string>();

              if (parameter.Type == "datum_id")
              {
                // For datum_id the ids from Helper.GetDatumIds come first and the declared values
                // are appended after them.
                availablValues = Helper.GetDatumIds();
              }
              availablValues.AddRange(vals.Select(s => s.Trim()));
              cp = new ControlBase
              {
                Label = parameter.Description,
                Name = parameter.Name,
                AvailableValues = availablValues,
                ToolTip = BuildToolTip(parameter),
                Style = (Style)_resources["DefaultComboBox"],
                Access = Access.Rw,
                Resource = "DefaultComboBox"
              };
              cp.Content = cp;
              break;
            default:
              cp = DefTextBox(parameter, Access.Rw);
              break;
          }
        }
        else
        {
          cp = DefTextBlock(parameter);
        }
      }
      else
      {
        cp = parameter.AccessWrite ? DefTextBox(parameter, Access.W) : DefTextBlock(parameter);
      }

      if (cp != null)
      {
        // make tooltiptime == 20 secs
        ToolTipService.SetShowDuration(cp, 20000);
      }
      return cp;
    }

    /// <summary>
    /// The label falls back to the parameter name when the description is empty. Unlike DefTextBox,
    /// no Resource key is set.
    /// </summary>
    private ContentPresenter DefTextBlock(FwParameter parameter)
    {
      ControlBase cp;
      cp = new ControlBase
      {
          Label = parameter.Description == "" ? parameter.Name : parameter.Description,
        Name = parameter.Name,
        ToolTip = BuildToolTip(parameter),
        Style = (Style)_resources["DefaultTextBlock"],
        Access = Access.R,
      };
      cp.Content = cp;
      return cp;
    }

    private ContentPresenter DefTextBox(FwParameter parameter, Access access)
    {
      ControlBase cp;
      cp = new ControlBase
      {
        Label = parameter.Description,
        Name = parameter.Name,
        ToolTip = BuildToolTip(parameter),
        Style = (Style)_resources["DefaultTextBox"],
        Access = access,
        Resource = "DefaultTextBox"
      };
      cp.Content = cp;
      return cp;
    }

    /// <summary>
    /// A doubled slash escapes a literal slash inside a name, so "/a//b" gives the single token
    /// "a/b". A trailing slash asks for a FwPath only, so "/a/b/" returns the FwPath b inside a.
    /// The token before the first slash is skipped because the loop starts at 1. A missing
    /// intermediate name ends the walk and returns null. "" and "/" also give null.
    /// </summary>
    public object FindNodeByPath(string path)
    {
      string path_FWB = path.Replace("//", "{hiddenSlash}");
      var tokens = path_FWB.Split('/').ToList();

      FwPath fwTree = _fwTree;

      object result = null;

      bool IsNodeContainer = false;

      if (tokens.Count() > 0)
      {
          if (tokens.Last() == "") //container
          {
              tokens.RemoveAt(tokens.Count() - 1); //remove container
              IsNodeContainer = true;
          }
      }

      for (int i = 1; i < tokens.Count; i++)
      {
        string lastToken = tokens[i];
        lastToken = lastToken.Replace("{hiddenSlash}", "/");

        bool last = i >= tokens.Count() - 1;
        // On the final token, unless a container was asked for, both parameter titles and path
        // names match.
        if (last && !IsNodeContainer)
        {
          //maybe param or path
          var r = fwTree.Items.Where(c => (
                                          ((c is FwParameter) && ((FwParameter)c).Title == lastToken) ||
                                          (c is FwPath) && ((FwPath)c).Name == lastToken)).ToList();

          object preferd = null;
          // Keeps the last matching parameter, so a parameter wins over a same-named path; if none
          // matches, the first matching path is returned.
          foreach (var parameter in r.OfType<FwParameter>())
          {
            preferd = parameter;
          }

          return preferd ?? r.FirstOrDefault();
        }

        result = fwTree.Items.Where(c => (c is FwPath) && ((FwPath)c).Name == lastToken).FirstOrDefault();

        if (result == null)
        {
          break;
        }

        if (result is FwPath)
        {
          fwTree = (FwPath)result;
        }
      }
      return result;
    }

    /// <summary>
    /// With an empty description only a placeholder text and the name are set, so ToString shows
    /// two lines. Otherwise Access is derived from the flags and stays null, and is left out, when
    /// neither flag is set. Type and Values start null, so += just stores the parameter's strings.
    /// </summary>
    public static MarkupBuilder.ControlToolTip BuildToolTip(FwParameter parameter)
    {
      var tooltip = new ControlToolTip();
      if (parameter.Description == "")
      {
        tooltip.Description = "Description is not available";
        tooltip.Name = parameter.Name;
      }
      else
      {
        tooltip.Description = parameter.Description;
        tooltip.Name = parameter.Name;
        if (parameter.AccessWrite && parameter.AccessRead)
        {
          tooltip.Access = "Read & Write access";
        }
        if ((parameter.AccessWrite && (!parameter.AccessRead)))
        {
          tooltip.Access = "Write only";
        }
        if ((!parameter.AccessWrite && parameter.AccessRead))
        {
          tooltip.Access = "Read only";
        }
        tooltip.DefaultValue = parameter.DefaultValue;
        tooltip.Type += parameter.Type;
        tooltip.Values += parameter.Values;
        tooltip.ReferenceDescription = parameter.ReferenceDescription;
      }
      return tooltip;
    }
  }
}
