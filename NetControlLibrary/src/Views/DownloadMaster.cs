/*
 * Runs downloads one at a time. Each Downloader is queued, and the next one starts on a
 * thread-pool thread only when none is running. The downloader's ProcessFinished event frees the
 * slot and starts the next one. The queue and the running flag are read and changed only under
 * _sync.
 */
using System.Collections.Generic;
using System.Threading;

namespace NetControlLibrary.Views
{
    public class DownloadMaster
    {
        private readonly Queue<Downloader> _queue = new Queue<Downloader>();
        private bool _downloading;
        private readonly object _sync = new object();

        public void StartDownload(Downloader downloader)
        {
            // Subscribes before queuing, so the handler is in place before the downloader can be
            // started.
            downloader.ProcessFinished += ProcessFinished;

            lock (_sync)
                _queue.Enqueue(downloader);
            StartDownload();
        }

        private void ProcessFinished(object sender, System.EventArgs e)
        {
            lock (_sync)
                _downloading = false;
            StartDownload();
        }

        private void StartDownload()
        {
            lock (_sync)
            {
                // The check, the flag and the dequeue share one lock, so two callers cannot start
                // two downloads at once. For example, with A running and B queued, B waits until A
                // raises ProcessFinished.
                if (_queue.Count <= 0 || _downloading)
                    return;

                _downloading = true;
                ProcessFile(_queue.Dequeue());
            }
        }

        private static void ProcessFile(Downloader downloader)
        {
            // Only the work item is queued here, so the lock is released at once while
            // StartDownloading runs on a pool thread.
            ThreadPool.QueueUserWorkItem(delegate
                                                  {
                                                      try
                                                      {
                                                          downloader.StartDownloading();
                                                      }
                                                      catch(System.Exception e)
                                                      {
                                                          Log.Write(e);
                                                      }
                                                  });
        }
    }
}
