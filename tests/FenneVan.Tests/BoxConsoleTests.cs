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
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>Presses a toolbar button and pumps messages until its worker thread ends.</summary>
        static void RunWorker(CommConfigView view, string handler)
        {
            Call(view, handler, null, EventArgs.Empty);
            var thread = typeof(CommConfigView).GetField("thread", BindingFlags.Instance | BindingFlags.NonPublic);
            for (int i = 0; i < 3000 && thread.GetValue(view) != null; i++) { Application.DoEvents(); Thread.Sleep(10); }
            Application.DoEvents();
        }

        static T Control<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        [Fact]
        public void GetThenSetOverTheSerialConsoleReadsAndWritesTheBox()
        {
            var box = new DeviceStandIn.BoxConsole(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "box-settings.ini"));
            int port = box.Listen(0);
            using (var pty = new PtyPair(TestPaths.NewTempDirectory(), $"tcp:127.0.0.1:{port}"))
            using (MainForm form = TestApp.NewMainForm())
            {
                var view = TestApp.Find<CommConfigView>(form).Single();
                // the page is shown, as a user opens it, so its console log thread runs
                form.Tabs.SelectedTab = (TabPage)view.Parent;
                form.Show();
                Application.DoEvents();
                Call(view, "OpenPort", pty.PortPath);
                try
                {
                    RunWorker(view, "GetConfigButton_Click");
                    Assert.Equal("FIELDAP", CommConfigPanelBase.Values["WiFiSsid"]);
                    Assert.Equal("ZED-F9P", CommConfigPanelBase.StatusInfos["GnssModuleName"]);
                    Assert.Equal("2.1.0", TestApp.Find<ItemValueLabel>(TestApp.Find<CommGeneralConfigPanel>(form).Single()).First().Value);
                    uint dynModel = CommConfigView.ConfKeys["NAVSPG"]["DYNMODEL"].Key;
                    Assert.Equal("0", CommConfigPanelBase.F9pSettings[dynModel]);
                    Assert.Equal("0.5", Control<TextBox>(form, "ValidMeasureAccuracyEdit").Text);

                    Control<CheckBox>(form, "UseSdLoggingCheck").Checked = true;
                    Control<TextBox>(form, "SsidEdit").Text = "my field";
                    TestApp.Find<RadioButton>(TestApp.Find<CommMeasModePanel>(form).Single()).First(r => (int)r.Tag == 4).Checked = true;
                    // the log thread takes the prompt that answered "exit" before the next command, as
                    // it does between a user's clicks
                    Thread.Sleep(500);
                    for (int i = 0; i < 100 && view.port.BytesToRead > 0; i++) { Thread.Sleep(50); }
                    RunWorker(view, "SetConfigButton_Click");

                    Assert.Equal("1", box.Settings["SdLoggerEnabled"]);
                    Assert.Equal("my field", box.Settings["WiFiSsid"]);
                    Assert.True(box.F9p[dynModel] == "4", "box " + box.F9p[dynModel]);
                    Assert.True(CommConfigPanelBase.F9pSettings[dynModel] == "4", "read back " + CommConfigPanelBase.F9pSettings[dynModel]);
                    Assert.All(CommConfigPanelBase.NewValues, pair => Assert.Equal(pair.Value, CommConfigPanelBase.Values[pair.Key]));
                    Application.DoEvents();
                    Assert.Empty(TestApp.Errors);
                }
                finally
                {
                    view.port.Close();
                }
            }
        }
    }
}
