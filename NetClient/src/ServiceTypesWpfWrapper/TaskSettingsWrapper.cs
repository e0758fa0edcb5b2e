using System.ComponentModel;
using System.IO;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace NetClient.ServiceTypesWpfWrapper
{
    /// <summary>
    /// Editor of one task of a template; this one saves the file to a folder of the hub. The
    /// output path is edited here and written into TaskSettings by Update, when the template is
    /// saved.
    /// </summary>
    public class TaskSettingsWrapper : INotifyPropertyChanged
    {
        private string _outputPath;

        public TaskSettingsWrapper(TaskSettings taskSettings, TaskTemplateWrapper4Wpf template)
        {
            TaskSettings = taskSettings;
            Template = template;
            _outputPath = taskSettings.OutputPath;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public TaskSettings TaskSettings { get; private set; }

        public TaskTemplateWrapper4Wpf Template { get; private set; }

        public string OutputPath
        {
            get { return _outputPath; }
            set
            {
                _outputPath = value;
                RaisePropertyChanged("OutputPath");
                RaisePropertyChanged("Label");
            }
        }

        public virtual string PathLabelBlock
        {
            get { return Resources.SavingPath; }
        }

        /// <summary>
        /// The folder, chosen among the hub's default paths (AvailableSettings).
        /// </summary>
        public virtual object CurrentSetting
        {
            get { return OutputPath; }
            set
            {
                OutputPath = value as string;
                RaisePropertyChanged("CurrentSetting");
            }
        }

        public virtual object[] AvailableSettings
        {
            get { return Template.SavePathes; }
        }

        public virtual string TypeLabel
        {
            get { return Resources.SaveFileOnServer; }
        }

        public virtual string Label
        {
            get { return OutputPath; }
        }

        public virtual void CheckValid()
        {
            if (string.IsNullOrEmpty(OutputPath))
                throw new ClientException(Resources.EmptySavePath);
        }

        public void Update()
        {
            TaskSettings.OutputPath = OutputPath;
        }

        /// <summary>
        /// A change of the task is a change of its template.
        /// </summary>
        public void Edit(bool edit)
        {
            Template.Edited = edit;
        }

        /// <summary>
        /// Appends a path argument (%DATE%, %RECEIVER_ID%, ...) as a sub-folder of the path.
        /// </summary>
        public void AddPathArguments(string tag)
        {
            OutputPath = Path.Combine(OutputPath ?? string.Empty, tag);
            Edit(true);
        }

        public override string ToString()
        {
            return Label;
        }
    }
}
