/*
 * Routes file requests by worker id to whichever registered filer holds that worker. One shared
 * instance keeps the list of filers, which are added and removed under one lock. Each request asks
 * the filers in registration order to find the worker and acts on the first match, throwing
 * ClientPointException when none has it. Lookups and worker calls run while the lock is held, so
 * registration waits for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraleTra.ServiceTypes;
using Properties = LocalResources.Properties;

namespace BraleTra.Core.Files
{
    public class FileCore
    {
        /// <summary>
        /// Set once by the static constructor; the private constructor leaves this the only
        /// instance.
        /// </summary>
        public static FileCore Instance { get; private set; }
        static FileCore()
        {
            Instance = new FileCore();
        }
        
        /// <summary>
        /// Read and changed only inside a lock on _filerLocker.
        /// </summary>
        private readonly List<Filer> _filers = new List<Filer>();
        private readonly object _filerLocker = new object();
        private FileCore()
        {
        }

        internal void RegisterFiler(Filer filer)
        {
            lock (_filerLocker)
            {
                // A filer added twice is kept twice, and Remove then drops only one entry.
                _filers.Add(filer);
            }
        }

        internal void UnregisterFiler(Filer filer)
        {
            lock (_filerLocker)
            {
                _filers.Remove(filer);
            }
        }

        public StreamReply FileDownloadCache(UUID uuid)
        {
            lock (_filerLocker)
            {
                Console.WriteLine("FileDownloadCache " + _filerLocker);
                // The query is lazy, so FindWorker runs only on filers up to the first one that
                // returns a worker.
                foreach (FileWorker worker in from filer in _filers select filer.FindWorker(uuid) into worker where worker != null select worker)
                    return worker.UserDownload();

                throw new ClientPointException(Properties.Resources.FileNotFoundString + " " + uuid);
            }
        }

        public void FileDownloadCancel(UUID stream)
        {
            // The stream id is turned into a worker id before the lock is taken, so this lookup
            // runs outside it.
            UUID workerUuid = Stream.StreamManager.Instance.GetWorkerByStreamUuid(stream);

            lock (_filerLocker)
            {
                foreach (FileWorker worker in from filer in _filers select filer.FindWorker(workerUuid) into worker where worker != null select worker)
                {
                    worker.UserDownloadCancel();
                    return;
                }
           
                throw new ClientPointException(Properties.Resources.FileNotFoundString);
            }
        }

        public bool IsProcessed(UUID workerUuid)
        {
            lock (_filerLocker)
            {
                foreach (FileWorker worker in from filer in _filers select filer.FindWorker(workerUuid) into worker where worker != null select worker)
                    return worker.FileInfo.State == TelnerenFileState.Processed;

                throw new ClientPointException(Properties.Resources.FileNotFoundString);
            }
        }

        public void ExecuteTask(UUID workerUuid, UUID templateUuid)
        {
            lock (_filerLocker)
            {
                foreach (FileWorker worker in from filer in _filers select filer.FindWorker(workerUuid) into worker where worker != null select worker)
                {
                    worker.UserExecuteTask(templateUuid);
                    return;
                }

                throw new ClientPointException(Properties.Resources.FileNotFoundString);
            }
        }
    }
}
