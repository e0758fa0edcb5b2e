using System.Collections.Generic;
using NetClient;

namespace NetControlLibrary
{
    /// <summary>
    /// Navigation node class that represents a specific modem
    /// </summary>
    public class NavigateModem : NavigateItemBase
    {
        /// <summary>
        /// A modem node has no children, and its view is built fresh on each Load.
        /// </summary>
        public NavigateModem(NavigateParams nav) : base(nav) {
            Context = nav.StatusModemInfo;
            Items = new List<object>();
        }

        /// <summary>
        /// Gets and sets context object
        /// </summary>
        public ClientDataModem Context { get; set; }

        public override System.Windows.Controls.UserControl Load()
        {
            return new Views.ViewModem(Nav);
        }
    }
}
