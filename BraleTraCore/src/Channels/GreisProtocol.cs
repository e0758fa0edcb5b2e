using System;
using System.Globalization;
using System.Text;
using System.Threading;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// GREIS over a channel: one command line at a time, each answered by a reply message "RE" (or
    /// "ER" for an error) with the body length in three hex digits. A body of the full length
    /// 0xFFF goes on in the next message. The other messages, those the receiver sends once they
    /// are enabled ("em"), go to MessageSink. While a client holds the channel locked, the bytes
    /// read go to it as they are instead.
    /// </summary>
    public class GreisProtocol : IChannelProtocol
    {
        public const int DefaultTimeout = 10000;
        private const int MaxBody = 0xFFF;
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        private readonly object _commandLocker = new object();
        private readonly object _replyLocker = new object();
        private readonly StringBuilder _input = new StringBuilder();
        private readonly StringBuilder _reply = new StringBuilder();
        private IChannelProtocolCallback _callback;
        private string _replyDone;
        private Action<string> _onPart;
        private bool _closed;
        private int _parts;

        public GreisProtocol()
        {
            Info = new RcSettings();
        }

        public UUID ConnectionUuid { get; private set; }
        public CurrTermType TermType { get; private set; }
        public RcSettings Info { get; private set; }

        /// <summary>
        /// Receives the bytes read while the channel is locked.
        /// </summary>
        public Action<byte[]> RawSink { get; set; }

        /// <summary>
        /// Receives each message that is not a reply: its id and its body.
        /// </summary>
        public Action<string, byte[]> MessageSink { get; set; }

        public event EventHandler Closed;

        public void SetCallback(IChannelProtocolCallback callback)
        {
            _callback = callback;
        }

        public void setInfo(UUID uuid, UUID connectionUuid, CurrTermType termType, string info)
        {
            ConnectionUuid = connectionUuid;
            TermType = termType;
        }

        /// <summary>
        /// Asks the receiver its identity; true when it told its id.
        /// </summary>
        public bool Scan()
        {
            foreach (var item in StandardGreisPacket.StaticInfoPacket.Split(';'))
            {
                var command = item.Trim('#', '\r', '\n', ' ');
                if (command.Length == 0) continue;
                var reply = Command(command, DefaultTimeout);
                if (reply == null) return false;
                if (IsReply(reply)) StandardGreisPacket.ParseStaticInfo(Info, reply.Substring(5));
            }
            return !string.IsNullOrEmpty(Info.ID);
        }

        /// <summary>
        /// Sends one command line and returns the whole reply, "RE" or "ER" and its length
        /// followed by the body; null when none came in time or the channel closed.
        /// </summary>
        public string Command(string command, int timeout)
        {
            return Command(command, timeout, null);
        }

        /// <summary>
        /// As Command, handing each message's body to onPart as soon as it is in; a big body
        /// (a file) is then not kept whole.
        /// </summary>
        public string Command(string command, int timeout, Action<string> onPart)
        {
            lock (_commandLocker)
            {
                lock (_replyLocker)
                {
                    if (_closed) return null;
                    _reply.Length = 0;
                    _replyDone = null;
                    _onPart = onPart;
                }
                Send(command.TrimEnd('\r', '\n') + "\r\n");
                lock (_replyLocker)
                {
                    var end = DateTime.UtcNow.AddMilliseconds(timeout);
                    while (_replyDone == null && !_closed)
                    {
                        var left = end - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero) break;
                        // Each part that comes in gives the rest of the reply the full timeout.
                        var before = _parts;
                        Monitor.Wait(_replyLocker, left);
                        if (_parts != before) end = DateTime.UtcNow.AddMilliseconds(timeout);
                    }
                    var reply = _replyDone;
                    _replyDone = "";
                    _onPart = null;
                    return reply;
                }
            }
        }

        public void Send(string text)
        {
            var bytes = Latin1.GetBytes(text);
            _callback.Send(bytes);
        }

        public void SendRaw(byte[] bytes)
        {
            _callback.Send(bytes);
        }

        public static bool IsReply(string reply)
        {
            return reply != null && reply.StartsWith("RE", StringComparison.Ordinal);
        }

        /// <summary>
        /// The body of a reply, without its header and the "%id%" that tags it.
        /// </summary>
        public static string Body(string reply)
        {
            var body = reply.Substring(5);
            if (body.StartsWith("%", StringComparison.Ordinal))
            {
                var idEnd = body.IndexOf('%', 1);
                if (idEnd > 0) body = body.Substring(idEnd + 1);
            }
            return body;
        }

        public static byte[] Bytes(string text)
        {
            return Latin1.GetBytes(text);
        }

        public static string Text(byte[] bytes)
        {
            return Latin1.GetString(bytes);
        }

        public void OnData(byte[] buffer)
        {
            var sink = RawSink;
            if (sink != null)
            {
                sink(buffer);
                return;
            }
            lock (_replyLocker)
            {
                _input.Append(Latin1.GetString(buffer));
                while (TakeMessage())
                {
                }
                Monitor.PulseAll(_replyLocker);
            }
        }

        /// <summary>
        /// Takes one complete message from the input: a two-character id ('0' to '~') and the body
        /// length in three hex digits; bytes before a message header are skipped.
        /// </summary>
        private bool TakeMessage()
        {
            var text = _input.ToString();
            int start = -1;
            int length = 0;
            for (int i = 0; i + 5 <= text.Length; i++)
            {
                if (text[i] >= '0' && text[i] <= '~' && text[i + 1] >= '0' && text[i + 1] <= '~'
                    && int.TryParse(text.Substring(i + 2, 3), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out length))
                {
                    start = i;
                    break;
                }
            }
            if (start < 0)
            {
                if (text.Length > 4) _input.Remove(0, text.Length - 4);
                return false;
            }
            if (text.Length < start + 5 + length)
            {
                _input.Remove(0, start);
                return false;
            }
            _input.Remove(0, start + 5 + length);
            var body = text.Substring(start + 5, length);
            var id = text.Substring(start, 2);
            if (id != "RE" && id != "ER")
            {
                var sink = MessageSink;
                if (sink != null) sink(id, Latin1.GetBytes(body));
                return true;
            }
            _parts++;
            var toPart = _onPart != null && text[start] == 'R';
            if (_reply.Length == 0)
            {
                _reply.Append(text, start, 5);
                var idEnd = body.StartsWith("%", StringComparison.Ordinal) ? body.IndexOf('%', 1) : -1;
                if (toPart && idEnd > 0)
                {
                    _reply.Append(body, 0, idEnd + 1);
                    body = body.Substring(idEnd + 1);
                }
            }
            if (toPart) _onPart(body);
            else _reply.Append(body);
            if (length < MaxBody && _replyDone == null)
            {
                _replyDone = _reply.ToString();
                _reply.Length = 0;
            }
            return true;
        }

        public void OnClose()
        {
            lock (_replyLocker)
            {
                _closed = true;
                Monitor.PulseAll(_replyLocker);
            }
            var closed = Closed;
            if (closed != null) closed(this, EventArgs.Empty);
        }
    }
}
