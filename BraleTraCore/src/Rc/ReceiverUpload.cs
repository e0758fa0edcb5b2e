using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using BraleTra.Core.Channels;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core.Rc
{
    /// <summary>
    /// Writes a file a client uploaded into the receiver, a block at a time
    /// ("put,PATH,OFFSET,HEX", each answered before the next), and tells how far it is. A firmware
    /// (a zip) puts its main images (the entries named "01f_main") into /fw/ and loads them
    /// ("load,/fw/NAME"); the receiver then starts again with it. A load the receiver refuses is
    /// NotSupported.
    /// </summary>
    public class ReceiverUpload
    {
        private const string FirmwareImage = "01f_main";
        private readonly Receiver _receiver;
        private readonly Action<EventCode, string> _report;
        private volatile bool _cancelled;

        public ReceiverUpload(Receiver receiver, Action<EventCode, string> report)
        {
            _receiver = receiver;
            _report = report;
        }

        public void Cancel()
        {
            _cancelled = true;
        }

        /// <summary>
        /// Writes the file into the receiver's file (a name alone is one of its /log files) from
        /// offset on.
        /// </summary>
        public void File(string file, string name, long offset, int blockSize, int timeout)
        {
            Run(file, () =>
                {
                    if (Put(System.IO.File.ReadAllBytes(file), name.StartsWith("/") ? name : "/log/" + name, offset, blockSize, timeout, Resources.FileUploadingProgressString))
                        _report(EventCode.Completed, Resources.UploadSuccessfullyString);
                });
        }

        public void Firmware(string zip)
        {
            Run(zip, () =>
                {
                    using (var archive = new ZipArchive(System.IO.File.OpenRead(zip)))
                    {
                        var images = archive.Entries.Where(e => e.Name.Contains(FirmwareImage)).ToArray();
                        if (images.Length == 0) throw new ClientPointException(Resources.FwErrorString);
                        foreach (var image in images)
                        {
                            var bytes = new MemoryStream();
                            using (var data = image.Open()) data.CopyTo(bytes);
                            var path = "/fw/" + image.Name;
                            if (!Put(bytes.ToArray(), path, 0, Constants.DefaultBlockSize, Constants.FwTimeout, Resources.FirmwareUploadingProgressString)) return;
                            _report(EventCode.Loading, Resources.UploadingFirmwareString);
                            var reply = _receiver.Protocol.Command("load," + path, Constants.FwTimeout * 1000);
                            if (!GreisProtocol.IsReply(reply))
                            {
                                _report(EventCode.NotSupported, reply == null ? Resources.ReplyTimeoutString : GreisProtocol.Body(reply));
                                return;
                            }
                        }
                    }
                    _report(EventCode.Completed, Resources.UploadSuccessfullyString);
                });
        }

        /// <summary>
        /// Runs the upload of the file and then deletes it.
        /// </summary>
        private void Run(string file, Action upload)
        {
            try
            {
                upload();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                _report(EventCode.Error, ex.Message);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        /// <summary>
        /// False when it was cancelled or the receiver refused a block.
        /// </summary>
        private bool Put(byte[] bytes, string path, long offset, int blockSize, int timeout, string progress)
        {
            blockSize = blockSize > 0 ? Math.Min(blockSize, Constants.MaxBlockSize) : Constants.DefaultBlockSize;
            timeout = timeout > 0 ? timeout * 1000 : GreisProtocol.DefaultTimeout;
            var percent = -1;
            var blocks = Math.Max(1, (bytes.Length + blockSize - 1) / blockSize);
            for (int i = 0; i < blocks; i++)
            {
                if (_cancelled)
                {
                    _report(EventCode.Aborted, Resources.UserCanceledString);
                    return false;
                }
                var done = i * blockSize;
                var block = BitConverter.ToString(bytes, done, Math.Min(blockSize, bytes.Length - done)).Replace("-", string.Empty);
                var reply = _receiver.Protocol.Command(string.Format(CultureInfo.InvariantCulture, "put,{0},{1},{2}", path, offset + done, block), timeout);
                if (!GreisProtocol.IsReply(reply))
                {
                    _report(EventCode.Error, reply == null ? Resources.ReplyTimeoutString : GreisProtocol.Body(reply));
                    return false;
                }
                var now = 100 * (i + 1) / blocks;
                if (now != percent) _report(EventCode.Uploading, progress + " " + (percent = now) + "%");
            }
            return true;
        }
    }
}
