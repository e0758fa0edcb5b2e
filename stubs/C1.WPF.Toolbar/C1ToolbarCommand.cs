// Stand-in for the vendor library C1.WPF.Toolbar: a toolbar command. It is a RoutedUICommand, so
// that the CommandBindings the views register for it run when a button bound to it is clicked;
// LabelTitle is the command's text, which C1ToolbarButton shows.
using System.Windows.Input;

namespace C1.WPF.Toolbar
{
    public class C1ToolbarCommand : RoutedUICommand
    {
        public string LabelTitle
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
