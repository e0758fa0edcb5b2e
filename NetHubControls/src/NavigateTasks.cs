/*
 * Navigation node for automatic tasks with an empty child list. The tasks view is created on the
 * first Load, and the same one is returned afterwards.
 */
using System.Collections.Generic;
using NetHubControls.Views;
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;

namespace NetHubControls
{
    public class NavigateTasks : NavigateItemBase
    {
        private UserControl _control;
        
        public NavigateTasks(NavigateParams nav) : base(nav)
        {
            Title = Resources.AutoTasksString;
            Items = new List<object>();
        }  

        public override UserControl Load()
        {
            return _control ?? (_control = new ViewTasks(Nav));
        }
    }
}
