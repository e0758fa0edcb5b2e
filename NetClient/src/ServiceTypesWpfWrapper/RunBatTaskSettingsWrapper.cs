/*
 * Keeps a batch-file task's OutputPath in step with two editable fields, the file path and its
 * arguments. Setting either field rebuilds OutputPath as the quoted path followed by the
 * arguments, and SetBatFilesRunFromOutput does the reverse when a stored task is loaded.
 * CurrentSetting is an alias for BatFilePath, and the choice list comes from the template's
 * BatPathes.
 */
using System;
using System.Globalization;
using System.Linq;
using LocalResources.Properties;

namespace NetClient.ServiceTypesWpfWrapper
{
    public class RunBatTaskSettingsWrapper : TaskSettingsWrapper
    {
        public RunBatTaskSettingsWrapper(BraleTra.ServiceTypes.TaskSettings taskSettings, TaskTemplateWrapper4Wpf template)
            : base(taskSettings, template)
        {
        }

        public override string PathLabelBlock
        {
            get { return Resources.CommandLine; }
        }

        public override object CurrentSetting
        {
            get { return BatFilePath; }
            set
            {
                // Goes through the BatFilePath setter, so OutputPath is rebuilt too.
                BatFilePath = value.ToString();
                RaisePropertyChanged("CurrentSetting");
            }
        }

        public override string TypeLabel
        {
            get { return Resources.RunBatchFile; }
        }

        private string _batFilePath;
        public string BatFilePath
        {
            get { return _batFilePath; }
            set
            {
                _batFilePath = value;
                SetOutputForBatFilesRun();
                RaisePropertyChanged("BatFilePath");
            }
        }

        private string _commandLineArguments;
        public string CommandLineArguments
        {
            get { return _commandLineArguments; }
            set
            {
                _commandLineArguments = value;
                SetOutputForBatFilesRun();
                RaisePropertyChanged("CommandLineArguments");
            }
        }

        /// <summary>
        /// Example: path C:\x\run.bat with arguments -v gives "C:\x\run.bat" -v; empty arguments
        /// still leave a trailing space after the closing quote.
        /// </summary>
        public void SetOutputForBatFilesRun()
        {
            // c:\hub_temp\test.bat /path/????
            OutputPath = string.Format(CultureInfo.InvariantCulture, "\"{0}\" {1}", BatFilePath, CommandLineArguments);
        }

        /// <summary>
        /// A quoted OutputPath is split on quote characters so a path with spaces stays whole;
        /// otherwise it is split at the first space after the path, always into at most two parts.
        /// Example: run.bat -v gives path run.bat and arguments -v, and an empty OutputPath gives
        /// zero parts, which clears both fields. Each branch sets both properties, so the final
        /// rebuild of OutputPath uses both new values.
        /// </summary>
        public void SetBatFilesRunFromOutput()
        {
            // ReSharper disable if ArrangeStaticMemberQualifier
            string[] args = OutputPath.Contains('"')
                                ? OutputPath.Split(new[] {'"'}, 2, StringSplitOptions.RemoveEmptyEntries)
                                : OutputPath.Split(new[] {' '}, 2, StringSplitOptions.RemoveEmptyEntries);
            // ReSharper restore ArrangeStaticMemberQualifier
            if (args.Length == 0)
            {
                BatFilePath = string.Empty;
                CommandLineArguments = string.Empty;
            }
            if (args.Length == 1)
            {
                BatFilePath = args[0].Replace("\"", string.Empty);
                CommandLineArguments = string.Empty;
            }
            if (args.Length == 2)
            {
                BatFilePath = args[0].Replace("\"", string.Empty);
                CommandLineArguments = args[1];
            }
        }

        public override void CheckValid()
        {
            // Only the path is required; empty arguments pass.
            if (string.IsNullOrEmpty(BatFilePath))
                throw new ClientException(Resources.EmptyBatchPath);
        }


        public override object[] AvailableSettings
        {
            get { return Template.BatPathes; }
        }
    }
}
