using System.ComponentModel;
using BraleTra.ServiceTypes;

namespace NetClient.ServiceTypesWpfWrapper
{
    /// <summary>
    /// Base of the editors of the hub's settings (connections, accounts, templates, ...): holds the
    /// edited settings and the client that loads and saves them. Any change raised by a wrapper
    /// sets Edited; the views clear it once saved or reset.
    /// </summary>
    public abstract class SettingsWpfWrapper : INotifyPropertyChanged
    {
        private bool _edited;

        protected SettingsWpfWrapper(EditedSettings editedSettings, Client client)
        {
            EditedSettings = editedSettings;
            Client = client;
        }

        /// <summary>
        /// Copy: edits of the new wrapper leave the source's settings as they are.
        /// </summary>
        protected SettingsWpfWrapper(SettingsWpfWrapper settingsWpfWrapper)
            : this(settingsWpfWrapper.EditedSettings.CopySettings(), settingsWpfWrapper.Client)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (propertyName != "Edited")
                Edited = true;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public EditedSettings EditedSettings { get; private set; }

        public Client Client { get; private set; }

        public bool Edited
        {
            get { return _edited; }
            set
            {
                _edited = value;
                RaisePropertyChanged("Edited");
            }
        }

        /// <summary>
        /// Saved by deleting the settings as they were and adding the edited ones, instead of
        /// editing them in place (a changed key such as an NTRIP login).
        /// </summary>
        public bool Replace { get; set; }

        public abstract string DeleteConfirmationString { get; }

        public abstract EditedSettings GetSettingsFromWrapper();

        public abstract void EditSetting();

        /// <summary>
        /// Settings kept one per receiver (site configuration, user settings) are only loaded and
        /// saved: they have no list, saving them adds them, and they cannot be deleted.
        /// </summary>
        public virtual SettingsWpfWrapper[] GetWrappersArrayFromServer()
        {
            return new SettingsWpfWrapper[0];
        }

        public virtual void AddSettingsToBase()
        {
            EditSetting();
        }

        public virtual void DeleteSettingsFromBase()
        {
            throw new System.NotSupportedException();
        }
    }
}
