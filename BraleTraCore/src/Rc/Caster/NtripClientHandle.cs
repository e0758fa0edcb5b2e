using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Ntrip;
using LocalResources.Properties;

namespace BraleTra.Core.Rc.Caster
{
    /// <summary>
    /// A connection to the hub's NTRIP caster. An NTRIP server ("SOURCE password /mountpoint")
    /// feeds the mount point of its NTRIP server account; an NTRIP client ("GET /mountpoint"
    /// with Basic authorization by an NTRIP account, or the caster's password when the hub settings
    /// say so) gets that mount point's data and may send its
    /// position as GGA sentences. A request for no or an unknown mount point gets the source table.
    /// </summary>
    public class NtripClientHandle : TcpClientHandle
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private readonly StringBuilder _input = new StringBuilder();
        private readonly List<byte> _rtcm = new List<byte>();
        private NtripClient _session;
        private string _source;
        private string _userAgent;

        public NtripClientHandle(TcpClient client) : base(client)
        {
        }

        /// <summary>
        /// The mount point a client takes; null for a server or a request not served yet.
        /// </summary>
        public string MountPoint
        {
            get { return _session == null ? null : _session.CurrentMountPoint; }
        }

        public string Login
        {
            get { return _session == null ? null : _session.Login; }
        }

        /// <summary>
        /// An NTRIP client or server speaks first: the caster has no greeting.
        /// </summary>
        public override void SendGreeting()
        {
        }

        protected override void OnData(byte[] data)
        {
            if (_source != null)
            {
                NtripCaster.Instance.Publish(_source, data);
                CheckRtcm(data);
                return;
            }
            _input.Append(Latin1.GetString(data));
            if (_session != null)
            {
                ReadGga();
                return;
            }
            var text = _input.ToString();
            var end = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            if (end < 0) return;
            _input.Remove(0, end + 4);
            var lines = text.Substring(0, end).Split(new[] { "\r\n" }, StringSplitOptions.None);
            var request = lines[0].Split(' ');
            if (request[0] == "SOURCE" && request.Length > 2)
                Source(request[1], request[2].TrimStart('/'));
            else if (request[0] == "GET" && request.Length > 1)
                Get(request[1].TrimStart('/'), lines);
            else
                Close();
        }

        private void Source(string password, string mountPoint)
        {
            var server = Hub.Instance.NtripServerGetList().FirstOrDefault(a => a.Enabled && a.Login == mountPoint && a.Password == password);
            if (server == null || Expired(server.NtripOptions))
            {
                Refuse("ERROR - Bad Password\r\n", mountPoint);
                return;
            }
            if (!NtripCaster.Instance.AddSource(mountPoint))
            {
                Refuse("ERROR - Mount Point Taken or Invalid\r\n", mountPoint);
                return;
            }
            _source = mountPoint;
            Send("ICY 200 OK\r\n");
            if (_input.Length == 0) return;
            var data = Latin1.GetBytes(_input.ToString());
            NtripCaster.Instance.Publish(_source, data);
            CheckRtcm(data);
        }

