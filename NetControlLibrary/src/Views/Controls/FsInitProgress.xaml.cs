/*
 * Code-behind that only loads the XAML layout of the init progress control.
 */
using System.Windows.Controls;

namespace NetControlLibrary.Views.Controls
{
    /// <summary>
    /// Interaction logic for FsInitProgress.xaml
    /// </summary>
    public partial class FsInitProgress : UserControl
    {
        public FsInitProgress()
        {
            InitializeComponent();
           
        }
       
    }
}
