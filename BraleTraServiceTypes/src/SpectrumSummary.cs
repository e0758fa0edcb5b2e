/*
 * Carries two epoch signal summaries for a spectrum, each held in a backing field. Replacing
 * either one raises PropertyChanged with that property's own name, so bound views refresh.
 */
namespace BraleTra.ServiceTypes {
    using System.ComponentModel;
    using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	
	
	/// <summary>
	/// Сумирика спектрум данных и статистики
	/// </summary>
    public class SpectrumSummary : object, System.ComponentModel.INotifyPropertyChanged {
        
        private EpochSignalSummary _signalSummary;
        
        private EpochSignalSummary _signalSummaryP;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps the null check and the call on the same delegate, even if a
            // handler unsubscribes in between.
            var propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public EpochSignalSummary signal_summary
        {
            get
            {
                return this._signalSummary;
            }
            set
            {
                this._signalSummary = value;
                // The name passed matches the property name exactly, underscore included, so
                // bindings to it refresh.
                this.RaisePropertyChanged("signal_summary");
            }
        }
        public EpochSignalSummary signal_summary_p
        {
            get
            {
                return this._signalSummaryP;
            }
            set
            {
                this._signalSummaryP = value;
                this.RaisePropertyChanged("signal_summary_p");
            }
        }
	}
}
