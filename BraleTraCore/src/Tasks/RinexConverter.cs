/*
 * Runs an external converter that turns one input file into RINEX files, then optionally runs a
 * batch compressor over them and moves the results into the output folder, reporting progress
 * through two events. The settings constructor builds the converter's command line. When either
 * Hatanaka flag is set, it creates a randomly named scratch folder beside the batch file and sends
 * the converter's output there instead of to the output folder. StartConverting runs the converter
 * first and runs a compress step only if the converter finished; the compress variant takes
 * precedence over plain Hatanaka when both flags are set. RinexEventArgs carries the output
 * folder, result, text and current subtask to every handler. Stop raises a faulted finish and then
 * tries to kill the processes held in fields.
 */
#region

using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

#endregion

namespace BraleTra.Core.Tasks {
    /// <summary>
    /// Rinex converter EventArgs
    /// </summary>
    public class RinexEventArgs : EventArgs {
        #region Properties

        /// <summary>
        /// Folder to converted rinex
        /// </summary>
        public string ConvertedFolder { get; private set; }

        /// <summary>
        /// Result of a work
        /// </summary>
        public Result Result { get; private set; }

        /// <summary>
        /// Text informing of converted data
        /// </summary>
        public string Info { get; private set; }

        /// <summary>
        /// Subtask type
        /// </summary>
        public SubTaskType Type { get; private set; }

        #endregion

        /// <summary>
        /// Rinex conter event args
        /// </summary>
        /// <param name="convertedPath">Result folder</param>
        /// <param name="result">Result on convertion</param>
        /// <param name="info">Informations</param>
        /// <param name="type">Subtask type</param>
        public RinexEventArgs(string convertedPath, Result result, string info, SubTaskType type) {
            // Every property has a private setter, so an instance's values are fixed once
            // constructed.
            Info = info;
            ConvertedFolder = convertedPath;
            Result = result;
            Type = type;
        }
    }
  
  
    /// <summary>
    /// TELNEREN to Rinex convertor with Hatanaka compress
    /// </summary>
    public class RinexConverter {
        #region Events

        /// <summary>
        /// Fires while converting
        /// </summary>
        public event EventHandler<RinexEventArgs> ConvertingInformEvent;

        /// <summary>
        /// Fires when converting has completed
        /// </summary>
        public event EventHandler<RinexEventArgs> ConvertingFinishedEvent;

        #endregion

        #region Private fields

        /// <summary>
        /// Full argument string for the converter; the settings constructor builds it as -i "input"
        /// -o "folder" followed by the settings' own arguments.
        /// </summary>
        private string _commandLine;
        /// <summary>
        /// Bare settings arguments without the input and output parts, sent as Info in the first
        /// inform event; only the settings constructor assigns it.
        /// </summary>
        private readonly string _args;
        private string _outputFolder;
        private string _convertorPath;
        private string _hatanakaBatPath;
        private bool _isHatanaka;
        /// <summary>
        /// When both this and _isHatanaka are true, StartConverting runs only the compress variant.
        /// </summary>
        private bool _isHatanakaCompress;
        /// <summary>
        /// Both process fields outlive their using blocks so Abort can reach them.
        /// </summary>
        private Process _rinexProcess;
        private Process _hatanakaProcess;
        /// <summary>
        /// Selects the _comprZ.bat batch variant instead of _compr.bat.
        /// </summary>
        private bool _zCompr;

        /// <summary>
        /// Scratch folder for converter output before compression; readonly and assigned only in
        /// the settings constructor.
        /// </summary>
        private readonly string _hatanakaOutput;
        /// <summary>
        /// Reported in every event; switches to Hatanaka or Compress when that step begins.
        /// </summary>
        private SubTaskType _subTask = SubTaskType.Converting;

        #endregion

        #region Init convertor

