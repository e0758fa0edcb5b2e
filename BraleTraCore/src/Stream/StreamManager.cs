using System;
using System.Collections.Generic;
using System.IO;
using BraleTra.Core.Files;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Stream
{
    /// <summary>
    /// The streams that StreamPoint serves: a download reads a worker's cached file from the
    /// offset the client asks for, as far as it is copied yet; an upload writes the client's bytes
    /// to the file a hub operation opened for it.
    /// </summary>
    public class StreamManager
    {
        public static StreamManager Instance { get; private set; }

        static StreamManager()
        {
            Instance = new StreamManager();
        }

        private readonly Dictionary<UUID, FileWorker> _downloads = new Dictionary<UUID, FileWorker>();
        private readonly Dictionary<UUID, Action<string>> _uploads = new Dictionary<UUID, Action<string>>();

        private StreamManager()
        {
        }

        public UUID AddWorker(FileWorker worker)
        {
            var stream = UUID.Random();
            lock (_downloads) _downloads[stream] = worker;
            return stream;
        }

        /// <summary>
        /// Opens a stream for an upload; once all bytes are in, uploaded gets the file they are in.
        /// </summary>
        public UUID AddUpload(Action<string> uploaded)
        {
            var stream = UUID.Random();
            lock (_uploads) _uploads[stream] = uploaded;
            return stream;
        }

        public UUID GetWorkerByStreamUuid(UUID stream)
        {
            FileWorker worker;
            lock (_downloads)
                return _downloads.TryGetValue(stream, out worker) ? worker.FileInfo.Uuid : UUID.Zero;
        }

        public StreamInfo DownloadStream(StreamRequest request)
        {
            FileWorker worker;
            lock (_downloads)
            {
                if (!_downloads.TryGetValue(request.streamUUID, out worker))
                    throw new ClientPointException(LocalResources.Properties.Resources.FileNotFoundString);
            }
            var file = new FileStream(worker.CachePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            file.Seek(Math.Min(request.offset, file.Length), SeekOrigin.Begin);
            return new StreamInfo { Length = file.Length - file.Position, Stream = file };
        }

        public UploadRequest UploadStream(UploadStreamInfo stream)
        {
            Action<string> uploaded;
            lock (_uploads)
            {
                if (!_uploads.TryGetValue(stream.fileInfo.streamUUID, out uploaded)) return new UploadRequest { result = false };
                _uploads.Remove(stream.fileInfo.streamUUID);
            }
            Directory.CreateDirectory(Config.CacheDirectoryName);
            var path = Path.Combine(Config.CacheDirectoryName, stream.fileInfo.streamUUID.ToString());
            using (var file = File.Create(path))
                stream.Stream.CopyTo(file);
            uploaded(path);
            return new UploadRequest { result = true };
        }
    }
}
