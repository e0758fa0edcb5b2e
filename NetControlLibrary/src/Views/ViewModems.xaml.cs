using System.Windows;
using System.Windows.Documents;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// The modems list: one row per modem node of NavigateModems; a name click selects that node.
    /// </summary>
    public partial class ViewModems
    {
        private readonly NavigateModems _navigateModems;

        public ViewModems(NavigateParams nav, NavigateModems navigateModems)
        {
            InitializeComponent();
            _navigateModems = navigateModems;
            listView.DataContext = navigateModems.View;
        }

        private void NameClick(object sender, RoutedEventArgs e)
        {
            var hyp = (Hyperlink)sender;
            // Tag is bound to the row item, a NavigateModem.
            var modem = (NavigateModem)hyp.Tag;
            _navigateModems.SelectModem(modem.Context.uuid);
        }
    }
}
