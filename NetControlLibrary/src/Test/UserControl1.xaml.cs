using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Test
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        /// <summary>
        /// Only loads the markup, which holds nothing but an empty grid.
        /// </summary>
        public UserControl1()
        {
            InitializeComponent();
        }
    }
}
