/*
 * Declares the list contract whose add, refresh and name members SettingsButtons calls.
 */
namespace NetControlLibrary {
    public interface ISettingsList {
        void AddSettings();
        void RefreshSettingsList();
        string SettingsName { get; }
        void RemoveSelectedFromList();
        void Unselect(SetupControl setupControl);
    }
}
