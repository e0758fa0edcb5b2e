/*
 * Copies the statistics list into an observable collection that CustomFlexGrid reads by index,
 * with Count giving its size.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BraleTra.ServiceTypes;

namespace NetControlLibrary
{
  public class TransferViewModel
  {
    private ObservableCollection<CycleSlipStatisticInfo> _transfers = new ObservableCollection<CycleSlipStatisticInfo>();

    public int Count { get { return _transfers.Count; } }
    public ObservableCollection<CycleSlipStatisticInfo> Transfers
    {
      get { return _transfers; }
      set { _transfers = value; }
    }

    public TransferViewModel(List<CycleSlipStatisticInfo> statistics)
    {
      // The items are copied into a new collection, so later additions to the passed list do not
      // show here.
      _transfers = new ObservableCollection<CycleSlipStatisticInfo>(statistics);
    }
  }
}
