// Stand-in for the vendor library C1.WPF.Toolbar: a toolbar button, WPF's Button, that shows its
// command's LabelTitle when it has no content of its own.
using System;
using System.Windows.Controls;

namespace C1.WPF.Toolbar
{
    public class C1ToolbarButton : Button
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            var command = Command as C1ToolbarCommand;
            if (Content == null && command != null)
                Content = command.LabelTitle;
        }
    }
}
