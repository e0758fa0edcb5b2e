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

        /// <summary>
        /// Returns no view, so callers receive null.
        /// </summary>
        public override System.Windows.Controls.UserControl Load()
        {
            return null;
        }
    }
}
