/*
 * Holds three on/off display flags for a plot, each starting as true, and raises PropertyChanged
 * whenever one of their setters runs.
 */
namespace SpectrumControls
{
    using System.ComponentModel;

    public class PlotSettings: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when at least one handler is attached, so setting a flag with no
        /// subscribers throws no NullReferenceException.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool _showMean = true;
        public bool ShowMean
        {
            get { return this._showMean; }
            set
            {
                // The event fires on every assignment, even when the new value equals the old one.
                this._showMean = value;
                // The string must match the property name exactly, or bound listeners will not see
                // the change.
                RaisePropertyChanged("ShowMean");
            }
        }

        private bool _showMax = true;
        public bool ShowMax
        {
            get { return this._showMax; }
            set
            {
                this._showMax = value;
                RaisePropertyChanged("ShowMax");
            }
        }

        private bool _showLine = true;
        public bool ShowLine
        {
            get { return this._showLine; }
            set
            {
                this._showLine = value;
                RaisePropertyChanged("ShowLine");
            }
        }


    }
}
