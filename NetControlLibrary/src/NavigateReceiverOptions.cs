using LocalResources.Properties;

namespace NetControlLibrary
{
    public class NavigateReceiverOptions : NavigateItemBase
    {
        public NavigateReceiverOptions(NavigateParams nav)
            : base(nav)
        {
            Title = Resources.OptionsString;
        }

        private Views.ViewReceiverOptions _control;

        /// <summary>
        /// The options view is built on the first load and reused.
        /// </summary>
        public override System.Windows.Controls.UserControl Load()
        {
            return _control ?? (_control = new Views.ViewReceiverOptions(Nav));
        }
    }
}
