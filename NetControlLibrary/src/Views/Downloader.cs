/*
 * Downloads one remote file to a local path in a poll-and-read loop. StartDownloading asks the
 * service to prepare the file, opens a stream client and the output file, and starts a one-second
 * timer. Each tick requests the stream from the current offset and chains 4096-byte asynchronous
 * reads, writing each chunk before the next read. An empty read re-arms the timer. Cancel,
 * reaching Size or an error ends the loop through FinishDownloading, which raises ProcessFinished
 * and closes the client and file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using AuxControls;
using BraleTra.ServiceTypes;
using FenvaFen.ServiceReference3;

namespace NetControlLibrary.Views
{
	public class Downloader : IDisposable
	{
		private readonly NavigateParams _nav;
		private readonly string _savePath;
		/// <summary>
		/// Interval 1000 ms; stopped at the start of each tick and restarted when a read returns no
		/// bytes.
		/// </summary>
		private readonly System.Timers.Timer _waitTimer = new System.Timers.Timer (1000);

		public event EventHandler<EventArgs> ProcessFinished;
		public bool Canceled { get; set; }
		public UUID FileUuid { get; private set; }
		public string Info { get; set; }
		public long Size { get; set; }
		public bool IsRec { get; set; }
		public bool IsPreparing { get; set; }
		
		public bool Finished {
			// Example: Size 10000 with 10000 bytes written gives true; with IsRec set it stays
			// false at any offset, so only Cancel or an error ends such a download.
			get { return _offset >= Size && !IsRec;} 
		}

		public Downloader (NavigateParams nav, UUID uuid, long size, bool isRec, string savePath)
		{
			if (string.IsNullOrEmpty (savePath)) {
				throw new ArgumentNullException ("savePath");
			}
			_nav = nav;
			FileUuid = uuid;
			Size = size;
			IsRec = isRec;
			_savePath = savePath;
			Info = string.Empty;
		}

// Others Logic
		public void StartDownloading ()
		{
			// A failure here sets Info and finishes at once, so that the next download starts.
			try {
				var reply = _nav.Client.WcfClient.FileDownloadCache (FileUuid);
				_streamUuid = reply.streamUUID;
				_client = new StreamPointClient (_nav.Client.StreamClientBinding, _nav.Client.StreamEndpoint);
				_client.Open ();
				_currentFile = new FileStream (_savePath, FileMode.Create, FileAccess.Write);
				_waitTimer.Elapsed += WaitTimerElapsed;
				_waitTimer.Start ();
			} catch (Exception ex) {
				Info = ex.Message;
				FinishDownloading ();
			}
		}

		private void WaitTimerElapsed (object sender, ElapsedEventArgs e)
		{
			_waitTimer.Stop ();
			if (Canceled || Finished) {
				FinishDownloading ();
				return;
			}
			try {
				GetStream ();
			} catch (Exception ex) {
				// A failure here finishes the download, so that the next one starts, and leaves its
				// message in Info, also when closing the failed client throws.
				Log.Write (ex);
				try {
					FinishDownloading ();
				} finally {
					Info = ex.Message;
				}
			}
		}

		private void FinishDownloading ()
		{
			// ProcessFinished fires first, with null sender and args, even when no client was
			// opened.
			if (ProcessFinished != null) {
				ProcessFinished (null, null);
			}
			if (_client == null) {
				return;
			}
			_client.Close ();
			_client = null;
			// A null file means creating it failed after the client opened, so Info keeps that
			// error.
			if (_currentFile == null) {
				return;
			}
			_currentFile.Close ();
			// Sets this worker thread's UI culture so the localized message follows the configured
			// locale.
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo (BraleTra.Config.Instance.CurrentLocale);
			if (!Canceled) {
				Info = string.Format (System.Globalization.CultureInfo.CurrentUICulture, "{0} {1}", LocalResources.Properties.Resources.Finished, _savePath);
			}
		}

		private void GetStream ()
		{
			// Each poll asks for a new stream at the current offset; after 8192 bytes are written,
			// reading resumes at byte 8192.
			if (_stream != null) {
				_stream.Close ();
			}
			_client.DownloadStream (_offset, _streamUuid, UUID.Zero, ref _stream);
			BeginAsyncRead ();
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo (BraleTra.Config.Instance.CurrentLocale);
			Info = 
				string.Format (System.Globalization.CultureInfo.CurrentUICulture, "{0} {1}", 
					LocalResources.Properties.Resources.TextBlock386, _savePath);
		}

		public IAsyncResult BeginAsyncRead ()
		{
			if (Canceled || Finished) {
				FinishDownloading ();
				return null;
			}
			var syncObj = new SyncObjT {
				S = _stream,
				Buf = new byte[4096]
			};
			return _stream.BeginRead (syncObj.Buf, 0, 4096, ReadCompleted, syncObj);
		}

		private void ReadCompleted (IAsyncResult ar)
		{
			if (_disposed) {
				return;
			}
			if (Canceled || Finished) {
				FinishDownloading ();
				return;
			}
			var syncObj = (SyncObjT)ar.AsyncState;
			// Zero means this stream ended; the timer then requests a fresh stream a second later.
			var count = syncObj.S.EndRead (ar);
			if (count > 0) {
				IsPreparing = false;
				// Take copies only the bytes read: a count of 1000 writes the first 1000 of the
				// 4096 bytes and advances the offset by 1000.
				SaveToFile (syncObj.Buf.Take (count).ToArray ());
				_offset += count;
				BeginAsyncRead ();
			} else {
				_waitTimer.Start ();
			}
		}

		private void SaveToFile (byte[] chunk)
		{
			try {
				_currentFile.Write (chunk, 0, chunk.Length);
				_currentFile.Flush ();
			} catch (Exception e) {
				UIUtilities.ShowErrorMessageBox (e.Message);
				FinishDownloading ();
			}
		}

		public void Cancel ()
		{
			// Only the flag is set here; the next tick or read callback sees it and finishes,
			// while the service cancel runs on a pool thread.
			Canceled = true;

			ThreadPool.QueueUserWorkItem (
				_ => {
					try {
						_nav.Client.WcfClient.FileDownloadCancel (_streamUuid);
					} catch (Exception ex) {
						Info = ex.Message; 
					}
				}
			);
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo (BraleTra.Config.Instance.CurrentLocale);
			Info = string.Format (System.Globalization.CultureInfo.CurrentUICulture, "{0}", LocalResources.Properties.Resources.UserCanceledString);
		}

// Disposable pattern
		private bool _disposed;

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		private void Dispose (bool disposing)
		{
			if (_disposed) {
				return;
			}
			if (disposing) {
				// Free any other managed objects here.
				_waitTimer.Dispose ();
				if (_client != null) {
					_client.Close ();
				}
				if (_stream != null) {
					_stream.Close ();
				}
			}
			// Free any unmanaged objects here.
			_disposed = true;
		}

		~Downloader ()
		{
			Dispose (false);
		}

		/// <summary>
		/// Carries the stream with its buffer, so ReadCompleted ends the read on the stream that
		/// began it even after _stream is replaced.
		/// </summary>
		public struct SyncObjT {
			public Stream S;
			public byte[] Buf;
		}

		private Stream _stream;
		private FileStream _currentFile;
		private long _offset;
		private UUID _streamUuid;
		private StreamPointClient _client;
	}
}
