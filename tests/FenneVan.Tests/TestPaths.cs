/*
 * Helpers shared by the tests: fresh temporary folders, a main window built as Program.Main builds
 * it, and a timer that closes message boxes. They also include a recursive control search and a
 * linked pair of pseudo-terminals for serial-port tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace FenneVan.Tests
{
    static class TestPaths
    {
        public static string NewTempDirectory()
        {
            // A random name under one common folder keeps runs apart. The folder is not removed
            // afterwards.
            string dir = Path.Combine(Path.GetTempPath(), "FenneVanTests", Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    static class TestApp
    {
        /// <summary>Texts of the error boxes the program showed; the watchdog closes them so no test hangs.</summary>
        public static readonly System.Collections.Generic.List<string> Errors = new System.Collections.Generic.List<string>();
        static System.Windows.Forms.Timer Watchdog;

        static void CloseErrorBoxes()
        {
            // Copied to an array first, because closing a form changes OpenForms during the loop.
            foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray())
            {
                // Message boxes are recognised by their type name. Their control texts are joined
                // and kept in Errors.
                if (!form.GetType().Name.Contains("MessageBox")) { continue; }
                Errors.Add(string.Join(" ", Find<System.Windows.Forms.Control>(form).Select(c => c.Text)));
                form.Close();
            }
        }

        /// <summary>
        /// Sets up what Program.Main sets up (settings folder with the key table, Config) and
        /// creates the main window; the settings view's shared tables start empty, as at start-up.
        /// </summary>
        public static MainForm NewMainForm()
        {
            string dir = TestPaths.NewTempDirectory();
            // The settings folder and the application data folder both point at the same new
            // directory, and the key table is copied there from the test output folder.
            typeof(Program).GetProperty("ConfigDirectory").SetValue(null, dir);
            typeof(Program).GetProperty("AppDataDirectory").SetValue(null, dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "confkeys.csv"), Path.Combine(dir, "confkeys.csv"));
            Program.Config = new ConfigManager();
            CommConfig.CommConfigPanelBase.F9pSettings.Clear();
            CommConfig.CommConfigPanelBase.Values.Clear();
            CommConfig.CommConfigView.ExclusionsForGnssModule.Clear();
            Errors.Clear();
            // The timer is made once. It only ticks while the thread that made it pumps messages,
            // for example in Application.DoEvents.
            if (Watchdog == null)
            {
                Watchdog = new System.Windows.Forms.Timer() { Interval = 200 };
                Watchdog.Tick += (s, e) => CloseErrorBoxes();
                Watchdog.Start();
            }
            return Program.MainForm = new MainForm();
        }

        public static System.Collections.Generic.IEnumerable<T> Find<T>(System.Windows.Forms.Control root)
        {
            foreach (System.Windows.Forms.Control child in root.Controls)
            {
                // Searches depth-first, with a parent before its children. Matches inside matches
                // are returned too, but never the root itself.
                if (child is T found) { yield return found; }
                foreach (T inner in Find<T>(child)) { yield return inner; }
            }
        }
    }

    /// <summary>
    /// Two linked pseudo-terminals made by socat: what one end writes, the other reads.
    /// </summary>
    sealed class PtyPair : IDisposable
    {
        private readonly Process Socat;
        public string PortPath { get; }
        public string PeerPath { get; }

        public PtyPair(string dir, string peerAddress = null)
        {
            PortPath = Path.Combine(dir, "COM7");
            PeerPath = Path.Combine(dir, "COM8");
            // When a peer address is given, socat links the port to it instead of to a second
            // terminal, and only PortPath is waited for.
            string peer = peerAddress ?? $"pty,link={PeerPath},raw,echo=0";
            Socat = Process.Start(new ProcessStartInfo("socat", $"pty,link={PortPath},raw,echo=0 {peer}") { UseShellExecute = false });
            // Waits at most 100 rounds of 50 ms, about five seconds, and returns even if the links
            // are still missing.
            for (int i = 0; i < 100 && !(File.Exists(PortPath) && (peerAddress != null || File.Exists(PeerPath))); i++) { Thread.Sleep(50); }
        }

        public void Dispose()
        {
            // Kills socat if it is still running, then waits for it to exit.
            if (!Socat.HasExited) { Socat.Kill(); }
            Socat.WaitForExit();
        }
    }
}
