/*
 * Gathers per-epoch signal summaries for a spectrum and turns them into averages. Each call to
 * CashEpochInfo appends the current Summary's two signal summaries to separate lists, one per
 * signal kind. SetAverageSummary then replaces Summary with the field-by-field mean of each list.
 * These lists are never cleared here, so an average covers every epoch cached since construction.
 */
namespace NetClient.ServiceTypesWpfWrapper
{
    using System.Collections.Generic;
    using System.Linq;
    using BraleTra.ServiceTypes;

    public class SpectrumDataWrapper : SpectrumData
    {
        public List<EpochSignalSummary> SignalSummariesCa;
        public List<EpochSignalSummary> SignalSummariesP;

        /// <summary>
        /// Starts with empty point collections and a Summary whose two signal summaries are
        /// non-null, so CashEpochInfo can be called straight away.
        /// </summary>
        public SpectrumDataWrapper()
        {
            SignalSummariesCa = new List<EpochSignalSummary>();
            SignalSummariesP = new List<EpochSignalSummary>();

            SpectrumPointsFiled = new SmartCollection<SpectrumPoint>();
            SpectrumWidePointsFiled = new SmartCollection<SpectrumPoint>();
            Statistic = new SpectrumStatistic();
            Summary = new SpectrumSummary
                      {
                          signal_summary = new EpochSignalSummary(),
                          signal_summary_p = new EpochSignalSummary()
                      };
            SignalSummariesCa = new List<EpochSignalSummary>();
            SignalSummariesP = new List<EpochSignalSummary>();
        }

        public SpectrumDataWrapper(Bands spectrumTypes) : this()
        {
            Band = spectrumTypes;
        }

        /// <summary>
        /// Null entries are skipped, so the two lists can grow to different counts. For example,
        /// three Ca and two P summaries are averaged separately.
        /// </summary>
        public void CashEpochInfo()
        {
            if (Summary.signal_summary != null)
                SignalSummariesCa.Add(Summary.signal_summary);
            if (Summary.signal_summary_p != null)
                SignalSummariesP.Add(Summary.signal_summary_p);
        }

        /// <summary>
        /// An empty list leaves a default EpochSignalSummary in place, because Average on an empty
        /// sequence would throw. Since Summary is replaced, a later CashEpochInfo caches this
        /// averaged summary as one more epoch.
        /// </summary>
        public void SetAverageSummary()
        {
            EpochSignalSummary signal_summary = new EpochSignalSummary();
            if (SignalSummariesCa.Count > 0)
            {
                signal_summary =new EpochSignalSummary
                {
                    av_el =SignalSummariesCa.Average(s=>s.av_el),
                    av_sn =SignalSummariesCa.Average(s=>s.av_sn),
                    sat_count =SignalSummariesCa.Average(s=>s.sat_count),
                    av_sn_loss =SignalSummariesCa.Average(s=>s.av_sn_loss)
                };

            }
            EpochSignalSummary signal_summary_p = new EpochSignalSummary();
            if (SignalSummariesP.Count > 0)
            {
                signal_summary_p =new EpochSignalSummary
                {
                    av_el =SignalSummariesP.Average(s=>s.av_el),
                    av_sn =SignalSummariesP.Average(s=>s.av_sn),
                    sat_count =SignalSummariesP.Average(s=>s.sat_count),
                    av_sn_loss =SignalSummariesP.Average(s=>s.av_sn_loss)
                };
            }

            Summary = new SpectrumSummary
            {
                signal_summary =signal_summary,
                signal_summary_p =signal_summary_p
            };
        }
    }
}
