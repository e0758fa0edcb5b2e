// Stand-in for the vendor library C1.WPF: the table of item lengths that the virtualizing panels
// of C1.WPF scroll through. It keeps each length and their running sums, so that an item's offset
// and the item at an offset are found by a binary search.
using System;

namespace C1.WPF
{
    internal sealed class DoubleSumAggregator
    {
    }

    internal struct AggregatingTableEntry
    {
        internal int Index;
        internal double Offset;
    }

    internal class AggregatingTable<TValue, TAggregator>
    {
        private readonly double[] _lengths;
        private readonly double[] _sums;
        private int _validSums;

        internal AggregatingTable(double[] lengths)
        {
            _lengths = (double[])lengths.Clone();
            _sums = new double[lengths.Length + 1];
        }

        internal int Count
        {
            get { return _lengths.Length; }
        }

        internal double GetLength(int index)
        {
            return _lengths[index];
        }

        internal void Update(int index, double length)
        {
            _lengths[index] = length;
            _validSums = Math.Min(_validSums, index);
        }

        internal double TotalLength()
        {
            return Sum(Count);
        }

        internal AggregatingTableEntry FindByIndex(int index)
        {
            return new AggregatingTableEntry { Index = index, Offset = Sum(index) };
        }

        internal AggregatingTableEntry FindByLength(double length)
        {
            Sum(Count);
            int low = 0, high = Count - 1;
            while (low < high)
            {
                int mid = (low + high + 1) / 2;
                if (_sums[mid] <= length)
                    low = mid;
                else
                    high = mid - 1;
            }
            return new AggregatingTableEntry { Index = low, Offset = _sums[low] };
        }

        private double Sum(int count)
        {
            for (; _validSums < count; _validSums++)
                _sums[_validSums + 1] = _sums[_validSums] + _lengths[_validSums];
            return _sums[count];
        }
    }
}
