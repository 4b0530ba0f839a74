/*
 * Tests the program's start-up, the saved settings, the two command-file line layouts and the
 * processing dialog. Parallel runs are off for the whole assembly because the tests share static
 * state such as Program.MainForm, Program.ConfigDirectory and the settings view's tables.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenneVan.Tests
{
    public class StartupTests
    {
        [Fact]
        public void MainOpensTheMainWindowWithTheReceiverLinkWatching()
        {
            Exception error = null;
            // Cleared so that the polling loop below only sees the window this run of Main
            // creates.
            Program.MainForm = null;
            CommConfig.CommConfigPanelBase.F9pSettings.Clear();
            CommConfig.CommConfigView.ExclusionsForGnssModule.Clear();
            // Main runs the message loop until the window closes, so it gets its own STA thread,
            // as Windows Forms needs. An exception there is kept in error for the assert below.
            var ui = new Thread(() =>
            {
                try { typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null); }
                catch (Exception ex) { error = ex; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Polls every 100 ms for at most 300 rounds, about 30 seconds, until the window has a
            // handle, which Invoke needs.
            for (int i = 0; i < 300 && (Program.MainForm == null || !Program.MainForm.IsHandleCreated); i++) { Thread.Sleep(100); }
            MainForm form = Program.MainForm;
            Assert.Null(error);
            Assert.NotNull(form);
            Assert.True(Directory.Exists(Program.ConfigDirectory));
            Assert.NotNull(Program.Config);
            // Control properties are read through Invoke so that they run on the thread that owns
            // them.
            bool visible = (bool)form.Invoke(new Func<bool>(() => form.Visible && form.Tabs != null));
            Assert.True(visible);
            // The NMEA page's record file chooser lies inside its panel, right of the file name box.
            bool chooserShown = (bool)form.Invoke(new Func<bool>(() =>
            {
                // Index 0 throws if no control has that name, which fails the test.
                Control chooser = form.Controls.Find("ChooseNmeaFileNameButton", true)[0];
                Control fileName = form.Controls.Find("NmeaFileName", true)[0];
                return chooser.Left >= 0 && chooser.Right <= chooser.Parent.ClientSize.Width && fileName.Right <= chooser.Left;
            }));
            Assert.True(chooserShown);
            // The link watches for its port from start-up but opens none, so the state stays
            // Closed.
            Assert.True(form.UBlox.WatchPortState);
            Assert.Equal(UBloxComm.CommStates.Closed, form.UBlox.CommState);
            // Closing the window ends Main. Its thread must then finish within 10 seconds, and the
            // port watch must be off.
            form.Invoke(new MethodInvoker(form.Close));
            Assert.True(ui.Join(10000));
            Assert.False(form.UBlox.WatchPortState);
        }
    }

    public class ConfigManagerTests
    {
        [Fact]
        public void SaveThenLoadKeepsEveryValueAndArraysStaySevenLong()
        {
            string dir = TestPaths.NewTempDirectory();
            // Pointing the settings folder at an empty directory makes the first Load return
            // defaults.
            typeof(Program).GetProperty("ConfigDirectory").SetValue(null, dir);
            var config = ConfigManager.Load();
            Assert.Equal(7, config.LineColors.Length);
            config.NmeaOutputLineCount = 55;
            config.LineVisibilities[3] = false;
            config.LineWidths[6] = 9;
            config.LineColors[0] = "#123456";
            config.LastOpenNmeaFileName = "a.nmea";
            config.TrackDrawType = 1;
            config.Save();

            var loaded = ConfigManager.Load();
            Assert.Equal(55, loaded.NmeaOutputLineCount);
            Assert.Equal(config.LineVisibilities, loaded.LineVisibilities);
            Assert.Equal(config.LineWidths, loaded.LineWidths);
            Assert.Equal(config.LineColors, loaded.LineColors);
            Assert.Equal("a.nmea", loaded.LastOpenNmeaFileName);
            Assert.Equal(1, loaded.TrackDrawType);
        }
    }

    public class ConfigFileDataTests
    {
        [Fact]
        public void TargetConfigLayoutReadsHexBytesAndSkipsComments()
        {
            // The line is comma-separated: description, variant, class, ID, then the payload in 0x
            // hex. The first two fields join as "Reset(hot)", and the trailing comma adds no byte.
            var data = ConfigFileData.CreateFromTargetConfigFile("Reset, hot, 0x06, 0x04, 0x00, 0x00, 0x02,");
            Assert.Equal("Reset(hot)", data.Description);
            Assert.Equal(6, data.Class);
            Assert.Equal(4, data.ID);
            Assert.Equal(new byte[] { 0, 0, 2 }, data.Payload);
            // A leading semicolon or too few fields give null, but a byte that is not hex throws.
            Assert.Null(ConfigFileData.CreateFromTargetConfigFile("; Reset, hot, 0x06, 0x04"));
            Assert.Null(ConfigFileData.CreateFromTargetConfigFile("Reset,0x06"));
            Assert.Throws<FormatException>(() => ConfigFileData.CreateFromTargetConfigFile("Bad,,0x06,0xZZ"));
        }

        [Fact]
        public void ConfigLayoutReadsLengthAndSpaceSeparatedBytes()
        {
            // The line is colon-separated: name, length, then space-separated hex bytes. The
            // length 6 counts class 06, ID 08 and the four payload bytes.
            var data = ConfigFileData.CreateFromConfigFile("CFG-RATE:6:06 08 E8 03 01 00");
            Assert.Equal("CFG-RATE", data.Description);
            Assert.Equal(6, data.CommandLength);
            Assert.Equal(0x06, data.Class);
            Assert.Equal(0x08, data.ID);
            Assert.Equal(new byte[] { 0xE8, 3, 1, 0 }, data.Payload);
            Assert.Null(ConfigFileData.CreateFromConfigFile("  ;CFG-RATE:6:06 08"));
            Assert.Null(ConfigFileData.CreateFromConfigFile("CFG-RATE:6"));
            // Hex 100 is 256, which is too large for a byte.
            Assert.Throws<OverflowException>(() => ConfigFileData.CreateFromConfigFile("CFG:1:06 100"));
        }
    }

    public class ProcessingDialogTests
    {
        [Fact]
        public void ShowDelayReportsEndTimeoutAndFault()
        {
            var quick = new FenneVan.Controls.ProcessingDialog("wait") { WaitTask = System.Threading.Tasks.Task.Delay(10) };
            Assert.Equal(DialogResult.OK, quick.ShowDelay(2000));

            var slow = new FenneVan.Controls.ProcessingDialog("wait") { Timeout = 500, WaitTask = System.Threading.Tasks.Task.Delay(10000) };
            // A Timeout of 500 ms ends the wait on a 10 second task with Abort.
            Assert.Equal(DialogResult.Abort, slow.ShowDelay(100));

            var failed = new FenneVan.Controls.ProcessingDialog("wait")
            {
                WaitTask = System.Threading.Tasks.Task.Run(() => { throw new InvalidDataException("refused"); })
            };
            // The task's own exception reaches the caller unwrapped, with its message kept.
            Assert.Equal("refused", Assert.Throws<InvalidDataException>(() => failed.ShowDelay(1000)).Message);
        }
    }
}
