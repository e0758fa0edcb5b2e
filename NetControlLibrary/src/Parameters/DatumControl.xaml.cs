/*
 * Builds the datum parameter panel from a parent container's controls. Init takes the parent's
 * control dictionary and places the current-datum and ft entries in their own named slots. It
 * marks the USER entry as a list and shows every remaining entry in InfoPanel. Each control it
 * places is recorded in _items. The IControlContainer queries read only that list through
 * ControlContainer, so they return nothing useful until Init has run.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Parameters
{
    /// <summary>
    /// Interaction logic for DatumControl.xaml
    /// </summary>
    public partial class DatumControl : ItemsControl, IControlContainer
    {
        /// <summary>
        /// CRLF-separated datum codes; Init splits them into the selectable values of the
        /// current-datum control.
        /// </summary>
        private const string Datums = "USER\r\nP90\r\nW84\r\nW72\r\nADI-M\r\nADI-E\r\nADI-F\r\nADI-A\r\nADI-C\r\nADI-D\r\nADI-B\r\nAFG\r\nARF-M\r\nARF-A\r\nARF-H\r\nARF-B\r\nARF-C\r\nARF-D\r\nARF-E\r\nARF-F\r\nARF-G\r\nARS-M\r\nARS-A\r\nARS-B\r\nPHA\r\nBID\r\nCAP\r\nCGE\r\nDAL\r\nEUR_F\r\nEUR_T\r\nLEH\r\nLIB\r\nMAS\r\nMER\r\nMIN-A\r\nMIN-B\r\nMPO\r\nNSD\r\nOEG\r\nPTB\r\nPTN\r\nSCK\r\nSRL\r\nVOR\r\nAIN-A\r\nAIN-B\r\nBAT\r\nEUR-H\r\nHKD\r\nHTN\r\nIND-B\r\nIND-I\r\nINF-A\r\nING-A\r\nING-B\r\nINH-A\r\nIDN\r\nKAN\r\nKEA\r\nNAH-A\r\nNAH-B\r\nNAH-C\r\nFAH\r\nQAT\r\nSOA\r\nTIL\r\nTOY-M\r\nTOY-A\r\nTOY-B\r\nTOY-C\r\nAUA\r\nAUG\r\nEST\r\nEUR-M\r\nEUR-A\r\nEUR-E\r\nEUR-G\r\nEUR-K\r\nEUR-B\r\nEUR-I\r\nEUR-J\r\nEUR-L\r\nEUR-C\r\nEUR-D\r\nEUS\r\nHJO\r\nIRL\r\nOGB-M\r\nOGB-A\r\nOGB-B\r\nOGB-C\r\nOGB-D\r\nMOD\r\nSPK-A\r\nSPK-B\r\nSPK-C\r\nSPK-D\r\nSPK-E\r\nSPK-F\r\nSPK-G\r\nSPK-0\r\nCCD\r\nCAC\r\nNAS-C\r\nNAS-B\r\nNAS-A\r\nNAS-D\r\nNAS-V\r\nNAS-W\r\nNAS-Q\r\nNAS-R\r\nNAS-E\r\nNAS-F\r\nNAS-G\r\nNAS-H\r\nNAS-I\r\nNAS-J\r\nNAS-O\r\nNAS-P\r\nNAS-N\r\nNAS-T\r\nNAS-U\r\nNAS-L\r\nNAR-A\r\nNAR-E\r\nNAR-B\r\nNAR-C\r\nNAR-H\r\nNAR-D\r\nBOO\r\nCAI\r\nCHU\r\nCOA\r\nPRP-M\r\nPRP-A\r\nPRP-B\r\nPRP-C\r\nPRP-D\r\nPRP-E\r\nPRP-F\r\nPRP-G\r\nPRP-H\r\nHIT\r\nSAN-M\r\nSAN-A\r\nSAN-B\r\nSAN-C\r\nSAN-D\r\nSAN-E\r\nSAN-F\r\nSAN-J\r\nSAN-G\r\nSAN-H\r\nSAN-I\r\nSAN-K\r\nSAN-L\r\nZAN\r\nAIA\r\nASC\r\nSHB\r\nBER\r\nDID\r\nFOT\r\nGRA\r\nISG\r\nLCF\r\nASM\r\nNAP\r\nFLO\r\nPLN\r\nPOS\r\nPUR\r\nQUO\r\nSAO\r\nSAP\r\nSGM\r\nTDC\r\nANO\r\nGAA\r\nIST\r\nKEG\r\nMIK\r\nREU\r\nAMA\r\nATF\r\nTRN\r\nASQ\r\nIBE\r\nCAO\r\nCHI\r\nGIZ\r\nEAS\r\nGEO\r\nGUA\r\nDOB\r\nJOH\r\nKUS\r\nLUZ-A\r\nLUZ-B\r\nMID\r\nOHA-M\r\nOHA-A\r\nOHA-B\r\nOHA-C\r\nOHA-D\r\nPIT\r\nSAE\r\nMVS\r\nENW\r\nWAK\r\nBUR\r\nCAZ\r\nEUR-S\r\nGSE\r\nHEN\r\nHER\r\nIND-P\r\nPUK\r\nTAN\r\nVOI\r\nYAC";

        #region IControlContainer Members

        public string Label { get; set; }
        public new object Content { get; set; }
        public bool IsLoaded { get; set; }
        public bool IsTabContainer { get; set; }
        public TabControl TabControl { get; set; }
        /// <summary>
        /// The getter returns the list filled by Init, and assignments are ignored, so every query
        /// below always sees exactly what Init collected.
        /// </summary>
        public new System.Collections.IEnumerable Items
        {
            get { return _items; }
            set { }
        }

        public bool IsCollapsed { get; set; }

        public Dictionary<string, ControlBase> GetControls()
        {
            return ControlContainer.getControls(Items);

        }

        public Dictionary<string, ControlBase> GetEditedControls()
        {
            return ControlContainer.getControls(Items, true);
        }

        public Dictionary<string, ControlBase> GetConfigurationControls()
        {
            return ControlContainer.GetConfigurationControls(Items);
        }

        public Dictionary<string, ControlBase> GetReadOnlyControls()
        {
            return ControlContainer.GetReadOnlyControls(Items);
        }

        #endregion

        private readonly List<Object> _items = new List<Object>(); 

        public DatumControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Requires the parent dictionary to hold the keys cur, ft and USER under /par/pos/datum/;
        /// a missing key throws KeyNotFoundException from the indexer.
        /// </summary>
        public void Init(IControlContainer container)
        {
            Label = "Datum Parameters";

            var groupContainer = container.GetControls();

            // The code list is split with RemoveEmptyEntries, so a trailing or doubled CRLF adds
            // no blank choice.
            var cur = groupContainer["/par/pos/datum/cur"];
            cur.AvailableValues = new List<string>(Datums.Split(new []{"\r\n"}, StringSplitOptions.RemoveEmptyEntries));
            _par_pos_datum_cur.Content = cur;
            _items.Add(cur);
            // Removing the entry keeps the loop below from adding it a second time to _items or
            // InfoPanel.
            groupContainer.Remove("/par/pos/datum/cur");

            _par_pos_datum_ft.Content = groupContainer["/par/pos/datum/ft"];
            _items.Add(groupContainer["/par/pos/datum/ft"]);
            groupContainer.Remove("/par/pos/datum/ft");

            // USER stays in the dictionary, so it is also shown in InfoPanel by the loop below.
            groupContainer["/par/pos/datum/USER"].IsList = true;

            // Whatever is left after the two removals is appended in the dictionary's enumeration
            // order, both to _items and as a ContentPresenter in InfoPanel.
            foreach (var par in groupContainer)
            {
                _items.Add(par.Value);
                InfoPanel.Children.Add(new ContentPresenter { Content = par.Value });
            }
        }
    }
}
