/*
 * Runs a task template over one receiver file on its own background thread and reports each step
 * to the hub as a subtask keyed by the file's uuid. The file is copied into a fresh work folder,
 * converted to RINEX at most once for all tasks needing it, zipped per task, then stored, uploaded
 * or passed to a batch file. Each step retries up to its attempt count. Stop works from any
 * thread: it sets a flag every attempt checks and ends a running converter or batch, so the record
 * ends as Stopped, not Faulted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using BraleTra.Core.Files;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core.Tasks
{
    /// <summary>
    /// One run of a task template on a receiver's file. The file is copied to the hub, converted
    /// to RINEX and zipped where a task asks it, then each task saves it to a folder, uploads it
    /// to an FTP account or hands it to a batch file, as many times as the task's attempts allow.
    /// Each step is a subtask that the clients follow; the run is a record of the task log, its
    /// time (UTC) in OperationTimeString.
    /// </summary>
    public class GroupTask
    {
        private readonly FileWorker _worker;
        private readonly TaskTemplate _template;
        private RinexConverter _converter;
        private Process _batch;
        /// <summary>
        /// Volatile because Stop sets it from another thread while Run's thread reads it before
        /// each attempt.
        /// </summary>
        private volatile bool _stopped;

        public GroupTask(FileWorker worker, TaskTemplate template)
        {
            _worker = worker;
            _template = template;
            var receiver = worker.Receiver.StaticInfo;
            Info = new GroupTaskInfo { FileInfo = worker.FileInfo, ReceiverId = receiver.RcSettings.ID, ReceiverName = receiver.Name };
            Record = new TaskLogRecord
                {
                    State = TaskStatus.Progress,
                    FileName = worker.FileInfo.Name,
                    FileSize = worker.FileInfo.Size,
                    ReceiverId = Info.ReceiverId,
                    Info = new TaskInfo
                        {
                            TaskDescription = template.Name,
                            ParamDescription = string.Join("; ", template.Tasks.Select(t => t.Type + " " + t.OutputPath)),
                            OperationTimeString = DateTime.UtcNow.ToString("u", CultureInfo.InvariantCulture)
                        }
                };
        }

        public GroupTaskInfo Info { get; private set; }

        public TaskLogRecord Record { get; private set; }

        public UUID Uuid
        {
            get { return Info.FileInfo.Uuid; }
        }

        public void Start()
        {
            // The hub hears of the task before the thread starts, so it knows the task before any
            // of its subtasks arrive.
            Hub.Instance.TaskAdded(this);
            new Thread(Run) { IsBackground = true, Name = "Task " + Info.FileInfo.Name }.Start();
        }

        public void Stop()
        {
            _stopped = true;
            // Read into locals because Run's thread may change these fields at any moment.
            var converter = _converter;
            if (converter != null) converter.Stop();
            try
            {
                var batch = _batch;
                if (batch != null && !batch.HasExited) batch.Kill();
            }
            catch (InvalidOperationException)
            {
                // The batch file ended meanwhile.
            }
        }

        /// <summary>
        /// Stops the run and runs the template on the file again.
        /// </summary>
        public void Restart()
        {
            Stop();
            // The old run is not awaited; it finishes on its own thread alongside the new one.
            new GroupTask(_worker, _template).Start();
        }

        private void Run()
        {
            // A random folder per run, so a restarted run on the same file never shares files with
            // this one.
            var work = Path.Combine(Path.Combine(Config.CacheDirectoryName, "Tasks"), UUID.Random().ToString());
            try
            {
                var raw = Path.Combine(work, Info.FileInfo.Name);
                Step(SubTaskType.Cashing, 1, () =>
                    {
                        var cached = _worker.Cached();
                        if (cached == null) throw new BraleTraException(Resources.FileNotFoundString + " " + Info.FileInfo.Name);
                        Directory.CreateDirectory(work);
                        File.Copy(cached, raw);
                    });
                string[] rinex = null;
                for (int i = 0; i < _template.Tasks.Length; i++)
                {
                    var task = _template.Tasks[i];
                    // rinex is filled by the first converting task and reused by later ones, so
                    // the file is converted once per run.
                    var files = task.RinexConvert ? rinex ?? (rinex = Convert(raw, Path.Combine(work, "rinex"))) : new[] { raw };
                    if (task.ZipCompress)
                    {
                        // The folder carries the task index so two zipping tasks don't overwrite
                        // each other: "site.dat" in task 2 becomes zip2/site.zip.
                        var zip = Path.Combine(Path.Combine(work, "zip" + i), Path.GetFileNameWithoutExtension(raw) + ".zip");
                        // A separate local for the lambda, since files is reassigned to the zip
                        // just below.
                        var zipped = files;
                        Step(SubTaskType.Zipping, 1, () => Zip(zipped, zip));
                        files = new[] { zip };
                    }
                    var output = Expand(task.OutputPath ?? string.Empty);
                    // A task type not listed here does nothing.
                    switch (task.Type)
                    {
                        case TaskType.Save:
                            Step(SubTaskType.Storing, task.Attempts, () =>
                                {
                                    Directory.CreateDirectory(output);
                                    foreach (var file in files) File.Copy(file, Path.Combine(output, Path.GetFileName(file)), true);
                                });
                            break;
                        case TaskType.FtpUpload:
                            Step(SubTaskType.Uploading, task.Attempts, () =>
                                {
                                    foreach (var file in files) FtpClient.Upload(task.FtpAccount, output, file);
                                });
                            break;
                        case TaskType.RunBatFile:
                            Step(SubTaskType.RunBatch, task.Attempts, () =>
                                {
                                    foreach (var file in files) RunBatch(output, file);
                                });
                            break;
                    }
                }
                Record.State = TaskStatus.Finished;
                Record.Info.Info = Resources.SuccessfullyString;
            }
            catch (Exception ex)
            {
                // The first step that gives up ends the whole run; later tasks never start.
                Record.State = _stopped ? TaskStatus.Stopped : TaskStatus.Faulted;
                Record.Info.Info = ex.Message;
            }
            finally
            {
                try
                {
                    // Runs on success, failure and stop alike; a failed delete is only logged, so
                    // the hub is still told the task finished.
                    if (Directory.Exists(work)) Directory.Delete(work, true);
                }
                catch (IOException ex)
                {
                    Log.Write(ex);
                }
            }
            Hub.Instance.TaskFinished(this);
        }

        /// <summary>
        /// Runs a step as a subtask, again on failure while attempts are left.
        /// </summary>
        private void Step(SubTaskType type, int attempts, Action step)
        {
            var subtask = AddSubTask(type);
            // Example: attempts 3 tries up to three times with no pause and reports Faulted only
            // after the third failure; attempts 0 or 1 give a single try. One subtask covers all
            // attempts.
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    // Checked before every attempt, so a stop ends the retries and the
                    // cancellation shows on this subtask as Faulted.
                    if (_stopped) throw new OperationCanceledException(Resources.Stopped);
                    step();
                    Update(subtask, Result.Finished, string.Empty);
                    return;
                }
                catch (Exception ex)
                {
                    if (!_stopped && attempt < attempts) continue;
                    Update(subtask, Result.Faulted, ex.Message);
                    throw;
                }
            }
        }

        private SubTaskUpdate AddSubTask(SubTaskType type)
        {
            // Started is set at once, because a subtask is announced only when its step is about
            // to run.
            var subtask = new SubTaskUpdate { FileUuid = Uuid, SubTaskUuid = UUID.Random(), Type = type, Started = true };
            Hub.Instance.SubTaskAdded(subtask);
            return subtask;
        }

        private static void Update(SubTaskUpdate subtask, Result result, string info)
        {
            // The same object is changed and sent again, so the hub sees the subtask uuid
            // AddSubTask gave it.
            subtask.SubTaskResult = result;
            subtask.Info = info;
            Hub.Instance.SubTaskUpdated(subtask);
        }

        /// <summary>
        /// The RINEX files of the raw file, each stage of the converter (conversion, Hatanaka
        /// compression) a subtask.
        /// </summary>
        private string[] Convert(string raw, string folder)
        {
            var subtasks = new Dictionary<SubTaskType, SubTaskUpdate>();
            string error = null;
            EventHandler<RinexEventArgs> progress = (sender, e) =>
                {
                    SubTaskUpdate subtask;
                    // A subtask is made the first time a stage type reports and is reused for that
                    // stage's later events.
                    if (!subtasks.TryGetValue(e.Type, out subtask)) subtasks[e.Type] = subtask = AddSubTask(e.Type);
                    // Only the first fault is kept; it becomes the exception message.
                    if (e.Result == Result.Faulted && error == null) error = e.Info;
                    Update(subtask, e.Result, e.Info);
                };
            // Kept in a field so Stop can reach the converter from another thread.
            _converter = new RinexConverter(_template.RinexConvertSettings, raw, folder);
            _converter.ConvertingInformEvent += progress;
            _converter.ConvertingFinishedEvent += progress;
            _converter.StartConverting();
            // Read as soon as StartConverting returns. A fault with empty info, or a stop, uses
            // the generic converting error text.
            if (error != null || _stopped) throw new BraleTraException(string.IsNullOrEmpty(error) ? Resources.ConvertingError : error);
            // Every file in the folder counts as converter output.
            return Directory.GetFiles(folder);
        }

        private static void Zip(IEnumerable<string> files, string zip)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(zip));
            // Each file becomes one entry named by its file name alone, with no folders.
            using (var archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
                foreach (var file in files)
                    using (var entry = archive.CreateEntry(Path.GetFileName(file)).Open())
                    using (var source = File.OpenRead(file))
                        source.CopyTo(entry);
        }

        /// <summary>
        /// A task's path with its arguments: the receiver's id and name, the file's date.
        /// </summary>
        private string Expand(string path)
        {
            // Placeholders are case-sensitive; "%RECEIVER_NAME%\raw" with name "Base" gives
            // "Base\raw". %DATE% is the file's modification date as year-month-day.
            return path.Replace("%RECEIVER_ID%", Info.ReceiverId)
                       .Replace("%RECEIVER_NAME%", Info.ReceiverName)
                       .Replace("%DATE%", Info.FileInfo.Modified.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The command line is the batch file, quoted where it holds a space, and its arguments;
        /// the file goes last.
        /// </summary>
        private void RunBatch(string commandLine, string file)
        {
            commandLine = commandLine.Trim();
            // Example: "\"my tools\send.bat\" -q" runs "my tools\send.bat" with -q and then the
            // quoted file; "send.bat" alone gets only the quoted file.
            var parts = commandLine.StartsWith("\"", StringComparison.Ordinal)
                            ? commandLine.Substring(1).Split(new[] { '"' }, 2)
                            : commandLine.Split(new[] { ' ' }, 2);
            var arguments = (parts.Length > 1 ? parts[1].Trim() + " " : string.Empty) + "\"" + file + "\"";
            // Held in _batch so Stop can kill it; a non-zero exit code fails this attempt.
            using (_batch = Process.Start(new ProcessStartInfo(parts[0], arguments) { UseShellExecute = false, CreateNoWindow = true }))
            {
                _batch.WaitForExit();
                if (_batch.ExitCode != 0) throw new BraleTraException(Resources.PerformingBatchFileString + " " + _batch.ExitCode);
            }
        }
    }
}
