/*
 * Opens the terminal's TCP driver against a receiver process, sends one typed line, checks the
 * exact reply and closes the channel.
 */
using System.IO;
using System.Net.Sockets;
using System.Text;
using BraleTra.Core.Channels;
using BraleTra.ServiceTypes;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// The terminal screen's direct connection, as ViewTerminal opens it: a channel driver of the
    /// hub's core, to a receiver stand-in over TCP. TerminalControl, its handler, is a WPF control
    /// that Mono cannot create: a recorder takes its place, and the control is read through.
    /// </summary>
    public class TerminalTests
    {
        /// <summary>
        /// Records what the driver gives its handler: the callback used to send and close, the term
        /// type, the text received and whether the channel closed.
        /// </summary>
        private class Recorder : IChannelProtocol
        {
            public IChannelProtocolCallback Channel;
            public CurrTermType Type;
            public string Text = string.Empty;
            public bool Closed;

            public void SetCallback(IChannelProtocolCallback callback) { Channel = callback; }
            /// <summary>
            /// Always true.
            /// </summary>
            public bool Scan() { return true; }
            /// <summary>
            /// Of the connection info, only the term type is kept.
            /// </summary>
            public void setInfo(UUID uuid, UUID connectionUuid, CurrTermType termType, string info) { Type = termType; }
            public void OnData(byte[] buffer) { Text += Encoding.ASCII.GetString(buffer); }
            public void OnClose() { Closed = true; }
        }

        [Fact]
        public void TypedLinesReachTheReceiverAndItsRepliesComeBack_ClosingEndsTheChannel()
        {
            var port = HubFixture.FreePort();
            var folder = Path.Combine(Path.GetTempPath(), "terminal" + port);
            // Given a bare port, the receiver process listens on that port instead of dialing.
            var receiver = HubFixture.StartReceiver(port.ToString(), folder, "TERM01");
            try
            {
                // The driver connects only after the receiver listens, or activation finds no
                // peer.
                HubFixture.Listening(port);
                var set = new ConnectionSet { uuid = UUID.Random(), Enabled = true, Properties = ConnectionSet.GetTcpDictionary(), ChannelType = ConnectionChannelType.TCP, ProtocolType = ConnectionProtocolType.Terminal };
                set.Properties[Constants.AddressProperty] = "127.0.0.1";
                set.Properties[Constants.PortProperty] = port.ToString();
                var terminal = new Recorder();
                var driver = new DriverTcp(set);
                // The handler is set before activation, so setInfo reaches the recorder when the
                // channel opens.
                driver.SetHandler(terminal);
                driver.DriverScanActivate();
                Assert.Equal(CurrTermType.tcp, terminal.Type);

                // The line ends with CR LF, as typed in the terminal.
                terminal.Channel.Send(Encoding.ASCII.GetBytes("print,rcv/id\r\n"));
                HubFixture.Until(() => terminal.Text.Contains("TERM01"));
                // The whole reply is checked, framing and CR LF included, so nothing but this
                // reply reached the recorder.
                Assert.Equal("RE006TERM01\r\n", terminal.Text);

                // Closing through the callback ends the channel and makes the driver call OnClose.
                terminal.Channel.Close();
                HubFixture.Until(() => terminal.Closed);
                Assert.True(terminal.Closed);
            }
            finally
            {
                // The receiver process is killed whether or not the test passed.
                receiver.Kill();
            }
        }
    }
}
