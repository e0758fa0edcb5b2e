/*
 * Adapts a task template for editing: its tasks are shown as an observable list of per-type
 * wrappers and are folded back into the template only when the settings are read out. Construction
 * builds the wrappers from TaskTemplate.Tasks; FTP wrappers start loading accounts in the
 * background and batch-file wrappers parse their OutputPath. GetSettingsFromWrapper validates and
 * updates every wrapper, then rebuilds the Tasks array. AddSettingsToBase and EditSetting both go
 * through it before calling the server and clearing Edited.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace NetClient.ServiceTypesWpfWrapper
{
    public class TaskTemplateWrapper4Wpf : SettingsWpfWrapper
    {
        /// <summary>
        /// Built in the constructor after the task wrappers exist.
        /// </summary>
        public RinexSettingsWrapper4Wpf RinexSettingsWrapper;

        public TaskTemplate TaskTemplate
        {
            get { return EditedSettings as TaskTemplate; }
        }


        // TasksWrappersForBinding
        public ObservableCollection<TaskSettingsWrapper> TaskSettingsWrappers
        {
            get { return _taskSettingsWrappers; }
        }

        public bool NotDefault
        {
            get
            {
                // NotDefault is false when TemplateId matches either of the two default template
                // UUIDs.
                var currentUuid = new UUID(TaskTemplate.TemplateId);
                return !(currentUuid == Constants.DefaultDailyTemplateUuid) &&
                       !(currentUuid == Constants.DefaultFileTemplateUuid);
            }
        }

        public string Name
        {
            get { return TaskTemplate.Name; }
            set
            {
                TaskTemplate.Name = value;
                RaisePropertyChanged("Name");
            }
        }

        // Daily
        public bool Daily
        {
            get { return TaskTemplate.Daily; }
            set { TaskTemplate.Daily = value; RaisePropertyChanged("Daily"); }
        }


        // RinexSettings
        public RinexSettings RinexSettings
        {
            get { return TaskTemplate.RinexConvertSettings; }
            set
            {
                TaskTemplate.RinexConvertSettings = value;
                RaisePropertyChanged("RinexSettings");
            }
        }

        // Rinex check box
        public bool IsRinex
        {
            // True when at least one task has RinexConvert set; EditSetting refreshes it for the
            // view.
            get { return TaskTemplate.Tasks.Any(task => task.RinexConvert); }
        }

        private readonly ObservableCollection<TaskSettingsWrapper> _taskSettingsWrappers =
            new ObservableCollection<TaskSettingsWrapper>();

        private void FillTaskSettingsWrappers()
        {
            // A null Tasks array becomes empty so that loading and FillTaskSettings can iterate
            // it.
            if (TaskTemplate.Tasks == null)
                TaskTemplate.Tasks = new TaskSettings[0];
            // Loading passes edit false, so each successful add resets Edited to false.
            foreach (TaskSettings task in TaskTemplate.Tasks)
                AddTask(task, false);
        }

        private TaskSettingsWrapper CreateNewTaskSettingsWrapper(TaskSettings ts)
        {
            // Other types get the plain base wrapper; an exception from the FTP or batch-file
            // setup is caught in AddTask.
            switch (ts.Type)
            {
                case TaskType.FtpUpload:
                    var ftpTsw = new FtpTaskSettingsWrapper(ts, this);
                    ftpTsw.GetFtpAccounts(Client);
                    return ftpTsw;
                case TaskType.RunBatFile:
                    var runBatTsw = new RunBatTaskSettingsWrapper(ts, this);
                    runBatTsw.SetBatFilesRunFromOutput();
                    return runBatTsw;
                default:
                    return new TaskSettingsWrapper(ts, this);
            }
        }

        private void FillTaskSettings()
        {
            foreach (TaskSettingsWrapper taskSettingsWrapper in TaskSettingsWrappers)
            {
                // CheckValid can throw, for example ClientException from a batch-file task with no
                // path; the Tasks array is then not replaced.
                taskSettingsWrapper.CheckValid();
                taskSettingsWrapper.Update();
            }
            // The array follows the wrapper list's order, so tasks added or removed through
            // AddTask and DeleteTask reach the template only here.
            TaskTemplate.Tasks = TaskSettingsWrappers.Select(t => t.TaskSettings).ToArray();
        }

        public TaskTemplateWrapper4Wpf(EditedSettings taskTemplate, Client client)
            : base(taskTemplate, client)
        {
            FillTaskSettingsWrappers();
            RinexSettingsWrapper = new RinexSettingsWrapper4Wpf(this);
        }

        /// <summary>
        /// Reading the source's settings first runs its FillTaskSettings, so an invalid task in the
        /// source throws here; the result of CopySettings then gets its own wrappers.
        /// </summary>
        public TaskTemplateWrapper4Wpf(TaskTemplateWrapper4Wpf taskTemplateWrapper4Wpf)
            : this(taskTemplateWrapper4Wpf.GetSettingsFromWrapper().CopySettings(), taskTemplateWrapper4Wpf.Client)
        {
        }

        /// <summary>
        /// Starts with a random TemplateId, the localized default name and no tasks.
        /// </summary>
        public TaskTemplateWrapper4Wpf(Client client)
            : this(
                new TaskTemplate
                {
                    TemplateId = UUID.Random().ToString(),
                    Name = Resources.TaskTemplate,
                    Tasks = new TaskSettings[0]
                }, client)
        {
        }

        public override string DeleteConfirmationString
        {
            get { return Resources.TemplateDeleteConfirmation; }
        }

        public override SettingsWpfWrapper[] GetWrappersArrayFromServer()
        {
            // Builds one wrapper for each template the server returns, sharing this wrapper's
            // Client.
            return Client.WcfClient.TaskTemplatesGetList().Select(tt => new TaskTemplateWrapper4Wpf(tt, Client)).ToArray();
        }

        public override EditedSettings GetSettingsFromWrapper()
        {
            FillTaskSettings();
            return TaskTemplate;
        }

        public override void AddSettingsToBase()
        {
            Client.WcfClient.TaskTemplateAdd(GetSettingsFromWrapper() as TaskTemplate);
            // Cleared only after the server call returns, so a thrown error leaves Edited
            // unchanged.
            Edited = false;
        }

        public override void DeleteSettingsFromBase()
        {
            // Deletes by TemplateId alone and leaves Edited and the wrapper list untouched.
            Client.WcfClient.TaskTemplateDelete(new UUID(TaskTemplate.TemplateId));
        }

        public override void EditSetting()
        {
            Client.WcfClient.TaskTemplateEdit(GetSettingsFromWrapper() as TaskTemplate);
            Edited = false;
            RaisePropertyChanged("IsRinex");
        }

        public void ExecuteTask()
        {
        }

        public void AddTask(TaskSettings taskSettings, bool edit)
        {
            // A wrapper that fails to build is logged; a loaded task then gets a plain wrapper so
            // it is kept in the template on the next save.
            try
            {
                TaskSettingsWrappers.Add(CreateNewTaskSettingsWrapper(taskSettings));
                Edited = edit;
            }
            catch (Exception e)
            {
                Log.Write(e);
                if (!edit)
                    TaskSettingsWrappers.Add(new TaskSettingsWrapper(taskSettings, this));
            }
        }

        public void DeleteTask(TaskSettingsWrapper taskSettings)
        {
            // Edited becomes true even when the wrapper was not in the list.
            if (TaskSettingsWrappers.Contains(taskSettings))
                TaskSettingsWrappers.Remove(taskSettings);
            Edited = true;
        }

        public string DefaultOutput()
        {
            // Example: DefaultRawPath D:\raw and SeparateBy X give D:\raw\X.
            return Path.Combine(Client.HubParams.HubSettings.DefaultRawPath,
                                Client.HubParams.HubSettings.SeparateBy);
        }

        public string[] SavePathes
        {
            get
            {
                var defaultPaths = Client.HubParams.HubSettings.DefaultRawPaths;
                var list = new List<string>();
                // Produces one path per default raw path; for a Daily template the literal %DATE%
                // folder is appended, as in D:\raw\X\%DATE%.
                foreach (var defaultRawPath in defaultPaths)
                {
                    var path = Path.Combine(defaultRawPath, Client.HubParams.HubSettings.SeparateBy);
                    if (Daily)
                        path = Path.Combine(path, "%DATE%");
                    list.Add(path);
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Each batch-file wrapper reads this as its AvailableSettings.
        /// </summary>
        public object[] BatPathes { get; set; }

        // Выглядит как временное решение, т.к. дефолтные эелементы еще не продуманны.
        // !!! Создает новые TaskSettings, которых нет на сервере.
        // !! Взаимодействует со ViewModel. !!
        public TaskSettings CreateNewTaskSettings(TaskType taskType)
        {
            var newTask = new TaskSettings {Type = taskType};
            // Only Save gets the default raw output path; a new RunBatFile task starts empty and
            // fails CheckValid until a path is set.
            if (taskType == TaskType.Save)
                newTask.OutputPath = DefaultOutput();
            if (taskType == TaskType.RunBatFile)
                newTask.OutputPath = string.Empty;
            return newTask;
        }

        // Создает объект обертку с новым объектом TaskSettings
        // Взаимодействует с ViewModel
        public void AddNewTaskSettingsWrapper(TaskType taskType)
        {
            // Passes edit true, so a successful add marks the template as edited; a failed one is
            // logged and nothing is added.
            AddTask(CreateNewTaskSettings(taskType), true);
        }
    }
}
