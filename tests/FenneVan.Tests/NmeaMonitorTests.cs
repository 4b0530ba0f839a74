/*
 * These tests check the NMEA monitor and the map window on a shown main form. Text is fed through
 * the receiver parser, and after each feed Application.DoEvents runs so that the UI can apply the
 * result before anything is asserted. Button handlers and private fields are reached through
 * reflection. A sentence must show up in the list box and change the form's position, fix quality
 * and validity. Recording must write NMEA text to one file and UBX frames to a .ubx file beside
 * it. Fixes passed to the map must come out as browser scripts.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using FenneVan.Map;
using FenneVan.NMEA;
using Xunit;

namespace FenneVan.Tests
{
    public class NmeaMonitorTests : IDisposable
    {
        readonly MainForm Form;
        readonly NmeaView View;

        public NmeaMonitorTests()
        {
            Form = TestApp.NewMainForm();
            Form.Show();
            View = TestApp.Find<NmeaView>(Form).Single();
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }

        static string Sentence(string body)
        {
            // The NMEA checksum is the XOR of every character between '$' and '*', written as two
            // upper-case hex digits.
            int sum = body.Aggregate(0, (c, ch) => c ^ ch);
            return $"${body}*{sum:X2}\r\n";
        }

        void Feed(string text)
        {
            // Goes through the form's parser, which routes the text to the NMEA view and to the
            // form's position state.
            Form.UBlox.Parser.Parse(Encoding.ASCII.GetBytes(text));
            Application.DoEvents();
        }

        static object Private(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        static void Call(object target, string name)
        {
            // Invokes a private (sender, EventArgs) handler as a button click would, with a null
            // sender.
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void SentencesReachTheListAndSetThePositionQualityAndValidity()
        {
            string gga = Sentence("GNGGA,031500.00,3540.8740736,S,13946.0284070,W,4,12,0.80,40.000,M,36.700,M,1.0,0000");
            Feed(gga);
            var list = (ListBox)View.Controls.Find("NmeaMessages", true).Single();
            Assert.Equal(gga, list.Items[list.Items.Count - 1]);
            // ddmm.mmmm with S gives a negative latitude: 3540.8740736 becomes -(35 +
            // 40.8740736/60).
            Assert.Equal(-(35 + 40.8740736 / 60), Form.CurrentLatitude, 9);
            Assert.Equal(-(139 + 46.0284070 / 60), Form.CurrentLongitude, 9);
            Assert.Equal(4, Form.MeasureQualityLevel);

            Feed(Sentence("GNGLL,3540.8740736,N,13946.0284070,E,031501.00,A,A"));
            Assert.Equal(35 + 40.8740736 / 60, Form.CurrentLatitude, 9);
            Assert.Equal(139 + 46.0284070 / 60, Form.CurrentLongitude, 9);
            // GLL status A sets the measurement valid, and the next GLL with V clears it.
            Assert.True(Form.MeasureValid);
            Feed(Sentence("GNGLL,3540.8740736,N,13946.0284070,E,031502.00,V,N"));
            Assert.False(Form.MeasureValid);

            // A GGA with empty position fields still resets the quality to 0, and the list then
            // holds all four sentences fed.
            Feed(Sentence("GNGGA,031503.00,,,,,0,00,99.99,,,,,,"));
            Assert.Equal(0, Form.MeasureQualityLevel);
            Assert.Equal(4, list.Items.Count);
        }

        [Fact]
        public void RecordingWritesNmeaTextAndUbxFramesButNotClass06()
        {
            string path = Path.Combine(TestPaths.NewTempDirectory(), "log.nmea");
            ((TextBox)View.Controls.Find("NmeaFileName", true).Single()).Text = path;
            // Starts recording to the path typed into NmeaFileName.
            Call(View, "SaveNmeaButton_Click");
            string gga = Sentence("GNGGA,031500.00,3540.8740736,N,13946.0284070,E,1,12,0.80,40.000,M,36.700,M,,");
            byte[] rawx = Form.UBlox.CreateSendData(0x01, 0x07, new byte[] { 1, 2 });
            // This class 0x06 frame is parsed while recording but must not reach the .ubx file,
            // which should end up holding only the rawx frame.
            byte[] cfg = Form.UBlox.CreateSendData(0x06, 0x8A, new byte[] { 3 });
            Feed(gga);
            Form.UBlox.Parser.Parse(rawx.Concat(cfg).ToArray());
            Call(View, "StopNmeaButton_Click");
            // This GGA comes after stopping, so the text file must still hold exactly one copy.
            Feed(gga);

            Assert.Equal(gga, File.ReadAllText(path));
            Assert.Equal(rawx, File.ReadAllBytes(path + ".ubx"));
            // Stopping must have released the file stream.
            Assert.Null(((DiskLibrary.SingleDisposalObject<FileStream>)Private(View, "NmeaFileStream")).Value);
        }

        [Fact]
        public void MapWindowTurnsFixesIntoScriptsForPointsAndLines()
        {
            var map = new MapForm();
            map.Show();
            Application.DoEvents();
            var browser = ((MapControl)Private(map, "MapBrowser")).Browser;
            Assert.Contains("function addLines(", browser.Page);

            map.SetCurrentPos(35.5, 139.25);
            map.SetCurrentPos(35.6, 139.5);
            // A NaN fix emits no setCurrentPos. It does emit setMaxTracks(10) and then an
            // addTracks for the earlier 35.5, 139.25 fix.
            map.SetCurrentPos(double.NaN, double.NaN);
            var scripts = browser.Scripts;
            // Only the scripts from the first fix on are compared, with the setCenter calls
            // dropped.
            var fixes = scripts.Skip(scripts.IndexOf("setCurrentPos(35.5, 139.25);")).Where(s => !s.StartsWith("setCenter"));
            Assert.Equal(new[] { "setCurrentPos(35.5, 139.25);", "setCurrentPos(35.6, 139.5);", "setMaxTracks(10);", "addTracks(35.5, 139.25);" }, fixes);

            ((ToolStripComboBox)Private(map, "TrackType")).SelectedIndex = 1;
            map.SetCurrentPos(35.7, 139.75);
            // With the second track type selected, a fix is drawn with addLines instead of
            // addTracks.
            Assert.Equal("addLines(35.7, 139.75);", browser.Scripts.Last(s => !s.StartsWith("setCenter")));
            map.Dispose();
        }
    }
}
