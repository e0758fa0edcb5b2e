/*
 * Turns the chunks a remote port program hands in into a blocking readable stream, and passes each
 * write straight to the send callback. Received and Ended feed a queue under one lock and wake the
 * reader. Read drains that queue chunk by chunk, keeping its place in the current chunk, and
 * returns 0 only once the end is signalled and the queue is empty. Opened releases any WaitOpened
 * caller. Disposing calls the close callback unless the end came first, then marks the end itself
 * so a blocked reader returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// A connection on a port that a remote port program offers: what the hub writes goes to the
    /// program, what the program hands in (Received) is read in turn, and its end (Ended) ends the
    /// reading. Closing it asks the program to close the connection, unless the program ended it.
    /// </summary>
    public class RemoteStream : System.IO.Stream
    {
        private readonly object _locker = new object();
        private readonly Queue<byte[]> _received = new Queue<byte[]>();
        private readonly ManualResetEvent _opened = new ManualResetEvent(false);
        private readonly Action<byte[]> _send;
        private readonly Action _close;
        /// <summary>
        /// Starts empty so the first Read takes a chunk from the queue; _offset is how far into
        /// that chunk the reader has got.
        /// </summary>
        private byte[] _data = new byte[0];
        private int _offset;
        private bool _ended;

        public RemoteStream(UUID port, Action<byte[]> send, Action close)
        {
            Port = port;
            _send = send;
            _close = close;
        }

        /// <summary>
        /// The remote port the connection is on.
        /// </summary>
        public UUID Port { get; private set; }

        /// <summary>
        /// The program opened the connection on its port.
        /// </summary>
        public void Opened()
        {
            _opened.Set();
        }

        public bool WaitOpened(int timeout)
        {
            // False when the timeout passes first; once opened, every later wait returns true at
            // once, since the event stays set.
            return _opened.WaitOne(timeout);
        }

        public void Received(byte[] data)
        {
            lock (_locker)
            {
                _received.Enqueue(data);
                // Wakes a Read that is waiting for data.
                Monitor.PulseAll(_locker);
            }
        }

        public void Ended()
        {
            lock (_locker)
            {
                _ended = true;
                Monitor.PulseAll(_locker);
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (_locker)
            {
                // Loops because a dequeued chunk may be empty, and a wakeup may bring nothing new.
                while (_offset == _data.Length)
                {
                    if (_received.Count > 0)
                    {
                        _data = _received.Dequeue();
                        _offset = 0;
                    }
                    else if (_ended) return 0;
                    else Monitor.Wait(_locker);
                }
                // Gives at most what is left of the current chunk, never across chunks: with a
                // 10-byte chunk and count 4, successive calls return 4, 4 and 2.
                var length = Math.Min(count, _data.Length - _offset);
                Array.Copy(_data, _offset, buffer, offset, length);
                _offset += length;
                return length;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // Copies the slice so the callback gets an array of its own, whatever the caller does
            // with its buffer afterwards.
            var data = new byte[count];
            Array.Copy(buffer, offset, data, 0, count);
            _send(data);
        }

        protected override void Dispose(bool disposing)
        {
            bool ended;
            lock (_locker) ended = _ended;
            if (!ended) _close();
            Ended();
            base.Dispose(disposing);
        }

        public override void Flush()
        {
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }
    }
}
