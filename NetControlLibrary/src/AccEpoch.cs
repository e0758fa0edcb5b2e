using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BraleTra.ServiceTypes;

namespace NetControlLibrary
{
    /// <summary>
    /// Accumulates the SNR averages of the epochs of one run. Each average EpochInfo offers (its
    /// properties ending in "Aver", the names of ExpressionFlexGrid's table columns) is averaged
    /// over the epochs that had a reading of that signal.
    /// </summary>
    public class AccEpoch
    {
        private static readonly PropertyInfo[] Avers = typeof(EpochInfo).GetProperties()
            .Where(p => p.Name.EndsWith("Aver", StringComparison.Ordinal) && p.PropertyType == typeof(double))
            .ToArray();

        private readonly Dictionary<string, double> _sums = new Dictionary<string, double>();
        private readonly Dictionary<string, int> _counts = new Dictionary<string, int>();

        public AccEpoch()
        {
            foreach (var aver in Avers)
            {
                _sums.Add(aver.Name, 0);
                _counts.Add(aver.Name, 0);
            }
        }

        /// <summary>
        /// The number of epochs added so far.
        /// </summary>
        public int Epochs { get; private set; }

        public void UpdateEpoch(EpochInfo epoch)
        {
            Epochs++;
            foreach (var aver in Avers)
            {
                var value = (double) aver.GetValue(epoch, null);
                // EpochInfo gives 0 for a signal that no satellite had in this epoch.
                if (value == 0)
                    continue;
                _sums[aver.Name] += value;
                _counts[aver.Name]++;
            }
        }

        /// <summary>
        /// The accumulated averages, keyed by the EpochInfo property names; 0 where no epoch had a
        /// reading.
        /// </summary>
        public Dictionary<string, double> ResultEpoch()
        {
            return _sums.ToDictionary(s => s.Key, s => _counts[s.Key] > 0 ? s.Value / _counts[s.Key] : 0);
        }
    }
}
