/*
 * These tests check that QZSS disaster reports are decoded into the report list and the detail
 * window, and that the list stays bounded. Each test builds a fresh main form and takes its single
 * report list. Frames go in either through the form's own receiver parser or as raw payloads from
 * a standalone parser. Category rows and the filter combo are private, so they are read through
 * reflection. A report's category, priority, satellite, times and text are checked against the
 * bundled sample capture, which holds three reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenneVan.L1S;
using Xunit;

namespace FenneVan.Tests
{
    public class DisasterReportTests : IDisposable
    {
        readonly MainForm Form;
        readonly L1SDCReportList List;
        /// <summary>
        /// The capture must sit next to the test assembly, and it is read once for the whole class.
        /// </summary>
        static readonly byte[] Sample = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.ubx"));

        public DisasterReportTests()
        {
            Form = TestApp.NewMainForm();
            List = TestApp.Find<L1SDCReportList>(Form).Single();
        }

        public void Dispose()
        {
            Form.Dispose();
        }

        List<ListViewItem> Rows(int category)
        {
            // Reads the private Items dictionary, which holds one DisasterType per category id; -1
            // holds every report whatever its category, as the first test shows when three reports
            // of different kinds all land there.
            var items = (System.Collections.IDictionary)typeof(L1SDCReportList).GetField("Items", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(List);
            return ((L1SDCReportList.DisasterType)items[category]).Items;
        }

        static string DetailText(DcReportDetailForm form)
        {
            return TestApp.Find<TextBox>(form).Single().Text;
        }

        /// <summary>The RXM-SFRBX frames of the sample, each as its payload.</summary>
        static List<byte[]> SamplePayloads()
        {
            var payloads = new List<byte[]>();
            var parser = new Comm.UBloxMessageParser();
            // Keeps only messages with id 0x13, so the list holds RXM-SFRBX payloads without their
            // frame headers, in the order they occur in the capture.
            parser.OnUbxMessage += (s, c, id, payload, raw) => { if (id == 0x13) payloads.Add(payload); };
            parser.Parse(Sample);
            return payloads;
        }

        [Fact]
        public void SampleReportsDecodeToTheirCategoriesTimesAreasAndText()
        {
            // Parsing through the form's receiver parser is what routes the frames to the report
            // list.
            Form.UBlox.Parser.Parse(Sample);
            var rows = Rows(-1);
            Assert.Equal(3, rows.Count);
            Assert.Equal(new[] { "緊急地震速報", "津波", "南海トラフ地震" }, rows.Select(r => r.SubItems[3].Text));
            Assert.Equal(new[] { "最優先", "最優先", "通常" }, rows.Select(r => r.SubItems[2].Text));
            Assert.Equal("12月14日03時15分", rows[0].SubItems[4].Text);
            Assert.Equal("発表", rows[0].SubItems[5].Text);
            Assert.Equal("QZSS3", rows[0].SubItems[1].Text);
            // RXM-RAWX: week 2449, 98100 s
            Assert.Equal(new DateTime(2026, 12, 14, 3, 15, 0, DateTimeKind.Utc).ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss"), rows[0].SubItems[0].Text);

            // The detail window starts at index 0 of the same row list, and each click on the 次へ
            // button moves it to the next row.
            var detail = new DcReportDetailForm(rows, 0);
            detail.Show();
            string eew = DetailText(detail);
            foreach (string part in new[] { "緊急地震速報です。", "強い揺れに警戒してください。", "震央地名:三陸沖", "深さ：10km", "マグニチュード：7.3", "震度(下限)：震度5強", "震度(上限)：震度6強", "岩手 宮城" })
            {
                Assert.Contains(part, eew);
            }
            var buttons = TestApp.Find<Button>(detail).ToArray();
            buttons.Single(b => b.Text == "次へ").PerformClick();
            string tsunami = DetailText(detail);
            Assert.Contains("津波警報を発表しました。", tsunami);
            Assert.Contains("津波の高さ：3m\r\n岩手県", tsunami);
            Assert.Contains("津波の高さ：1m\r\n宮城県", tsunami);
            buttons.Single(b => b.Text == "次へ").PerformClick();
            string nankai = DetailText(detail);
            Assert.Contains("南海トラフ地震に関連する情報（巨大地震警戒）", nankai);
            Assert.Contains("南海トラフ地\r\n", nankai);
            Assert.Contains("1 / 1", nankai);
            detail.Dispose();
        }

        [Fact]
        public void OtherSystemsAndUnknownLayoutsAreLeftOutAndTheListFiltersAndCaps()
        {
            // The first payload is the earthquake early warning report, since the first test shows
            // it as row 0.
            byte[] eew = SamplePayloads()[0];
            byte[] gps = (byte[])eew.Clone();
            // In RXM-SFRBX the first payload byte is the GNSS id, and 0 marks GPS, so this copy
            // should be left out as another system.
            gps[0] = 0;
            byte[] unknown = (byte[])eew.Clone();
            // Replaces the upper six bits of byte 10 with 50 and keeps the lower two bits, giving
            // a layout the decoder does not know.
            unknown[10] = (byte)((50 << 2) | (unknown[10] & 3));
            Form.UBlox.Parser.Parse(Form.UBlox.CreateSendData(0x02, 0x13, gps).Concat(Form.UBlox.CreateSendData(0x02, 0x13, unknown)).ToArray());
            Assert.Empty(Rows(-1));
            // An all-zero 32-byte message is not a supported format and prints as an empty string.
            var blank = new L1SMessage(new byte[32]);
            Assert.False(blank.IsSupportedFormat);
            Assert.Equal("", blank.ToString());

            // With the cap at 2, three passes over the sample give nine reports, including three
            // tsunami reports. The all-categories list and category 5 both keep only 2 rows, and
            // category 10 gets none.
            Program.Config.DcReportOutputLineCount = 2;
            for (int i = 0; i < 3; i++) { Form.UBlox.Parser.Parse(Sample); }
            Assert.Equal(2, Rows(-1).Count);
            Assert.Equal(2, Rows(5).Count);
            Assert.Empty(Rows(10));

            var combo = (ToolStripComboBox)typeof(L1SDCReportList).GetField("TargetDisasterTypeCombo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(List);
            // Picking category 5 in the filter combo makes the virtual list view show that
            // category's two capped rows.
            combo.SelectedItem = combo.Items.Cast<L1SDCReportList.DisasterType>().Single(t => t.ID == 5);
            var view = TestApp.Find<ListView>(List).Single();
            Assert.Equal(2, view.VirtualListSize);
            Assert.Equal("津波", ((L1SDCReportList.DisasterType)combo.SelectedItem).Name);
        }
    }
}
