/*
 * Pairs a SysSignal with a selection flag that raises PropertyChanged for "IsSelected" on every
 * assignment, even when the value is unchanged. ColumnContent reads IsSelected to choose which
 * columns go into its averaging formula.
 */
using System.ComponentModel;

using BraleTra.ServiceTypes;

namespace NetControlLibrary.Views.CycleSlips {
    /// <summary>
    /// A wrapper for data objects with a selection flag.
    /// </summary>
    public class SysSignalWrapper : INotifyPropertyChanged {
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Class variables

        private bool _isSelected;
        public SysSignal Data { get; set; }

        public bool IsSelected {
            get { return _isSelected; }
            set {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        #endregion
    }
}
