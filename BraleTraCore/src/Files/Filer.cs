using System;
using System.Collections.Generic;
using System.Linq;
using BraleTra.Core.Channels;
using BraleTra.Core.Rc;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Files
{
    /// <summary>
    /// The files of one receiver, read from its /log folder; each file has a worker that brings
    /// its bytes to the hub. Registered with FileCore while the receiver is there.
    /// </summary>
    public class Filer
    {
        private readonly Receiver _receiver;
        private readonly Dictionary<string, FileWorker> _workers = new Dictionary<string, FileWorker>();
        private bool _read;

        public Filer(Receiver receiver)
        {
            _receiver = receiver;
            FileCore.Instance.RegisterFiler(this);
        }

        public Receiver Receiver
        {
            get { return _receiver; }
        }

        public void Unregister()
        {
            FileCore.Instance.UnregisterFiler(this);
        }

        /// <summary>
        /// Runs the templates that the receiver's user settings name for the files of log A
        /// (AutoRunTemplates) or B (AutoRunTemplates_b) on a file it has finished logging.
        /// </summary>
        public void AutoRun(string name, bool fileA)
        {
            try
            {
                var settings = RcDb.Load<RcUserSettings>(_receiver.Uuid);
                var templates = (fileA ? settings.AutoRunTemplates : settings.AutoRunTemplates_b) ?? new UUID[0];
                if (templates.Length == 0) return;
                var file = GetFiles(true).FirstOrDefault(f => f.Name == name);
                if (file == null) return;
                var worker = FindWorker(file.Uuid);
                foreach (var template in Hub.Instance.TaskTemplatesGetList().Where(t => templates.Contains(new UUID(t.TemplateId))))
                    worker.Execute(template);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        public FileWorker FindWorker(UUID uuid)
        {
            lock (_workers) return _workers.Values.FirstOrDefault(worker => worker.FileInfo.Uuid == uuid);
        }

        /// <summary>
        /// The receiver's files, read again from it when asked to or never read before. A file
        /// keeps its uuid as long as it stays on the receiver.
        /// </summary>
        public FileElement[] GetFiles(bool force)
        {
            lock (_workers)
            {
                if (force || !_read)
                {
                    _receiver.UpdateStatus();
                    var list = _receiver.Command("list,/log");
                    if (!GreisProtocol.IsReply(list)) throw new ClientPointException(list ?? LocalResources.Properties.Resources.ReplyTimeoutString);
                    var files = FileUtils.FileListParser(list, _receiver.StatusInfo.FileA, _receiver.StatusInfo.FileB);
                    foreach (var name in _workers.Keys.Where(name => files.All(file => file.Name != name)).ToList())
                        _workers.Remove(name);
                    foreach (var file in files)
                    {
                        FileWorker worker;
                        if (_workers.TryGetValue(file.Name, out worker))
                        {
                            file.Uuid = worker.FileInfo.Uuid;
                            file.State = worker.FileInfo.State;
                            worker.FileInfo = file;
                        }
                        else
                        {
                            file.Uuid = UUID.Random();
                            _workers[file.Name] = new FileWorker(this, file);
                        }
                    }
                    _read = true;
                }
                return _workers.Values.Select(worker => worker.FileInfo).ToArray();
            }
        }
    }
}
