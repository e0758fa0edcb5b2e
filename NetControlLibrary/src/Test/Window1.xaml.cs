using System.Windows;

namespace NetControlLibrary.Test
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Window with an empty grid and no code-behind logic.
        /// </summary>
        public Window1()
        {
            InitializeComponent();
        }
    }
}
