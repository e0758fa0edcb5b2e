using System;
using BraleTra.ServiceTypes;
using NetClient;

namespace NetControlLibrary.Views {
    /// <summary>
    /// Init takes the Client. Navigation targets are addressed by UUID, tab name and group name.
    /// </summary>
    public interface INavigatePanel {
        void Init(Client client);
        event EventHandler<TreeViewSelectedItemChangedEventArgs> NavigationPanelSelectedItemChanged;
        void ShowTerminal ();
        void ShowMetrics ();
        void NavigateToStatus(UUID uuid, string status);
        void NavigateToParams(UUID uuid, string tab, string group);
        void NavigateToTab(string tab);
    }
}
