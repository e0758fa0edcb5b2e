// TEMPORARY placeholder (not to be merged): delete when these types are written.
namespace NetControlLibrary {
 public class GridTemplate{} public class GridColumn{} public class CycleSlipStatisticInfo{} public class CycleSlipSatLatchInfo{} public class MetricsTest{} public class AccEpoch{}
}
