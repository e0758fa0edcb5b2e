// Stand-in for the vendor library C1.WPF.FlexGrid: what rows and columns share: visibility,
// styles, merging, a tag, and their place in their collection, which a change tells.
namespace C1.WPF.FlexGrid
{
    public abstract class RowCol
    {
        private bool _visible = true;
        private bool _allowMerging;
        private CellStyle _cellStyle;
        private CellStyle _headerCellStyle;

        internal IRowColCollection Collection;
        internal int _index = -1;

        public object Tag { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; OnChanged(); }
        }

        public bool IsVisible
        {
            get { return _visible; }
        }

        public int Index
        {
            get { return _index; }
        }

        public bool AllowMerging
        {
            get { return _allowMerging; }
            set { _allowMerging = value; OnChanged(); }
        }

        public CellStyle CellStyle
        {
            get { return _cellStyle; }
            set { _cellStyle = value; OnChanged(); }
        }

        public CellStyle HeaderCellStyle
        {
            get { return _headerCellStyle; }
            set { _headerCellStyle = value; OnChanged(); }
        }

        // The size the item takes when it is visible.
        internal abstract double Size { get; }

        internal double DefaultSize
        {
            get { return Collection == null ? 0 : Collection.DefaultSize; }
        }

        internal void OnChanged()
        {
            if (Collection != null)
                Collection.OnItemChanged();
        }
    }
}
