/*
 * Builds three parsed epochs from Telneren message fields and feeds them both to the cycle-slip
 * statistics and to AccEpoch, then checks the per-SNR-level counts, slip rates and averages that
 * come out. The statistics keep state between epochs in a latch dictionary that the caller owns
 * and passes on every call. Reset therefore has to be given the same dictionary and list before
 * feeding starts again.
 */
using System.Collections.Generic;
using System.Linq;
using BraleTra.ServiceTypes;
using NetControlLibrary;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// What the cycle-slip view makes of the epochs it receives: the parsed epochs go into the
    /// statistics that its tables show and into the accumulator of its metrics grid.
    /// </summary>
    public class CycleSlipTests
    {
        /// <summary>
        /// Wraps each message's fields in a DecoderBuffElement marked as Telneren data and parses
        /// the whole set into one EpochInfo. RT carries the epoch time given in ms and SI the
        /// satellites 5 and 12, so every other array holds one value for each of those two
        /// satellites, in that order.
        /// </summary>
        private static EpochInfo Epoch(int ms, string[] ec, string[] e2, string[] sc, string[] s2)
        {
            var messages = new Dictionary<string, string[]>
                {
                    { "RT", new[] { ms.ToString() } }, { "SI", new[] { "5", "12" } },
                    { "EC", ec }, { "E2", e2 }, { "SC", sc }, { "S2", s2 }
                };
            return RcInfoParseMsg.Parse(messages.ToDictionary(m => m.Key, m => new DecoderBuffElement(null)
                {
                    Header = m.Key, DataCode = DecoderDataCode.Telneren, Fields = m.Value.ToList()
                }));
        }

        /// <summary>
        /// The epochs are one second apart, and only satellite 5's counters step: its SC goes from
        /// 3 to 4 into the second epoch, and its S2 from 1 to 2 into the third. Satellite 12's SC
        /// ends as "--" and its E2 stays empty.
        /// </summary>
        private static readonly EpochInfo[] Epochs =
            {
                Epoch(1000, new[] { "44", "32" }, new[] { "30", "" }, new[] { "3", "7" }, new[] { "1", "0" }),
                Epoch(2000, new[] { "44", "32" }, new[] { "", "" }, new[] { "4", "7" }, new[] { "1", "0" }),
                Epoch(3000, new[] { "46", "34" }, new[] { "30", "" }, new[] { "4", "--" }, new[] { "2", "0" })
            };

        [Fact]
        public void EpochsGiveTheSlipsOfEachSnrLevel_ResetStartsAgain()
        {
            var latches = new Dictionary<string, CycleSlipSatLatchInfo>();
            var statistics = new List<CycleSlipStatisticInfo>
                {
                    new CycleSlipStatisticInfo(SatSystem.GPS, Signal.L1), new CycleSlipStatisticInfo(SatSystem.GPS, Signal.P2),
                    new CycleSlipStatisticInfo(SatSystem.GLO, Signal.P1)
                };
            foreach (var epoch in Epochs)
                CycleSlipStatisticInfo.OnEpochData(latches, statistics, epoch);

            var l1 = statistics[0];
            // A fresh CycleSlipFreqInfo lists the SNR levels in this order, and the per-level
            // arrays checked below follow the same order.
            Assert.Equal(new[] { 0, 30, 35, 40, 45, 50 }, new CycleSlipFreqInfo().Values.Select(row => row.Snr));
            // The EC values decide the levels: 32, 32 and 34 fall in level 30, 44 and 44 in level
            // 40, and 46 in level 45. Each level's TimeI counts the samples at or above it and
            // below the next level. The one slip of satellite 5 lands in level 40, where its EC
            // was 44.
            Assert.Equal(new[] { 0, 3, 0, 2, 1, 0 }, l1.StatCollection.Values.Select(s => s.TimeI));
            Assert.Equal(new[] { 0, 0, 0, 1, 0, 0 }, l1.StatCollection.Values.Select(s => s.NSlip));
            // One slip over two one-second samples at level 40 gives 1 / 2 × 3600 = 1800 slips an
            // hour.
            Assert.Equal(1800, l1.StatCollection[40].NSlipHour);
            // The six EC values 44+32+44+32+46+34 sum to 232, averaged over every sample rather
            // than per epoch.
            Assert.Equal(232 / 6.0, l1.AverageSnr, 6);
            Assert.Equal(1, l1.AverageElapsed);
            Assert.Equal(3, l1.EpochCount);

            var p2 = statistics[1];
            // Satellite 5's E2 of 30 in the first and third epochs makes two samples, while the
            // empty E2 of the second epoch adds none. Its S2 step from 1 to 2 counts as the one
            // slip.
            Assert.Equal(2, p2.StatCollection[30].NSatTotal);
            Assert.Equal(1, p2.StatCollection[30].NSlip);
            Assert.Equal(30, p2.AverageSnr);
            Assert.Equal(3, statistics[2].EpochCount);
            // None of these epochs' values reach the GLO P1 statistic, yet its EpochCount still
            // counts all three epochs.
            Assert.Equal(0, statistics[2].StatCollection.Values.Sum(s => s.TimeI));

            // Fed alone after Reset, the epoch whose SC step had counted as a slip now records
            // none, so Reset clears the latches as well as the counts.
            CycleSlipStatisticInfo.Reset(latches, statistics);
            CycleSlipStatisticInfo.OnEpochData(latches, statistics, Epochs[1]);
            Assert.Equal(1, l1.EpochCount);
            Assert.Equal(0, statistics.Sum(s => s.StatCollection.Values.Sum(v => v.NSlip)));
        }

        [Fact]
        public void AccEpochAveragesEachSignalOverTheEpochsThatHadIt()
        {
            var acc = new AccEpoch();
            foreach (var epoch in Epochs)
                acc.UpdateEpoch(epoch);

            var result = acc.ResultEpoch();
            Assert.Equal(3, acc.Epochs);
            // The per-epoch means of the two EC values are 38, 38 and 40, and these are averaged
            // over the three epochs.
            Assert.Equal((38 + 38 + 40) / 3.0, result["GpsCAAver"], 6);
            // Only the first and third epochs have an E2 value, so the average is 30 over those
            // two epochs rather than 20 over three. A signal that no epoch had averages to 0.
            Assert.Equal(30, result["GpsP2Aver"]);
            Assert.Equal(0, result["GloP1Aver"]);
            Assert.Contains(CycleSlipSnrInfo.Messages, m => m.MessageId == "SC");
        }
    }
}
