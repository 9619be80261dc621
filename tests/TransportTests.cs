/*
 * Runs the TCP and UDP transports against sockets the test opens itself: a TcpListener that
 * accepts the transport's connection, and a UdpClient that sends to its meter port. A Listener
 * collects the parsed responses the transports deliver, and Wait polls until a count is reached or
 * five seconds pass. The checks are about framing: how bytes arriving in pieces or together become
 * whole messages, which are dropped, and which response type each becomes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PelneTor.Atmosphere;
using Xunit;
using Xunit.Sdk;

namespace Tests
{
    /// <summary>
    /// The transports against a peer of the test's own on the device's ports.
    /// </summary>
    public class TransportTests
    {
        private class Listener : ITCPTransportListener, IUDPTransportListener
        {
            /// <summary>
            /// The transports fill this on their own threads while the test thread reads it, so
            /// every access takes the lock.
            /// </summary>
            private readonly List<Response> received = new List<Response>();

            public void ConnectStatusChange(bool state) { }
            public void TcpDataReceived(Response message) { lock (received) received.Add(message); }
            public void UdpDataReceived(Response message) { lock (received) received.Add(message); }

            public int Count()
            {
                lock (received)
                    return received.Count;
            }

            public List<Response> WaitFor(int count)
            {
                Wait(() => Count() >= count, count + " responses");
                lock (received)
                    return new List<Response>(received);
            }
        }

        private static void Wait(Func<bool> done, string what)
        {
            // Polls every 10 ms and fails the test after 5 s.
            DateTime end = DateTime.UtcNow.AddSeconds(5);
            while (!done())
            {
                if (DateTime.UtcNow > end)
                    throw new XunitException("Timed out waiting for " + what);
                Thread.Sleep(10);
            }
        }

        private static void Write(NetworkStream stream, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }

        [Fact]
        public void TcpSendsLinesAndFramesRepliesAcrossReadsByType()
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 5321);
            server.Start();
            Listener listener = new Listener();
            TCPTransportComm transport = new TCPTransportComm(null);
            try
            {
                // The transport is given only an address and connects to the listener's port 5321.
                transport.Configure(listener, "127.0.0.1");
                transport.Connect();
                using (TcpClient peer = server.AcceptTcpClient())
                {
                    // Accepting the connection does not mean the transport has marked itself
                    // connected yet, so this waits for that.
                    Wait(transport.IsConnected, "the connection");
                    Request request = new Request(MethodMap.GET.cmd, new FormatParam("ZoneGain_1", FormatMap.VALUE.cmd));
                    transport.SendMessage(request);
                    StreamReader reader = new StreamReader(peer.GetStream());
                    // Each request goes out as its text followed by a line end, which ReadLine
                    // relies on.
                    Assert.Equal(request.ToString(), reader.ReadLine());

                    // A line split over two reads, then three lines in one read, one of them no JSON.
                    Write(peer.GetStream(), "{\"jsonrpc\":\"2.0\",\"method\":\"update\",\"params\":[{\"param\":\"ZoneGain_1\",");
                    Thread.Sleep(200);
                    // Half a line is held back until its line end arrives.
                    Assert.Equal(0, listener.Count());
                    // The rest of the update plus three more lines; "not json" yields nothing, so
                    // four lines give three responses.
                    Write(peer.GetStream(), "\"val\":-20}]}\nnot json\n{\"jsonrpc\":\"2.0\",\"result\":\"OK\",\"id\":1}\n{\"jsonrpc\":\"2.0\",\"error\":{\"code\":-32602,\"message\":\"Unknown parameter\"}}\n");

                    List<Response> responses = listener.WaitFor(3);
                    // The type follows the shape of the message: an update with params, a result,
                    // or an error.
                    StandardResponse update = Assert.IsType<StandardResponse>(responses[0]);
                    Assert.Equal(-20L, update.@params[0]["val"]);
                    Assert.Equal("OK", Assert.IsType<GenericResponse>(responses[1]).result);
                    Assert.Equal(-32602, Assert.IsType<ErrorResponse>(responses[2]).error.code);
                }
            }
            finally
            {
                transport.Dispose();
                server.Stop();
            }
        }

        [Fact]
        public void UdpFramesMeterMessagesAndDropsDatagramsWithin400Ms()
        {
            const string meter = "{\"jsonrpc\":\"2.0\",\"method\":\"update\",\"params\":[{\"param\":\"MixMeter_1\",\"val\":-30}]}";
            Listener listener = new Listener();
            UDPTransportComm transport = new UDPTransportComm(null);
            UdpClient device = new UdpClient();
            // The transport's meter port on loopback.
            IPEndPoint controller = new IPEndPoint(IPAddress.Loopback, 3131);
            try
            {
                transport.Configure(listener, "127.0.0.1");
                // One datagram holding leading noise and two JSON objects back to back gives two
                // responses, in the order sent.
                byte[] two = Encoding.UTF8.GetBytes("noise" + meter + meter.Replace("MixMeter_1", "ZoneMeter_2"));
                device.Send(two, two.Length, controller);
                List<Response> responses = listener.WaitFor(2);
                Assert.Equal("ZoneMeter_2", ((StandardResponse)responses[1]).@params[0]["param"]);

                byte[] one = Encoding.UTF8.GetBytes(meter);
                device.Send(one, one.Length, controller);
                // This datagram is sent right after the first delivery and must be dropped, so the
                // count is still 2 after 600 ms.
                Thread.Sleep(600);
                Assert.Equal(2, listener.Count());
                // The pause ends on a timer, which a loaded machine may run late: send until one gets through.
                Wait(() =>
                {
                    device.Send(one, one.Length, controller);
                    Thread.Sleep(50);
                    return listener.Count() >= 3;
                }, "a datagram after the pause");
            }
            finally
            {
                device.Dispose();
                transport.Dispose();
            }
        }
    }
}
