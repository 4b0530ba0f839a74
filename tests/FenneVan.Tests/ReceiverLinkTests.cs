/*
 * These tests check the receiver links against live local peers. They use a loopback TCP listener
 * on a port the system picks, symbolic links named like COM ports, and a pseudo-terminal pair.
 * WaitFor polls a condition from the test thread while the links deliver data on their own
 * threads. The parser callbacks lock the lists they fill because of this. The checks cover parsing
 * of data that arrives in pieces, UBX framing and checksums on send, closing an earlier link when
 * a new one is opened, TCP reconnect, discovery of COM ports and serial I/O in both directions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FenneVan.Comm;
using Xunit;

namespace FenneVan.Tests
{
    public class ReceiverLinkTests
    {
        /// <summary>
        /// Polls every 10 ms until the condition holds or the time is up, then asserts it one last
        /// time so that a timeout fails the test.
        /// </summary>
        static void WaitFor(Func<bool> condition, int ms = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < ms) { Thread.Sleep(10); }
            Assert.True(condition());
        }

        [Fact]
        public void TcpLinkDeliversSplitSentencesAndUbxFramesAndSendsChecksummedFrames()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var ublox = new UBloxComm();
            var sentences = new List<string>();
            var frames = new List<byte[]>();
            ublox.Parser.OnNmeaMessage += m => { lock (sentences) sentences.Add(m); };
            ublox.Parser.OnUbxMessage += (s, c, id, payload, raw) => { lock (frames) frames.Add(new[] { c, id }.Concat(payload).ToArray()); };
            // Sending before any link is open throws ApplicationException.
            Assert.Throws<ApplicationException>(() => ublox.Send(0x06, 0x04, new byte[0]));
            ublox.WatchPortState = true;
            try
            {
                ublox.Open("test", new ConnectionInfo() { Description = "127.0.0.1:" + port, Type = ConnectionTypes.NetworkClient });
                using (TcpClient peer = listener.AcceptTcpClient())
                {
                    NetworkStream stream = peer.GetStream();
                    // The connection is accepted, but the test still waits for the link to report
                    // Opened before writing.
                    WaitFor(() => ublox.CommState == UBloxComm.CommStates.Opened);

                    byte[] first = Encoding.ASCII.GetBytes("$GNGGA,031500.00,35");
                    stream.Write(first, 0, first.Length);
                    // The pause makes the sentence arrive in two reads, so the parser has to join
                    // the pieces. The fixed *00 is not checked against the body.
                    Thread.Sleep(200);
                    byte[] rest = Encoding.ASCII.GetBytes("40.87,N*00\r\n");
                    stream.Write(rest, 0, rest.Length);
                    byte[] frame = ublox.CreateSendData(0x02, 0x13, new byte[] { 1, 2, 3 });
                    stream.Write(frame, 0, frame.Length);
                    WaitFor(() => { lock (frames) return frames.Count == 1; });
                    Assert.Equal(new[] { "$GNGGA,031500.00,3540.87,N*00\r\n" }, sentences);
                    Assert.Equal(new byte[] { 0x02, 0x13, 1, 2, 3 }, frames[0]);

                    ublox.Send(0x06, 0x04, new byte[] { 0x00, 0x00, 0x02, 0x00 });
                    var wire = new byte[12];
                    int n = 0;
                    // Reads in a loop until all 12 bytes are there, since one read can return
                    // fewer.
                    while (n < wire.Length) { n += stream.Read(wire, n, wire.Length - n); }
                    // checksum over class, ID, length and payload (8-bit Fletcher)
                    Assert.Equal(new byte[] { 0xB5, 0x62, 0x06, 0x04, 0x04, 0x00, 0x00, 0x00, 0x02, 0x00, 0x10, 0x68 }, wire);
                }
                // Once the peer is gone, Close is retried until it reports true.
                WaitFor(() => ublox.Close());
                Assert.Equal(UBloxComm.CommStates.Closed, ublox.CommState);
            }
            finally
            {
                ublox.WatchPortState = false;
                ublox.Close();
                listener.Stop();
            }
        }

        [Fact]
        public void ReopeningClosesTheEarlierLinkAndAClosedTcpLinkConnectsAgain()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string address = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            var ublox = new UBloxComm();
            var sentences = new List<string>();
            ublox.Parser.OnNmeaMessage += m => { lock (sentences) sentences.Add(m); };
            ublox.WatchPortState = true;
            try
            {
                var info = new ConnectionInfo() { Description = address, Type = ConnectionTypes.NetworkClient };
                ublox.Open("test", info);
                using (TcpClient first = listener.AcceptTcpClient())
                {
                    WaitFor(() => ublox.CommState == UBloxComm.CommStates.Opened);
                    // connect pressed again while connected
                    ublox.Open("test", info);
                    // The second Open makes a new connection, so the listener has to accept again.
                    using (TcpClient second = listener.AcceptTcpClient())
                    {
                        first.ReceiveTimeout = 5000;
                        // The first connection has been closed by the link, so the read sees end
                        // of stream (0 bytes). The timeout keeps it from blocking forever.
                        Assert.Equal(0, first.GetStream().Read(new byte[1], 0, 1));
                        byte[] gga = Encoding.ASCII.GetBytes("$GNGGA,031500.00*00\r\n");
                        second.GetStream().Write(gga, 0, gga.Length);
                        WaitFor(() => { lock (sentences) return sentences.Count == 1; });
                    }
                }

                var comm = new TcpClientComm();
                comm.Open(address);
                // The peer closes at once. Then a TcpClientComm that has been closed must be able
                // to open the same address again.
                listener.AcceptTcpClient().Close();
                comm.Close();
                comm.Open(address);
                using (TcpClient again = listener.AcceptTcpClient())
                {
                    Assert.True(comm.IsOpen());
                }
                comm.Close();
            }
            finally
            {
                ublox.WatchPortState = false;
                ublox.Close();
                listener.Stop();
            }
        }

        [Fact]
        public void PortListKeepsOnlyComNamesInRangeSortedByNumber()
        {
            string dir = TestPaths.NewTempDirectory();
            foreach (string name in new[] { "COM12", "COM3", "COM0", "COM1000", "COMX" })
            {
                // Creates symbolic links to /dev/null with the ln command, so this test needs a
                // system that provides ln.
                Process.Start("ln", $"-s /dev/null {Path.Combine(dir, name)}").WaitForExit();
            }
            string cwd = Directory.GetCurrentDirectory();
            // UpdateInfo is run with the current directory set to these links and sees them as the
            // available ports.
            Directory.SetCurrentDirectory(dir);
            try
            {
                var list = new SerialPortInfoList();
                list.UpdateInfo();
                // COM0 and COM1000 are out of range and COMX has no number. The rest are sorted by
                // number, so COM3 comes before COM12, which a text sort would put first.
                Assert.Equal(new[] { "COM3", "COM12" }, list.Select(p => p.PortName));
                Assert.Equal(new[] { 3, 12 }, list.Select(p => p.PortNo));
                Assert.Equal("/dev/null (COM3)", list[0].ToString());
                Assert.False(list[0].IsBluetoothDevice);
                // Clearing the original list leaves the clone unchanged.
                var copy = (SerialPortInfoList)list.Clone();
                list.Clear();
                Assert.Equal(new[] { "COM3", "COM12" }, copy.Select(p => p.PortName));
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
            }
        }

        [Fact]
        public void SerialLinkReceivesWhatThePeerWritesAndSends()
        {
            string dir = TestPaths.NewTempDirectory();
            // The pseudo-terminal pair gives a serial port path for the link and a peer path that
            // the test reads and writes directly.
            using (var pair = new PtyPair(dir))
            using (var peer = new FileStream(pair.PeerPath, FileMode.Open, FileAccess.ReadWrite))
            {
                var comm = new SerialComm();
                var received = new List<byte>();
                // Each data-received event drains the link into the list. Three bytes can arrive
                // over more than one event, which is why the test waits for the total.
                comm.OnDataReceived += () => { lock (received) received.AddRange(comm.Recv()); };
                comm.Open(pair.PortPath);
                try
                {
                    Assert.True(comm.IsOpen());
                    peer.Write(new byte[] { 0xB5, 0x62, 0x24 }, 0, 3);
                    peer.Flush();
                    WaitFor(() => { lock (received) return received.Count == 3; });
                    Assert.Equal(new byte[] { 0xB5, 0x62, 0x24 }, received);
                    comm.Send(Encoding.ASCII.GetBytes("ok"));
                    var back = new byte[2];
                    int n = 0;
                    // Reads until both bytes have come back through the terminal.
                    while (n < 2) { n += peer.Read(back, n, 2 - n); }
                    Assert.Equal("ok", Encoding.ASCII.GetString(back));
                }
                finally
                {
                    comm.Close();
                }
                Assert.False(comm.IsOpen());
            }
        }
    }
}
