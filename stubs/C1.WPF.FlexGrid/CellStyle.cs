// Stand-in for the vendor library C1.WPF.FlexGrid: the look that a row or column gives its cells
// (CellFactory.ApplyCellStyles applies it).
using System.Windows.Media;

namespace C1.WPF.FlexGrid
{
    public class CellStyle
    {
        public Brush Foreground { get; set; }
    }
}
