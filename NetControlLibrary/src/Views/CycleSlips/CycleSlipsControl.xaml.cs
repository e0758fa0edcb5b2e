/*
 * Shows cycle-slip statistics. The control creates its own CycleSlipFreqInfo as its DataContext,
 * and Update copies values from a CycleSlipStatisticInfo into it for the display to bind to.
 */
using System.Linq;
using System.Windows.Controls;
using BraleTra.ServiceTypes;
using NetClient;

namespace NetControlLibrary.Views.CycleSlips
{
    /// <summary>
    /// Interaction logic for CycleSlipsControl.xaml
    /// </summary>
    public partial class CycleSlipsControl : UserControl
    {
        public CycleSlipsControl()
        {
            // Set before InitializeComponent, so XAML bindings find the object when they are first
            // evaluated.
            DataContext = new CycleSlipFreqInfo();
            InitializeComponent();
        }

        public void Update(CycleSlipStatisticInfo cycleSlipStatisticInfo)
        {
            var cycleSlipFreqInfo = DataContext as CycleSlipFreqInfo;
            // If the DataContext has been replaced with another type, the update is skipped.
            if (cycleSlipFreqInfo == null)
                return;

            // The total spans every SNR level in the statistics, including levels this view does
            // not display.
            var numberOfSatelitesAddedForEachSnr = cycleSlipStatisticInfo.StatCollection.Values
                .Sum(snrStat => snrStat.NSatTotal);

            // Only levels that exist in both collections are copied; the others are ignored.
            var filters = cycleSlipStatisticInfo.StatCollection.Keys.Where(cycleSlipFreqInfo.ContainsKey);

            foreach (int level in filters)
            {
                cycleSlipFreqInfo[level].Nsat = cycleSlipStatisticInfo.StatCollection[level].NSat;
                cycleSlipFreqInfo[level].NsatAver = cycleSlipStatisticInfo.StatCollection[level].NSatAver;
                // Share of satellites at this level: with totals of 30 and 70, the 30 level gets
                // 30*100/100 = 30. A zero total gives 0 instead of dividing by zero.
                cycleSlipFreqInfo[level].SatPersent = numberOfSatelitesAddedForEachSnr > 0
                                                          ? cycleSlipStatisticInfo.StatCollection[level].NSatTotal*100/
                                                            numberOfSatelitesAddedForEachSnr
                                                          : 0;
                cycleSlipFreqInfo[level].Timei = cycleSlipStatisticInfo.StatCollection[level].TimeI;
                cycleSlipFreqInfo[level].Nslip = cycleSlipStatisticInfo.StatCollection[level].NSlip;
                cycleSlipFreqInfo[level].NslipAver = cycleSlipStatisticInfo.StatCollection[level].NSlipAver;
                cycleSlipFreqInfo[level].SlipHour = cycleSlipStatisticInfo.StatCollection[level].NSlipHour;
                
            }
            cycleSlipFreqInfo.AverageElapsed = cycleSlipStatisticInfo.AverageElapsed;
            cycleSlipFreqInfo.AverageSnr = cycleSlipStatisticInfo.AverageSnr;
            cycleSlipFreqInfo.EpochsCount = cycleSlipStatisticInfo.EpochCount;
        }
    }
}
