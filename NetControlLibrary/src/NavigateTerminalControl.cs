/*
 * Child node of the terminal list that wraps an already built UserControl. Load returns that same
 * control, the title is passed in, and Nav is null.
 */
using System.Windows.Controls;

namespace NetControlLibrary
{
    public class NavigateTerminalControl : NavigateItemBase
    {
        private readonly UserControl _control;
        public NavigateTerminalControl(UserControl control, string title)
            : base(null)
        {
            _control = control;
            Title = title;
        }

        public override System.Windows.Controls.UserControl Load()
        {
            return _control;
        }
    }
}