        /// <summary>
        /// Rinex converter
        /// </summary>
        /// <param name="commandLine">Commad line for convertor console</param>
        /// <param name="inputFilePath">Input telneren file path</param>
        /// <param name="outputFolder">Name output folder to save rinex files</param>
        /// <param name="convertorPath">Path to convertor (TELNEREN2RNX.exe)</param>
        /// <param name="isHatanaka">Choose to Hatanaka compress or not</param>
        /// <param name="isHatanakaCompress">Choose to Hatanaka compress or not</param>
        /// <param name="zCompr">Zip after Hatanaka compress</param>
        /// <param name="hatanakaBat">Hatanaka convertor path (RNX2CRZ.BAT)</param>
        public RinexConverter(string commandLine, string inputFilePath, string outputFolder, string convertorPath, string hatanakaBat, bool isHatanaka, bool isHatanakaCompress, bool zCompr) {         
            // Stores the arguments as given without creating folders or building a command line,
            // so commandLine must already be complete.
            InitConvertor(commandLine, inputFilePath, outputFolder, convertorPath, hatanakaBat, isHatanaka, isHatanakaCompress, zCompr);
        }

        /// <summary>
        /// Convert TELNEREN to RNX and compress 
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="inputFilePath">Input telneren file path</param>
        /// <param name="outputFolder">Name output folder to save rinex files</param>
        public RinexConverter(RinexSettings settings, string inputFilePath, string outputFolder) {
            // The final output folder must exist before files are moved into it at the end.
            if (!Directory.Exists(outputFolder)) {
                Directory.CreateDirectory(outputFolder);
            }
            Console.WriteLine("RinexConverter " + inputFilePath + " " + outputFolder);
            // The batch file's folder also hosts the scratch folder, because the batch later runs
            // there and receives the scratch folder's name as a relative path.
            var hatanakaBat = Path.Combine(Config.HatanakaDirectory, "RNX2CRZ.BAT");
            var commandLine = settings.CommandLine;

            var convertor = Path.Combine(Config.ExecutableDirectoryName, "TELNEREN2RNX");

            var dir = Path.GetDirectoryName(hatanakaBat);
            // GetRandomFileName yields an eight-character name plus a three-character extension;
            // only the eight-character part is kept as the folder name.
            var guid = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
            if (dir != null && guid != null) {
                _hatanakaOutput = Path.Combine(dir, guid);
            }

            // With either flag set, the converter writes into the scratch folder so the batch
            // processes only this run's files; otherwise it writes straight to outputFolder.
            var tempOutputFolder = settings.IsHatanaka || settings.IsHatanakaCompress ? _hatanakaOutput : outputFolder;
            if (!Directory.Exists(tempOutputFolder)) {
                Directory.CreateDirectory(tempOutputFolder);
            }
            Console.WriteLine("RinexConverter temp output " + tempOutputFolder + " hatanakaOutput " + _hatanakaOutput);

            // Example: input in\a.tel, scratch h\ab12cd34 and settings arguments -v give -i
            // "in\a.tel" -o "h\ab12cd34" -v.
            commandLine = string.Format(
                CultureInfo.CurrentCulture,
                "{0} \"{1}\" {2} \"{3}\" {4}",
                "-i",
                inputFilePath,
                "-o",
                tempOutputFolder,
                commandLine);

            _args = settings.CommandLine;

            InitConvertor(commandLine, inputFilePath, outputFolder, convertor, hatanakaBat, settings.IsHatanaka, settings.IsHatanakaCompress, settings.ZCompr);
        }

        /// <summary>
        /// Init fields
        /// </summary>
        /// <param name="commandLine">Command line</param>
        /// <param name="inputFilePath">Input telneren file path</param>
        /// <param name="outputFolder">Name output folder to save rinex files</param>
        /// <param name="convertorPath">Path to convertor (TELNEREN2RNX.exe)</param>
        /// <param name="isHatanaka">Is output files compress to Hatanaka</param>  
        /// <param name="isHatanakaCompress">If hatanaka compress on</param>
        /// <param name="zCompr">Zip after Hatanaka compress</param>
        /// <param name="hatanakaBat">Hatanaka convertor path (RNX2CRZ.BAT)</param>
        public void InitConvertor(string commandLine, string inputFilePath, string outputFolder, string convertorPath, string hatanakaBat, bool isHatanaka, bool isHatanakaCompress, bool zCompr) {
            
            // Only copies values; calling it again replaces these fields but leaves
            // _hatanakaOutput and _args unchanged.
            _outputFolder = outputFolder;
            _convertorPath = convertorPath;
            _hatanakaBatPath = hatanakaBat;
            _commandLine = commandLine;
            _isHatanaka = isHatanaka;
            _isHatanakaCompress = isHatanakaCompress;
            _zCompr = zCompr;
            

        }

