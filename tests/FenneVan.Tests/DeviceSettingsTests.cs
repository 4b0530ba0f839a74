/*
 * Checks, with no device attached, how the settings panels of a new MainForm map between the
 * static CommConfigPanelBase dictionaries. Values and F9pSettings hold what was read; NewValues
 * and F9pNewSettings hold what would be saved. RoundTrip runs a panel's display step and then its
 * save step into emptied outputs, so each assertion sees only that panel's output. Read and Saved
 * address receiver keys by section and name through CommConfigView.ConfKeys. Further tests cover
 * header painting and clicks, cell editing in the key list, and the shipped key table. xUnit
 * creates a new instance and form for each test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenneVan.CommConfig;
using Xunit;

namespace FenneVan.Tests
{
    public class DeviceSettingsTests : IDisposable
    {
        readonly MainForm Form;
        static Dictionary<string, Dictionary<string, CommConfigView.ConfKey>> Keys => CommConfigView.ConfKeys;

        public DeviceSettingsTests()
        {
            Form = TestApp.NewMainForm();
            // CurrentModule is static, and other tests switch it, so each test starts from F9P.
            CommConfigView.CurrentModule = CommConfigView.GnssModuleType.F9P;
        }

        public void Dispose()
        {
            Form.Dispose();
        }

        T Panel<T>() where T : CommConfigPanelBase
        {
            return TestApp.Find<T>(Form).Single();
        }

        /// <summary>Shows the read values in the panel, then collects what it would save.</summary>
        static void RoundTrip(CommConfigPanelBase panel)
        {
            panel.OnValueChanged();
            // The outputs are cleared between the two steps, so keys left from an earlier round
            // trip cannot satisfy an assertion.
            CommConfigPanelBase.NewValues.Clear();
            CommConfigPanelBase.F9pNewSettings.Clear();
            panel.OnBeforeValueSaved();
        }

        static void Read(string section, string name, string value)
        {
            // A section or name missing from the key table throws KeyNotFoundException here.
            CommConfigPanelBase.F9pSettings[Keys[section][name].Key] = value;
        }

        static string Saved(string section, string name)
        {
            // If the panel did not queue the key, the indexer throws, so a missing save fails the
            // test rather than yielding null.
            return CommConfigPanelBase.F9pNewSettings[Keys[section][name].Key];
        }

        [Fact]
        public void RtkPanelMapsBaseSurveyInFixedPositionAndRoverModes()
        {
            var rtk = Panel<CommRtkConfigPanel>();
            CommConfigPanelBase.Values["RtkMode"] = "1";
            CommConfigPanelBase.Values["RtkBasePortNo"] = "4001";
            Read("TMODE", "MODE", "1");
            Read("TMODE", "SVIN_MIN_DUR", "120");
            Read("TMODE", "SVIN_ACC_LIMIT", "5000");
            RoundTrip(rtk);
            // SVIN_ACC_LIMIT is in units of 1e-4 m (see the key-table test): 5000 × 1e-4 gives the
            // 0.5 shown.
            Assert.Equal("0.5", ((TextBox)rtk.Controls.Find("ValidMeasureAccuracyEdit", true).Single()).Text);
            Assert.Equal("1", CommConfigPanelBase.NewValues["RtkMode"]);
            Assert.Equal("4001", CommConfigPanelBase.NewValues["RtkBasePortNo"]);
            Assert.Equal("1", Saved("TMODE", "MODE"));
            Assert.Equal("120", Saved("TMODE", "SVIN_MIN_DUR"));
            Assert.Equal("5000", Saved("TMODE", "SVIN_ACC_LIMIT"));
            // With this mode and MODE 1, the panel also turns on RTCM3X output on UART1 and the
            // type-1230 message.
            Assert.Equal("1", Saved("UART1OUTPROT", "RTCM3X"));
            Assert.Equal("1", Saved("MSGOUT", "RTCM_3X_TYPE1230_UART1"));

            // RtkMode is still "1". MODE 2 now makes the panel save the fixed-position keys, and
            // their values pass through unchanged.
            Read("TMODE", "MODE", "2");
            Read("TMODE", "LAT", "356250000");
            Read("TMODE", "LON", "1397500000");
            Read("TMODE", "HEIGHT", "4050");
            Read("TMODE", "FIXED_POS_ACC", "2500");
            RoundTrip(rtk);
            Assert.Equal("2", Saved("TMODE", "MODE"));
            Assert.Equal("356250000", Saved("TMODE", "LAT"));
            Assert.Equal("1397500000", Saved("TMODE", "LON"));
            Assert.Equal("4050", Saved("TMODE", "HEIGHT"));
            Assert.Equal("2500", Saved("TMODE", "FIXED_POS_ACC"));

            // For RtkMode 3, the third case in the test's name, TMODE is saved as 0, RTCM3X output
            // on UART1 is switched off, and RTCM3X input is switched on.
            CommConfigPanelBase.Values["RtkMode"] = "3";
            RoundTrip(rtk);
            Assert.Equal("3", CommConfigPanelBase.NewValues["RtkMode"]);
            Assert.Equal("0", Saved("TMODE", "MODE"));
            Assert.Equal("0", Saved("UART1OUTPROT", "RTCM3X"));
            Assert.Equal("1", Saved("UART1INPROT", "RTCM3X"));
        }

        [Fact]
        public void ReceiverPanelsMapMessagesSystemsOptionsAndDynamicModel()
        {
            uint gga = Keys["MSGOUT"]["NMEA_ID_GGA_I2C"].Key;
            uint zda = Keys["MSGOUT"]["NMEA_ID_ZDA_I2C"].Key;
            // The five port keys of one message are consecutive, starting with I2C, and +4 is the
            // SPI key (asserted below). Only the SPI value is read, and the panel must save that
            // same value for all five ports: "1" for GGA and "0" for ZDA.
            CommConfigPanelBase.F9pSettings[gga + 4] = "1";
            CommConfigPanelBase.F9pSettings[zda + 4] = "0";
            RoundTrip(Panel<CommMeasNmeaPanel>());
            for (uint port = 0; port < 5; port++)
            {
                Assert.Equal("1", CommConfigPanelBase.F9pNewSettings[gga + port]);
                Assert.Equal("0", CommConfigPanelBase.F9pNewSettings[zda + port]);
            }
            Assert.Equal(Keys["MSGOUT"]["NMEA_ID_GGA_SPI"].Key, gga + 4);

            // Each signal is saved as its system's enable flag, so GPS 0 gives GPS_L1CA_ENA 0 and
            // QZSS 1 gives QZSS_L1S_ENA 1.
            Read("SIGNAL", "GPS_ENA", "0");
            Read("SIGNAL", "QZSS_ENA", "1");
            RoundTrip(Panel<CommMeasSatellitePanel>());
            Assert.Equal("0", Saved("SIGNAL", "GPS_L1CA_ENA"));
            Assert.Equal("1", Saved("SIGNAL", "QZSS_L1S_ENA"));

            Read("RATE", "MEAS", "200");
            Read("NMEA", "HIGHPREC", "1");
            RoundTrip(Panel<CommMeasOptions>());
            Assert.Equal("200", Saved("RATE", "MEAS"));
            Assert.Equal("1", Saved("NMEA", "HIGHPREC"));

            Read("NAVSPG", "DYNMODEL", "4");
            RoundTrip(Panel<CommMeasModePanel>());
            Assert.Equal("4", Saved("NAVSPG", "DYNMODEL"));
        }

        [Fact]
        public void BoxPanelsKeepWifiForwardingSdLoggingAndHistorySettings()
        {
            var values = new Dictionary<string, string>
            {
                { "WiFiMode", "0" }, { "WiFiSsid", "field" }, { "WiFiEncrypt", "1" }, { "WiFiKey", "secret" },
                { "WiFiUseDhcp", "1" }, { "WiFiIpAddress", "10.0.0.5" }, { "WiFiSubnet", "255.0.0.0" },
                { "WiFiGateway", "10.0.0.1" }, { "WiFiDns", "10.0.0.2" },
                { "NmeaTransTcpSrvEnable", "1" }, { "NmeaTransTcpSrvPort", "5001" }, { "NmeaTransTcpSrvMaxClients", "3" },
                { "NmeaTransTcpCliEnable", "0" }, { "NmeaTransTcpCliIp", "10.0.0.9" }, { "NmeaTransTcpCliPort", "5002" },
                { "NmeaTransTcpCliRetryInt", "2000" }, { "NmeaTransUdpEnable", "1" }, { "NmeaTransUdpIp", "10.0.0.255" },
                { "NmeaTransUdpPort", "5003" }, { "NmeaTransBTMode", "2" }, { "NmeaTransBTSerialName", "rover" },
                { "NmeaTransNmeaOnly", "0" },
                { "SdLoggerEnabled", "1" }, { "SdLoggerMinDiskFreeKBytes", "20" }, { "SdLoggerNmeaOnly", "0" },
                { "LocationHistoryEnabled", "1" }, { "LocationHistoryHours", "12" },
            };
            // Every box key the four panels handle is given a value. Their outputs are then
            // merged, and later panels overwrite any shared key.
            foreach (var pair in values) { CommConfigPanelBase.Values[pair.Key] = pair.Value; }
            var saved = new Dictionary<string, string>();
            foreach (CommConfigPanelBase panel in new CommConfigPanelBase[] { Panel<CommWiFiConfigPanel>(), Panel<CommTransConfigPanel>(), Panel<CommSdLoggingConfigPanel>(), Panel<CommLocHisConfigPanel>() })
            {
                RoundTrip(panel);
                foreach (var pair in CommConfigPanelBase.NewValues) { saved[pair.Key] = pair.Value; }
            }
            // Comparing the sorted pairs requires the same key set and the same values, so a
            // dropped, extra or altered setting fails.
            Assert.Equal(values.OrderBy(p => p.Key), saved.OrderBy(p => p.Key));
        }

        [Fact]
        public void BoxPanelsRejectBadNumbersBeforeStoringAnyValue()
        {
            var edits = new (CommConfigPanelBase panel, string edit)[]
            {
                (Panel<CommLocHisConfigPanel>(), "LocHisHoursEdit"),
                (Panel<CommSdLoggingConfigPanel>(), "SdLoggingFreeSizeEdit"),
                (Panel<CommTransConfigPanel>(), "UdpPortEdit"),
            };
            foreach (var (panel, edit) in edits)
            {
                // The list is emptied per panel, so an empty result after the throw shows that
                // this panel stored nothing before it rejected the number.
                CommConfigPanelBase.NewValues.Clear();
                panel.Controls.Find(edit, true).Single().Text = "";
                Assert.Throws<ApplicationException>(() => panel.OnBeforeValueSaved());
                Assert.Empty(CommConfigPanelBase.NewValues);
            }
        }

        static object Call(object target, string name, params object[] args)
        {
            // The overload is chosen by the arguments' runtime types, so no argument may be null
            // here.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        [Fact]
        public void HeaderBelowOtherControlsPaintsAndTakesItsSignClickWhereItStands()
        {
            using (var form = new Form() { Size = new Size(400, 200) })
            {
                var header = new PanelHeaderLabel() { Text = "全般" };
                form.Controls.Add(header);
                // The Top-docked panel is added after the header and is laid out first, which puts
                // the header 40 pixels down.
                form.Controls.Add(new Panel() { Dock = DockStyle.Top, Height = 40 });
                form.Show();
                Application.DoEvents();
                Assert.Equal(40, header.Top);

                using (var bitmap = new Bitmap(header.Width, header.Height))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // The bitmap is pre-filled with magenta, so any pixel the paint calls miss
                    // stays magenta and cannot match BackColor.
                    g.Clear(Color.Magenta);
                    var args = new PaintEventArgs(g, header.ClientRectangle);
                    Call(header, "OnPaintBackground", args);
                    Call(header, "OnPaint", args);
                    Assert.Equal(header.BackColor.ToArgb(), bitmap.GetPixel(header.Width - 5, 5).ToArgb());
                    var background = bitmap.GetPixel(header.Width - 5, 5);
                    // the sign, inside the border lines
                    Assert.Contains(Enumerable.Range(3, header.Font.Height - 3).SelectMany(x => Enumerable.Range(2, header.Height - 5).Select(y => bitmap.GetPixel(x, y))), c => c != background);
                }

                int clicks = 0;
                header.ClickButton += (s, e) => clicks++;
                // OnClick carries no position, so the cursor itself is placed over the sign, 3
                // pixels in and halfway down, before the click is raised; exactly one ClickButton
                // is expected.
                Cursor.Position = header.PointToScreen(new Point(3, header.Height / 2));
                Call(header, "OnClick", EventArgs.Empty);
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void KeyEditorKeepsTheCellOnEscapeAndTakesTheTextOnReturn()
        {
            Form.Show();
            var panel = Panel<CommF9pConfigPanel>();
            panel.CollapseExpandWindow(true);
            var list = (FenneVan.Controls.ListViewEx)typeof(CommF9pConfigPanel).GetField("KeyList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
            var editor = (TextBox)typeof(FenneVan.Controls.ListViewEx).GetField("EditTextBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
            // Escape runs first, so the cell is still empty when it is checked; Return then stores
            // "7" in sub-item 2 of row 0.
            foreach (var (key, typed, expected) in new[] { (System.Windows.Forms.Keys.Escape, "123", ""), (System.Windows.Forms.Keys.Return, "7", "7") })
            {
                Call(list, "StartEdit", 0, 2);
                editor.Text = typed;
                Call(list, "EditControl_KeyDown", editor, new KeyEventArgs(key));
                Assert.Equal(expected, list.Items[0].SubItems[2].Text);
            }
        }

        [Fact]
        public void ShippedKeyTableLoadsWithTypesScalesAndUnits()
        {
            CommConfigView.LoadConfigKeys();
            var limit = Keys["TMODE"]["SVIN_ACC_LIMIT"];
            Assert.Equal(0x40030011u, limit.Key);
            Assert.Equal("uint", limit.Type);
            Assert.Equal("1e-4", limit.Scale);
            Assert.Equal("m", limit.Unit);
            Assert.Equal("boolean", Keys["SIGNAL"]["QZSS_L1S_ENA"].Type);
            // The total of 126 keys pins the size of the shipped table, so adding or removing a
            // key changes this test.
            Assert.Equal(126, Keys.Values.Sum(section => section.Count));
        }
    }
}
