// Stand-in for a GNSS receiver (stubs/Receiver): a console program that answers the GREIS command
// lines the hub sends over TCP, from its own memory. It is not a receiver: it tracks no
// satellites and streams no messages; it keeps parameters and log files.
//
// Start: mono Receiver.exe PORT LOGFOLDER [path=value ...]
//   PORT       TCP port to listen on (any address); each connection is served on its own.
//              HOST:PORT:LOGIN:PASSWORD instead dials out to a hub's incoming TCP service,
//              answers its "login:" and "Password:" prompts, and once "Logged" serves that one
//              connection; the program ends when the hub closes it.
//   LOGFOLDER  the receiver's /log folder: its files are the receiver's files.
//   path=value start values of parameters, e.g. rcv/id=RC0001 rcv/sn=RC0001 rcv/model=TRX
//              rcv/ver/main=4.2 rcv/ver/board=B3 rcv/ver/hw=2 rcv/vendor=DRAVIRIX.
//              A path without a leading '/' lies under /par/ (as the hub's "print,rcv/id").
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
//   print,PATH            a parameter's value; a folder as "{name=value,sub={...}}" on one line,
//                         e.g. print,/cur/file gives "{a=/log/x,b=}" (FileUtils.CurFilesParse);
//                         print,/log/NAME gives "{size,2024Y5M31D23h59m58s}" (FileAttributeParse);
//                         print,/par/dev/blk/a/files gives the number of files.
//   list,PATH             a folder one child a line: "{\r\nname=value,\r\n...\r\nname=value\r\n}";
//                         list,/log gives "name={size,2024Y5M31D23h59m58s}" lines: the whole
//                         frame, sent without %id%, is what FileUtils.FileListParser reads (its
//                         six dropped characters are "RE" + length + "{").
//   set,PATH,VALUE        stores VALUE (creating the parameter); empty body. set,/par/reset,on
//                         closes both log files instead. set,/cur/file/X,NAME points log X at
//                         /log/NAME.
//   init,PATH             parameters under PATH back to their start values.
//   create,/log/NAME:X    creates the file and opens it as log X (a or b); an empty NAME gets
//                         a name from the time.
//   remove,/log/NAME      deletes the file.
//   get,/log/NAME         the file's bytes, as the body after the id (Latin-1, so bytes pass as is).
//   event,"TEXT"          writes TEXT as a line to the open log files.
//   em,... / dm,...       accepted; dm,/cur/file/X closes log X.
// Values are kept as sent (quotes included); paths are kept as written.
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

    public static class Program
    {
        private const int MaxBody = 0xFFF;
        private const string LogFolder = "/log/";
        private const string CurFile = "/cur/file/";

        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private static readonly object Locker = new object();
        private static readonly SortedDictionary<string, string> StartValues = new SortedDictionary<string, string>(StringComparer.Ordinal);
        private static readonly SortedDictionary<string, string> Values = new SortedDictionary<string, string>(StringComparer.Ordinal);
        private static string _folder;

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
            foreach (var arg in args.Skip(2))
            {
                int i = arg.IndexOf('=');
                StartValues[FullPath(arg.Substring(0, i))] = arg.Substring(i + 1);
            }
            foreach (var pair in StartValues)
            {
                Values[pair.Key] = pair.Value;
            }

            string[] dial = args[0].Split(':');
            if (dial.Length == 4)
            {
                Dial(dial[0], Int32.Parse(dial[1], CultureInfo.InvariantCulture), dial[2], dial[3]);
                return;
            }

            var listener = new TcpListener(IPAddress.Any, Int32.Parse(args[0], CultureInfo.InvariantCulture));
            listener.Start();
            Console.WriteLine("Receiver listening on port " + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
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
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var input = new StringBuilder(pending);
                var buffer = new byte[4096];
                int read = 0;
                try
                {
                    do
                    {
                        input.Append(Latin1.GetString(buffer, 0, read));
                        int end;
                        while ((end = input.ToString().IndexOf('\n')) >= 0)
                        {
                            string line = input.ToString(0, end).TrimEnd('\r');
                            input.Remove(0, end + 1);
                            byte[] reply = Execute(line);
                            if (reply != null)
                            {
                                stream.Write(reply, 0, reply.Length);
                            }
                        }
                    }
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0);
                }
                catch (IOException)
                {
                    // The hub closed the connection.
                }
            }
        }

        private static byte[] Execute(string line)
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
                    body = Run(command.Split(new[] { ',' }, 3));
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

        private static string Run(string[] fields)
        {
            string path = fields.Length > 1 ? FullPath(fields[1].Split(':')[0]) : String.Empty;
            switch (fields[0])
            {
                case "":
                case "em":
                    return String.Empty;
                case "dm":
                    if (path.StartsWith(CurFile) && Values.ContainsKey(path))
                    {
                        Values[path] = String.Empty;
                    }
                    return String.Empty;
                case "print":
                    return Print(Snapshot(), path) ?? Wrong(1);
                case "list":
                    return List(Snapshot(), path) ?? Wrong(1);
                case "set":
                    if (fields.Length < 3)
                    {
                        return Wrong(2);
                    }
                    if (path == "/par/reset")
                    {
                        Values[CurFile + "a"] = String.Empty;
                        Values[CurFile + "b"] = String.Empty;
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
