// Stand-in for the SMTP server the hub's e-mail notifications go through (stubs/SmtpServer): the
// server is outside the project; the notification settings (NotifSettings.ServAddr, ServPort)
// point the hub at it.
//
// Start: mono SmtpServer.exe PORT FOLDER
//   PORT    TCP port to listen on, loopback only; each connection is served on its own.
//   FOLDER  where each mail received is written, as N.eml (N counting from 1): the envelope
//           first, "AUTH login" when the client logged in, "MAIL FROM:<address>" and one
//           "RCPT TO:<address>" a recipient, then an empty line and the message as sent (its
//           dot-stuffing undone). The file appears whole, once the mail is in.
//
// Commands (RFC 5321, a line each, ended by "\r\n"): EHLO (offers AUTH LOGIN PLAIN, no STARTTLS),
// HELO, AUTH LOGIN [user] (the user, unless given, and the password asked in base64), AUTH PLAIN
// [credentials], MAIL FROM:, RCPT TO:, DATA (ended by a line "."), RSET, NOOP, QUIT. Any login is
// taken. RCPT before MAIL, or DATA before RCPT, gets 503; an unknown command 502.
namespace SmtpServer
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    public static class Program
    {
        private static string _folder;
        private static int _count;

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: SmtpServer.exe PORT FOLDER");
                return;
            }
            _folder = args[1];
            Directory.CreateDirectory(_folder);
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0], CultureInfo.InvariantCulture));
            listener.Start();
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.UTF8);
                    var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                    writer.WriteLine("220 localhost SMTP stand-in ready");
                    Session(reader, writer);
                }
                catch (IOException)
                {
                }
            }
        }

        private static void Session(StreamReader reader, StreamWriter writer)
        {
            string login = null;
            string from = null;
            var recipients = new List<string>();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var verb = line.Split(' ')[0].ToUpperInvariant();
                var argument = line.Length > verb.Length ? line.Substring(verb.Length + 1) : string.Empty;
                switch (verb)
                {
                    case "EHLO":
                        writer.WriteLine("250-localhost");
                        writer.WriteLine("250 AUTH LOGIN PLAIN");
                        break;
                    case "HELO":
                    case "NOOP":
                        writer.WriteLine("250 OK");
                        break;
                    case "AUTH":
                        login = Authenticate(argument, reader, writer);
                        break;
                    case "MAIL":
                        from = argument;
                        recipients.Clear();
                        writer.WriteLine("250 OK");
                        break;
                    case "RCPT":
                        if (from == null)
                        {
                            writer.WriteLine("503 MAIL first");
                            break;
                        }
                        recipients.Add(argument);
                        writer.WriteLine("250 OK");
                        break;
                    case "DATA":
                        if (recipients.Count == 0)
                        {
                            writer.WriteLine("503 RCPT first");
                            break;
                        }
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        Store(login, from, recipients, ReadData(reader));
                        writer.WriteLine("250 OK");
                        from = null;
                        recipients.Clear();
                        break;
                    case "RSET":
                        from = null;
                        recipients.Clear();
                        writer.WriteLine("250 OK");
                        break;
                    case "QUIT":
                        writer.WriteLine("221 Bye");
                        return;
                    default:
                        writer.WriteLine("502 Command not implemented");
                        break;
                }
            }
        }

        /// <summary>
        /// The login the client gives; null when it gives none.
        /// </summary>
        private static string Authenticate(string argument, StreamReader reader, StreamWriter writer)
        {
            var parts = argument.Split(' ');
            string login = null;
            switch (parts[0].ToUpperInvariant())
            {
                case "LOGIN":
                    var user = parts.Length > 1 ? parts[1] : null;
                    if (user == null)
                    {
                        writer.WriteLine("334 " + Base64("Username:"));
                        user = reader.ReadLine();
                    }
                    login = Decode(user);
                    writer.WriteLine("334 " + Base64("Password:"));
                    reader.ReadLine();
                    break;
                case "PLAIN":
                    var credentials = parts.Length > 1 ? parts[1] : null;
                    if (credentials == null)
                    {
                        writer.WriteLine("334 ");
                        credentials = reader.ReadLine();
                    }
                    // authorization identity, NUL, login, NUL, password
                    var fields = Decode(credentials).Split('\0');
                    login = fields.Length > 1 ? fields[1] : null;
                    break;
                default:
                    writer.WriteLine("504 Unrecognized authentication type");
                    return null;
            }
            writer.WriteLine("235 Authentication successful");
            return login;
        }

        private static string Base64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        private static string Decode(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64 ?? string.Empty));
        }

        private static string ReadData(StreamReader reader)
        {
            var data = new StringBuilder();
            string line;
            while ((line = reader.ReadLine()) != null && line != ".")
                data.Append(line.StartsWith(".", StringComparison.Ordinal) ? line.Substring(1) : line).Append("\r\n");
            return data.ToString();
        }

        private static void Store(string login, string from, List<string> recipients, string data)
        {
            var envelope = new StringBuilder();
            if (login != null)
                envelope.Append("AUTH ").Append(login).Append("\r\n");
            envelope.Append("MAIL ").Append(from).Append("\r\n");
            foreach (var recipient in recipients)
                envelope.Append("RCPT ").Append(recipient).Append("\r\n");
            var name = Path.Combine(_folder, Interlocked.Increment(ref _count).ToString(CultureInfo.InvariantCulture));
            File.WriteAllText(name + ".tmp", envelope + "\r\n" + data);
            File.Move(name + ".tmp", name + ".eml");
        }
    }
}