        #endregion

        #region Functions

        /// <summary>
        /// Start converting
        /// </summary>
        public void StartConverting() {
            try {                                
                // A non-finished result means the converter step has already raised a faulted
                // finish event, so returning here avoids a second one.
                if (ConvertTelnerenToRnx() != Result.Finished)
                    return;
                if (_isHatanakaCompress) {                                  
                    HatanakaCompess();
                }
                else if (_isHatanaka) {                                    
                    Hatanaka();
                }
                
                // The success event carries the last subtask set, which is Converting, Hatanaka or
                // Compress depending on the step that ran.
                if (ConvertingFinishedEvent != null) {                   
                    ConvertingFinishedEvent(this, new RinexEventArgs(_outputFolder, Result.Finished, string.Empty, _subTask));
                }
            }
            catch (Exception ex) {
                // Failures to start a process, a non-zero batch exit code or a failed file move
                // all end up here as one faulted finish carrying the exception message.
                if (ConvertingFinishedEvent != null) {
                    ConvertingFinishedEvent(this, new RinexEventArgs(_outputFolder, Result.Faulted, ex.Message, _subTask));
                }
            }
        }
                
        /// <summary>
        /// Convert telneren to Rinex in console application
        /// </summary>
        /// <returns>If convert has successfull</returns>
        private Result ConvertTelnerenToRnx() {
            Console.WriteLine("ConvertTelnerenToRnx " + _convertorPath + " " + _commandLine);
            // The first inform event has Result.None and the bare settings arguments as its text.
            if (ConvertingInformEvent != null) {
                ConvertingInformEvent(this, new RinexEventArgs(_outputFolder, Result.None, _args, _subTask));
            }

            // UseShellExecute must be false for standard error to be redirected; standard output
            // is not redirected.
            var startInfo = new ProcessStartInfo {
                FileName = _convertorPath,
                Arguments = _commandLine,
                RedirectStandardError = true,
                WindowStyle = ProcessWindowStyle.Normal,
                CreateNoWindow = false,
                UseShellExecute = false,
            };

            using (_rinexProcess = new Process()) {
                _rinexProcess.StartInfo = startInfo;
                _rinexProcess.Start();
                Console.Write("Start convert " + _convertorPath + " " + _commandLine);
                // Draining standard error before WaitForExit keeps the child from blocking on a
                // full pipe; the text itself is discarded.
                using (var stream = _rinexProcess.StandardError) {                        
                    stream.ReadToEnd();
                    _rinexProcess.WaitForExit();
                }
                // Exit codes 0 and 13 both count as success. Any other code, for example 2, raises
                // a faulted finish whose text is the ConvertingError resource followed by 2.
                if (_rinexProcess.ExitCode != 0 && _rinexProcess.ExitCode != 13) {
                    var error = string.Format(CultureInfo.CurrentCulture, "{0} {1}", Resources.ConvertingError, _rinexProcess.ExitCode);
                    if (ConvertingFinishedEvent != null) {
                        ConvertingFinishedEvent(this, new RinexEventArgs(_outputFolder, Result.Faulted, error, _subTask));
                    }
                    return Result.Faulted;
                }

                if (ConvertingInformEvent != null) {
                    ConvertingInformEvent(this, new RinexEventArgs(_outputFolder, Result.Finished, string.Empty, _subTask));
                }
                return Result.Finished;
            }            
        }

