/*
 * Drives a modem over a serial port: it opens the port at 115200 baud, then probes for a modem by
 * sending a switch-off command and a switch-on command and waiting for a recognised reply. If the
 * first probe fails, it retries at other baud rates. Received bytes arrive through the
 * DataReceived event and are appended as ASCII to DataBuffer under a lock. Once the text ends in a
 * success marker or an error code, the success flag is set and a ManualResetEvent is signalled.
 * Send clears this shared state before each write and WaitAnswer blocks on the event, so the calls
 * must come in the order Send, then WaitAnswer.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

using LocalResources.Properties;

using BraleTra.ServiceTypes;

namespace ModemManage.Drivers
{
    public class ModemSerialDriver
    {
        /// <summary>
        /// Holds the text of the current reply; it is written only under _dataLock by Send,
        /// CheckModem and OnData, and read by WaitAnswer.
        /// </summary>
        public string DataBuffer { get; private set; }
        private const int BaudRateInitial = 115200;
        private const int DataBits = 8;

        private readonly object _dataLock = new object();
        /// <summary>
        /// Set by OnData once a complete reply is recognised and reset only by Send and
        /// DriverErrorClose, so it stays signalled and later waits return at once until the next
        /// reset.
        /// </summary>
        private readonly ManualResetEvent _resultReady = new ManualResetEvent(false);
        private SerialPort _comPort;
        /// <summary>
        /// True only when the last complete reply ended in a success marker; it is false after an
        /// error code or before any reply.
        /// </summary>
        private bool _result;
        public IModemDriver CalbackDriver;
        private bool _disposed;

        public void Send(string request)
        {
            this.Send(Encoding.ASCII.GetBytes(request));
        }

        public void Send(byte[] bytes)
        {
            // OpenComPort must have succeeded first, because _comPort is dereferenced here,
            // outside the try.
            if (_disposed || !_comPort.IsOpen) return;
            try
            {
                lock (_dataLock)
                {
                    // The buffer, the result and its signal are cleared before writing, so they
                    // hold only the reply to this command, however soon it comes. Write failures go
                    // to the callback instead of being thrown.
                    DataBuffer = String.Empty;
                    _resultReady.Reset();
                    _result = false;
                }
                // The write happens outside the lock, so the receive handler can take the lock and
                // buffer a reply that arrives during the write.
                _comPort.Write(bytes, 0, bytes.Length);
            }
            catch (System.IO.IOException err)
            {
                if (CalbackDriver != null)
                    CalbackDriver.OnError(err.Message);
            }
            catch (TimeoutException err)
            {
                if (CalbackDriver != null)
                    CalbackDriver.OnError(err.Message);
            }
            catch (Exception ex)
            {
                if (CalbackDriver != null)
                    CalbackDriver.OnError(ex.Message);
            }
        }

        /// <summary>
        /// A BraleTraException from OpenComPort reaches the caller. IsPortOpen is only ever set to
        /// true here, never cleared.
        /// </summary>
        public bool ModemDriverScan(string port, string cmdOn, string cmdOff, IRcEvent callbacker)
        {
            this.OpenComPort(port);

            bool res = TryConnet(cmdOn, cmdOff, callbacker);

            if (res == true)
                IsPortOpen = true;

            return res;
        }

        protected bool IsPortOpen { get; set; }

        public string BaudRate
        {
            get
            {
                if(_comPort == null)
                    return String.Empty;
                return _comPort.BaudRate.ToString();
            }
        }

        public void OpenComPort(string portName)
        {
            // Calling this again closes an already open port before the new one replaces it.
            if (_comPort != null && _comPort.IsOpen) _comPort.Close();

            SerialPort port = null;

            try
            {
                // No parity and 8 data bits; the stop bits keep the SerialPort default.
                port = new SerialPort(portName, BaudRateInitial, Parity.None, DataBits);

                port.Open();


                port.RtsEnable = true;
                port.DtrEnable = false;
                port.Handshake = Handshake.None;
                port.ErrorReceived += ErrorHandler;

                // Discarding both buffers drops bytes left from before the open, so the first
                // reply starts clean.
                port.DiscardInBuffer();
                port.DiscardOutBuffer();

                // Ownership moves to the field and the local is nulled, so the finally block
                // closes the port only when Open or the later setup threw.
                _comPort = port;
                port = null;

            }
            catch (System.IO.IOException)
            {
                // Only IOException becomes the localized BraleTraException naming the port; other
                // exceptions propagate unchanged, and the finally block still closes the port.
                throw new BraleTraException(String.Format(CultureInfo.CurrentUICulture, Resources.PortOpenErrorString, portName));
            }
            finally
            {
                if (port != null)
                    port.Close();
            }
        }

        /// <summary>
        /// Runs on the serial port's event thread, concurrently with the caller blocked in
        /// WaitAnswer.
        /// </summary>
        private void DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            this.ChannelReadAsync();
        }

        private void ErrorHandler(object sender, SerialErrorReceivedEventArgs e)
        {
            if (CalbackDriver != null)
                CalbackDriver.OnError(e.EventType.ToString());
        }

        public bool TryConnet(string cmdOn, string cmdOff, IRcEvent callbacker)
        {
            if (_disposed) return false;

            const int brLow = 57600;
            const int brMid = 38400;

            // Example: a modem at 38400 fails the first probe at 115200, fails at 57600 and
            // answers at 38400, where the loop stops and leaves the port at that rate. If every
            // rate fails, the port ends at 115200 and false is returned.
            List<int> baudRates = new List<int>() { brLow, brMid, BaudRateInitial };
            bool result = this.CheckModem(cmdOn, cmdOff, callbacker);

            if (!result)
            {
                foreach (int br in baudRates)
                {
                    // A rate the port rejects is skipped without probing.
                    try { _comPort.BaudRate = br; }
                    catch (Exception)
                    {
                        continue;
                    }
                    result = CheckModem(cmdOn, cmdOff, callbacker);
                    if (result)
                        break;
                }
            }

            return result;
        }

        private bool CheckModem(string cmdOn, string cmdOff, IRcEvent callbacker)
        {
            if (_disposed && !_comPort.IsOpen) return false;

            callbacker.SetEvent("MODEM_PAIRING",
                EventCode.Pairing,
                String.Format(CultureInfo.CurrentUICulture,
                Resources.TryingString, _comPort.BaudRate, cmdOn));

            _result = false;
            lock (_dataLock)
            {
                DataBuffer = String.Empty;
            }

            _comPort.DiscardInBuffer();
            // Detaching the handler while the switch-off command is sent keeps its reply out of
            // DataBuffer, so the result only reflects the switch-on reply. Nothing sets the event
            // meanwhile, so the wait lasts one second.
            _comPort.DataReceived -= DataReceivedHandler;
            this.Send(Encoding.ASCII.GetBytes(cmdOff));
            _resultReady.WaitOne(1000, false);
            // This is the only place the receive handler is attached; each probe removes and
            // re-adds it, so it is never attached twice.
            _comPort.DataReceived += DataReceivedHandler;

            this.Send(cmdOn);
            // Waits up to two seconds; WaitAnswer also reports the reply or the timeout to the
            // callback.
            this.WaitAnswer(2000, cmdOn);
            Thread.SpinWait(20);

            // Holds whatever OnData last set, or false if no complete reply came in time.
            return _result;
        }

        private static bool CheckAnswer(string answer)
        {
            const string errorMarker = "(@0\\d\r\n)$";
            Regex regEx = new Regex(errorMarker);
            Match checkMatch = regEx.Match(answer);
            return checkMatch.Success || answer.EndsWith(Constants.ModemAnswerDone);
        }

        private void ChannelReadAsync()
        {
            if (_disposed) return;
            try
            {
                int bytes;
                // Reads only the bytes available now; OnData reassembles a reply that is split
                // across several events.
                if ((bytes = _comPort.BytesToRead) == 0) return;
                byte[] buffer = new byte[bytes];
                _comPort.Read(buffer, 0, bytes);

                OnData(buffer);
            }
            catch (Exception)
            {
            }
        }

        private void OnData(byte[] buffer)
        {
            lock (_dataLock)
            {
                // The buffer keeps growing until Send or CheckModem clears it.
                DataBuffer += Encoding.ASCII.GetString(buffer);

                // When the reply is incomplete, it returns without signalling and waits for more
                // bytes.
                if (!CheckAnswer(DataBuffer))
                    return;

                // A reply that ends in an error code is complete but sets the flag to false.
                _result = DataBuffer.EndsWith(Constants.ModemAnswer) || DataBuffer.EndsWith(Constants.ModemAnswerDone);
            }

            // The signal is set outside the lock, after _result and DataBuffer are final, so the
            // waiter reads a consistent pair.
            _resultReady.Set();
        }

        public void WaitAnswer(int timeout, string request)
        {
            // Send has reset the signal, so an earlier reply is not taken as the reply to this
            // request.
            if (!_resultReady.WaitOne(timeout, false))
            {
                if (CalbackDriver != null)
                    CalbackDriver.OnError(Resources.ReplyTimeoutString);

                return;
            }

            if (CalbackDriver != null)
            {
                // On success, the ModemAnswer text is removed and the rest is trimmed; on failure,
                // the text from the first '@', the error code, is reported.
                if (_result == true)
                    CalbackDriver.OnData(DataBuffer.Replace(Constants.ModemAnswer, String.Empty).Trim());
                else
                    CalbackDriver.OnError(DataBuffer.TrimEnd(new char[] { }).Substring(DataBuffer.IndexOf('@')));
            }
        }

        public void DriverClose()
        {
            if (_disposed) return;

            if (_comPort != null)
            {
                _comPort.DataReceived -= DataReceivedHandler;
                _comPort.ErrorReceived -= ErrorHandler;
                _comPort.Close();
            }

            Dispose();
        }

        /// <summary>
        /// Sends the request twice, up to 200 ms apart; the wait ends early if a complete reply
        /// arrives. Send failures are swallowed, so the close always runs.
        /// </summary>
        public void DriverErrorClose(string request)
        {
            try
            {
                this.Send(Encoding.ASCII.GetBytes(request));
                _resultReady.Reset();
                _resultReady.WaitOne(200, false);
                this.Send(Encoding.ASCII.GetBytes(request));
            }
            catch (Exception)
            { }

            this.DriverClose();
        }
        #region IDisposable members

        /// <summary>
        /// Provides Dispose algorithm for IDisposable pattern.
        /// </summary>
        /// <remarks>Releases unmanaged resources. If <paramref name="disposing"/> is
        /// true, it also releases managed resources.
        /// </remarks>
        /// <param name="disposing">true to release both managed and unmanaged resources;
        /// false to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            // This guard makes repeated disposal harmless, and DriverClose also returns early once
            // disposed.
            if (_disposed) return;

            if (disposing)
            {
                if (_comPort != null && _comPort.IsOpen)
                {
                    try
                    {
                        _comPort.Close();
                    }
                    catch (Exception)
                    {
                        // If Close throws, the port is still disposed.
                        _comPort.Dispose();
                    }
                }
                // Only the disposing path closes the event; the finalizer path touches no managed
                // objects.
                _resultReady.Close();
            }

            _disposed = true;
        }

        /// <summary>
        /// Implements the IDisposable.Dispose method.
        /// </summary>
        /// <remarks>Releases all resources used by this object and prevents the garbage
        /// collector from finalizing this object.
        /// </remarks>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ModemSerialDriver()
        {
            Dispose(false);
        }

        #endregion 
    }
}
