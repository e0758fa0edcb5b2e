/*
 * Declares operations on SettingsWpfWrapper entries: add, delete, edit and replace one entry, plus
 * parameterless Reset and Save.
 */
using NetClient.ServiceTypesWpfWrapper;

namespace NetControlLibrary {
    public interface ISettings {
        void AddSettings(SettingsWpfWrapper settings);
        void DeleteSettings(SettingsWpfWrapper settings);
        void EditSetting(SettingsWpfWrapper settings);
        void Reset();
        void Save();
        void Replace(SettingsWpfWrapper settings);
    }
}