        /// <summary>
        /// Hatanaka compess in console
        /// </summary>
        /// <param name="hatanakaBatPath">Path to Hatanaka convertor</param>
        private void HatanakaProcess(string hatanakaBatPath) {
            // Gives a path relative to the batch folder, such as ab12cd34\*.* on Windows. It
            // resolves because the working directory below is the scratch folder's parent.
            var inF = new DirectoryInfo(_hatanakaOutput).Name + Path.DirectorySeparatorChar + "*.*";
            var dirPath = Path.GetDirectoryName(hatanakaBatPath);
            if (ConvertingInformEvent != null) {
                ConvertingInformEvent(this, new RinexEventArgs(_outputFolder, Result.None, inF, _subTask));
            }
            Console.WriteLine("HatanakaProcess " + hatanakaBatPath + " _zCompr " + _zCompr + " command line" + inF);
            // Without a directory the batch is not run and no error is raised, so the caller goes
            // on to move whatever is in the scratch folder.
            if (dirPath == null) {
                return;
            }
            var startInfo = new ProcessStartInfo {
                FileName = hatanakaBatPath,
                Arguments = inF,
                WindowStyle = ProcessWindowStyle.Normal,
                CreateNoWindow = true,
                WorkingDirectory = dirPath
            };

            using (_hatanakaProcess = new Process()) {
                _hatanakaProcess.StartInfo = startInfo;
                _hatanakaProcess.Start();
                _hatanakaProcess.WaitForExit();

                // The exception reaches StartConverting's catch; the scratch folder and its files
                // are left in place.
                if (_hatanakaProcess.ExitCode != 0) {
                    var error = string.Format(CultureInfo.CurrentCulture, "{0} {1}", Resources.HatanakaError, _hatanakaProcess.ExitCode);
                    throw new BraleTraException(error);
                }
            }
            if (ConvertingInformEvent != null) {
                ConvertingInformEvent(this, new RinexEventArgs(_outputFolder, Result.Finished, Resources.HatanakaFinish, _subTask));
            }
        }

        /// <summary>
        /// If only Hatanaka is chosen compress to Hatenaka
        /// </summary>
        private void Hatanaka() {
            // Set before the batch runs so that its inform events already report the Hatanaka
            // subtask.
            _subTask = SubTaskType.Hatanaka;
            HatanakaProcess(_hatanakaBatPath);
            // Moves everything now in the scratch folder, converter output and batch output alike;
            // File.Move throws if a file of that name already exists in the output folder.
            foreach (var file in Directory.GetFiles(_hatanakaOutput)) {
                var name = Path.GetFileName(file);
                if (name != null) File.Move(file, Path.Combine(_outputFolder, name));
            }
            // Non-recursive delete, which throws if anything is still left in the folder.
            Directory.Delete(_hatanakaOutput);
        }

        /// <summary>
        /// Hatanaka compess
        /// </summary>
        private void HatanakaCompess() {
            _subTask = SubTaskType.Compress;
            // Snapshot of the converter's files taken before the batch runs, so they can be told
            // apart from the files the batch produces.
            var filesName = Directory.GetFiles(_hatanakaOutput);
            var batPath = Path.GetDirectoryName(_hatanakaBatPath);
            if (batPath != null) {
                // Derives the batch name from the configured one, for example RNX2CRZ.BAT becomes
                // RNX2CRZ_comprZ.bat when _zCompr is set, otherwise RNX2CRZ_compr.bat, in the same
                // folder.
                HatanakaProcess(Path.Combine(batPath, Path.GetFileNameWithoutExtension(_hatanakaBatPath)+ (_zCompr ? "_comprZ.bat" : "_compr.bat")));
            }
            // Deletes the converter's original files so that only the files the batch created are
            // moved.
            foreach (var s in filesName) {
                File.Delete(s);
            }
            foreach (var file in Directory.GetFiles(_hatanakaOutput)) {
                var name = Path.GetFileName(file);
                if (name != null) File.Move(file, Path.Combine(_outputFolder, name));
            }
            Directory.Delete(_hatanakaOutput);
        }

        /// <summary>
        /// Stop thread
        /// </summary>
        public void Stop() {
            // The faulted finish with empty text is raised before killing, so handlers are told
            // even while a step is still running; StartConverting may afterwards raise its own
            // finish event.
            if (ConvertingFinishedEvent != null) {
                ConvertingFinishedEvent(this, new RinexEventArgs(_outputFolder, Result.Faulted, string.Empty, _subTask));
            }
            Abort();
        }        

        /// <summary>
        /// Kill a processes
        /// </summary>
        private void Abort() {
            // Kill throws if a process has exited or its object was already disposed by the using
            // blocks; the exception is logged, and a throw from the first Kill skips the second.
            try {
                if (_rinexProcess != null) {
                    _rinexProcess.Kill();                    
                }
                if (_hatanakaProcess != null) {
                    _hatanakaProcess.Kill();
                }                
            }
            catch (Exception ex){
                Log.Write(ex);
            }
        }

        #endregion
    }
}
