using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using BraleTra.ServiceTypes;

namespace NetControlLibrary
{
    /// <summary>
    /// A metrics run: the grid templates to choose from, the one in use and the run's state
    /// (Idle until started, Started until the first epoch is accumulated, then Accumulation until
    /// stopped).
    /// </summary>
    public class MetricsTest : INotifyPropertyChanged
    {
        private GridTemplate _template;
        private MetricState _state = MetricState.Idle;

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<GridTemplate> Templates { get; set; }

        /// <summary>
        /// One of Templates, as the template combo shows it.
        /// </summary>
        public GridTemplate Template
        {
            get { return _template; }
            set { _template = value; RaisePropertyChanged("Template"); }
        }

        public MetricState State
        {
            get { return _state; }
            set { _state = value; RaisePropertyChanged("State"); }
        }

        /// <summary>
        /// Uses the template of that name, or the first one when none has it.
        /// </summary>
        public void SetTemplate(string name)
        {
            Template = Templates.FirstOrDefault(t => t.Name == name) ?? Templates.FirstOrDefault();
        }

        public void Start()
        {
            State = MetricState.Started;
        }

        public void Stop()
        {
            State = MetricState.Stopped;
        }

        /// <summary>
        /// Called after each epoch handled; only a started run moves on to Accumulation.
        /// </summary>
        public void Accumulate()
        {
            if (State == MetricState.Started)
                State = MetricState.Accumulation;
        }

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
