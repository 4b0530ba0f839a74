// Stand-in for the GNSS receiver box, which is not available here. On a TCP port on 127.0.0.1 it
// plays an NMEA log back to each client, one epoch (from one GGA to the next) per interval, with
// the UBX frames of a .ubx file interleaved, in a loop, and prints what it receives in hex.
// With --console-port it also serves the box's text console (BoxConsole) from a settings file.
// socat offers a port as a serial port: socat pty,link=COM5,raw,echo=0 tcp:127.0.0.1:PORT
//   mono DeviceStandIn.exe --port PORT --nmea FILE [--ubx FILE] [--interval MS]
//                          [--console-port PORT --settings FILE]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2) { options[args[i]] = args[i + 1]; }
            if (!options.ContainsKey("--port") || !options.ContainsKey("--nmea"))
            {
                Console.Error.WriteLine("usage: DeviceStandIn --port PORT --nmea FILE [--ubx FILE] [--interval MS] [--console-port PORT --settings FILE]");
                return 2;
            }
            var epochs = Receiver.ReadEpochs(File.ReadAllText(options["--nmea"], Encoding.ASCII));
            var frames = options.ContainsKey("--ubx") ? Receiver.ReadUbxFrames(File.ReadAllBytes(options["--ubx"])) : new List<byte[]>();
            int interval = options.ContainsKey("--interval") ? int.Parse(options["--interval"]) : 1000;
            var receiver = new Receiver(epochs, frames, interval);
            receiver.Listen(int.Parse(options["--port"]));
            if (options.ContainsKey("--console-port"))
            {
                new BoxConsole(options["--settings"]).Listen(int.Parse(options["--console-port"]));
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>
    /// Plays the epochs and frames back to every client of a loopback TCP port.
    /// </summary>
    class Receiver
    {
        private readonly List<string> Epochs;
        private readonly List<byte[]> Frames;
        private readonly int Interval;

        public Receiver(List<string> epochs, List<byte[]> frames, int interval)
        {
            Epochs = epochs;
            Frames = frames;
            Interval = interval;
        }

        /// <summary>
        /// Splits a log into epochs, each starting at a GGA sentence; lines end in CRLF.
        /// </summary>
        public static List<string> ReadEpochs(string log)
        {
            var epochs = new List<string>();
            var current = new StringBuilder();
            foreach (string raw in log.Split('\n'))
            {
                string line = raw.Trim();
                if (!line.StartsWith("$")) { continue; }
                if (line.Length > 6 && line.Substring(3, 3) == "GGA" && current.Length > 0)
                {
                    epochs.Add(current.ToString());
                    current.Clear();
                }
                current.Append(line).Append("\r\n");
            }
            if (current.Length > 0) { epochs.Add(current.ToString()); }
            return epochs;
        }

        /// <summary>
        /// Splits a .ubx file into whole frames (sync, class, ID, length, payload, checksum).
        /// </summary>
        public static List<byte[]> ReadUbxFrames(byte[] data)
        {
            var frames = new List<byte[]>();
            int i = 0;
            while (i + 8 <= data.Length)
            {
                if (data[i] != 0xB5 || data[i + 1] != 0x62) { i++; continue; }
                int length = data[i + 4] | (data[i + 5] << 8);
                if (i + 8 + length > data.Length) { break; }
                frames.Add(data.Skip(i).Take(8 + length).ToArray());
                i += 8 + length;
            }
            return frames;
        }

        public void Listen(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"receiver: listening on 127.0.0.1:{port}, {Epochs.Count} epochs, {Frames.Count} UBX frames");
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Console.WriteLine("receiver: client connected");
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    var buffer = new byte[4096];
                    int frame = 0;
                    for (int epoch = 0; ; epoch = (epoch + 1) % Epochs.Count)
                    {
                        byte[] text = Encoding.ASCII.GetBytes(Epochs[epoch]);
                        stream.Write(text, 0, text.Length);
                        if (Frames.Count > 0)
                        {
                            stream.Write(Frames[frame], 0, Frames[frame].Length);
                            frame = (frame + 1) % Frames.Count;
                        }
                        int waited = 0;
                        while (waited < Interval)
                        {
                            while (client.Available > 0)
                            {
                                int n = stream.Read(buffer, 0, Math.Min(buffer.Length, client.Available));
                                Console.WriteLine("receiver: received " + BitConverter.ToString(buffer, 0, n).Replace('-', ' '));
                            }
                            Thread.Sleep(50);
                            waited += 50;
                        }
                    }
                }
            }
            catch (IOException)
            {
                Console.WriteLine("receiver: client disconnected");
            }
        }
    }
}
