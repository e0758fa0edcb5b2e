using System;
using System.IO;
using System.Linq;
using System.Threading;
using BraleTra.Core.Channels;
using BraleTra.Core.Rc;
using BraleTra.Core.Tasks;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Files
{
    /// <summary>
    /// One file of a receiver: copies its bytes from the receiver into the hub's cache folder,
    /// from where StreamManager hands them to clients while the copy grows.
    /// </summary>
    public class FileWorker
    {
        private readonly Filer _filer;
        private Thread _fetch;
        private bool _canceled;

        public FileWorker(Filer filer, FileElement info)
        {
            _filer = filer;
            FileInfo = info;
        }

        public FileElement FileInfo { get; set; }

        public string CachePath
        {
            get { return FileDB.GetFile(FileInfo.Uuid) ?? Path.Combine(Config.CacheDirectoryName, FileInfo.Uuid.ToString()); }
        }

        /// <summary>
        /// Starts copying the file, unless it is in the cache or on its way, and opens a stream
        /// of it for the client.
        /// </summary>
        public StreamReply UserDownload()
        {
            StartFetch();
            return new StreamReply { streamUUID = Stream.StreamManager.Instance.AddWorker(this), traceUUID = UUID.Random() };
        }

        public Receiver Receiver
        {
            get { return _filer.Receiver; }
        }

        private Thread StartFetch()
        {
            lock (this)
            {
                if (FileDB.GetFile(FileInfo.Uuid) == null && (_fetch == null || !_fetch.IsAlive))
                {
                    _canceled = false;
                    Directory.CreateDirectory(Config.CacheDirectoryName);
                    File.Create(CachePath).Dispose();
                    _fetch = new Thread(Fetch) { IsBackground = true, Name = "Fetch " + FileInfo.Name };
                    _fetch.Start();
                }
                return _fetch;
            }
        }

        /// <summary>
        /// The file's copy in the hub's cache, copied first where it is not there; null when the
        /// copy failed.
        /// </summary>
        public string Cached()
        {
            var fetch = StartFetch();
            if (fetch != null) fetch.Join();
            return FileDB.GetFile(FileInfo.Uuid);
        }

        private void Fetch()
        {
            try
            {
                var path = CachePath;
                using (var file = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    var reply = _filer.Receiver.Protocol.Command("get,/log/" + FileInfo.Name, GreisProtocol.DefaultTimeout, part =>
                        {
                            if (_canceled) return;
                            var bytes = GreisProtocol.Bytes(part);
                            file.Write(bytes, 0, bytes.Length);
                            file.Flush();
                        });
                    if (!GreisProtocol.IsReply(reply) || _canceled) return;
                    FileInfo.State = TelnerenFileState.Processed;
                    FileDB.AddFile(FileInfo.Uuid, path);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        public void UserDownloadCancel()
        {
            _canceled = true;
        }

        /// <summary>
        /// Runs the hub's task template on the file.
        /// </summary>
        public void UserExecuteTask(UUID templateUuid)
        {
            var template = Hub.Instance.TaskTemplatesGetList().FirstOrDefault(t => templateUuid.Equals(new UUID(t.TemplateId)));
            if (template == null) throw new ClientPointException(LocalResources.Properties.Resources.TaskTemplateError);
            Execute(template);
        }

        public void Execute(TaskTemplate template)
        {
            new GroupTask(this, template).Start();
        }
    }
}
