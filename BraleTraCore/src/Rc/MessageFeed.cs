using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using BraleTra.Core.Channels;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Messages;

namespace BraleTra.Core.Rc
{
    /// <summary>
    /// The messages a receiver sends to the hub's subscriptions: all that they ask for are enabled
    /// together on the receiver's command connection ("em,/cur/term,{telneren/ID:rate,...}", each
    /// at the shortest rate asked), and each subscription gets the ones it asked for an epoch at a
    /// time; the receiver ends each epoch with the message "||".
    /// </summary>
    public class MessageFeed
    {
        public const string EpochEnd = "||";
        private const string Terminal = "/cur/term";

        private readonly Receiver _receiver;
        private readonly Dictionary<UUID, MessageSpecification[]> _messages = new Dictionary<UUID, MessageSpecification[]>();
        private readonly Dictionary<UUID, Action<MessageData[]>> _handlers = new Dictionary<UUID, Action<MessageData[]>>();
        private readonly List<MessageData> _epoch = new List<MessageData>();
        private GreisProtocol _protocol;

        public MessageFeed(Receiver receiver)
        {
            _receiver = receiver;
        }

        public bool Has(UUID subscriber)
        {
            lock (_messages) return _messages.ContainsKey(subscriber);
        }

        public void Subscribe(UUID subscriber, MessageSpecification[] messages, Action<MessageData[]> onEpoch)
        {
            lock (_messages)
            {
                _messages[subscriber] = messages;
                _handlers[subscriber] = onEpoch;
            }
            Enable();
        }

        public void Unsubscribe(UUID subscriber)
        {
            lock (_messages)
            {
                if (!_messages.Remove(subscriber)) return;
                _handlers.Remove(subscriber);
            }
            Enable();
        }

        /// <summary>
        /// Tells the receiver which messages to send now.
        /// </summary>
        private void Enable()
        {
            lock (this)
            {
                // The list is taken under the same lock as it is sent, so that the last one sent
                // is the one that holds now.
                string list;
                lock (_messages)
                    list = string.Join(",", _messages.Values.SelectMany(m => m).GroupBy(m => m.MessageId)
                        .Select(m => string.Format(CultureInfo.InvariantCulture, "telneren/{0}:{1}", m.Key, m.Min(s => s.Rate > 0 ? s.Rate : 1))));
                var protocol = _receiver.Protocol;
                if (_protocol != null && _protocol != protocol) _protocol.MessageSink = null;
                _protocol = protocol;
                protocol.MessageSink = OnMessage;
                protocol.Command("dm," + Terminal, GreisProtocol.DefaultTimeout);
                if (list.Length > 0) protocol.Command("em," + Terminal + ",{" + list + "}", GreisProtocol.DefaultTimeout);
            }
        }

        /// <summary>
        /// Each subscription takes its epoch on a thread of its own: an epoch does not wait behind
        /// the pool's work (the clients' callbacks) nor behind another subscription.
        /// </summary>
        private void OnMessage(string id, byte[] body)
        {
            if (id != EpochEnd)
            {
                _epoch.Add(new MessageData { MessageId = id, Data = body });
                return;
            }
            var epoch = _epoch.ToArray();
            _epoch.Clear();
            List<Tuple<string[], Action<MessageData[]>>> handlers;
            lock (_messages) handlers = _messages.Select(m => Tuple.Create(m.Value.Select(s => s.MessageId).ToArray(), _handlers[m.Key])).ToList();
            foreach (var handler in handlers)
            {
                var onEpoch = handler.Item2;
                var wanted = epoch.Where(m => handler.Item1.Contains(m.MessageId)).ToArray();
                new Thread(_ =>
                    {
                        try
                        {
                            onEpoch(wanted);
                        }
                        catch (Exception ex)
                        {
                            Log.Write(ex);
                        }
                    }) { IsBackground = true }.Start();
            }
        }
    }
}
