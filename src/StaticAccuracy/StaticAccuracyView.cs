/*
 * Builds the static-accuracy page: a DistributionMap fills the control, with a toolbar that sets
 * its plotting, graph type and centre, a 300-pixel monospace statistics label on the right, and a
 * status strip for mouse position and zoom. Toolbar changes are written straight into Map
 * properties. The map raises statistics, mouse and zoom events back to this control, and the
 * statistics are marshalled onto the UI thread before the label is rewritten. Saving a log and
 * replaying a file both start from file dialogs. Replay runs on a background thread that feeds the
 * file through a UBloxMessageParser, whose NMEA messages go to the map.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FenneVan.Comm;

namespace FenneVan.StaticAccuracy
{
    /// <summary>
    /// 静止精度ページ。分布図と、その操作・統計の表示を持つ。
    /// </summary>
    public class StaticAccuracyView : UserControl
    {
        public DistributionMap Map;
        private ToolStripButton PlotButton;
        private ToolStripComboBox GraphCombo;
        private ToolStripComboBox CenterCombo;
        private ToolStripTextBox CenterLatEdit;
        private ToolStripTextBox CenterLngEdit;
        private Label StatisticsLabel;
        private ToolStripStatusLabel MouseLabel;
        private ToolStripStatusLabel ZoomLabel;

        public StaticAccuracyView()
        {
            Map = new DistributionMap() { Dock = DockStyle.Fill };
            PlotButton = new ToolStripButton("プロット") { CheckOnClick = true };
            // CheckOnClick flips Checked on each press, so EnablePlot always follows the button's
            // state.
            PlotButton.CheckedChanged += (s, e) => Map.EnablePlot = PlotButton.Checked;
            GraphCombo = new ToolStripComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            GraphCombo.Items.AddRange(new object[] { "分布図", "XY成分", "X成分", "Y成分", "Z成分", "距離" });
            // The selected index itself is handed to the map, so the order of these items is the
            // graph-type number the map receives. Refresh repaints at once instead of waiting for
            // the next invalidation.
            GraphCombo.SelectedIndexChanged += (s, e) => { Map.SelectedGraphType = GraphCombo.SelectedIndex; Map.Refresh(); };
            CenterCombo = new ToolStripComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            CenterCombo.Items.AddRange(new object[] { "最初の測位点", "真値" });
            CenterCombo.SelectedIndexChanged += (s, e) => SetCenter();
            CenterLatEdit = new ToolStripTextBox() { ToolTipText = "真値の緯度 (度)" };
            CenterLngEdit = new ToolStripTextBox() { ToolTipText = "真値の経度 (度)" };
            // Both edits call SetCenter on every keystroke, so the centre is re-parsed while the
            // user is still typing.
            CenterLatEdit.TextChanged += (s, e) => SetCenter();
            CenterLngEdit.TextChanged += (s, e) => SetCenter();
            var strip = new ToolStrip();
            strip.Items.AddRange(new ToolStripItem[]
            {
                PlotButton, new ToolStripSeparator(), new ToolStripLabel("グラフ:"), GraphCombo,
                new ToolStripLabel("中心:"), CenterCombo, new ToolStripLabel("緯度"), CenterLatEdit, new ToolStripLabel("経度"), CenterLngEdit,
                new ToolStripSeparator(),
                new ToolStripButton("クリア", null, (s, e) => Map.ClearData()),
                new ToolStripButton("ログ保存", null, SaveLogButton_Click),
                new ToolStripButton("ファイル再生", null, ReplayButton_Click),
            });
            StatisticsLabel = new Label() { Dock = DockStyle.Right, Width = 300, Font = new Font(FontFamily.GenericMonospace, 9F) };
            MouseLabel = new ToolStripStatusLabel();
            ZoomLabel = new ToolStripStatusLabel();
            var status = new StatusStrip();
            status.Items.AddRange(new ToolStripItem[] { MouseLabel, ZoomLabel });
            // WinForms docks controls starting from the last one added, so the status strip and
            // toolbar take their edges first, then the label takes the right 300 pixels, and the
            // Fill map gets what remains. If the map were added later, it would claim the whole
            // area before the others dock.
            Controls.Add(Map);
            Controls.Add(StatisticsLabel);
            Controls.Add(strip);
            Controls.Add(status);

            Map.OnStatistics += (s, e) => Marshal(ShowStatistics);
            // Map values are in millimetres and are shown here in metres: a MouseX of 2500 appears
            // as "X=2.500m".
            Map.OnMousePosition += (s, e) => MouseLabel.Text = $"X={Map.MouseX / 1000:0.000}m Y={Map.MouseY / 1000:0.000}m 距離={Map.MouseDistance / 1000:0.000}m";
            Map.OnZoomChanged += (s, e) => ZoomLabel.Text = $"倍率 {Map.ZoomRate:0.0}";
            // These selections are made after the handlers are attached, so they raise
            // SelectedIndexChanged and the map receives graph type 0 and the First centre during
            // construction.
            GraphCombo.SelectedIndex = 0;
            CenterCombo.SelectedIndex = 0;
        }

        private void Marshal(Action action)
        {
            // BeginInvoke queues the action on the UI thread and returns without waiting. A call
            // made on the UI thread runs the action at once.
            if (InvokeRequired) { BeginInvoke(action); }
            else { action(); }
        }

        /// <summary>
        /// 中心の種類と真値を分布図に渡す
        /// </summary>
        private void SetCenter()
        {
            // Any index other than 1, including -1 when nothing is selected, means the first fix
            // is the centre.
            Map.CenterType = CenterCombo.SelectedIndex == 1 ? DistributionMap.CenterTypes.Truth : DistributionMap.CenterTypes.First;
            CenterLatEdit.Enabled = CenterLngEdit.Enabled = Map.CenterType == DistributionMap.CenterTypes.Truth;
            // The invariant culture makes "35.6" parse the same on every locale. Float also
            // accepts an exponent, so "3.56e1" gives 35.6. Text that fails to parse, such as an
            // empty box or a lone "-", leaves the previous CenterLat unchanged. The values are
            // passed even while the edits are disabled.
            if (double.TryParse(CenterLatEdit.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double lat)) { Map.CenterLat = lat; }
            if (double.TryParse(CenterLngEdit.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double lng)) { Map.CenterLng = lng; }
        }

        /// <summary>
        /// 統計を表示する（単位は mm）
        /// </summary>
        private void ShowStatistics()
        {
            // The statistics are in millimetres, shown to 0.1. Latitude and longitude get 8
            // decimals, and AverageGoidZ is divided by 1000 so the height is shown in metres.
            StatisticsLabel.Text =
                $"件数        {Map.Count}\r\n" +
                $"平均        {Map.Average:0.0}\r\n" +
                $"平均 X/Y/Z  {Map.AverageX:0.0} / {Map.AverageY:0.0} / {Map.AverageZ:0.0}\r\n" +
                $"最大偏差    {Map.MaxDeviation:0.0}\r\n" +
                $"最大偏差 X/Y/Z {Map.MaxDeviationX:0.0} / {Map.MaxDeviationY:0.0} / {Map.MaxDeviationZ:0.0}\r\n" +
                $"標準偏差    {Map.StdDeviation:0.0}\r\n" +
                $"標準偏差 X/Y/Z {Map.StdDeviationX:0.0} / {Map.StdDeviationY:0.0} / {Map.StdDeviationZ:0.0}\r\n" +
                $"RMS         {Map.Rms:0.0}\r\n" +
                $"RMS X/Y/Z   {Map.RmsX:0.0} / {Map.RmsY:0.0} / {Map.RmsZ:0.0}\r\n" +
                $"平均緯度    {Map.AverageLat:0.00000000}\r\n" +
                $"平均経度    {Map.AverageLng:0.00000000}\r\n" +
                $"平均楕円体高 {Map.AverageGoidZ / 1000:0.000} m";
        }

        private void SaveLogButton_Click(object sender, EventArgs e)
        {
            try
            {
                var dlg = new SaveFileDialog() { Filter = "ログファイル|*.log|すべてのファイル|*.*", FileName = "accuracy.log" };
                if (dlg.ShowDialog() != DialogResult.OK) { return; }
                // Any exception, whether from the dialog or from SaveLogFile, reaches the catch
                // below.
                Map.SaveLogFile(dlg.FileName);
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        private void ReplayButton_Click(object sender, EventArgs e)
        {
            try
            {
                var dlg = new OpenFileDialog() { Filter = "NMEAファイル|*.nmea;*.txt;*.log|すべてのファイル|*.*" };
                if (dlg.ShowDialog() != DialogResult.OK) { return; }
                string path = dlg.FileName;
                // The path is copied out on the UI thread before the thread starts. IsBackground
                // keeps a running replay from holding the process open when the application exits.
                // This try block cannot catch the thread's exceptions, so Replay catches its own.
                new Thread(() => Replay(path)) { IsBackground = true }.Start();
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// NMEAファイルを受信データと同じパーサに通して分布図に渡す
        /// </summary>
        public void Replay(string path)
        {
            try
            {
                var parser = new UBloxMessageParser();
                // The map's handler is called on this replay thread, once for each NMEA message
                // the parser finds.
                parser.OnNmeaMessage += Map.Parser_OnNmeaMessageForFile;
                using (var stream = File.OpenRead(path))
                {
                    var buffer = new byte[64 * 1024];
                    int n;
                    while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // Parse takes a whole array with no length, so each read is copied into an
                        // array of exactly n bytes. For a 100,000-byte file, the reads give 65,536
                        // and then 34,464 bytes, and the second chunk does not carry stale bytes
                        // from the first read.
                        var chunk = new byte[n];
                        Array.Copy(buffer, chunk, n);
                        parser.Parse(chunk);
                    }
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }
    }
}
