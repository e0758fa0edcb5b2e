// Stand-in for RealTimeLogger.exe (stubs/RealTimeLogger), the program the hub runs for the
// real-time logging of a receiver connection (Constants.RealTimeLogger; NetView ships it as an
// embedded file that is not in the first commit).
//
// Start: RealTimeLogger.exe FOLDER PREFIX PERIOD FILECOUNT TIMEOUT EXTENSION
//   Writes the bytes of its standard input, as they come, into FOLDER/PREFIX + yyMMdd_HHmmss +
//   EXTENSION: a new file every PERIOD seconds (0: one file), keeping the FILECOUNT newest of them
//   (0: all). It ends when its input ends, or when no byte came for TIMEOUT seconds (0: it waits).
// Output lines, every second: "STATUS <file name> <bytes written in all>" and its statistic,
//   "<time> <bytes in that second> B/s"; "FILE <path>" for each file it has closed.
namespace RealTimeLogger
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;

    public static class Program
    {
        private static readonly object Locker = new object();
        private static string _folder;
        private static string _prefix;
        private static string _extension;
        private static int _period;
        private static int _fileCount;
        private static FileStream _file;
        private static DateTime _opened;
        private static DateTime _lastInput = DateTime.UtcNow;
        private static long _total;
        private static long _second;
        private static bool _ended;

        public static void Main(string[] args)
        {
            if (args.Length < 6)
            {
                Console.WriteLine("Usage: RealTimeLogger.exe FOLDER PREFIX PERIOD FILECOUNT TIMEOUT EXTENSION");
                return;
            }
            _folder = Directory.CreateDirectory(args[0]).FullName;
            _prefix = args[1];
            _period = Int32.Parse(args[2], CultureInfo.InvariantCulture);
            _fileCount = Int32.Parse(args[3], CultureInfo.InvariantCulture);
            int timeout = Int32.Parse(args[4], CultureInfo.InvariantCulture);
            _extension = args[5];

            new Thread(Read) { IsBackground = true }.Start();
            while (true)
            {
                Thread.Sleep(1000);
                lock (Locker)
                {
                    if (!_ended && timeout > 0 && (DateTime.UtcNow - _lastInput).TotalSeconds >= timeout)
                    {
                        _ended = true;
                    }
                    Console.WriteLine("STATUS {0} {1}", _file == null ? String.Empty : Path.GetFileName(_file.Name), _total);
                    Console.WriteLine("{0:HH:mm:ss} {1} B/s", DateTime.Now, _second);
                    _second = 0;
                    if (_ended)
                    {
                        Close();
                        return;
                    }
                }
            }
        }

        private static void Read()
        {
            Stream input = Console.OpenStandardInput();
            var buffer = new byte[4096];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                lock (Locker)
                {
                    if (_ended)
                    {
                        return;
                    }
                    if (_file == null || (_period > 0 && (DateTime.UtcNow - _opened).TotalSeconds >= _period))
                    {
                        Close();
                        Open();
                    }
                    _file.Write(buffer, 0, read);
                    _file.Flush();
                    _total += read;
                    _second += read;
                    _lastInput = DateTime.UtcNow;
                }
            }
            lock (Locker)
            {
                _ended = true;
            }
        }

        private static void Open()
        {
            _opened = DateTime.UtcNow;
            string name = _prefix + DateTime.Now.ToString("yyMMdd_HHmmss", CultureInfo.InvariantCulture) + _extension;
            _file = new FileStream(Path.Combine(_folder, name), FileMode.Append);
            if (_fileCount <= 0)
            {
                return;
            }
            foreach (var old in new DirectoryInfo(_folder).GetFiles(_prefix + "*" + _extension)
                                                          .OrderByDescending(f => f.Name).Skip(_fileCount))
            {
                old.Delete();
            }
        }

        private static void Close()
        {
            if (_file == null)
            {
                return;
            }
            _file.Dispose();
            Console.WriteLine("FILE " + _file.Name);
            _file = null;
        }
    }
}
