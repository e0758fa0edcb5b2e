/*
 * Keeps one shared list of MobileInHandle objects and uses a one-shot timer to close those whose
 * Expared flag is set. AddHandle registers a handle and restarts the timer, so each add pushes the
 * next check a full five minutes away. The check re-arms itself while handles remain. CloseHandles
 * stops the timer and closes every non-null handle, expired or not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using BraleTra.Core.Channels;

namespace BraleTra.Core
{
	public class JmtClientManager : IDisposable
	{
		public static JmtClientManager Instance { get; private set; }

		static JmtClientManager()
		{
			Instance = new JmtClientManager();
		}

		private Timer _updateTimer;
		private readonly List<MobileInHandle> _handels = new List<MobileInHandle>();

		private JmtClientManager()
		{

		}

		public void AddHandle(MobileInHandle handle)
		{
			if (_updateTimer == null)
			{
				// 300000 ms is five minutes; AutoReset false makes the timer fire once, so
				// CheckHandles restarts it itself.
				_updateTimer = new Timer(300000) { AutoReset = false };
				_updateTimer.Elapsed += CheckHandles;
			}
			else
			{
				// Stopping before the later Start restarts the countdown from zero.
				_updateTimer.Stop();
			}

			lock (_handels)
			if (!_handels.Contains(handle))
			{
				_handels.Add(handle);
			}

			_updateTimer.Start();
		}

		public void RemoveHandle(MobileInHandle handle)
		{
			lock (_handels)
			if (_handels.Contains(handle))
			{
				_handels.Remove(handle);
			}
		}

		public void CloseHandles()
		{
			if (_updateTimer != null)
				_updateTimer.Stop();

			lock (_handels)
			foreach (MobileInHandle mobileInHandle in _handels.Where(mobileInHandle => mobileInHandle != null).ToList())
			{
				mobileInHandle.Close();
			}
		}

		private void CheckHandles(object sender, ElapsedEventArgs e)
		{
			_updateTimer.Stop();

			// A copy is iterated, so the list changing while handles close does not break the
			// loop; the list is locked against the threads that add and remove handles.
			lock (_handels)
			foreach (MobileInHandle handle in _handels.Where(handle => handle.Expared).ToList())
			{
				handle.Close();
			}

			if (_handels.Count > 0)
			{
				_updateTimer.Start();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool _disposed;
		/// <summary>
		/// The timer is disposed only when called from Dispose(); the finalizer passes false and
		/// just sets the flag.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (_disposed) return;

			if (disposing && _updateTimer != null)
				_updateTimer.Dispose();

			_disposed = true;
		}

		~JmtClientManager()
		{
			Dispose(false);
		}
	}
}
