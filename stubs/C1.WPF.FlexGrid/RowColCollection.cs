// Stand-in for the vendor library C1.WPF.FlexGrid: the rows or columns of a grid panel, with the
// positions and sizes that GridPanel (C1.WPF.FlexGrid) lays its cells out by. A change of an item or of the
// collection is told as CollectionChanged, which the panels that share it listen to.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace C1.WPF.FlexGrid
{
    internal interface IRowColCollection
    {
        double DefaultSize { get; }

        GridPanel Panel { get; }

        void OnItemChanged();
    }

    public class RowColCollection<T> : ObservableCollection<T>, IRowColCollection where T : RowCol
    {
        private readonly GridPanel _panel;
        private readonly double _defaultSize;
        private double[] _positions;
        private int _frozen;

        internal RowColCollection(GridPanel panel, int defaultSize)
        {
            _panel = panel;
            _defaultSize = defaultSize;
        }

        public int Frozen
        {
            get { return _frozen; }
            set { _frozen = value; OnItemChanged(); }
        }

        public int FirstVisibleIndex
        {
            get { return NextVisible(-1, 1); }
        }

        double IRowColCollection.DefaultSize
        {
            get { return _defaultSize; }
        }

        GridPanel IRowColCollection.Panel
        {
            get { return _panel; }
        }

        internal double DefaultSize
        {
            get { return _defaultSize; }
        }

        public bool IsFrozen(int index)
        {
            return index >= 0 && index < _frozen;
        }

        public double GetFrozenSize()
        {
            return GetItemPosition(Math.Min(_frozen, Count));
        }

        public double GetItemPosition(int index)
        {
            return Positions[Math.Max(0, Math.Min(index, Count))];
        }

        public double GetItemSize(int index)
        {
            return this[index].IsVisible ? this[index].Size : 0;
        }

        public double GetTotalSize()
        {
            return Positions[Count];
        }

        // The index of the item at a position; -1 before the first, Count past the last.
        public int GetItemAt(double position)
        {
            if (position < 0)
                return -1;
            var positions = Positions;
            if (position >= positions[Count])
                return Count;
            int low = 0, high = Count - 1;
            while (low < high)
            {
                int mid = (low + high + 1) / 2;
                if (positions[mid] <= position)
                    low = mid;
                else
                    high = mid - 1;
            }
            return low;
        }

        public IEnumerable<int> EnumerateVisibleElements(int first, int last)
        {
            for (int i = Math.Max(0, first); i <= Math.Min(last, Count - 1); i++)
            {
                if (this[i].IsVisible)
                    yield return i;
            }
        }

        // The nearest visible index from index in steps of step (not index itself), or index.
        internal int NextVisible(int index, int step)
        {
            for (int i = index + step; i >= 0 && i < Count; i += step)
            {
                if (this[i].IsVisible)
                    return i;
            }
            return index;
        }

        // Replaces all items at once, with one notification.
        internal void ResetItems(IEnumerable<T> items)
        {
            foreach (var item in Items)
                item.Collection = null;
            Items.Clear();
            foreach (var item in items)
                Items.Add(item);
            OnItemChanged();
        }

        void IRowColCollection.OnItemChanged()
        {
            OnItemChanged();
        }

        internal void OnItemChanged()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void RemoveItem(int index)
        {
            this[index].Collection = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in Items)
                item.Collection = null;
            base.ClearItems();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].Collection = this;
                this[i]._index = i;
            }
            _positions = null;
            base.OnCollectionChanged(e);
        }

        private double[] Positions
        {
            get
            {
                if (_positions == null)
                {
                    var positions = new double[Count + 1];
                    for (int i = 0; i < Count; i++)
                        positions[i + 1] = positions[i] + GetItemSize(i);
                    _positions = positions;
                }
                return _positions;
            }
        }
    }

    public class RowCollection : RowColCollection<Row>
    {
        internal RowCollection(GridPanel panel, int defaultSize) : base(panel, defaultSize)
        {
        }
    }

    public class ColumnCollection : RowColCollection<Column>
    {
        internal ColumnCollection(GridPanel panel, int defaultSize) : base(panel, defaultSize)
        {
        }

        public Column this[string columnName]
        {
            get { return this.FirstOrDefault(c => c.ColumnName == columnName); }
        }

        public bool Contains(string columnName)
        {
            return this[columnName] != null;
        }

        internal double Indent { get; set; }
    }
}
