/*
 * Manual-mode receiver view: sets DataContext to nav.ReceiverInfo, loads the XAML, then
 * initializes Manual with nav and false.
 */
using NetClient;
using System.Windows.Controls;

namespace NetControlLibrary.Views
{
    public partial class ViewReceiverManualMode : UserControl
    {
        public ViewReceiverManualMode(NavigateParams nav)
        {
            DataContext = nav.ReceiverInfo;
            this.InitializeComponent();
            Manual.Init(nav,false);
        }
    }


}
