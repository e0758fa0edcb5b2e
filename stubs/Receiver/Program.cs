// Stand-in for a GNSS receiver (stubs/Receiver): a console program that answers the GREIS command
// lines the hub sends over TCP, from its own memory. It is not a receiver: it tracks no
// satellites; it keeps parameters and log files, and sends as its messages what its parameters
// hold.
//
// Start: mono Receiver.exe PORT LOGFOLDER [path=value ...]
//   PORT       TCP port to listen on (any address); each connection is served on its own.
//              HOST:PORT:LOGIN:PASSWORD instead dials out to a hub's incoming TCP service,
//              answers its "login:" and "Password:" prompts, and once "Logged" serves that one
//              connection; the program ends when the hub closes it. HOST:PORT dials out to a
//              hub that listens for the receiver as a TCP client (a TCPCL slot), trying for 20 s,
//              and serves that connection at once. Listening on PORT, it also answers on UDP
//              there: each datagram's lines, each reply a datagram back to the sender (no messages).
//   LOGFOLDER  the receiver's /log folder: its files are the receiver's files.
//   path=value start values of parameters, e.g. rcv/id=RC0001 rcv/sn=RC0001 rcv/model=TRX
//              rcv/ver/main=4.2 rcv/ver/board=B3 rcv/ver/hw=2 rcv/vendor=DRAVIRIX.
//              A path without a leading '/' lies under /par/ (as the hub's "print,rcv/id").
//              Every other parameter of NetView's firmware base (FwBase.xml, which the build
//              copies beside the program; read as NetFwBase expands it) starts at its DefaultValue.
//
// Input: lines ended by "\n" (a "\r" before it is dropped), Latin-1. A line may start with
// "%id%"; the id, with its percent signs, starts the reply's body. Empty lines and lines that
// start with '#' or '|' (the hub's resync lines) get no reply.
//
// Reply: one frame "RE" + body length in 3 upper-case hex digits + body, then "\r\n"; an error
// is an "ER" frame, its body "%id%{n,,wrong <what>}" (n = the field: 1 command, 2 first
// parameter, 3 second parameter), e.g. "ER01A%a%{2,,wrong 1st parameter}".
// A body longer than 0xFFF bytes goes in several frames; every frame but the last is 0xFFF long
// (so a body of exactly 0xFFF bytes is followed by an empty frame "RE000").
//
// Commands (field 1, then comma-separated parameters; text after ':' in a path is ignored):
//   (empty)               "%id%" alone: RE with the id only (a marker that earlier replies are in).
//   print,PATH            a parameter's value; a folder as "{name=value,sub={...}}" on one line;
//                         with ":on" after the path the reply is "PATH=value" (e.g. print,/par/opts:on
//                         gives "/par/opts={GPS={cur=1,...},...}");
//                         e.g. print,/cur/file gives "{a=/log/x,b=}" (FileUtils.CurFilesParse);
//                         print,/log/NAME gives "{size,2024Y5M31D23h59m58s}" (FileAttributeParse);
//                         print,/par/dev/blk/a/files gives the number of files.
//   list,PATH             a folder one child a line: "{\r\nname=value,\r\n...\r\nname=value\r\n}";
//                         list,/log gives "name={size,2024Y5M31D23h59m58s}" lines: the whole
//                         frame, sent without %id%, is what FileUtils.FileListParser reads (its
//                         six dropped characters are "RE" + length + "{"); an empty /log is "{}".
//   set,PATH,VALUE        stores VALUE (creating the parameter); empty body. set,/par/reset,on
//                         closes both log files instead. set,/cur/file/X,NAME points log X at
//                         /log/NAME. set,codedopt,ID,CUR,PURCHASED,LEASED,DATE sets the option ID:
//                         /par/opts/ID becomes "{cur=CUR,purchased=PURCHASED,leased=LEASED,date=DATE}".
//   init,PATH             parameters under PATH back to their start values; init,/dev/nvm/a
//                         (clear NVRAM) all of them; both it and init,/dev/blk/a (the file
//                         system, whose files it removes) close the log files.
//   create,/log/NAME:X    creates the file and opens it as log X (a or b); an empty NAME gets
//                         a name from the time.
//   remove,/log/NAME      deletes the file.
//   get,/log/NAME         the file's bytes, as the body after the id (Latin-1, so bytes pass as is).
//   event,"TEXT"          writes TEXT as a line to the open log files.
//   em,/cur/term,{G/ID:R,...}  sends the messages ID (two characters, any group G) on this
//                         connection every R seconds (at least 1), "def:R" all it has;
//                         em,/cur/file/X,... writes them into the open log file X instead (the
//                         same bytes as on a connection); em,dev/PORT,{T/ID:R,...} (or /dev/PORT)
//                         adds the messages to the port's output list, which /par/out/dev/PORT
//                         holds as "{T/ID={R,0},...}"; dm,dev/PORT empties it ("{}"); em to
//                         another target is accepted and does nothing.
//   dm,/cur/term / dm     stops this connection's messages; dm,/cur/file/X closes log X and stops
//                         its messages.
//   put,PATH,OFFSET,HEX   writes the bytes (hex) at OFFSET into the file: a /log file, or one kept
//                         in memory (e.g. /fw/NAME).
//   load,/fw/NAME         takes the image as its firmware and starts again (closes the
//                         connection). The image: four bytes 0xFF, the hardware version (a byte,
//                         equal to rcv/ver/hw, else the load is refused), then the firmware
//                         version as text up to a zero byte; it becomes rcv/ver/main.
// Values are kept as sent (quotes included); paths are kept as written.
//
// Messages: each one "ID" + body length (3 hex digits) + ",field,...,field@CS", CS the two hex
// digits of the checksum (each byte: rotate left by 2 bits, then xor; at the end rotate once more)
// of all before it; after each second's messages comes the epoch end "||000". RT holds the time
// of day in ms and RD the date (year,month,day), from the clock; any other ID the value of the
// parameter /par/msg/ID (a list "{a,b}" or "a,b").
namespace Receiver
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Xml.Linq;
    using NetFwBase;

    public static class Program
    {
        private const int MaxBody = 0xFFF;
        private const string LogFolder = "/log/";
        private const string CurFile = "/cur/file/";
        private const string Terminal = "/cur/term";
        private const string Messages = "/par/msg/";

        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private static readonly object Locker = new object();
        private static readonly SortedDictionary<string, string> StartValues = new SortedDictionary<string, string>(StringComparer.Ordinal);
        private static readonly SortedDictionary<string, string> Values = new SortedDictionary<string, string>(StringComparer.Ordinal);
        private static readonly Dictionary<string, byte[]> Blobs = new Dictionary<string, byte[]>(StringComparer.Ordinal);
        private static readonly Dictionary<string, Dictionary<string, int>> Logged = new Dictionary<string, Dictionary<string, int>>
            {
                { CurFile + "a", new Dictionary<string, int>(StringComparer.Ordinal) },
                { CurFile + "b", new Dictionary<string, int>(StringComparer.Ordinal) }
            };
        private static string _folder;

        [ThreadStatic]
        private static bool _restart;

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: Receiver.exe PORT LOGFOLDER [path=value ...]");
                return;
            }

            _folder = Directory.CreateDirectory(args[1]).FullName;
            StartValues[CurFile + "a"] = String.Empty;
            StartValues[CurFile + "b"] = String.Empty;
            AddDefaults(new FwBaseBuilder(XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FwBase.xml"))).FullTree);
            foreach (var arg in args.Skip(2))
            {
                int i = arg.IndexOf('=');
                StartValues[FullPath(arg.Substring(0, i))] = arg.Substring(i + 1);
            }
            foreach (var pair in StartValues)
            {
                Values[pair.Key] = pair.Value;
            }

            new Thread(LogFiles) { IsBackground = true }.Start();
            string[] dial = args[0].Split(':');
            if (dial.Length == 4)
            {
                Dial(dial[0], Int32.Parse(dial[1], CultureInfo.InvariantCulture), dial[2], dial[3]);
                return;
            }
            if (dial.Length == 2)
            {
                Serve(Connect(dial[0], Int32.Parse(dial[1], CultureInfo.InvariantCulture)));
                return;
            }

            var listener = new TcpListener(IPAddress.Any, Int32.Parse(args[0], CultureInfo.InvariantCulture));
            listener.Start();
            new Thread(() => ServeUdp(Int32.Parse(args[0], CultureInfo.InvariantCulture))) { IsBackground = true }.Start();
            Console.WriteLine("Receiver listening on port " + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void AddDefaults(FwPath folder)
        {
            foreach (var item in folder.Items)
            {
                var parameter = item as FwParameter;
                if (parameter != null)
                {
                    StartValues[parameter.Name] = parameter.DefaultValue;
                }
                else
                {
                    AddDefaults((FwPath)item);
                }
            }
        }

        private static void Dial(string host, int port, string login, string password)
        {
            var client = new TcpClient(host, port);
            NetworkStream stream = client.GetStream();
            var input = new StringBuilder();
            var buffer = new byte[4096];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                input.Append(Latin1.GetString(buffer, 0, read));
                string text = input.ToString();
                int logged = text.IndexOf("Logged\n", StringComparison.Ordinal);
                if (logged >= 0)
                {
                    Serve(client, text.Substring(logged + 7));
                    return;
                }
                string answer = text.EndsWith("login:") ? login : text.EndsWith("Password:") ? password : null;
                if (answer != null)
                {
                    input.Length = 0;
                    byte[] line = Latin1.GetBytes(answer + "\r\n");
                    stream.Write(line, 0, line.Length);
                }
            }
        }

        private static void Serve(TcpClient client, string pending = "")
        {
            var enabled = new Dictionary<string, int>(StringComparer.Ordinal);
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                new Thread(() => Send(stream, enabled)) { IsBackground = true }.Start();
                var input = new StringBuilder(pending);
                var buffer = new byte[4096];
                int read = 0;
                try
                {
                    do
                    {
                        input.Append(Latin1.GetString(buffer, 0, read));
                        int end;
                        while (!_restart && (end = input.ToString().IndexOf('\n')) >= 0)
                        {
                            string line = input.ToString(0, end).TrimEnd('\r');
                            input.Remove(0, end + 1);
                            byte[] reply = Execute(line, enabled);
                            if (reply != null)
                            {
                                lock (stream)
                                {
                                    stream.Write(reply, 0, reply.Length);
                                }
                            }
                        }
                    }
                    while (!_restart && (read = stream.Read(buffer, 0, buffer.Length)) > 0);
                }
                catch (IOException)
                {
                    // The hub closed the connection.
                }
            }
        }

        /// <summary>
        /// Sends the enabled messages every second, until the connection ends.
        /// </summary>
        private static void Send(NetworkStream stream, Dictionary<string, int> enabled)
        {
            try
            {
                for (int second = 1; ; second++)
                {
                    Thread.Sleep(1000);
                    byte[] epoch;
                    lock (Locker)
                    {
                        epoch = Epoch(enabled, second);
                    }
                    if (epoch.Length > 0)
                    {
                        lock (stream)
                        {
                            stream.Write(epoch, 0, epoch.Length);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The connection is closed.
            }
        }

        /// <summary>
        /// Writes the messages of the open log files into them every second.
        /// </summary>
        private static void LogFiles()
        {
            for (int second = 1; ; second++)
            {
                Thread.Sleep(1000);
                lock (Locker)
                {
                    foreach (var log in Logged.Where(log => Values[log.Key].Length > 0))
                    {
                        byte[] epoch = Epoch(log.Value, second);
                        using (var file = new FileStream(FileName(Values[log.Key]), FileMode.Append))
                        {
                            file.Write(epoch, 0, epoch.Length);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The messages due in this second, ended by the epoch end; empty when none is due.
        /// </summary>
        private static byte[] Epoch(Dictionary<string, int> enabled, int second)
        {
            var epoch = new MemoryStream();
            foreach (var message in enabled.Where(m => second % m.Value == 0))
            {
                string fields = Fields(message.Key);
                if (fields != null)
                {
                    byte[] bytes = Message(message.Key, fields);
                    epoch.Write(bytes, 0, bytes.Length);
                }
            }
            if (epoch.Length > 0)
            {
                epoch.Write(Latin1.GetBytes("||000"), 0, 5);
            }
            return epoch.ToArray();
        }

        private static string Fields(string id)
        {
            DateTime now = DateTime.UtcNow;
            string value;
            switch (id)
            {
                case "RT":
                    return ((long)now.TimeOfDay.TotalMilliseconds).ToString(CultureInfo.InvariantCulture);
                case "RD":
                    return String.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", now.Year, now.Month, now.Day);
                default:
                    return Values.TryGetValue(Messages + id, out value) ? value.Trim('{', '}') : null;
            }
        }

        private static byte[] Message(string id, string fields)
        {
            string head = "," + fields + "@";
            string text = id + (head.Length + 2).ToString("X3", CultureInfo.InvariantCulture) + head;
            int cs = 0;
            foreach (byte b in Latin1.GetBytes(text))
            {
                cs = ((cs << 2) | (cs >> 6)) & 0xFF ^ b;
            }
            cs = ((cs << 2) | (cs >> 6)) & 0xFF;
            return Latin1.GetBytes(text + cs.ToString("X2", CultureInfo.InvariantCulture));
        }

        private static byte[] Execute(string line, Dictionary<string, int> enabled)
        {
            string id = String.Empty;
            string command = line;
            int idEnd = line.StartsWith("%") ? line.IndexOf('%', 1) : -1;
            if (idEnd > 0)
            {
                id = line.Substring(0, idEnd + 1);
                command = line.Substring(idEnd + 1);
            }
            command = command.Trim();
            if (id.Length == 0 && (command.Length == 0 || command[0] == '#' || command[0] == '|'))
            {
                return null;
            }

            string kind = "RE";
            string body;
            try
            {
                lock (Locker)
                {
                    body = Run(command.Split(new[] { ',' }, 3), enabled);
                }
            }
            catch (ArgumentException ex)
            {
                kind = "ER";
                body = ex.Message;
            }
            return Frame(kind, Latin1.GetBytes(id + body));
        }

        private static byte[] Frame(string kind, byte[] body)
        {
            var frames = new MemoryStream();
            int offset = 0;
            int length;
            do
            {
                length = Math.Min(MaxBody, body.Length - offset);
                byte[] head = Latin1.GetBytes(kind + length.ToString("X3", CultureInfo.InvariantCulture));
                frames.Write(head, 0, head.Length);
                frames.Write(body, offset, length);
                frames.WriteByte((byte)'\r');
                frames.WriteByte((byte)'\n');
                offset += length;
            } while (length == MaxBody);
            return frames.ToArray();
        }

        private static string Run(string[] fields, Dictionary<string, int> enabled)
        {
            string path = fields.Length > 1 ? FullPath(fields[1].Split(':')[0]) : String.Empty;
            bool terminal = fields.Length < 2 || fields[1].Trim().Length == 0 || path == Terminal;
            switch (fields[0])
            {
                case "":
                    return String.Empty;
                case "em":
                    if (Port(fields) != null)
                    {
                        return Output(Port(fields), fields.Length > 2 ? fields[2] : String.Empty);
                    }
                    if ((terminal || Logged.ContainsKey(path)) && fields.Length > 2)
                    {
                        if (!terminal)
                        {
                            enabled = Logged[path];
                        }
                        foreach (string item in fields[2].Trim('{', '}').Split(','))
                        {
                            string[] nameRate = item.Split(':');
                            string id = nameRate[0].Substring(nameRate[0].LastIndexOf('/') + 1);
                            double rate;
                            int seconds = nameRate.Length > 1 && Double.TryParse(nameRate[1], NumberStyles.Float, CultureInfo.InvariantCulture, out rate)
                                              ? Math.Max(1, (int)Math.Round(rate)) : 1;
                            var ids = id == "def"
                                          ? new[] { "RT", "RD" }.Concat(Values.Keys.Where(key => key.StartsWith(Messages)).Select(key => key.Substring(Messages.Length)))
                                          : new[] { id };
                            foreach (string message in ids.Where(message => message.Length == 2))
                            {
                                enabled[message] = seconds;
                            }
                        }
                    }
                    return String.Empty;
                case "dm":
                    if (Port(fields) != null)
                    {
                        Values["/par/out" + Port(fields)] = "{}";
                    }
                    if (terminal)
                    {
                        enabled.Clear();
                    }
                    if (path.StartsWith(CurFile) && Values.ContainsKey(path))
                    {
                        Values[path] = String.Empty;
                        Logged[path].Clear();
                    }
                    return String.Empty;
                case "put":
                    {
                        string[] offsetData = fields.Length > 2 ? fields[2].Split(',') : new string[0];
                        long offset;
                        if (offsetData.Length != 2 || offsetData[1].Length % 2 != 0
                            || !Int64.TryParse(offsetData[0], NumberStyles.None, CultureInfo.InvariantCulture, out offset))
                        {
                            return Wrong(2);
                        }
                        byte[] data = Enumerable.Range(0, offsetData[1].Length / 2)
                                                .Select(i => Byte.Parse(offsetData[1].Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture))
                                                .ToArray();
                        if (path.StartsWith(LogFolder))
                        {
                            using (var file = new FileStream(FileName(path), FileMode.OpenOrCreate))
                            {
                                file.Seek(offset, SeekOrigin.Begin);
                                file.Write(data, 0, data.Length);
                            }
                            return String.Empty;
                        }
                        byte[] old;
                        var blob = new MemoryStream();
                        if (Blobs.TryGetValue(path, out old))
                        {
                            blob.Write(old, 0, old.Length);
                        }
                        blob.SetLength(Math.Max(blob.Length, offset));
                        blob.Seek(offset, SeekOrigin.Begin);
                        blob.Write(data, 0, data.Length);
                        Blobs[path] = blob.ToArray();
                        return String.Empty;
                    }
                case "load":
                    {
                        byte[] image;
                        string hw;
                        if (!Blobs.TryGetValue(path, out image) || image.Length < 5 || image.Take(4).Any(b => b != 0xFF)
                            || !Values.TryGetValue("/par/rcv/ver/hw", out hw) || hw != image[4].ToString(CultureInfo.InvariantCulture))
                        {
                            return Wrong(1);
                        }
                        int end = Array.IndexOf(image, (byte)0, 5);
                        Values["/par/rcv/ver/main"] = StartValues["/par/rcv/ver/main"] = Latin1.GetString(image, 5, (end < 0 ? image.Length : end) - 5);
                        _restart = true;
                        return String.Empty;
                    }
                case "print":
                    return (fields.Length > 1 && fields[1].Trim().EndsWith(":on") ? path + "=" : String.Empty) + (Print(Snapshot(), path) ?? Wrong(1));
                case "list":
                    return List(Snapshot(), path) ?? (path + "/" == LogFolder ? "{}" : Wrong(1));
                case "set":
                    if (fields.Length < 3)
                    {
                        return Wrong(2);
                    }
                    if (path == "/par/codedopt")
                    {
                        return CodedOption(fields[2]);
                    }
                    if (path == "/par/reset")
                    {
                        foreach (var log in Logged)
                        {
                            Values[log.Key] = String.Empty;
                            log.Value.Clear();
                        }
                        return String.Empty;
                    }
                    string value = fields[2];
                    if (path.StartsWith(CurFile) && value.Length > 0 && !value.StartsWith("/"))
                    {
                        value = LogFolder + value;
                    }
                    Values[path] = value;
                    return String.Empty;
                case "init":
                    if (path == "/dev/blk/a" || path == "/dev/nvm/a")
                    {
                        foreach (var log in Logged)
                        {
                            Values[log.Key] = String.Empty;
                            log.Value.Clear();
                        }
                    }
                    if (path == "/dev/blk/a")
                    {
                        foreach (var file in Directory.GetFiles(_folder))
                        {
                            File.Delete(file);
                        }
                    }
                    else if (path == "/dev/nvm/a")
                    {
                        path = String.Empty;
                    }
                    foreach (var key in Values.Keys.Where(key => Under(key, path)).ToList())
                    {
                        Values.Remove(key);
                    }
                    foreach (var pair in StartValues.Where(pair => Under(pair.Key, path)))
                    {
                        Values[pair.Key] = pair.Value;
                    }
                    return String.Empty;
                case "create":
                    {
                        int colon = fields.Length > 1 ? fields[1].LastIndexOf(':') : -1;
                        string port = colon >= 0 ? fields[1].Substring(colon + 1) : String.Empty;
                        string name = colon >= 0 ? fields[1].Substring(0, colon) : String.Empty;
                        if (name.Length == 0)
                        {
                            name = LogFolder + "log" + DateTime.UtcNow.ToString("MMddHHmmss", CultureInfo.InvariantCulture);
                        }
                        if ((port != "a" && port != "b") || !name.StartsWith(LogFolder))
                        {
                            return Wrong(1);
                        }
                        File.Create(FileName(name)).Dispose();
                        Values[CurFile + port] = name;
                        return String.Empty;
                    }
                case "remove":
                    if (!path.StartsWith(LogFolder) || !File.Exists(FileName(path)))
                    {
                        return Wrong(1);
                    }
                    File.Delete(FileName(path));
                    return String.Empty;
                case "get":
                    if (!path.StartsWith(LogFolder) || !File.Exists(FileName(path)))
                    {
                        return Wrong(1);
                    }
                    return Latin1.GetString(File.ReadAllBytes(FileName(path)));
                case "event":
                    {
                        string text = fields.Length > 1 ? String.Join(",", fields.Skip(1)).Trim('"') : String.Empty;
                        foreach (var name in new[] { Values[CurFile + "a"], Values[CurFile + "b"] }.Where(name => name.Length > 0).Distinct())
                        {
                            File.AppendAllText(FileName(name), text + "\r\n", Latin1);
                        }
                        return String.Empty;
                    }
                default:
                    return Wrong(0);
            }
        }

        /// <summary>
        /// The parameters with the values the receiver reckons itself: its files and their count.
        /// </summary>
        private static SortedDictionary<string, string> Snapshot()
        {
            var all = new SortedDictionary<string, string>(Values, StringComparer.Ordinal);
            var files = new DirectoryInfo(_folder).GetFiles();
            foreach (var file in files)
            {
                DateTime t = file.LastWriteTimeUtc;
                all[LogFolder + file.Name] = String.Format(CultureInfo.InvariantCulture, "{{{0},{1}Y{2}M{3}D{4}h{5}m{6}s}}",
                                                           file.Length, t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);
            }
            all["/par/dev/blk/a/files"] = files.Length.ToString(CultureInfo.InvariantCulture);
            return all;
        }

        private static string Print(SortedDictionary<string, string> all, string path)
        {
            string value;
            if (all.TryGetValue(path, out value))
            {
                return value;
            }
            var children = Children(all, path);
            return children.Count == 0 ? null : "{" + String.Join(",", children.Select(child => child + "=" + Print(all, path + "/" + child))) + "}";
        }

        private static string List(SortedDictionary<string, string> all, string path)
        {
            var children = Children(all, path);
            return children.Count == 0 ? Print(all, path) : "{\r\n" + String.Join(",\r\n", children.Select(child => child + "=" + Print(all, path + "/" + child))) + "\r\n}";
        }

        private static List<string> Children(SortedDictionary<string, string> all, string path)
        {
            return all.Keys.Where(key => key.StartsWith(path + "/")).Select(key => key.Substring(path.Length + 1).Split('/')[0]).Distinct().ToList();
        }

        private static bool Under(string key, string path)
        {
            return key == path || key.StartsWith(path + "/");
        }

        /// <summary>
        /// A receiver with a TCP client port: connects to the hub that waits for it, trying again
        /// while the hub does not listen yet.
        /// </summary>
        private static TcpClient Connect(string host, int port)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new TcpClient(host, port);
                }
                catch (SocketException)
                {
                    if (attempt == 200)
                    {
                        throw;
                    }
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Answers the command lines of each datagram with one datagram back.
        /// </summary>
        private static void ServeUdp(int port)
        {
            var udp = new UdpClient(port);
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                string[] lines;
                try
                {
                    lines = Latin1.GetString(udp.Receive(ref from)).Split('\n');
                }
                catch (SocketException)
                {
                    // A reply that found no one (the hub closed its side) is reported here.
                    continue;
                }
                var reply = new MemoryStream();
                foreach (string line in lines.Take(lines.Length - 1))
                {
                    byte[] answer = Execute(line.TrimEnd('\r'), new Dictionary<string, int>());
                    if (answer != null)
                    {
                        reply.Write(answer, 0, answer.Length);
                    }
                }
                if (reply.Length > 0)
                {
                    udp.Send(reply.ToArray(), (int)reply.Length, from);
                }
            }
        }

        /// <summary>
        /// The port an em or dm names ("dev/ser/a" or "/dev/ser/a" gives "/dev/ser/a"); null for
        /// any other target.
        /// </summary>
        private static string Port(string[] fields)
        {
            string target = fields.Length > 1 ? fields[1].Split(':')[0].Trim().TrimStart('/') : String.Empty;
            return target.StartsWith("dev/") ? "/" + target : null;
        }

        /// <summary>
        /// Adds the messages of an em list to the port's outputs; a message already there takes
        /// the new rate.
        /// </summary>
        private static string Output(string port, string list)
        {
            string key = "/par/out" + port;
            string old;
            var outputs = Values.TryGetValue(key, out old)
                              ? System.Text.RegularExpressions.Regex.Matches(old, "[^,{}]+=\\{[^}]*\\}").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value).ToList()
                              : new List<string>();
            foreach (string item in list.Trim('{', '}').Split(',').Where(item => item.Trim().Length > 0))
            {
                string[] nameRate = item.Split(':');
                string name = nameRate[0].Trim();
                outputs.RemoveAll(output => output.StartsWith(name + "="));
                outputs.Add(name + "={" + (nameRate.Length > 1 ? nameRate[1].Trim() : "1") + ",0}");
            }
            Values[key] = "{" + String.Join(",", outputs) + "}";
            return String.Empty;
        }

        private static string CodedOption(string option)
        {
            string[] parts = option.Split(',');
            if (parts.Length != 5 || parts[0].Trim().Length == 0)
            {
                return Wrong(2);
            }
            Values["/par/opts/" + parts[0].Trim()] = String.Format(CultureInfo.InvariantCulture, "{{cur={0},purchased={1},leased={2},date={3}}}",
                                                                   parts[1].Trim(), parts[2].Trim(), parts[3].Trim(), parts[4].Trim());
            return String.Empty;
        }

        /// <summary>
        /// "rcv/id" → "/par/rcv/id", "/par/" → "/par", "/" → "" (the root).
        /// </summary>
        private static string FullPath(string path)
        {
            path = path.Trim();
            if (!path.StartsWith("/"))
            {
                path = "/par/" + path;
            }
            return path.TrimEnd('/');
        }

        private static string FileName(string path)
        {
            return Path.Combine(_folder, Path.GetFileName(path));
        }

        private static string Wrong(int field)
        {
            string what = field == 0 ? "command" : field == 1 ? "1st parameter" : "2nd parameter";
            throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "{{{0},,wrong {1}}}", field + 1, what));
        }
    }
}
