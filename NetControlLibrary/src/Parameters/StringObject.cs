/*
 * Holds one entry of an editable array: its text Value plus UI flags. Editing and IsChecked raise
 * PropertyChanged. Value and Deleted are plain auto-properties, so bindings are not told when they
 * change.
 */
using System.ComponentModel;

namespace NetControlLibrary.Parameters
{
    public class StringObject : INotifyPropertyChanged
    {
        public string Value { get; set; }

        private bool _editing;
        /// <summary>
        /// Gets or sets the Editing property
        /// </summary>
        public bool Editing
        {
            get { return _editing; }
            set
            {
                _editing = value;
                RaisePropertyChanged("Editing");
            }
        }

        private bool _isChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The null check avoids a NullReferenceException when nothing has subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool IsChecked 
        { 
            get { return _isChecked; } 
            set 
            { 
                _isChecked = value; 
                RaisePropertyChanged("IsChecked");
            } 
        }

        public bool Deleted { get; set; }
    }
}
