/*
 * Builds a tabbed satellite-parameter view from controls taken by path key out of another
 * container, and groups them by satellite system. Init must run before anything else. It fills the
 * per-system load flags and control lists, sets each control's Comment, and wraps each group in a
 * SysContainer whose numbered rows become tab content. Most queries read the merged Items list
 * across all systems, while GetControls and IsLoaded act only on the system of the selected tab.
 * Changing tabs asks an enclosing ViewReceiverParameters to refresh this container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using BraleTra.ServiceTypes;

namespace NetControlLibrary.Parameters
{
  /// <summary>
  /// Interaction logic for ParSatellites.xaml
  /// </summary>
  public partial class ParSatellites : IControlContainer
  {

    /// <summary>
    /// Per-system control lists filled in Init; the GPS and GLO lists also take the controls shown
    /// on their second tab.
    /// </summary>
    private readonly Dictionary<SatSystem, List<object>> _items = new Dictionary<SatSystem, List<object>>();
    /// <summary>
    /// Init adds one flag for every SatSystem value, so IsLoaded can index any selected system;
    /// because Dictionary.Add throws on a key already present, Init can run only once per instance.
    /// </summary>
    private readonly Dictionary<SatSystem, bool> _loaded = new Dictionary<SatSystem, bool>();

    public ParSatellites()
    {
      InitializeComponent();
    }

    public string Label { get; set; }
    public object Content { get; set; }
    /// <summary>
    /// The flag read or written depends on the tab selected at that moment, so the same property
    /// gives different values as the user switches tabs.
    /// </summary>
    bool IControlContainer.IsLoaded
    {
      get { return _loaded[SelectedSys]; }
      set { _loaded[SelectedSys] = value; }
    }

    public bool IsTabContainer { get; set; }
    public TabControl TabControl { get; set; }
    /// <summary>
    /// A new list is built on each read by joining every system's list in dictionary key order;
    /// assignments are discarded, and the member hides the inherited Items.
    /// </summary>
    public new System.Collections.IEnumerable Items
    {
      get
      {
        var items = new List<object>();
        foreach (SatSystem key in _items.Keys)
        {
          items.AddRange(_items[key]);
        }
        return items;
      }
      set { }
    }

    public bool IsCollapsed { get; set; }
    /// <summary>
    /// Reads only the selected system's list; _items holds no ALL entry, so with no TabItem
    /// selected the lookup throws.
    /// </summary>
    public Dictionary<string, ControlBase> GetControls()
    {
      return ControlContainer.getControls( _items[SelectedSys], false );
    }
    /// <summary>
    /// The selected tab's Tag text must match a SatSystem name for Enum.Parse; without a selected
    /// TabItem the result is ALL.
    /// </summary>
    public SatSystem SelectedSys
    {
      get
      {
        TabItem tab = tabControl.SelectedItem as TabItem;
        return tab != null
          ? (SatSystem)Enum.Parse(typeof(SatSystem), tab.Tag.ToString() )
          : SatSystem.ALL;
      }
    }

    public Dictionary<string, ControlBase> GetEditedControls()
    {
      // The typed range variable casts every element of the merged list to ControlBase.
      IEnumerable<ControlBase> controls = from ControlBase item in Items where item.IsChanged select item;

      return ControlContainer.getControls( controls, true );
    }

    public Dictionary<string, ControlBase> GetConfigurationControls()
    {
      // Keeps enabled read-write controls whose value is non-empty, keyed by Name; ToDictionary
      // throws if two such controls share a name.
      return
        ( from control in Items.OfType<ControlBase>() where control.Enabled && control.Access == Access.Rw && !string.IsNullOrEmpty( control.Value ) select control ).ToDictionary(control => control.Name);
    }

    public Dictionary<string, ControlBase> GetReadOnlyControls()
    {
      return ControlContainer.GetReadOnlyControls( Items );
    }

    public void Init( IControlContainer container )
    {
      // Every system starts as not loaded.
      foreach (SatSystem sys in Enum.GetValues(typeof(SatSystem)))
      {
        _loaded.Add(sys, false);
      }
      Label = "Satellite Management";
      var controls = container.GetControls();
      // Each path must exist in the source container, or the dictionary indexer throws.
      var lock_gps = controls["/par/lock/gps/sat"];
      lock_gps.Comment = "Lock";
      var use_gps = controls["/par/pos/gps/sat"];
      use_gps.Comment = "Use";
      var health_gps = controls["/par/pos/gps/health/check"];
      health_gps.Comment = "Health";
      var ura_gps = controls["/par/pos/gps/ura/check"];
      ura_gps.Comment = "Ura";
      var alm_gps = controls["/par/alm/gps"];
      alm_gps.Comment = "Alm";

      _items.Add(SatSystem.GPS, new List<object>()
        { lock_gps, use_gps, health_gps, ura_gps, alm_gps });
      // Rows are labelled 1 to 32, followed by an All row; null fills the columns this system
      // lacks.
      var gpsParContainer = new SysContainer(1, 32, lock_gps, null, use_gps,
        health_gps, ura_gps, alm_gps);
      gpsTab.Content = gpsParContainer;
      var lock_gpsExt = controls["/par/lock/gpsext/sat"];
      lock_gpsExt.Comment = "Lock";
      _items[SatSystem.GPS].Add( lock_gpsExt );
      // Start 33 and size 5 give rows 33 to 37, with only the Lock column filled.
      var gpsParContainerExt = new SysContainer(33, 5, lock_gpsExt, null, null, null, 
        null, null);
      gpsExtTab.Content = gpsParContainerExt;

      var use_glo = controls["/par/pos/glo/sat"];
      use_glo.Comment = "Use";
      var health_glo = controls["/par/pos/glo/health/check"];
      health_glo.Comment = "Health";
      var ura_glo = controls["/par/pos/glo/ura/check"];
      ura_glo.Comment = "Ura";
      var alm_glo = controls["/par/alm/glo"];
      alm_glo.Comment = "Alm";
      _items.Add( SatSystem.GLO, new List<object>()
        { use_glo, health_glo, ura_glo, alm_glo } );
      // The slot tab has no Lock column; lock and use per frequency number go on the next tab.
      var gloParContainer = new SysContainer(1, 24, null, null, use_glo, health_glo,
        ura_glo, alm_glo);
      gloSlotTab.Content = gloParContainer;
      var lock_glo = controls["/par/lock/glo/fcn"];
      lock_glo.Comment = "Lock";
      var use_glo_fcn = controls["/par/pos/glo/fcn"];
      use_glo_fcn.Comment = "Use";
      _items[SatSystem.GLO].Add(lock_glo);
      _items[SatSystem.GLO].Add(use_glo_fcn);
      // Start -7 and size 20 give rows labelled -7 through 12.
      var gloParContainerFcn = new SysContainer(-7, 20, lock_glo, null, use_glo_fcn, null, null, null);
      gloFreqTab.Content = gloParContainerFcn;

      var lock_gal = controls["/par/lock/gal/sat"];
      lock_gal.Comment = "Lock";
      var use_gal = controls["/par/pos/gal/sat"];
      use_gal.Comment = "Use";
      var health_gal = controls["/par/pos/gal/health/check"];
      health_gal.Comment = "Health";
      var ura_gal = controls["/par/pos/gal/ura/check"];
      ura_gal.Comment = "Ura";
      _items.Add( SatSystem.GAL, new List<object>()
        { lock_gal, use_gal, health_gal, ura_gal } );
      var galParContainer = new SysContainer(1, 30, lock_gal, null, use_gal,
        health_gal, ura_gal, null);
      galTab.Content = galParContainer;

 
      var lock_sbas = controls["/par/lock/sbas/sat"];
      lock_sbas.Comment = "Lock";
      var wd_sbas = controls["/par/pos/wd/sat"];
      wd_sbas.Comment = "Wide diff";
      var use_sbas = controls["/par/pos/sbas/sat"];
      use_sbas.Comment = "Use";
      var health_sbas = controls["/par/pos/sbas/health/check"];
      health_sbas.Comment = "Health";
      var ura_sbas = controls["/par/pos/sbas/ura/check"];
      ura_sbas.Comment = "Ura";
      _items.Add( SatSystem.SBAS, new List<object>()
        { lock_sbas, wd_sbas, use_sbas, health_sbas, ura_sbas } );
      // The wide-diff control takes the second column slot, and rows run from 120 to 142.
      var sbasParContainer = new SysContainer(120,23, lock_sbas, wd_sbas,
        use_sbas, health_sbas, ura_sbas, null);
      sbasTab.Content = sbasParContainer;

      var lock_qzss = controls["/par/lock/qzss/sat"];
      lock_qzss.Comment = "Lock";
      var use_qzss = controls["/par/pos/qzss/sat"];
      use_qzss.Comment = "Use";
      var health_qzss = controls["/par/pos/qzss/health/check"];
      health_qzss.Comment = "Health";
      var ura_qzss = controls["/par/pos/qzss/ura/check"];
      ura_qzss.Comment = "Ura";
      _items.Add( SatSystem.QZSS, new List<object>()
        { lock_qzss, use_qzss, health_qzss, ura_qzss } );
      // Rows 193 to 197.
      var qzssParContainer = new SysContainer(193, 5, lock_qzss, null,
        use_qzss, health_qzss, ura_qzss, null);
      qzssTab.Content = qzssParContainer;

      var lock_comp = controls["/par/lock/comp/sat"];
      lock_comp.Comment = "Lock";
      var use_comp = controls["/par/pos/comp/sat"];
      use_comp.Comment = "Use";
      var health_comp = controls["/par/pos/comp/health/check"];
      health_comp.Comment = "Health";
      var ura_comp = controls["/par/pos/comp/ura/check"];
      ura_comp.Comment = "Ura";
      _items.Add( SatSystem.COMPASS, new List<object>()
        { lock_comp, use_comp, health_comp, ura_comp } );
      // Rows 1 to 37.
      var compParContainer = new SysContainer(1, 37, lock_comp, null, use_comp,
        health_comp, ura_comp, null);
      compTab.Content = compParContainer;

      var lock_irnss = controls["/par/lock/irnss/sat"];
      lock_irnss.Comment = "Lock";
      var use_irnss = controls["/par/pos/irnss/sat"];
      use_irnss.Comment = "Use";
      var health_irnss = controls["/par/pos/irnss/health/check"];
      health_irnss.Comment = "Health";
      var ura_irnss = controls["/par/pos/irnss/ura/check"];
      ura_irnss.Comment = "Ura";
      _items.Add( SatSystem.IRNSS, new List<object>()
        { lock_irnss, use_irnss, health_irnss, ura_irnss } );
      // Rows 1 to 7.
      var irnssParContainer = new SysContainer(1, 7, lock_irnss, null, use_irnss,
        health_irnss, ura_irnss, null);
      irnssTab.Content = irnssParContainer;

      // Runs after every system list is filled, so all controls are marked as lists and IsChanged
      // starts false; GetEditedControls then returns nothing until a control changes.
      foreach (var control in Items.OfType<ControlBase>())
      {
        control.IsList = true;
        control.IsChanged = false;
      }
    }

    private void TabControlSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      // When no ViewReceiverParameters is found above the tab control, the selection change does
      // nothing.
      ViewReceiverParameters mainWindow = UiHelper.FindVisualParent<ViewReceiverParameters>(tabControl);
      if (mainWindow != null)
      {
        mainWindow.RefreshTab( this );
      }
    }
  }

  /// <summary>
  /// Lays out one system as rows: one row per satellite index plus a final All row, with each
  /// column's cells taken from a ParSatConverter over that column's control.
  /// </summary>
  public class SysContainer
  {
    public ControlBase CLock { get; set; }
    public ControlBase CGiove { get; set; }
    public ControlBase CUse { get; set; }
    public ControlBase CHealth { get; set; }
    public ControlBase CUra { get; set; }
    public ControlBase CAlm { get; set; }
    public List<SatContainer> Items { get; set; }


    public SysContainer(int startIndex, int size, ControlBase cLock,
                        ControlBase cGiove, ControlBase cUse, ControlBase cHealth, ControlBase cUra, ControlBase cAlm)
    {
      // Each missing column gets the same placeholder with an empty Comment, so none of the C
      // properties is ever null.
      var commentLessControl = new ControlBase{ Comment = "" };
      CLock = cLock ?? commentLessControl;
      CGiove = cGiove ?? commentLessControl;
      CUse = cUse ?? commentLessControl;
      CHealth = cHealth ?? commentLessControl;
      CUra = cUra ?? commentLessControl;
      CAlm = cAlm ?? commentLessControl;
      // Each converter receives the original argument, which may be null, not the placeholder, and
      // each is built with the same size.
      var par_lock = new ParSatConverter(cLock, size);
      var par_giove = new ParSatConverter(cGiove, size);
      var par_use = new ParSatConverter(cUse, size);
      var par_health = new ParSatConverter(cHealth, size);
      var par_ura = new ParSatConverter(cUra, size);
      // The Alm column hides its All cell.
      var par_alm = new ParSatConverter(cAlm, size) { AllItems = {Visible = Visibility.Collapsed} };
      Items = new List<SatContainer>();
      // Row i is labelled startIndex + i and takes element i of every converter's Items; with
      // startIndex 120, row 0 is "120".
      for (int i = 0; i < size; i++)
      {
        Items.Add(new SatContainer
          {
            Label = (startIndex + i).ToString(),
            Lock = par_lock.Items[i],
            Giove = par_giove.Items[i],
            Use = par_use.Items[i],
            Health = par_health.Items[i],
            Ura = par_ura.Items[i],
            Alm = par_alm.Items[i]
          });
      }
      // The All row always comes last, after the numbered rows.
      Items.Add(new SatContainer
        {
          Label = "All",
          Lock = par_lock.AllItems,
          Giove = par_giove.AllItems,
          Use = par_use.AllItems,
          Health = par_health.AllItems,
          Ura = par_ura.AllItems,
          Alm = par_alm.AllItems
        });
    }
  }
  /// <summary>
  /// One display row: a label and the cell from each column's converter.
  /// </summary>
  public class SatContainer
  {
    public string Label { get; set; }
    public ParSatConverter.SatListItem Lock { get; set; }
    public ParSatConverter.SatListItem Giove { get; set; }
    public ParSatConverter.SatListItem Use { get; set; }
    public ParSatConverter.SatListItem Health { get; set; }
    public ParSatConverter.SatListItem Ura { get; set; }
    public ParSatConverter.SatListItem Alm { get; set; }
  }
}