        private void Get(string mountPoint, string[] header)
        {
            _userAgent = Header(header, Constants.UserAgent);
            var mountPoints = Hub.Instance.NtripServerGetList().Where(a => a.Enabled).Select(a => a.Login).ToArray();
            if (!mountPoints.Contains(mountPoint))
            {
                var table = string.Concat(mountPoints.Select(m => string.Format(CultureInfo.InvariantCulture, "{0};{1};{1};RTCM 3;;0;;;;0.00;0.00;1;0;;none;B;N;0;\r\n", Constants.STR, m)))
                            + "ENDSOURCETABLE\r\n";
                Send("SOURCETABLE 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + table.Length + "\r\n\r\n" + table);
                Close();
                return;
            }
            var credentials = Header(header, Constants.AutorizationHeader).Split(' ');
            var pair = credentials.Length > 1 ? Latin1.GetString(Convert.FromBase64String(credentials[1])).Split(new[] { ':' }, 2) : new string[0];
            // With "use password" any login with the caster's password is let in, and no account is
            // looked up, so only the mount point's limits hold; otherwise an enabled NTRIP account's
            // login and password, and the limits switched on of the account and of the mount point.
            var settings = Hub.Instance.HubSettGet().HubSettings;
            var account = pair.Length < 2 || settings.UseAuth ? null : Hub.Instance.NtripGetList().FirstOrDefault(a => a.Enabled && a.Login == pair[0] && a.Password == pair[1]);
            var server = Hub.Instance.NtripServerGetList().First(a => a.Enabled && a.Login == mountPoint);
            if (pair.Length < 2 || (settings.UseAuth ? pair[1] != settings.NtripPassword
                                                      : account == null || !Allows(account.NtripOptions, c => c.Login == account.Login))
                || !Allows(server.NtripOptions, c => c.MountPoint == mountPoint))
            {
                Refuse("HTTP/1.0 401 Unauthorized\r\n\r\n", pair.FirstOrDefault());
                return;
            }
            _session = new NtripClient { Uuid = UUID.Random(), Login = pair[0], Connected = true, Started = DateTime.UtcNow, CurrentMountPoint = mountPoint };
            Send("ICY 200 OK\r\n");
            NtripCaster.Instance.AddClient(this);
            Hub.Instance.NtripClientAdded(_session);
            ReadGga();
        }

        /// <summary>
        /// An account's limits that are switched on: its expiry date, and how many of its clients
        /// (an NTRIP account's logins, a mount point's clients) may be connected at once.
        /// </summary>
        private static bool Allows(NtripOptions options, Func<NtripClientHandle, bool> clients)
        {
            return !Expired(options) && !(options.ConnectCount.Option.Checked && NtripCaster.Instance.CountClients(clients) >= options.ConnectCount.Value);
        }

        private static bool Expired(NtripOptions options)
        {
            return options.ExpirDate.Option.Checked && options.ExpirDate.Value.ToUniversalTime() <= DateTime.UtcNow;
        }

        /// <summary>
        /// The RTCM 3 messages of a server's data (0xD3, 10 bits of length, the message, a CRC-24Q):
        /// one whose CRC does not match is a caster event that names the mount point and the
        /// message's number. Bytes outside messages are passed on unchecked.
        /// </summary>
        private void CheckRtcm(byte[] data)
        {
            _rtcm.AddRange(data);
            while (true)
            {
                var start = _rtcm.IndexOf(0xD3);
                if (start < 0)
                {
                    _rtcm.Clear();
                    return;
                }
                _rtcm.RemoveRange(0, start);
                if (_rtcm.Count < 3) return;
                var length = ((_rtcm[1] & 0x03) << 8) | _rtcm[2];
                if (_rtcm.Count < length + 6) return;
                var crc = (_rtcm[length + 3] << 16) | (_rtcm[length + 4] << 8) | _rtcm[length + 5];
                if (Crc24Q(_rtcm, length + 3) == crc)
                {
                    _rtcm.RemoveRange(0, length + 6);
                    continue;
                }
                var number = length >= 2 ? (_rtcm[3] << 4) | (_rtcm[4] >> 4) : 0;
                Hub.Instance.CasterEvent(new CasterEventInfo { Code = EventCode.NTR_RTCM_MSG_CORRUPTED, Time = DateTime.UtcNow, Login = _source, Message = number.ToString(CultureInfo.InvariantCulture) });
                _rtcm.RemoveAt(0);
            }
        }

        private static int Crc24Q(List<byte> bytes, int count)
        {
            var crc = 0;
            for (var i = 0; i < count; i++)
            {
                crc ^= bytes[i] << 16;
                for (var bit = 0; bit < 8; bit++)
                {
                    crc <<= 1;
                    if ((crc & 0x1000000) != 0) crc ^= 0x1864CFB;
                }
            }
            return crc & 0xFFFFFF;
        }

        private static string Header(string[] header, string name)
        {
            var line = header.FirstOrDefault(l => l.StartsWith(name, StringComparison.OrdinalIgnoreCase));
            return line == null ? string.Empty : line.Substring(name.Length).Trim();
        }

        private void Refuse(string reply, string login)
        {
            SystemLog.Write(LogRecordType.Warning, Resources.WrongLoginPassw + " " + login);
            Send(reply);
            Close();
        }

        /// <summary>
        /// The client's position from each GGA sentence it sent; a sentence that gives none
        /// removes it.
        /// </summary>
        private void ReadGga()
        {
            int end;
            while ((end = _input.ToString().IndexOf('\n')) >= 0)
            {
                var line = _input.ToString(0, end).Trim();
                _input.Remove(0, end + 1);
                if (!line.StartsWith(Constants.GgaHeader, StringComparison.Ordinal)) continue;
                NmeaGgaParser gga;
                try
                {
                    gga = NmeaGgaParser.Parse(line);
                }
                catch (FormatException)
                {
                    gga = null;
                }
                var valid = gga != null && !gga.Invalid;
                if (valid)
                {
                    // In the sentence's order, X the latitude and Y the longitude, as the clients'
                    // grid reads it when it centres the map on the client.
                    _session.Position = new NmeaPoint { X = gga.Lattitude, Y = gga.Longitude };
                    _session.Solution = gga.PositionFixIndicator <= (int)NmeaSolution.Simulator ? (NmeaSolution)gga.PositionFixIndicator : NmeaSolution.Invalid;
                    Hub.Instance.NtripClientChanged(_session, _userAgent);
                }
                Hub.Instance.CasterEvent(new CasterEventInfo { Code = valid ? EventCode.CASTER_CASTER_GGA_UPDATE : EventCode.CASTER_GGA_ERR, Time = DateTime.UtcNow, Login = _session.Login, Message = line });
            }
        }

        /// <summary>
        /// Sends a mount point's data to the client; a lost client is closed.
        /// </summary>
        public void Forward(byte[] data)
        {
            try
            {
                Send(data);
                _session.Traffic += data.Length;
            }
            catch (Exception)
            {
                Close();
            }
        }

        public override void Close()
        {
            if (_source != null) NtripCaster.Instance.RemoveSource(_source);
            var session = _session;
            if (session != null && session.Connected)
            {
                NtripCaster.Instance.RemoveClient(this);
                session.Connected = false;
                session.Finished = DateTime.UtcNow;
                Hub.Instance.NtripClientChanged(session, _userAgent);
                Hub.Instance.CasterEvent(new CasterEventInfo { Code = EventCode.CASTER_GGA_ERR, Time = session.Finished, Login = session.Login, Message = string.Empty });
            }
            base.Close();
        }
    }
}
