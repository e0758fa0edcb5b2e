// Stand-in for the vendor library C1.WPF: the zoom of C1ListViewerPanel (C1.WPF): fill the viewport,
// show one item, or a fixed factor.
namespace C1.WPF
{
    public struct C1ZoomUnit
    {
        private const int FillKind = 0, OneItemKind = 1, FixedKind = 2;

        public static readonly C1ZoomUnit Fill = new C1ZoomUnit();

        public static readonly C1ZoomUnit OneItem = new C1ZoomUnit { _kind = OneItemKind };

        private int _kind;
        private double _value;

        public C1ZoomUnit(double value)
        {
            _kind = FixedKind;
            _value = value;
        }

        public bool IsFixed
        {
            get { return _kind == FixedKind; }
        }

        public bool IsOneItem
        {
            get { return _kind == OneItemKind; }
        }

        public double Value
        {
            get { return _value; }
        }
    }
}
