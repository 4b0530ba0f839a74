/*
 * Runs the settings page of a real MainForm against DeviceStandIn.BoxConsole, which is served on a
 * loopback TCP port and reached through a PtyPair whose path the page opens as its serial port.
 * Private handlers and fields are reached by reflection. Any action that starts a worker thread is
 * followed by WaitForWorker, which pumps the message loop so the worker's UI updates and error
 * reports complete. The first test reads the box, edits controls, writes back, and checks both the
 * box's dictionaries and the values read back, then repeats a write as an F9R. The second test
 * checks that a port-list refresh keeps the open port and that a reset is refused while a worker
 * runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FenneVan.CommConfig;
using Xunit;

namespace FenneVan.Tests
{
    public class BoxConsoleTests
    {
        static object Call(object target, string name, params object[] args)
        {
            // The method is looked up by name alone. An overloaded name throws
            // AmbiguousMatchException, a missing one leaves null and fails on Invoke, and
            // exceptions from the handler arrive wrapped in TargetInvocationException.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>Presses a toolbar button and pumps messages until its worker thread ends.</summary>
        static void RunWorker(CommConfigView view, string handler)
        {
            // Handlers receive a null sender and EventArgs.Empty, as a click would supply.
            Call(view, handler, null, EventArgs.Empty);
            WaitForWorker(view);
        }

        /// <summary>Pumps messages until the worker thread ends and the error boxes it raised are closed.</summary>
        static void WaitForWorker(CommConfigView view)
        {
            var thread = typeof(CommConfigView).GetField("thread", BindingFlags.Instance | BindingFlags.NonPublic);
            // This waits up to 3000 × 10 ms, about 30 s, for the private thread field to become
            // null. If it does not, the method returns anyway and the test's asserts fail instead.
            // The second loop then pumps about 0.6 s more for messages the worker posted.
            for (int i = 0; i < 3000 && thread.GetValue(view) != null; i++) { Application.DoEvents(); Thread.Sleep(10); }
            for (int i = 0; i < 30; i++) { Application.DoEvents(); Thread.Sleep(20); }
        }

        /// <summary>The settings page of a new main window, shown as a user opens it, so its console log thread runs.</summary>
        static CommConfigView ShowSettingsPage(MainForm form)
        {
            // Single requires exactly one CommConfigView on the form, and the cast requires that
            // it sits directly in a TabPage.
            var view = TestApp.Find<CommConfigView>(form).Single();
            form.Tabs.SelectedTab = (TabPage)view.Parent;
            form.Show();
            Application.DoEvents();
            return view;
        }

        static T Control<T>(Control root, string name) where T : Control
        {
            // The search covers all nested children, and Single fails unless exactly one control
            // has this Name.
            return (T)root.Controls.Find(name, true).Single();
        }

        [Fact]
        public void GetThenSetOverTheSerialConsoleReadsAndWritesTheBox()
        {
            var box = new DeviceStandIn.BoxConsole(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "box-settings.ini"));
            // Port 0 lets the system choose a free port, and Listen returns the one actually
            // bound.
            int port = box.Listen(0);
            using (var pty = new PtyPair(TestPaths.NewTempDirectory(), $"tcp:127.0.0.1:{port}"))
            using (MainForm form = TestApp.NewMainForm())
            {
                var view = ShowSettingsPage(form);
                Call(view, "OpenPort", pty.PortPath);
                try
                {
                    RunWorker(view, "GetConfigButton_Click");
                    // These expected values come from box-settings.ini, which the box read when it
                    // was constructed.
                    Assert.Equal("FIELDAP", CommConfigPanelBase.Values["WiFiSsid"]);
                    Assert.Equal("ZED-F9P", CommConfigPanelBase.StatusInfos["GnssModuleName"]);
                    Assert.Equal("2.1.0", TestApp.Find<ItemValueLabel>(TestApp.Find<CommGeneralConfigPanel>(form).Single()).First().Value);
                    // The DYNMODEL key number is taken from the loaded key table rather than
                    // written out here.
                    uint dynModel = CommConfigView.ConfKeys["NAVSPG"]["DYNMODEL"].Key;
                    Assert.Equal("0", CommConfigPanelBase.F9pSettings[dynModel]);
                    Assert.Equal("0.5", Control<TextBox>(form, "ValidMeasureAccuracyEdit").Text);

                    Control<CheckBox>(form, "UseSdLoggingCheck").Checked = true;
                    Control<TextBox>(form, "SsidEdit").Text = "my field";
                    // This selects the radio button tagged 4. Later the box must hold "4" for
                    // DYNMODEL, so the tag is the value written.
                    TestApp.Find<RadioButton>(TestApp.Find<CommMeasModePanel>(form).Single()).First(r => (int)r.Tag == 4).Checked = true;
                    // the log thread takes the prompt that answered "exit" before the next command, as
                    // it does between a user's clicks
                    Thread.Sleep(500);
                    // Up to 100 × 50 ms, or 5 s, are allowed for the port's input to drain before
                    // the write starts.
                    for (int i = 0; i < 100 && view.port.BytesToRead > 0; i++) { Thread.Sleep(50); }
                    RunWorker(view, "SetConfigButton_Click");

                    Assert.Equal("1", box.Settings["SdLoggerEnabled"]);
                    // "my field" contains a space and still arrives whole, because the box's set
                    // command stores the rest of the line after the key, not just the third word.
                    Assert.Equal("my field", box.Settings["WiFiSsid"]);
                    Assert.True(box.F9p[dynModel] == "4", "box " + box.F9p[dynModel]);
                    Assert.True(CommConfigPanelBase.F9pSettings[dynModel] == "4", "read back " + CommConfigPanelBase.F9pSettings[dynModel]);
                    // Every value queued for saving must equal what the page read back after
                    // writing.
                    Assert.All(CommConfigPanelBase.NewValues, pair => Assert.Equal(pair.Value, CommConfigPanelBase.Values[pair.Key]));
                    // Pending messages are pumped first, so an error raised by the worker is
                    // counted before Errors is checked.
                    Application.DoEvents();
                    Assert.Empty(TestApp.Errors);

                    // an F9R leaves out its excluded keys, and they are not reported as failed; the
                    // log thread first takes the prompt that answered "exit"
                    Thread.Sleep(500);
                    // CurrentModule is static, so the finally block restores F9P for other tests.
                    CommConfigView.CurrentModule = CommConfigView.GnssModuleType.F9R;
                    uint rate = CommConfigView.ConfKeys["RATE"]["MEAS"].Key;
                    uint mode = CommConfigView.ConfKeys["TMODE"]["MODE"].Key;
                    CommConfigPanelBase.F9pNewSettings.Clear();
                    CommConfigPanelBase.F9pNewSettings[rate] = "100";
                    CommConfigPanelBase.F9pNewSettings[mode] = "1";
                    view.StartSetF9pSettings();
                    WaitForWorker(view);
                    Assert.Equal("100", box.F9p[rate]);
                    // MODE keeps the box's earlier value "0" while MEAS becomes "100", which shows
                    // the F9R write skipped that key, and the empty Errors list shows the skip was
                    // not reported.
                    Assert.Equal("0", box.F9p[mode]);
                    Assert.Empty(TestApp.Errors);
                }
                finally
                {
                    CommConfigView.CurrentModule = CommConfigView.GnssModuleType.F9P;
                    view.port.Close();
                }
            }
        }

        [Fact]
        public void PortListRefreshKeepsTheOpenPortAndResetWaitsForARunningWorker()
        {
            var box = new DeviceStandIn.BoxConsole(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "box-settings.ini"));
            int port = box.Listen(0);
            string dir = TestPaths.NewTempDirectory();
            // The current directory and the console writers are process-wide, so they are saved
            // here and restored in the finally block.
            string cwd = Directory.GetCurrentDirectory();
            TextWriter stdout = Console.Out, stderr = Console.Error;
            // what the console stand-in receives and the errors the program shows
            var received = new StringWriter();
            using (var pty = new PtyPair(dir, $"tcp:127.0.0.1:{port}"))
            using (MainForm form = TestApp.NewMainForm())
            {
                var view = ShowSettingsPage(form);
                // The Management stub lists COMn links in the current directory, so pointing it at
                // the pty directory makes COM7 appear in the port list.
                Directory.SetCurrentDirectory(dir);
                try
                {
                    var list = (ToolStripComboBox)typeof(CommConfigView).GetField("PortList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                    Call(view, "PortList_DropDown", null, EventArgs.Empty);
                    list.SelectedItem = "COM7";
                    Assert.True(view.port.IsOpen);
                    Stream stream = view.port.BaseStream;
                    Call(view, "PortList_DropDown", null, EventArgs.Empty);
                    // Assert.Same proves that the second refresh neither closed nor reopened the
                    // port that was already open.
                    Assert.Same(stream, view.port.BaseStream);
                    Assert.Equal("COM7", list.Text);

                    // The box logs "console: received <command>" to Console, so redirecting both
                    // streams captures every command the box gets as well as the program's
                    // messages.
                    Console.SetOut(received);
                    Console.SetError(received);
                    Call(view, "GetConfigButton_Click", null, EventArgs.Empty);
                    // Reset is pressed immediately, while the Get worker is still running.
                    Call(view, "ResetButton_Click", null, EventArgs.Empty);
                    WaitForWorker(view);
                    // No reset reached the box and the program wrote its busy message, while the
                    // earlier Get still completed.
                    Assert.DoesNotContain("received reset", received.ToString());
                    Assert.Contains("他の処理を実行中です。", received.ToString());
                    Assert.Equal("ZED-F9P", CommConfigPanelBase.StatusInfos["GnssModuleName"]);
                }
                finally
                {
                    Console.SetOut(stdout);
                    Console.SetError(stderr);
                    Directory.SetCurrentDirectory(cwd);
                    view.port.Close();
                }
            }
        }
    }
}
