using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using BraleTra.Core.Channels;
using BraleTra.Core.Tasks;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Messages;

namespace BraleTra.Core.Rc
{
    /// <summary>
    /// Real-time logging of a receiver connection: the connection is held for it alone, as a
    /// terminal holds one, the job's messages are enabled on it and all it sends goes to
    /// RealTimeLogger.exe, which writes the job's files. The logger's output lines are its status
    /// ("STATUS text count"), a file it has finished ("FILE path", converted to RINEX when the job
    /// asks it) or its statistic (any other line). After Stop only its files count; when it ends by
    /// itself, exited is called.
    /// </summary>
    public class RealTimeLogging
    {
        private const string Terminal = "/cur/term";
        private readonly Receiver _receiver;
        private readonly RcConnection _connection;
        private readonly ScheduleJob _job;
        private readonly Action<string> _statistic;
        private readonly Action<string, int> _status;
        private readonly Action _exited;
        private Process _logger;
        private volatile bool _stopped;

        public RealTimeLogging(Receiver receiver, RcConnection connection, ScheduleJob job, Action<string> statistic, Action<string, int> status, Action exited)
        {
            _receiver = receiver;
            _connection = connection;
            _job = job;
            _statistic = statistic;
            _status = status;
            _exited = exited;
        }

        public void Start()
        {
            var args = string.Format(CultureInfo.InvariantCulture, "\"{0}\" \"{1}\" {2} {3} {4} {5}", _job.Path, _job.Prefics, _job.Period, _job.FileCount,
                                     _job.MessagesTimeout, _job.Messages == OutputMessages.Rtcm3 ? Constants.Rtcm3Extension : Constants.TelnerenExtension);
            _logger = Process.Start(new ProcessStartInfo(Path.Combine(Config.ExecutableDirectoryName, Constants.RealTimeLogger + ".exe"), args)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true
                });
            var enable = Messages();
            if (enable != null) _connection.Protocol.Command(enable, GreisProtocol.DefaultTimeout);
            _receiver.LockedConnection = _connection.Uuid;
            var input = _logger.StandardInput.BaseStream;
            _connection.Protocol.RawSink = data =>
                {
                    try
                    {
                        input.Write(data, 0, data.Length);
                        input.Flush();
                    }
                    catch (IOException)
                    {
                    }
                };
            new Thread(ReadLogger) { IsBackground = true, Name = "Real-time logging " + _connection.Uuid }.Start();
        }

        /// <summary>
        /// The command that enables the job's messages at its interval; null for None.
        /// </summary>
        private string Messages()
        {
            var rate = Math.Max(1, _job.Interval).ToString(CultureInfo.InvariantCulture);
            switch (_job.Messages)
            {
                case OutputMessages.Telneren:
                    return "em," + Terminal + ",def:" + rate;
                case OutputMessages.Rtcm3:
                    var request = new OutMsgSet(BaseCorrectionSet.rtk_rtcm3_all_sys).BuildRequest(string.Empty, rate);
                    return "em," + Terminal + "," + request.Substring(request.IndexOf('{'));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gives the connection back and ends the logger's input, so that it closes its file.
        /// </summary>
        public void Stop()
        {
            _stopped = true;
            Release();
            try
            {
                _logger.StandardInput.Close();
            }
            catch (IOException)
            {
            }
        }

        private void Release()
        {
            if (_connection.Protocol.RawSink == null) return;
            _connection.Protocol.RawSink = null;
            if (_receiver.LockedConnection == _connection.Uuid) _receiver.LockedConnection = null;
            if (_job.Messages != OutputMessages.None) _connection.Protocol.Command("dm," + Terminal, GreisProtocol.DefaultTimeout);
        }

        private void ReadLogger()
        {
            try
            {
                string line;
                while ((line = _logger.StandardOutput.ReadLine()) != null)
                {
                    if (line.StartsWith("FILE ", StringComparison.Ordinal))
                    {
                        if (_job.Rinex) new RinexConverter(_job.RinexSettings, line.Substring(5), _job.Path).StartConverting();
                    }
                    else if (_stopped)
                        continue;
                    else if (line.StartsWith("STATUS ", StringComparison.Ordinal))
                    {
                        var count = line.LastIndexOf(' ');
                        _status(line.Substring(7, Math.Max(0, count - 7)), int.Parse(line.Substring(count + 1), CultureInfo.InvariantCulture));
                    }
                    else _statistic(line);
                }
                _logger.WaitForExit();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            Release();
            if (!_stopped) _exited();
        }
    }
}
