/*
 * A bindable name/value pair of strings that raises PropertyChanged after each assignment to Name
 * or Value.
 */
using System.Runtime.Serialization.Json;
using BraleTra.ServiceTypes;
using LocalResources;
using System.Timers;
using BraleTra;
using System.ComponentModel;
using BraleTra.ServiceTypes.Modem;
using System.ServiceModel.Configuration;

namespace NetClient.ServiceTypesWpfWrapper
{
    public class StringPropery : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Starts as null; RaisePropertyChanged checks for that, so raising with no subscribers
        /// does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        private string _name;
        public string Name
        {
            get { return _name; }
            set { if (_name == "Port") Log.Write("a");  _name = value; RaisePropertyChanged("Name");}
        }
        private string _value;
        public string Value
        {
            get { return _value; }
            // Notifies on every assignment, including when the new string equals the old one.
            set { _value = value; RaisePropertyChanged("Value"); }
        }
    }
}
