// The receiver box's text console, part of the receiver stand-in. Each command ends in "\r\n";
// each reply is zero or more "key=value" lines followed by the prompt "SPI:/>" with no line end.
// The state starts from a settings file ([settings], [status] and [f9p] sections of key=value
// lines) and set, setempty and setf9p change it, so a read after a write shows the new values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    public class BoxConsole
    {
        public const string Prompt = "SPI:/>";

        private readonly object Lock = new object();
        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string>();
        public Dictionary<string, string> Status { get; } = new Dictionary<string, string>();
        public Dictionary<uint, string> F9p { get; } = new Dictionary<uint, string>();

        public BoxConsole(string settingsFile)
        {
            Dictionary<string, string> section = null;
            foreach (string raw in File.ReadAllLines(settingsFile))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";")) { continue; }
                if (line == "[settings]") { section = Settings; continue; }
                if (line == "[status]") { section = Status; continue; }
                if (line == "[f9p]") { section = null; continue; }
                int eq = line.IndexOf('=');
                if (eq < 0) { continue; }
                string key = line.Substring(0, eq).Trim();
                string value = line.Substring(eq + 1).Trim();
                if (section != null) { section[key] = value; }
                else { F9p[uint.Parse(key, NumberStyles.HexNumber)] = value; }
            }
        }

        /// <summary>
        /// Answers one command line (without its line end); the reply ends with the prompt.
        /// </summary>
        public string Execute(string command)
        {
            string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var reply = new StringBuilder();
            lock (Lock)
            {
                switch (words.Length == 0 ? "" : words[0])
                {
                    case "":
                    case "cohac":
                    case "fs":
                    case "cd":
                    case "saveconf":
                    case "exit":
                        break;
                    case "reset":
                        reply.Append("restarting\r\n");
                        break;
                    case "cat":
                        if (words.Length == 2 && words[1].StartsWith("/") && words[1].EndsWith(".ini"))
                        {
                            foreach (var pair in Settings) { reply.Append(pair.Key + "=" + pair.Value + "\r\n"); }
                        }
                        else
                        {
                            reply.Append("error: no such file\r\n");
                        }
                        break;
                    case "getstatus":
                        foreach (string name in words.Skip(1))
                        {
                            reply.Append(Status.TryGetValue(name, out string value) ? name + "=" + value + "\r\n" : "error: unknown status " + name + "\r\n");
                        }
                        break;
                    case "set":
                        if (words.Length < 3) { reply.Append("error: set <key> <value>\r\n"); break; }
                        Settings[words[1]] = command.Substring(command.IndexOf(words[1], 3) + words[1].Length).Trim();
                        break;
                    case "setempty":
                        if (words.Length != 2) { reply.Append("error: setempty <key>\r\n"); break; }
                        Settings[words[1]] = "";
                        break;
                    case "getf9p":
                        foreach (string id in words.Skip(1))
                        {
                            if (uint.TryParse(id, NumberStyles.HexNumber, null, out uint key) && F9p.TryGetValue(key, out string value))
                            {
                                reply.Append(id + "=" + value + "\r\n");
                            }
                            else
                            {
                                reply.Append("error: unknown key " + id + "\r\n");
                            }
                        }
                        break;
                    case "setf9p":
                        if (words.Length % 2 == 0) { reply.Append("error: setf9p <key> <value> ...\r\n"); break; }
                        for (int i = 1; i + 1 < words.Length; i += 2)
                        {
                            if (uint.TryParse(words[i], NumberStyles.HexNumber, null, out uint key)) { F9p[key] = words[i + 1]; }
                            else { reply.Append("error: bad key " + words[i] + "\r\n"); }
                        }
                        break;
                    default:
                        reply.Append("error: unknown command " + words[0] + "\r\n");
                        break;
                }
            }
            return reply.Append(Prompt).ToString();
        }

        /// <summary>
        /// Serves the console to every client of a loopback TCP port.
        /// </summary>
        public int Listen(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            int bound = ((IPEndPoint)listener.LocalEndpoint).Port;
            Console.WriteLine($"console: listening on 127.0.0.1:{bound}");
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return bound;
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                var line = new StringBuilder();
                var buffer = new byte[1024];
                int n;
                try
                {
                    while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        foreach (char c in Encoding.ASCII.GetString(buffer, 0, n))
                        {
                            if (c == '\r') { continue; }
                            if (c != '\n') { line.Append(c); continue; }
                            Console.WriteLine("console: received " + line);
                            byte[] reply = Encoding.ASCII.GetBytes(Execute(line.ToString()));
                            stream.Write(reply, 0, reply.Length);
                            line.Clear();
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
